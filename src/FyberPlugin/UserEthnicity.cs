namespace FyberPlugin
{
    /// <summary>
    /// Implicit values start at 0 in declaration order. Add new members last to keep the existing
    /// numbers.
    /// </summary>
    public enum UserEthnicity
    {
        asian,                 //  User is of ethnicity 'Asian'
        black,                 //  User is of ethnicity 'Black'
        hispanic,              //  User is of ethnicity 'Hispanic'
        indian,                //  User is of ethnicity 'Indian'
        middle_eastern,        //  User is of ethnicity 'Middle Eastern'
        native_american,       // User is of ethnicity 'Native American'
        pacific_islander,      // User is of ethnicity 'Pacific Islander'
        white,                 // User is of ethnicity 'White'
        other,                 // User is of ethnicity 'Other'
    }
}
