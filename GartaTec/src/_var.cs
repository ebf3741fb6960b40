namespace MashToolsSharp
{
    /// <summary>Shared values of the admin pages.</summary>
    public static class _var
    {
        public const string no_selection = "(Select)";
        public const string yes = "Yes";
        public const string no = "No";
        public const string clearsearch = "clear";
        public const string toggleMaintmode = "Maintenance mode: ";
    }
}
