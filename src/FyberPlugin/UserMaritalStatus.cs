/// <summary>
/// Represents relationship status of the user
/// </summary>
namespace FyberPlugin
{
    /// <summary>
    /// Implicit values. A default-initialised field reads as single.
    /// </summary>
    public enum UserMaritalStatus
    {
        single,               // User is ‘Single’
        relationship,         // User is in a ‘Relationship’
        married,              // User is ‘Married’
        divorced,             // User is ‘Divorced’
        engaged,              // User is ‘Engaged’
    }
}
