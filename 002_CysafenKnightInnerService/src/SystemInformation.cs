/*
 * Plain serializable data holder that InService.SysInfo fills and returns over SOAP; it has no
 * logic of its own.
 */
using System;

namespace Cysafen.Knight.InnerService
{
    /// <summary>
    /// 系统信息(硬盘为GB,内存为MB,运行时间为分钟)
    /// </summary>
    [Serializable]
    public class SystemInformation
    {
        public string MachineName { get; set; }
        public string IpAddress { get; set; }
        public string OsVersion { get; set; }
        /// <summary>
        /// Holds whole minutes produced by integer division in SysInfo.
        /// </summary>
        public int RunTime { get; set; }
        public string CpuType { get; set; }
        public int CpuCount { get; set; }
        public string HardDiskType { get; set; }
        public float HardDiskTotal { get; set; }
        public float HardDiskRemain { get; set; }
        public float MemoryTotal { get; set; }
        /// <summary>
        /// Not measured directly; SysInfo sets it to MemoryTotal minus MemoryAvail.
        /// </summary>
        public float MemoryUsed { get; set; }
        public float MemoryAvail { get; set; }
        public float VirtualMemoryTotal { get; set; }
        public float VirtualMemoryAvail { get; set; }
    }
}
