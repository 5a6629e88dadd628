/*
 * Static string, path and file-name helpers that share no state: suffix enforcement, random
 * passwords from a fixed character pool, the executing assembly's folder, a free file name and
 * multi-character replacement.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
namespace Cysafen.Knight.Core.Common

{
    public class StringUtility

    {
        /// <summary>
        /// Appends c only when Path does not already end with it, so "C:\bak" gives "C:\bak\" and
        /// "C:\bak\" is returned unchanged.
        /// </summary>
        internal static string StringEndWith(string Path, string c)
        {
            if (!Path.EndsWith(c))
            {
                return (Path + c);
            }
            return Path;
        }
        /// <summary>
        /// 产生随机密码
        /// </summary>
        /// <param name="pwdlen">要生成的密码的长度</param>
        /// <returns>随机密码</returns>
        public static string RandomStr(int pwdlen)
        {
            // The pool holds 49 characters (26 letters, 10 digits, 13 symbols); a length of zero
            // or less returns the empty string.
            string pwd ="";
            string initalStr="abcdefghijklmnopqrstuvwxyz0123456789~!@#$%^&*_-+=";
            int iRandNum;
            byte[] buffer = new byte[4];
            using (RandomNumberGenerator rd = RandomNumberGenerator.Create())
            {
                for (int i = 0; i < pwdlen; i++)
                {
                    rd.GetBytes(buffer);
                    // Four random bytes become an unsigned integer reduced modulo 49, so the index
                    // is always 0 to 48; a value of 100 picks index 2.
                    iRandNum = (int)(BitConverter.ToUInt32(buffer, 0) % (uint)initalStr.Length);
                    //选择字符
                    pwd += initalStr[iRandNum];
                }
            }
            return pwd;
        }

        /// <summary>
        /// 取得程序根目录
        /// </summary>
        public static string GetAppRoot()
        {
            string _AppRoot = global::System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
            _AppRoot = _AppRoot.Substring(Path.DirectorySeparatorChar == '\\' ? 8 : 7);//file:///C:/... 或 file:///usr/...
            string[] _ArrPath = _AppRoot.Split('/');
            string _ReturnPath = "";
            // Rejoins every segment except the last with backslashes, so the example yields
            // "C:\app\bin\" with a trailing separator.
            for (int i = 0; i < _ArrPath.Length - 1; i++)
            {
                _ReturnPath = _ReturnPath + _ArrPath[i] + "\\";
            }
            return _ReturnPath;
        }

        /// <summary>
        /// 获取文件不重复名
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <returns>新文件不重复名</returns>
        public static string GetUniqueFileName(string fileName)
        {
            string _newFileName = fileName;
            int _i = 1;
            string _directoryName = Path.GetDirectoryName(fileName);
            // Returns the input when it is free; otherwise tries "a1.txt", "a2.txt" and so on for
            // "a.txt", always building on the original base name.
            while (File.Exists(_newFileName))
            {
                _newFileName = Path.Combine(_directoryName, Path.GetFileNameWithoutExtension(fileName)) + _i.ToString(CultureInfo.InvariantCulture) + Path.GetExtension(fileName);
                _i++;
            }
            return _newFileName;
        }

        /// <summary>
        /// 象串传数组,替代指定字符
        /// </summary>
        public static String Replace(String value, char[] chars, char replaceWith)
        {
            // Returns the input untouched when no listed character occurs; otherwise "a/b\c" with
            // '/' and '\' replaced by '_' becomes "a_b_c".
            if ((value.IndexOfAny(chars) != -1))
            {
                foreach (char _char in chars)
                {
                    value = value.Replace(_char, replaceWith);
                }
            }
            return value;
        }
    }
}
