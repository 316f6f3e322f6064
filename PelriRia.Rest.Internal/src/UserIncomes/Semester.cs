namespace PelriRia.Rest.Internal.UserIncomes
{
    /// <summary>
    /// The semester.
    /// </summary>
    public enum Semester
    {
        /// <summary>
        /// The first semester.
        /// </summary>
        First,

        /// <summary>
        /// The second semester.
        /// </summary>
        Second
    }
}
