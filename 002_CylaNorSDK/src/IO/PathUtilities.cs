namespace CylaNor.SDK.IO
{
    /// <summary>
    /// Provides utilities for managing and sanatizing paths.
    /// </summary>
    public static class PathUtilities
    {

        /// <summary>
        /// Gets the directory path and ensures it ends with a backslash.
        /// </summary>
        /// <param name="directoryName">
        /// The name of the directory.
        /// </param>
        public static string GetDirectoryPathWithBackslash(string directoryName)
        {
            // directoryName must not be null, because Equals is called on it.
            var result = directoryName;
            // An empty string is returned unchanged, so it never becomes the root "\".
            if (result.Equals(string.Empty))
                return result;

            // Add backslash if it doesn't exist.
            if (!result.EndsWith(@"\"))
                result += @"\";

            return result;
        }

        /// <summary>
        /// Converts a string to a valid file name, replaces invalid chars with space (" ").
        /// </summary>
        /// <param name="inputString">
        /// The string to be converted.
        /// </param>
        public static string GetValidFileName(string inputString)
        {
            // Only leading and trailing whitespace is trimmed; dots stay, unlike in
            // GetValidFolderName.
            return Text.StringFormatting.ReplaceInvalidCharacters(inputString, " ").Trim();
        }

        /// <summary>
        /// Converts a string to a valid file name using the specified string as replacment for all invalid characters.
        /// </summary>
        /// <param name="inputString">
        /// The string to be converted.
        /// </param>
        /// <param name="replacingString">
        /// The string that is replacing all non valid characters. Typically something like " " or "_".
        /// </param>
        public static string GetValidFileName(string inputString, string replacingString)
        {
            return Text.StringFormatting.ReplaceInvalidCharacters(inputString, replacingString).Trim();
        }

        /// <summary>
        /// Converts a string to a valid file name with additional options for replacing strings in an intelligent way.
        /// </summary>
        /// <param name="inputString">
        /// The string to be converted. 
        /// </param>
        /// <param name="replaceUmlauts">
        /// Substitutes german "Umlaute" in a reasonable way.
        /// (Example: from ä to a). Default value is false.
        /// </param>
        /// <param name="replaceNonAlphaNumericCharacters">
        /// Replaces all characters that are not (A-Z, a-z, 0-9) by white space.
        /// This value should be set to true if this method will be used to build web paths
        /// as path components of an URL. Default value is false.
        /// </param>
        /// <param name="replaceConsecutiveWhitespaces">
        /// Replaces all consecutive whitespaces by one whitespace. Default value is false.
        /// </param>
        /// <param name="replaceSpacesByUnderscores">
        /// Replaces spaces (" ") by underscore ("_"). Default value is false.
        /// </param>
        public static string GetValidFileName(string inputString, bool replaceUmlauts = false,
            bool replaceNonAlphaNumericCharacters = false, bool replaceConsecutiveWhitespaces = false,
            bool replaceSpacesByUnderscores = false)
        {
            return Text.StringFormatting.GetValidPathString(inputString, replaceUmlauts, replaceNonAlphaNumericCharacters,
                replaceConsecutiveWhitespaces, replaceSpacesByUnderscores).Trim();
        }

        /// <summary>
        /// Converts a string to a valid directory name, replaces invalid chars with space (" ").
        /// </summary>
        /// <param name="inputString">
        /// The string to be converted.
        /// </param>
        public static string GetValidFolderName(string inputString)
        {
            return GetValidFolderName(inputString, false, false, false, false);
        }

        /// <summary>
        /// Converts a string to a valid directory name, replaces invalid chars with space (" "),
        /// applies the options as GetValidFileName does and removes leading and trailing dots and spaces.
        /// </summary>
        /// <param name="inputString">
        /// The string to be converted. 
        /// </param>
        /// <param name="replaceUmlauts">
        /// Substitutes german "Umlaute" in a reasonable way.
        /// </param>
        /// <param name="replaceNonAlphaNumericCharacters">
        /// Replaces all characters that are not (A-Z, a-z, 0-9) by white space.
        /// </param>
        /// <param name="replaceConsecutiveWhitespaces">
        /// Replaces all consecutive whitespaces by one whitespace.
        /// </param>
        /// <param name="replaceSpacesByUnderscores">
        /// Replaces spaces (" ") by underscore ("_").
        /// </param>
        public static string GetValidFolderName(string inputString, bool replaceUmlauts = false,
            bool replaceNonAlphaNumericCharacters = false, bool replaceConsecutiveWhitespaces = false,
            bool replaceSpacesByUnderscores = false)
        {
            var result = Text.StringFormatting.GetValidPathString(inputString, replaceUmlauts, replaceNonAlphaNumericCharacters,
                replaceConsecutiveWhitespaces, replaceSpacesByUnderscores);

            // Remove leading and trailing dots and whitespaces
            while (result.StartsWith(".") || result.StartsWith(" "))
            {
                result = result.Substring(1);
            }

            while (result.EndsWith(".") || result.EndsWith(" "))
            {
                result = result.Substring(0, result.Length - 1);
            }

            return result;
        }
    }
}
