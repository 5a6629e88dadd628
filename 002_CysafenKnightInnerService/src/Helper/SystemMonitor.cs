/*
 * Collects system metrics each second into a queue per metric and returns them as comma-separated
 * strings. Start creates the counters and a threading timer once. Each tick samples CPU, used
 * physical and virtual memory, disk read/write and network traffic, and Add appends each value to
 * its queue, dropping the oldest beyond 60. The records dictionary is both the data store and the
 * lock shared by Start, Add and Record.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.VisualBasic.Devices;

namespace Cysafen.Knight.InnerService.Helper
{
    /// <summary>
    /// 每秒采集一次系统监控数据,保留最近的60个
    /// </summary>
    public class SystemMonitor
    {
        private const int MaxCount = 60;
        private static readonly Dictionary<string, Queue<float>> _records = new Dictionary<string, Queue<float>>();
        private static readonly ComputerInfo _computer = new ComputerInfo();
        private static Timer _timer;
        private static PerformanceCounter _cpu;
        private static PerformanceCounter[] _netSent, _netRecv, _diskRead, _diskWrite;
        private static long[] _lastDisk;

        public static void Start()
        {
            lock (_records)
            {
                // Repeated calls return here, so only one timer and one set of counters exist.
                if (_timer != null)
                    return;
                _cpu = new PerformanceCounter("Processor", "% Processor Time", "_Total");
                _netSent = NetCounters("Bytes Sent/sec");
                _netRecv = NetCounters("Bytes Received/sec");
                if (PerformanceCounterCategory.Exists("PhysicalDisk"))
                {
                    _diskRead = new[] { new PerformanceCounter("PhysicalDisk", "Disk Read Bytes/sec", "_Total") };
                    _diskWrite = new[] { new PerformanceCounter("PhysicalDisk", "Disk Write Bytes/sec", "_Total") };
                }
                // A due time of 0 takes the first sample at once, and then one every 1000 ms.
                _timer = new Timer(Sample, null, 0, 1000);
            }
        }

        private static PerformanceCounter[] NetCounters(string counter)
        {
            // Creates one counter per network interface instance; they are summed at each sample.
            return new PerformanceCounterCategory("Network Interface").GetInstanceNames()
                .Select(name => new PerformanceCounter("Network Interface", counter, name)).ToArray();
        }

        private static float Sum(PerformanceCounter[] counters)
        {
            // Adds the per-second byte rates of all counters and divides by 1024 to give KB/s.
            return counters.Sum(c => c.NextValue()) / 1024;
        }

        /// <summary>
        /// 没有PhysicalDisk计数器时(Mono),由/proc/diskstats计算每秒读写的KB
        /// </summary>
        private static float[] DiskKBytes()
        {
            if (_diskRead != null)
                return new[] { Sum(_diskRead), Sum(_diskWrite) };
            long[] sectors = new long[2];
            foreach (string line in File.ReadAllLines("/proc/diskstats"))
            {
                string[] fields = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // Counts whole devices listed under /sys/block and skips loop and ram devices;
                // fields 5 and 9 are sectors read and sectors written.
                if (Directory.Exists("/sys/block/" + fields[2]) && !fields[2].StartsWith("loop") && !fields[2].StartsWith("ram"))
                {
                    sectors[0] += long.Parse(fields[5]);
                    sectors[1] += long.Parse(fields[9]);
                }
            }
            // On the first call there is no earlier total, so both deltas are 0.
            long[] last = _lastDisk ?? sectors;
            _lastDisk = sectors;
            // A sector is 512 bytes, so a delta divided by 2 gives KB; with one-second sampling,
            // 2048 sectors gives 1024 KB/s.
            return new[] { (sectors[0] - last[0]) / 2f, (sectors[1] - last[1]) / 2f };
        }

        private static void Sample(object state)
        {
            // A failure drops the rest of that tick's values, and the timer keeps firing.
            try
            {
                float[] disk = DiskKBytes();
                Add("cpu", _cpu.NextValue());
                // Used memory in MB: 8589934592 total minus 4294967296 available bytes gives 4096.
                Add("memory", (_computer.TotalPhysicalMemory - _computer.AvailablePhysicalMemory) / 1048576f);
                Add("virtual", (_computer.TotalVirtualMemory - _computer.AvailableVirtualMemory) / 1048576f);
                Add("diskread", disk[0]);
                Add("diskwrite", disk[1]);
                Add("netsent", Sum(_netSent));
                Add("netrecv", Sum(_netRecv));
            }
            catch (Exception)
            {
            }
        }

        private static void Add(string name, float value)
        {
            lock (_records)
            {
                if (!_records.ContainsKey(name))
                    _records[name] = new Queue<float>();
                _records[name].Enqueue(value);
                if (_records[name].Count > MaxCount)
                    _records[name].Dequeue();
            }
        }

        /// <summary>
        /// 最近的采集值,以逗号分隔
        /// </summary>
        public static string Record(string name)
        {
            lock (_records)
            {
                if (!_records.ContainsKey(name))
                    return string.Empty;
                // Values come oldest first with up to two decimals, such as 12.5,13,0.33.
                return string.Join(",", _records[name].Select(v => v.ToString("0.##")));
            }
        }
    }
}
