/*
 * Holds application-wide static state that the windows share: the logged-in merchant whose
 * ClientAPIKey every station request sends, the chosen scale type, login flags and a cookie
 * string. Every property is a plain get and set over a static backing member, so values persist
 * for the life of the process until reassigned. It also offers helpers: a modal error dialog, a
 * pass-through to the shared log, Windows folder lookups, and parsing of hex text into bytes.
 */
using GalveNex.Common.Connections;
using GalveNex.Enums;
using GalveNex.Internal;
using GalveNex.Models;
using GalveNex.Models.ViewModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace GalveNex.Merchant
{
    static class Common
    {
        public enum ScaleTypes
        {
            None = 0,
            Serial = 1,
            USB = 2,
            TCPIP = 3
        }

        private static MerchantVM _loggedInMerchant { get; set; }
        /// <summary>
        /// Null until set elsewhere; AddStation and Login dereference it for ClientAPIKey, so a
        /// request made before it is set fails with an exception that their catch blocks show.
        /// </summary>
        public static MerchantVM LoggedInMerchant
        {
            get
            {
                return _loggedInMerchant;
            }
            set
            {
                _loggedInMerchant = value;
            }
        }
        static ScaleTypes _scaleType;
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern int SHGetKnownFolderPath(ref Guid id, int flags, System.IntPtr token, ref System.IntPtr path);
        public static ScaleTypes ScaleType
        {
            get
            {
                return _scaleType;
            }
            set
            {
                _scaleType = value;
            }
        }

        private static bool _loggedIntoSS { get; set; }
        /// <summary>
        /// Login sets this to false whenever a login, station lookup or station parse fails.
        /// </summary>
        public static bool LoggedIntoSS
        {
            get
            {
                return _loggedIntoSS;
            }
            set
            {
                _loggedIntoSS = value;
            }
        }

        private static bool _loggedIntoChat { get; set; }
        public static bool LoggedIntoChat
        {
            get
            {
                return _loggedIntoChat;
            }
            set
            {
                _loggedIntoChat = value;
            }
        }

        private static string _ssCookie { get; set; }
        public static string SSCookie
        {
            get
            {
                return _ssCookie;
            }
            set
            {
                _ssCookie = value;
            }
        }

        /// <summary>
        /// Hands on to the libraries' log.
        /// </summary>
        public static void Log(string msg, CommonEnums.LogLevels level = CommonEnums.LogLevels.INFO, string folderName = "Merchant", Exception ex = null)
        {
            GalveNex.Common.Common.Log(msg, level, folderName, ex);
        }

        /// <summary>
        /// ShowDialog blocks until the user dismisses the error window, so callers continue only
        /// after the errors have been seen.
        /// </summary>
        public static void DisplayErrors(List<ErrorVM> errors)
        {
            Errors error = new Errors();
            error.ErrorList = errors;
            error.ShowDialog();
            error.Close();
        }

        /// <summary>
        /// Guid of KnownFolder
        /// </summary>
        private static Guid FolderDownloads = new Guid("374DE290-123F-4565-9164-39C4925E467B");

        /// <summary>
        /// Return default value of Program Files (x86) folder
        /// </summary>
        /// <returns></returns>
        public static string ProgramFilesx86()
        {
            if (8 == IntPtr.Size
                || (!String.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"))))
            {
                return Environment.GetEnvironmentVariable("ProgramFiles(x86)");
            }

            return Environment.GetEnvironmentVariable("ProgramFiles");
        }

        public static string ProgramFiles()
        {
            return Environment.GetEnvironmentVariable("ProgramFiles");
        }
        /// <summary>
        /// Return replacement value for "%USERPROFILE%\Downloads" path from user instance or if not defined then from constant replacement
        /// </summary>
        /// <returns>String full path of user Downlaod folder</returns>
        public static string GetLocalDownloadsPath()
        {
            // SHGetKnownFolderPath exists only from Windows major version 6 onward, so older
            // systems skip straight to the fallback.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                IntPtr pszPath = IntPtr.Zero;
                int hr = SHGetKnownFolderPath(ref FolderDownloads, 0, IntPtr.Zero, ref pszPath);
                // A result of 0 is S_OK. The shell allocates the returned string, so it is copied
                // into a managed string before being freed with FreeCoTaskMem.
                if (hr == 0)
                {
                    string userDefinedDownloadFolder = Marshal.PtrToStringUni(pszPath);
                    Marshal.FreeCoTaskMem(pszPath);
                    return userDefinedDownloadFolder;
                }
            }

            // Fallback: the parent of Documents plus "Downloads"; for example, a Documents folder
            // inside a profile folder yields that profile's Downloads folder.
            return Path.Combine(Path.GetDirectoryName(Environment.GetFolderPath
                    (Environment.SpecialFolder.MyDocuments)), "Downloads");
        }
        /// <summary>
        /// Spaces and newlines are removed, then each pair of hex digits becomes one byte; for
        /// example "0A FF" becomes "0AFF", which has length 4, giving a 2-byte buffer {0x0A, 0xFF}.
        /// The input must hold an even number of hex digits.
        /// </summary>
        public static byte[] HexStringToByteArray(string s)
        {
            s = s.Replace(" ", "");
            s = s.Replace(Environment.NewLine, "");
            byte[] buffer = new byte[s.Length / 2];
            for (int i = 0; i <= s.Length - 1; i += 2)
                buffer[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
            return buffer;
        }
    }
}
