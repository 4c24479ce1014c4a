namespace Analytics
{
	/// <summary>
	/// Пол пользователя.
	/// </summary>
    public enum UserGender
    {
		/// <summary>
		/// Пол пользователя неизвестен.
		/// </summary>
        None = 0,
    	
		/// <summary>
		/// Пользователь является мужчиной.
		/// </summary>
    	Male = 1,
		
		/// <summary>
		/// Пользователь является женщиной.
		/// </summary>
		Female = 2,
	}
}
