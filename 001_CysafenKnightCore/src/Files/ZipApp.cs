/*
 * Compresses a file or folder with a shared SevenZipClass instance, then records the archive name,
 * source and archive path in filebackuplog once per archive path.
 */
using System;
using System.IO;


namespace Cysafen.Knight.Core.Files
{
    public class ZipApp
    {
        private static Cysafen.Knight.Core.Common.SevenZipClass myzip = new Cysafen.Knight.Core.Common.SevenZipClass();

        public static bool Zip(string FileToZip, string ZipedFile, string Password)
        {
            // An existing folder passes; any other path must be an existing file or an exception
            // is thrown.
            if (Directory.Exists(FileToZip))//判断是否为文件夹
            {
                if (!Directory.Exists(FileToZip))
                {
                    throw new Exception("不存在该文件夹!");
                }
            }
            else
            {
                if (!File.Exists(FileToZip))
                {
                    throw new Exception("不存在该文件!");
                }
            }
            string sql = "insert into filebackuplog(filename,frompath,thepath) values('" + EscapeSql(getTheFileName(ZipedFile)) + "','" + EscapeSql(FileToZip) + "','" + EscapeSql(ZipedFile) + "')";
            bool retValue = false;
            try
            {
                myzip.Compress(FileToZip, ZipedFile);
                // The row is inserted only when none already has this archive path; if Compress
                // throws, nothing is logged.
                if (Database.SqlHelper.executeAccessSqlReValue("select count(id) from filebackuplog where thepath='" + EscapeSql(ZipedFile) + "'") == "0")
                {
                    Database.SqlHelper.executeAccessSql(sql);
                }
                retValue = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return retValue;
        }
        private static string getTheFileName(string filedictory)
        {
            // Returns the text after the last backslash, so "D:\bak\a.zip" gives "a.zip"; with no
            // backslash the index is 0 and the whole string returns.
            int poi = filedictory.LastIndexOf("\\") + 1;
            return filedictory.Substring(poi, filedictory.Length - poi);
        }

        /// <summary>
        /// Doubles single quotes so the value fits inside a quoted SQL literal: it's becomes it''s.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }


}
