/*
 * Validates user-entered strings and paths against fixed character sets, returning false at the
 * first offending character. Path-style checks send the input through ParseString, which strips
 * any root and splits on the platform directory separator, then test each segment. The plain
 * checks test the whole string at once. Each segment goes through CheckInvalidCharacters with a
 * chosen set and, in the wide variants, CheckWideChars, which rejects any char above 255. Null or
 * empty input, and null or empty segments, always pass; the message fields are not read anywhere
 * in this class.
 */
using System;

namespace VelteTix
{
    public class ZalneNia
    {
        /// <summary>
        /// Path checks split on Path.DirectorySeparatorChar first, so a backslash only reaches this
        /// set where the separator is '/', and there it fails.
        /// </summary>
        public readonly char[] INVALID_CHARS = {'\\', '/', ':', '?', '"', '<', '>', '|', '*' };
        public readonly char[] INVALID_DBCHARS = { '"', '.', '\'', ',', '=', ';' };
        public readonly char[] INVALID_APTCHARS = { '"',  '\'' };
        public string InvalidCharactersMsg =
            "The input value contains invalid characters. Please refer to the  web page below for  further details. " +
         InvalidCharactersURL;
        public readonly string InvalidCharactersDBMsg =
            "The input value contains characters that are invalid for our storage media. These include, but are not limited to, single and double quotes, commas, semi-commas and equal signs.";
        public readonly string InvalidCharactersAPTMsg =
            "The input value contains invalid characters. Please refer to the  web page below for  further details. " +
        "Please note that in addition to the characters shown on the web page, single quotes are invalid in file names used for this analysis. " +
        InvalidCharactersURL;
        public const string InvalidCharactersURL = "http://www.vendor.example/developer/invalid_characters.html";

        /// <summary>
        /// Valid and wide character check
        /// </summary>
        public bool CheckValidAndWideCharacters(string str)
        {
            string[] sArray = ParseString(str);
            // The first failing segment ends the check: "C:\a\b?" strips "C:\", passes "a", then
            // fails on "b?".
            foreach (string substr in sArray)
            {
                if (!(CheckInvalidCharacters(substr, INVALID_CHARS)))
                    return false;
                if (!(CheckWideChars(substr)))
                    return false;
            }
            return true;
        } //CheckValidAndWideCharacters


        /// <summary>
        /// Valid character check for a path
        /// </summary>
        public bool CheckValidCharactersForPath(string str)
        {
            string[] sArray = ParseString(str);
            foreach (string substr in sArray)
            {
                if (!(CheckInvalidCharacters(substr, INVALID_CHARS)))
                    return false;
            }
            return true;
        } //CheckValidCharactersForPath
        /// <summary>
        /// Valid character check
        /// </summary>
        public bool CheckValidCharacters(string str)
        {
            // Unlike the path checks, nothing is stripped or split here, so "C:\data" fails on ':'
            // and on '\\'.
            return CheckInvalidCharacters(str, INVALID_CHARS);
        } //CheckValidCharacters

        /// <summary>
        /// Wide character check
        /// </summary>
        public bool CheckForWideCharacters(string str)
        {
            return CheckWideChars(str); 
        }//CheckForWideCharacters

        /// <summary>
        /// Valid for DB character check
        /// </summary>
        public bool CheckValidCharactersForDB(string str)
        {
            return CheckInvalidCharacters(str, INVALID_DBCHARS);
        } //CheckValidCharactersForDB

        /// <summary>
        /// Valid character check for APT
        /// </summary>
        public bool CheckValidCharactersForAPT(string str)
        {
            return CheckValidCharactersForAPT1(str);
        } //CheckValidCharactersForAPT

        public bool CheckValidCharactersForAPT2(string str)
        {
            return CheckValidAndWideCharacters(str);
        } //CheckValidCharactersForAPT2

        public bool CheckValidCharactersForAPT1(string str)
        {
            string[] sArray = ParseString(str);
            foreach (string substr in sArray)
            {
                if (!(CheckInvalidCharacters(substr, INVALID_CHARS)))
                    return false;
                // '"' is already in INVALID_CHARS, so this pass adds only the single quote:
                // "it's.txt" passes the first check and fails here.
                if (!(CheckInvalidCharacters(substr, INVALID_APTCHARS)))
                    return false;
                if (!(CheckWideChars(substr)))
                    return false;
            }
            return true;
        } //CheckValidCharactersForAPT1

        /*------------------------------------------------------------*/
        /* Internal funcions                                          */

        /// <summary>
        /// Split the paths if there is any
        /// </summary>
        private string[] ParseString(string str)
        {
            string pathRoot;
            // If GetPathRoot throws ArgumentException, the input is returned unsplit as one
            // element, so any root such as "C:" is then tested with its colon and fails.
            try
            {
                pathRoot = System.IO.Path.GetPathRoot(str);
            }
            catch (ArgumentException)
            {
                return new string[]{str};
            }
            // The root is stripped whether or not it exists on this machine, and a relative path
            // is split too.
            if (!string.IsNullOrEmpty(pathRoot))
            {
                // "C:\data\a.txt" becomes "data\a.txt" and splits into {"data",
                // "a.txt"}. '/' is not a split point here, so a forward slash still fails the
                // check.
                str = str.Substring(pathRoot.Length);
           }
            //Split result
            if (str != null)
                return str.Split(System.IO.Path.DirectorySeparatorChar);
            
            // Reached only for null input, since GetPathRoot returns null for null; the single
            // null element then passes every check.
            return new string[]{str};
        } //ParseString

        /// <summary>
        /// Invalid character check
        /// </summary>
        private bool CheckInvalidCharacters(string str, char[] invalidChars)
        {
            if (string.IsNullOrEmpty(str))
                return true;
            // One occurrence anywhere fails the whole string; with the DB set, "a;b" fails on the
            // ';' at index 1.
            if (str.IndexOfAny(invalidChars) >= 0)
            {
                int len = str.Length;
                for (int i = len - 1; i >= 0; i--)
                    foreach (char j in invalidChars)
                        if (str[i] == j)
                        {
                            str = str.Remove(i, 1);
                            break;
                        }
                return false;
            }
            return true;
        } //CheckInvalidCharacters

        private bool CheckWideChars(string text)
        {
            if (string.IsNullOrEmpty(text))
                return true;
            try
            {
                // 255 is the top of the Latin-1 range: 'é' (233) passes, '€' (8364) fails, and
                // each half of a surrogate pair is above 255, so those fail too.
                for (int i = 0; i < text.Length; i++)
                    if (text[i] > 255)
                        return false;
                return true;
            }
            catch
            {
                return false;
            }
        } //CheckWideChars
    } //ZalneNia
} //VelteTix
