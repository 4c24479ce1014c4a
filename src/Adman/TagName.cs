namespace Adman
{
	/// <summary>
	/// Список названий тегов.
	/// </summary>
	public enum TagName
	{
		/// <summary>
		/// Explicit numbers stay fixed even if the members are reordered.
		/// </summary>
		CompanionAds = 0,
		Duration = 1,
		Impression = 2,
		Creative = 3,
		TrackingEvents = 4,
		StaticResource = 5,
		MediaFiles = 6,
		Extensions = 7
	}
}
