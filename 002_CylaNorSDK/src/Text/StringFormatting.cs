using System;
using System.Text;
using System.Text.RegularExpressions;


namespace CylaNor.SDK.Text
{
  /// <summary>
  ///   This class contains several static methods with functionalities related to handling strings and transform them for a proper use
  ///   e. g. in applications.
  /// </summary>
  public static class StringFormatting
  {
    /// <summary>
    ///   Adds spaces on the left of the given input string until reaching the resulting string length.
    ///   The supplied resulting string length should be greater than the length of the input string.
    /// </summary>
    /// <param name="inputString">The string to get the additional chars.</param>
    /// <param name="resultingStringLength">The length of the resulting string.</param>
    /// <returns>The resulting string.</returns>
    public static string AddSpacesLeft(string inputString, int resultingStringLength)
    {
      string resultString = inputString;
      // No padding is added when the input is already as long as or longer than the target length,
      // and the input is never truncated; a null input throws NullReferenceException.
      for (int i = inputString.Length; i < resultingStringLength; i++)
      {
        // Builds the result one character at a time; for example "7" with length 3 becomes "  7".
        resultString = " " + resultString;
      }
      return resultString;
    }


    /// <summary>
    ///   Adds spaces on the right of the given input string until reaching the resulting string length.
    ///   The supplied resulting string length should be greater than the length of the input string.
    /// </summary>
    /// <param name="inputString">The string to get the additional chars.</param>
    /// <param name="resultingStringLength">The length of the resulting string.</param>
    /// <returns>The resulting string.</returns>
    public static string AddSpacesRight(string inputString, int resultingStringLength)
    {
      string resultString = inputString;
      for (int i = inputString.Length; i < resultingStringLength; i++)
      {
        resultString += " ";
      }
      return resultString;
    }


    /// <summary>
    ///   Adds zeros on the left of the given input string until reaching the resulting string length.
    ///   The supplied resulting string length should be greater than the length of the input string.
    /// </summary>
    /// <param name="inputString">The string to get the additional chars.</param>
    /// <param name="resultingStringLength">The length of the resulting string.</param>
    /// <returns>The resulting string.</returns>
    public static string AddZerosLeft(string inputString, int resultingStringLength)
    {
      string resultString = inputString;
      // Works on text and does not check signs, so "-5" with length 4 becomes "00-5".
      for (int i = inputString.Length; i < resultingStringLength; i++)
      {
        resultString = "0" + resultString;
      }
      return resultString;
    }


    /// <summary>
    ///   Creates a string which contains only characters suitable for a path.
    /// </summary>
    /// <param name="inputString">The input string.</param>
    /// <returns>The resulting string.</returns>
    public static string GetValidPathString(
      string inputString,
      bool replaceUmlauts = false,
      bool replaceNonAlphaNumericCharacters = false,
      bool replaceConsecutiveWhitespaces = false,
      bool replaceSpacesByUnderscores = false)
    {
      const string replacingString = " ";


      string resultString = inputString;
      // Invalid characters are always replaced; the optional steps run only after this, in this
      // fixed order.
      resultString = ReplaceInvalidCharacters(resultString, replacingString);

      // Umlauts are replaced before the alphanumeric filter, because that filter would otherwise
      // turn "ä" into a space rather than "ae".
      if (replaceUmlauts)
        resultString = ReplaceUmlauts(resultString);

      if (replaceNonAlphaNumericCharacters)
        resultString = ReplaceNonAlphaNumericCharacters(resultString, replacingString);

      // Whitespace is collapsed after the other replacements so that the spaces they insert are
      // merged too; for example "a:*b" becomes "a b".
      if (replaceConsecutiveWhitespaces)
        resultString = ReplaceConsecutiveWhitespaces(resultString);

      // Runs last so that "a  b" becomes "a_b" when collapsing is enabled and "a__b" when it is
      // not.
      if (replaceSpacesByUnderscores)
        resultString = resultString.Replace(replacingString, "_");

      return resultString;
    }


    /// <summary>
    ///   Replaces all invalid characters for a path string by another string (or single char which converts to string).
    /// </summary>
    /// <param name="inputString">The input string.</param>
    /// <param name="replacingString">The string that replaces the invalid chars.</param>
    /// <returns>The result string.</returns>
    public static string ReplaceInvalidCharacters(string inputString, string replacingString = " ")
    {
      const int CONTROL_CHAR_VALUE_MAX = 31;

      string resultString = inputString;
      // Characters 0 to 31 are the ASCII control characters, which Windows does not allow in file
      // names.
      for (int i = 0; i <= CONTROL_CHAR_VALUE_MAX; i++)
      {
        resultString = resultString.Replace(((char)i).ToString(), replacingString);
      }

      // These nine characters are the printable ones that Windows rejects in file names; '/' and
      // '\\' are removed as well, so the result is a single name, not a path.
      resultString = resultString.Replace("/", replacingString);
      resultString = resultString.Replace("\\", replacingString);
      resultString = resultString.Replace(":", replacingString);
      resultString = resultString.Replace("*", replacingString);
      resultString = resultString.Replace("?", replacingString);
      resultString = resultString.Replace("\"", replacingString);
      resultString = resultString.Replace("<", replacingString);
      resultString = resultString.Replace(">", replacingString);
      resultString = resultString.Replace("|", replacingString);

      return resultString;
    }


    /// <summary>
    ///   Replaces all non-alphanumeric characters (thus non accepted path chars, too) with the specified string ( or a single char which is converted to string.
    /// </summary>
    /// <param name="inputString">The string to transform.</param>
    /// <param name="replacingString">The string which is used for replacing the non-alphanumeric chars.</param>
    /// <returns>The resulting string.</returns>
    public static string ReplaceNonAlphaNumericCharacters(string inputString, string replacingString = " ")
    {
      // Call regex methods in a chaining way:
      // - First replace all whitespace chars with chars which are allowed.
      // - Second replace non-alphanumeric chars:
      return Regex.Replace(Regex.Replace(inputString, @"\s", replacingString), @"[^a-zA-Z0-9]", replacingString);
    }


    /// <summary>
    ///   Replaces all non-alphanumeric characters (thus non accepted path chars, too). It used to only replace Whitespaces (' ') or trim consecutive ones.
    /// </summary>
    /// <param name="inputString">The string to transform.</param>
    /// <param name="replaceConsecutiveWhitespaces">Whether consecutive Whitespaces shall be trimmed instead of replaced the input string beforehand.</param>
    /// <returns>The resulting string.</returns>
    public static string ReplaceNonAlphaNumericCharacters(string inputString, bool replaceConsecutiveWhitespaces)
    {
      return ReplaceNonAlphaNumericCharacters(inputString, replaceConsecutiveWhitespaces, false);
    }


    /// <summary>
    ///   Replaces all non-alphanumeric characters (thus non accepted path chars, too). It used to only replace whitespaces (' ') or trim consecutive ones.
    /// </summary>
    /// <param name="inputString">The string to transform.</param>
    /// <param name="replaceConsecutiveWhitespaces">Whether consecutive Whitespaces shall be trimmed instead of replaced the input string beforehand.</param>
    /// <param name="replaceUmlauts">Whether umlauts shall be replaces by Ascii-chars instead of replaced them.</param>
    /// <returns>The resulting string.</returns>
    public static string ReplaceNonAlphaNumericCharacters(string inputString, bool replaceConsecutiveWhitespaces, bool replaceUmlauts)
    {
      string resultString = inputString;
      // Runs before whitespace collapsing, so the spaces that the final filter produces from
      // symbols are not collapsed again.
      if (replaceUmlauts)
        resultString = ReplaceUmlauts(resultString);
      if (replaceConsecutiveWhitespaces)
        resultString = ReplaceConsecutiveWhitespaces(resultString);
      // The final filter also replaces any umlaut left unconverted, so without replaceUmlauts
      // "Müller" becomes "M ller".
      resultString = ReplaceNonAlphaNumericCharacters(resultString, " ");

      return resultString;
    }


    /// <summary>
    /// Converts every whitespace character to a space, trims both ends and collapses runs of
    /// spaces; for example " a\t\tb " becomes "a b".
    /// </summary>
    public static string ReplaceConsecutiveWhitespaces(
      string inputString)
    {
      string resultString = inputString;

      // Replace all whitespaces by real blanks ' ':
      resultString = Regex.Replace(resultString, @"\s", " ");

      // Trim whitespaces at beginning and end
      resultString = resultString.Trim();

      // 2. Trim consecutive whitespaces:
      // Replace all consecutive " " by single one until no " " can be reduced any more
      // (if the length of the string changes at the end of the do block, the loop will be repeated).
      int tempOldLength = 0;
      // Each pass halves a run of spaces, so the loop repeats until the length stops shrinking;
      // for example five spaces go to three, then two, then one.
      do
      {
        tempOldLength = resultString.Length;
        resultString = resultString.Replace("  ", " ");
      }
      while (tempOldLength > resultString.Length);

      return resultString;
    }


    /// <summary>
    ///   Replaces umlauts by two standard chars (other european languages should follow).
    /// </summary>
    /// <param name="inputString">The string to transform.</param>
    /// <returns>The resulting string.</returns>
    public static string ReplaceUmlauts(
      string inputString)
    {
      // Only German umlauts and ß are mapped; other accented letters stay as they are.
      return inputString.
        Replace("Ä", "Ae").
        Replace("Ö", "Oe").
        Replace("Ü", "Ue").
        Replace("ä", "ae").
        Replace("ö", "oe").
        Replace("ü", "ue").
        Replace("ß", "ss");
    }
  }

}
