/*
 * Static string helpers: a trim that passes null or empty through, and a formatter that splits a
 * session ID into space-separated groups of three counted from the right.
 */
using System;
using System.Text.RegularExpressions;

namespace ContactTechnicalSupport.CommonHelp
{
    public class StringFormat
    {
        public static string SafeTrim(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            else
                return text.Trim();
        }

        public static string FormatSessionID(string sessionID)
        {
            if (string.IsNullOrEmpty(sessionID) || string.IsNullOrEmpty(sessionID.Trim()))
                return sessionID;
            // Padding lets a short leftmost group still match. "12345678" becomes "12 345 678";
            // without the padding the result would be "12345 678".
            string sID = "  " + sessionID;
            sID = Regex.Replace(sID, ".{3}", "$0 ", RegexOptions.RightToLeft);
            return sID.Trim();
        }

    }
}
