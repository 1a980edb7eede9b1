using System.Collections.Generic;
using System.IO;

namespace CylaNor.SDK.IO.Extensions
{
    /// <summary>
    /// Extensions for the <see cref="System.IO.Directory"/> class.
    /// </summary>
    public static class Directory_Ext
    {
        /// <summary>
        /// Returns the names of the files that match the given search pattern in the specified directory,
        /// using a value to determine whether to search subdirectories as well.
        /// </summary>
        /// <param name="path">The path to the directory to search.</param>
        /// <param name="searchPattern">The search string to match against the names of files in path. The parameter cannot end in two periods ("..") or contain two periods ("..") followed by DirectorySeparatorChar or AltDirectorySeparatorChar, nor can it contain any of the characters in InvalidPathChars.</param>
        /// <param name="recursive">This true to search subdirectories as well; otherwise false. The <see cref="System.IO.Directory">Directory</see> class validates all other path information based on the underlying operating system of the host machine.</param>
        /// <returns>An enumerable collection with the names of files in the specified directory.</returns>
        public static IEnumerable<string> GetFiles(string path, string searchPattern, bool recursive = false)
        {
            // The whole tree is collected before returning, so the result is a complete list, not
            // a lazy sequence.
            List<string> result = new List<string>();

            // A folder that cannot be read adds nothing, or only the files found before access was
            // denied, and the search goes on with the others. Other exceptions, such as a missing
            // path, reach the caller.
            try
            {
                result.AddRange(Directory.GetFiles(path, searchPattern));

                if (recursive)
                    foreach (var curSubPath in Directory.GetDirectories(path, "*"))
                        result.AddRange(GetFiles(curSubPath, searchPattern, true));
            }
            catch (System.UnauthorizedAccessException)
            {
            }

            return result;
        } 
    }
}
