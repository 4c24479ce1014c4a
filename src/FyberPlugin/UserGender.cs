/// <summary>
/// Represents gender of the user
/// </summary>
namespace FyberPlugin
{
    /// <summary>
    /// Separate from Analytics.UserGender, which uses None at 0.
    /// </summary>
    public enum UserGender
    {
        male,                 // User is male
        female,               // User is female
        other,                // Gender not specified (use the value 'Other' only when applicable)
    }
}
