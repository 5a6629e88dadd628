/*
 * Finds running processes by name: one method reports whether any exist, and the other returns the
 * executable path of the first match whose main module can be read.
 */
using System;
using System.Diagnostics;

namespace Cysafen.Knight.Core.System
{
    /// <summary>
    /// 系统进程
    /// </summary>
    public class SystemProcess
    {
        public static bool ExistProcess(string processName)
        {
            return Process.GetProcessesByName(processName).Length > 0;
        }

        /// <summary>
        /// 取得进程的程序路径,没有则为空
        /// </summary>
        public static string GetPathByName(string processName)
        {
            foreach (Process process in Process.GetProcessesByName(processName))
            {
                // Reading MainModule can throw for some processes; the next match is then tried,
                // and an empty string is returned if none succeed.
                try
                {
                    return process.MainModule.FileName;
                }
                catch (Exception)
                {
                }
            }
            return string.Empty;
        }
    }
}
