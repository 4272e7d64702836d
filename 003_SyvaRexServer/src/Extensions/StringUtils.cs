/*
 * Extension methods on string: a null-or-empty test, a formatting shortcut, and a collector that
 * returns the text of every case-insensitive match of a fixed regex pattern, in order of
 * appearance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SyvaRex.Server.Extensions
{
    /// <summary>
    /// Extension shortcuts for strings; a separate class of the same name exists in
    /// SyvaRex.Server.Data.Core.Utils.
    /// </summary>
    public static class StringUtils
    {
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static string FormatWith(this string value, params object[] args)
        {
            // With a null provider, string.Format formats the args using the current culture.
            return string.Format(null, value, args);
        }

        public static List<string> MakeLink(this string text)
        {
            const string regex = @"http://([\w+?\.\w+])+([a-zA-Z0-9\~\!\@\#\$\%\^\&amp;\*\(\)_\-\=\+\\\/\?\.\:\;\'\,]*)?";
            Regex rg = new Regex(regex, RegexOptions.IgnoreCase);
            
            var matches = rg.Matches(text);
            return matches.Cast<Match>().Select(match => match.Value).ToList();
        }
    }
}
