/// <summary>
/// Represents highest level of education attained by the user
/// </summary>
namespace FyberPlugin
{
    /// <summary>
    /// Values are implicit and start at 0 in this order. Inserting a member shifts every later
    /// value, so append new ones at the end.
    /// </summary>
    public enum UserEducation
    {
        other,                 // Education is of type ‘Other’
        none,                  // Education is of type ‘None’
        high_school,           // Education is of type ‘High School’
        in_college,            // Education is of type ‘In College’
        some_college,          // Education is of type ‘Some College’
        associates,            // Education is of type ‘Associates’
        bachelors,             // Education is of type ‘Bachelors’
        masters,               // Education is of type ‘Masters’
        doctorate,             // Education is of type ‘Doctorate’
    }
}
