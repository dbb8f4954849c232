using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace VALNEVIK.Huxley.Utilities
{
    public static class StringUtility
    {
        /// <summary>
        /// Compares two strings, counting null and an empty string as equal.
        /// </summary>
        public static bool CompareIgnoreNull(string first, string second)
        {
            return (first ?? string.Empty) == (second ?? string.Empty);
        }

        /// <summary>
        /// Keeps only the digits; null stays null.
        /// </summary>
        public static string RemoveNonNumericChars(string value)
        {
            if (value == null)
                return null;
            return new string(value.Where(c => c >= '0' && c <= '9').ToArray());
        }

        /// <summary>
        /// HTML-encodes plain text and turns its line breaks into &lt;br&gt;; null gives an empty string.
        /// </summary>
        public static string GetEncodedHtmlFromPlainText(string text)
        {
            if (text == null)
                return string.Empty;
            return WebUtility.HtmlEncode(text).Replace("\r\n", "\n").Replace("\n", "<br>");
        }
    }

    public static class ProcessPermissionHelper
    {
        private const uint TOKEN_QUERY = 0x0008;

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool OpenProcessToken(IntPtr processHandle, uint desiredAccess, out IntPtr tokenHandle);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// Whether the owner of the first running process of that name is an administrator; null
        /// when no such process runs.
        /// </summary>
        public static bool? IsProcessOwnerAdmin(string processName)
        {
            Process process = Process.GetProcessesByName(processName).FirstOrDefault();
            if (process == null)
                return null;

            IntPtr token;
            if (!OpenProcessToken(process.Handle, TOKEN_QUERY, out token))
                throw new Win32Exception(Marshal.GetLastWin32Error());
            try
            {
                using (WindowsIdentity identity = new WindowsIdentity(token))
                {
                    return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
                }
            }
            finally
            {
                CloseHandle(token);
            }
        }
    }
}
