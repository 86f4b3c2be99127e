/*
 * Reads and writes keys in an INI file in the process's current working directory, through the
 * Win32 Unicode profile-string functions.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace QuadaLio
{
    public class Ini
    {
        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringW",
            SetLastError = true,
            CharSet = System.Runtime.InteropServices.CharSet.Unicode, ExactSpelling = true,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        static extern int GetPrivateProfileString(
            string lpAppName,
            string lpKeyName,
            string lpDefault,
            string lpReturnString,
            int nSize,
            string lpFilename);

        [DllImport("KERNEL32.DLL", EntryPoint = "WritePrivateProfileStringW",
            SetLastError = true,
            CharSet = System.Runtime.InteropServices.CharSet.Unicode, ExactSpelling = true,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        static extern int WritePrivateProfileString(
            string lpAppName,
            string lpKeyName,
            string lpString,
            string lpFilename);

        /// <summary>
        /// The API fills the 1024-space buffer in place, and the text before the first null
        /// character is the value. The value is therefore capped at 1023 characters. A missing key
        /// yields defaultValue. The path comes from the current directory, so it changes if the
        /// working directory changes.
        /// </summary>
        public string GetIniFileString(string iniFile, string category, string key, string defaultValue)
        {
            string returnStr = new string(' ', 1024);
            string file_Path = Directory.GetCurrentDirectory() + "\\" + iniFile;
            GetPrivateProfileString(category, key, defaultValue, returnStr, 1024, file_Path);
            return returnStr.Split('\0')[0];
        }

        /// <summary>
        /// Returns the Win32 result, which is nonzero on success and zero on failure.
        /// </summary>
        public int SetIniFileString(string iniFile, string category, string key, string Value)
        {
            string file_Path = Directory.GetCurrentDirectory() + "\\" + iniFile;
            return WritePrivateProfileString(category, key, Value, file_Path);
        }


    }
}
