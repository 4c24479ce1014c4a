namespace Adman
{
	/// <summary>
	/// Делегат, вызываемый при провальном завершении загрузки рекламы.
	/// </summary>
	public delegate void BannerEmptyDelegate();

	/// <summary>
	/// Делегат для текстовых событий.
	/// </summary>
	/// <param name="val">Строка.</param>
	public delegate void BannerStringDelegate(string val);

	/// <summary>
	/// Делегат для оповещения о смене текущего состояния показа рекламного ролика.
	/// </summary>
	public delegate void ChangeProgressDelegate(float position, float length);

	/// <summary>
	/// Делегат, вызываемый при ошибке загрузки.
	/// </summary>
	/// <param name="msg">Текст ошибки.</param>
	public delegate void OnErrorDelegate(string msg);

	/// <summary>
	/// Делегат, вызываемый при успешном получении данных.
	/// </summary>
	/// <param name="data">Полученные данные.</param>
	public delegate void OnSuccessDelegate(AdmanData data);

	/// <summary>
	/// Делегат для оповещения о смене состояния.
	/// </summary>
	/// <param name="state">Новое состояние.</param>
	public delegate void StateChangedDelegate(AdmanState state);

	/// <summary>
	/// Интерфейс для работы с рекламными сервисами.
	/// </summary>
	public interface IAdmanSource
	{
		/// <summary>
		/// Возникает при ошибке загрузки.
		/// </summary>
		event OnErrorDelegate OnFail;

		/// <summary>
		/// Возникает при успешном получении данных.
		/// </summary>
		event OnSuccessDelegate OnSuccess;

		/// <summary>
		/// Метод загрузки.
		/// </summary>
		/// <param name="id">ID клиента.</param>
		/// <param name="userId">Id пользователя.</param>
		/// <param name="preview">Preview.</param>
		void Request(AdmanId id, UserId userId, string preview);
	}
}
