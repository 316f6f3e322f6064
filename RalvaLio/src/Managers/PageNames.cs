namespace RalvaLio.Managers
{
    /// <summary>
    /// Page names used in the app's own links (looping://PageName).
    /// </summary>
    public static class PageNames
    {
        public const string AccountSettings = "AccountSettings";
    }
}
