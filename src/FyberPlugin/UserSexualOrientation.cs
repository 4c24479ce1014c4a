/// <summary>
/// Represents sexual orientation of the user
/// </summary>
namespace FyberPlugin
{
    /// <summary>
    /// The default value 0 is straight, not unknown, since unknown is last.
    /// </summary>
    public enum UserSexualOrientation
    {
        straight,             // User is of sexual orientation 'Straight'
        bisexual,             // User is of sexual orientation 'Bisexual'
        gay,                  // User is of sexual orientation 'Gay'
        unknown,              // User is of sexual orientation 'Unknown'
    }
}
