// Replacement of the maker's scenario access library (stand-in written for this project): path string helpers.
using System;

namespace torneTec.ScenarioManagement.ScenarioAccess.Common.Extensions
{
    /// <summary>
    /// Helpers for relative paths.
    /// </summary>
    public static class PathExtensions
    {
        /// <summary>
        /// Removes the leading segment and the separator after it ("Objects\Cars\a.xml" gives "Cars\a.xml");
        /// a path that does not start with that segment and a separator is returned unchanged.
        /// </summary>
        public static string TrimStart(this string path, string leadingSegment)
        {
            if (path.Length > leadingSegment.Length
                && path.StartsWith(leadingSegment, StringComparison.Ordinal)
                && (path[leadingSegment.Length] == '\\' || path[leadingSegment.Length] == '/'))
            {
                return path.Substring(leadingSegment.Length + 1);
            }

            return path;
        }
    }
}
