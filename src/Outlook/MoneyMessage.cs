using System;
using System.IO;
using System.Text.RegularExpressions;

namespace com.renranex.MoneyMessage.OutlookAddin.Outlook
{
    public static class MoneyMessage
    {
        /// <summary>
        /// The name MoneyAttachment.Create writes: amount, currency, receiver and a 32 digit id.
        /// </summary>
        public const string Format1 = @"^\S+ [A-Za-z]{3} \S+ [0-9a-f]{32}\.mmi$";

        /// <summary>
        /// Without a format any .mmi file name is valid; with one the name must match it.
        /// </summary>
        public static bool IsFileNameValid(string fileName, string format = null)
        {
            if (format != null) return Regex.IsMatch(fileName, format, RegexOptions.IgnoreCase);
            return string.Equals(Path.GetExtension(fileName), ".mmi", StringComparison.OrdinalIgnoreCase);
        }

        public static MoneyFile GetInput(string file)
        {
            return MoneyFile.Parse(File.ReadAllText(file));
        }
    }
}
