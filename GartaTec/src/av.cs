using System;

namespace GartaTec
{
    /// <summary>
    /// Hidden strings: the pages name them by number. Their text is not part of these sources, so
    /// every lookup stops with NotSupportedException.
    /// </summary>
    public static class av
    {
        public static string nj(int n)
        {
            throw new NotSupportedException("Hidden string " + n + " is not part of these sources.");
        }
    }
}
