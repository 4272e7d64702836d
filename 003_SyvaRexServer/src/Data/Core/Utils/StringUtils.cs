namespace SyvaRex.Server.Data.Core.Utils
{
    /// <summary>
    /// A small collection of useful static String methods.
    /// </summary>
    public class StringUtils
    {
        /// <summary>
        /// Cuts to characterLimit, then back to the last space so a word isn't split, and appends
        /// "...". Example: "hello world" with limit 8 becomes "hello...". A zero or negative limit
        /// returns the input unchanged; a null input throws.
        /// </summary>
        public static string Truncate(string input, int characterLimit)
        {
            string output = input;

            // check if we need to truncate the string at all
            if (output.Length > characterLimit && characterLimit > 0)
            {
                // Truncate the string
                output = output.Substring(0, characterLimit);

                // The character just past the cut exists because the length check ensures input is
                // longer than characterLimit.
                if (input.Substring(output.Length, 1) != " ") // if we didn't stop at a space
                {
                    // trucate the string at the last space - so we don't truncate any words in the middle.
                    int lastSpace = output.LastIndexOf(" ");
                    // With no space in the cut text, the word is split at the limit.
                    if (lastSpace != -1)
                    {
                        output = output.Substring(0, lastSpace);
                    }
                }

                // The suffix is appended after cutting, so the result can be up to three
                // characters longer than characterLimit.
                output += "...";
            }
            return output;
        }

        public static bool StringsDiffer(string string1, string string2)
        {
            return !EqualOrBothNull(string1, string2);
        }

        /// <summary>
        /// Null counts as the empty string, so null and "" are treated as equal; the comparison is
        /// ordinal and case-sensitive.
        /// </summary>
        public static bool EqualOrBothNull(string string1, string string2)
        {
            return (string1 ?? "").Equals(string2 ?? "");
        }
    }
}
