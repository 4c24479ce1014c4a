namespace Analytics
{
	/// <summary>
	/// Список возможных статусов о результате отправки события.
	/// </summary>
    public enum EventRecordStatus
    {
		/// <summary>
		/// Событие не было отправлено.
		/// </summary>
        Failed = 0,
    	
		/// <summary>
		/// Событие было успешно отправлено.
		/// </summary>
    	Recorded = 1,
    	
		/// <summary>
		/// Событие не было отправлено,<br/>
		/// так как превышен лимит на количество уникальных для этой сессии событий.
		/// </summary>
    	UniqueCountExceeded = 2,
    	
		/// <summary>
		/// Событие не было отправлено,<br/>
		/// так как превышен лимит на количество различных параметров.
		/// </summary>
    	ParamsCountExceeded = 3,
    	
		/// <summary>
		/// Событие не было отправлено,<br/>
		/// так как превышен лимит на количество событий на устройстве пользователя.
		/// </summary>
    	LogCountExceeded = 4,
    	
		/// <summary>
		/// Отправка события отложена.
		/// </summary>
    	LoggingDelayed = 5
    }
}
