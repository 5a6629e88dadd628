/*
 * Reads, writes and reads version data for one path. GetInstance hands out one shared FileOpt per
 * path string, so reads and writes through that instance are serialized by locking on it.
 */
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;

namespace Cysafen.Knight.Core.Files
{
    public class FileOpt
    {
        /// <summary>
        /// Keyed by the exact path string with the default case-sensitive comparer, so two
        /// spellings of one file give two instances with separate locks; entries are never removed.
        /// </summary>
        private static Dictionary<string, FileOpt> fileInstances = new Dictionary<string, FileOpt>();

        private string FileName = string.Empty;

        public FileOpt(string file)
        {
            this.FileName = file;
        }

        public static FileOpt GetInstance(string file)
        {
            lock (fileInstances)
            {
                if (fileInstances.ContainsKey(file))
                    return fileInstances[file];
                FileOpt temp = new FileOpt(file);
                fileInstances.Add(file, temp);
                return temp;
            }
        }

        public string ReadAll()
        {
            string txt = string.Empty;
            lock (this)
            {
                using (StreamReader sr = new StreamReader(this.FileName))
                {
                    txt = sr.ReadToEnd();
                }
            }
            return txt;
        }

        public void WriteFile(string fileText)
        {
            lock (this)
            {
                using (StreamWriter sw = new StreamWriter(this.FileName, false))
                {
                    sw.Write(fileText);
                }
            }
        }

        /// <summary>
        /// Overwrites target but takes this instance's lock, not one tied to target.
        /// </summary>
        public void WriteFile(string fileText, string target)
        {
            lock (this)
            {
                using (StreamWriter sw = new StreamWriter(target, false))
                {
                    sw.Write(fileText);
                }
            }
        }

        public void WriteFile(string fileText, bool isAppend)
        {
            lock (this)
            {
                using (StreamWriter sw = new StreamWriter(this.FileName, isAppend))
                {
                    sw.Write(fileText);
                }
            }
        }

        public string GetVersion()
        {
            string retValue = string.Empty;
            FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(this.FileName);
            if (string.IsNullOrEmpty(fileVersion.ProductVersion))
            {
                if (!string.IsNullOrEmpty(fileVersion.FileVersion))
                    retValue = string.Format("{0}.{1}.{2}", fileVersion.FileMajorPart, fileVersion.FileMinorPart, fileVersion.FileBuildPart);
            }
            else
            {
                retValue = string.Format("{0}.{1}.{2}", fileVersion.ProductMajorPart, fileVersion.ProductMinorPart, fileVersion.ProductBuildPart);
            }
            return retValue;
        }
    }
}
