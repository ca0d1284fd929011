using System;
using System.IO;
using System.Linq;

namespace Assets.Scripts.System.SSUtils.SSStringUtils {
    public class Path {
        /// <summary>
        /// Combines all parts of a path using the forward slash of Unity's platform independent directory separator as separator
        /// </summary>
        /// <param name="pathParts">as many path parts as the Unity's filepath specs apply (include all the Assets path)</param>
        /// <returns>the path generated</returns>
        public static string MakePath(params string[] pathParts) {
            // Joins the parts with Path.Combine, then turns backslashes into '/': ("Assets",
            // "Data", "a.txt") gives "Assets/Data/a.txt". With no parts, Aggregate throws.
            return pathParts.Aggregate(global::System.IO.Path.Combine).Replace("\\", "/");
        }
    }
}
