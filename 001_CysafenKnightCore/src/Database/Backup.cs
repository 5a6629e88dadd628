/*
 * Runs database backups from the task list that KnightConfig.GetBackUpList returns. There are two
 * schedulers. One is an instance scheduler: backupTiming starts a 30-second timer that calls
 * BackupTime with stored start and base-date strings. The other is the static time_Elapsed
 * handler, which matches each entry's ExecTime against the clock. Both act only on entries whose
 * State and IsBackUp are 0. They call a KnightConfig update on the entry's Id and then queue
 * BackupTiming on the thread pool, which writes a timestamped .bak file through the
 * DataBaseController for the entry's DbType. InsertBackup adds entries to the same list.
 */
using System;
using System.Collections.Generic;

using System.Threading;

using System.Data.SqlClient;
using System.Data.OleDb;
using Cysafen.Knight.Core.KnightConfig;

namespace Cysafen.Knight.Core.Database
{
    public class Backup
    {
        string path = global::System.AppDomain.CurrentDomain.BaseDirectory;
        DateTime createTime;
        string dbName;



        public string _startTime;
        public string _backupTime;
        public string _DbType;

        /// <summary>
        /// Only stores the arguments and starts the timer; the first check runs 30 seconds later
        /// and repeats every 30 seconds, since AutoReset defaults to true.
        /// </summary>
        public void backupTiming(string startTime, string backupTime, string DbType)
        {
            _startTime = startTime;
            _backupTime = backupTime;
            _DbType = DbType;
            global::System.Timers.Timer timer = new global::System.Timers.Timer();//启动一个计时器为30秒
            timer.Elapsed += new global::System.Timers.ElapsedEventHandler(timer_Elapsed);
            timer.Interval = 30000;
            timer.Enabled = true;
            timer.Start();
        }

        /// <summary>
        /// Runs on a thread-pool thread for each tick and passes the values saved by backupTiming,
        /// which are assigned before the timer starts.
        /// </summary>
        void timer_Elapsed(object sender, global::System.Timers.ElapsedEventArgs e)//执行计时器函数时间触发
        {
            BackupTime(_startTime, _backupTime);
        }

        /// <summary>
        /// Thread-pool callback whose state must be a TimingBackupInfo. The target path is Command
        /// followed directly by a type prefix, the database name and the current time, so Command
        /// must carry its own trailing directory separator. DbType values other than the two
        /// handled cases produce no backup.
        /// </summary>
        public static void BackupTiming(object backUpInfo)
        {
            KnightConfig.TimingBackupInfo _backUpInfo = (KnightConfig.TimingBackupInfo)backUpInfo;
            switch (_backUpInfo.DbType)
            {
                case (int)DatabaseType.MySQL:
                    DataBaseController.GetInstance(DatabaseType.MySQL).DataBaseBak(_backUpInfo.DBName, _backUpInfo.Command + "MYSQL_" + _backUpInfo.DBName + "_" + DateTime.Now.ToString("yyyy-MM-dd_HHmmss") + ".bak", true);
                    break;
                case (int)DatabaseType.MsSQL:
                    DataBaseController.GetInstance(DatabaseType.MsSQL).DataBaseBak(_backUpInfo.DBName,_backUpInfo.Command + "MSSQL_" + _backUpInfo.DBName + "_" + DateTime.Now.ToString("yyyy-MM-dd_HHmmss") + ".bak", true);
                    break;
                default:
                    break;
            }
        }

        public void BackupTime(string startTime, string backupTime)
        {
            KnightConfig.KnightConfig kc = new KnightConfig.KnightConfig();
            IList<KnightConfig.TimingBackupInfo> list = kc.GetBackUpList();
            DateTime nowDate = DateTime.Now; // 现在的日期
     
            // backupTime needs at least ten characters with year at positions 0-3, month at 5-6
            // and day at 8-9, as in yyyy-MM-dd; shorter or non-numeric input throws before any
            // entry is examined.
            string startYear = backupTime.Substring(0, 4);
            string startMonth = backupTime.Substring(5, 2);
            string startDay = backupTime.Substring(8, 2);
            DateTime startDate = new DateTime(Int32.Parse(startYear), Int32.Parse(startMonth), Int32.Parse(startDay));

            bool flag=false;
            foreach (var item in list)
            {
                // Entries pass only with State and IsBackUp both 0; each branch below calls an
                // update on the entry's Id before queuing its backup.
                if (item.State == 0 && item.IsBackUp == 0)
                {
                    switch (item.BackUpType)
                    {
                        // Fires when the caller's startTime text equals the entry's ExecTime
                        // exactly, so both must use the same format.
                        case 2://每天备份
                            {
                                if (startTime == item.ExecTime)
                                {
                                    if (item.BackUpType == 2)
                                    {
                                        // The stored record is updated before the work item is
                                        // queued, so the update stands even if the backup itself
                                        // later fails.
                                        kc.UpdateBackupState(item.Id);
                                        ThreadPool.QueueUserWorkItem(new WaitCallback(BackupTiming), item);
                                    }
                                    else if (item.BackUpType == 1)
                                    {
                                        kc.UpdateBackupIsBakup(item.Id);
                                        ThreadPool.QueueUserWorkItem(new WaitCallback(BackupTiming), item);
                                    }
                                    else if (item.BackUpType == 3)
                                    {
                                        kc.UpdateBackupIsBakup(item.Id);
                                        ThreadPool.QueueUserWorkItem(new WaitCallback(BackupTiming), item);
                                    }
                                }
                            }
                            break;
                        case 1://每周备份
                            {
                                //从开始日期起每7天备份一次
                                flag = (nowDate.Date - startDate).Days % 7 == 0;
                                    // The flag above is the day distance from the base date modulo
                                    // 7: 14 days gives 0 and fires, 15 gives 1 and does not. Dates
                                    // before the base can also give 0 (for example -7), and this
                                    // check excludes them.
                                    if (nowDate.Date >= startDate)
                                    {
                                        if (flag)
                                        {
                                            if (item.BackUpType == 2)
                                            {
                                                kc.UpdateBackupState(item.Id);
                                                ThreadPool.QueueUserWorkItem(new WaitCallback(BackupTiming), item);
                                            }
                                            else if (item.BackUpType == 1)
                                            {
                                                kc.UpdateBackupIsBakup(item.Id);
                                                ThreadPool.QueueUserWorkItem(new WaitCallback(BackupTiming), item);
                                            }
                                            else if (item.BackUpType == 3)
                                            {
                                                kc.UpdateBackupIsBakup(item.Id);
                                                ThreadPool.QueueUserWorkItem(new WaitCallback(BackupTiming), item);
                                            }
                                        }
                                    }
                            }
                            break;
                        case 3://每月
                        {
                                //从开始日期起每月的同一天备份
                                flag = nowDate.Day == startDate.Day;
                                // Only the day of month is compared, so a base day of 31 matches
                                // only in months that have a 31st.
                                if (nowDate.Date >= startDate)
                                {
                                    if (flag)
                                    {
                                        if (item.BackUpType == 2)
                                        {
                                            kc.UpdateBackupState(item.Id);
                                            ThreadPool.QueueUserWorkItem(new WaitCallback(BackupTiming), item);
                                        }
                                        else if (item.BackUpType == 1)
                                        {
                                            kc.UpdateBackupIsBakup(item.Id);
                                            ThreadPool.QueueUserWorkItem(new WaitCallback(BackupTiming), item);
                                        }
                                        else if (item.BackUpType == 3)
                                        {
                                            kc.UpdateBackupIsBakup(item.Id);
                                            ThreadPool.QueueUserWorkItem(new WaitCallback(BackupTiming), item);
                                        }
                                    }
                                }
                        }
                            break;
                        default:
                            break;
                    }
                    // With startTime "0", UpdateIsBakup runs once for every entry that passed the
                    // State/IsBackUp filter.
                    if (startTime == "0")
                    {
                        kc.UpdateIsBakup();
                    }
                }
            }
        }

        /// <summary>
        /// Shared by every call of the static handler; false while a tick is processing, so an
        /// overlapping tick does nothing.
        /// </summary>
        private static bool _IsBackup = true;
        /// <summary>
        /// The finally block restores the flag even on the early return for an empty list or when
        /// ExecTime fails to parse.
        /// </summary>
        public static void time_Elapsed(object sender, global::System.Timers.ElapsedEventArgs e)//执行计时器函数时间触发
        {
            if (Backup._IsBackup)
            {
                Backup._IsBackup = false;
                try
                {
                    KnightConfig.KnightConfig kc = new KnightConfig.KnightConfig();
                    IList<KnightConfig.TimingBackupInfo> list = kc.GetBackUpList();

                    if (list == null || list.Count == 0)
                    {
                        return;
                    }

                    DateTime nowDate = DateTime.Now;
                    foreach (var item in list)
                    {
                        if (item.State == 0 && item.IsBackUp == 0)
                        {
                            switch (item.BackUpType)
                            {
                                // Convert.ToDateTime on a time-only value such as "02:30" yields
                                // today at that time. The entry fires on the tick whose hour and
                                // minute match, and continue moves to the next entry rather than
                                // leaving the switch.
                                case 0: //每天备份
                                    //注:执行时间为小时：分钟的，要在前面判断小时、分钟
                                    if (nowDate.Hour != Convert.ToDateTime(item.ExecTime).Hour) continue;
                                    if (nowDate.Minute != Convert.ToDateTime(item.ExecTime).Minute) continue;
                                    kc.UpdateBackupIsBakup(item.Id);
                                    ThreadPool.QueueUserWorkItem(new WaitCallback(BackupTiming), item);
                                    break;
                                case 1: //每周备份
                                    // Only the weekday of ExecTime is compared, so ExecTime must
                                    // be a full date falling on the wanted weekday.
                                    if (nowDate.DayOfWeek != Convert.ToDateTime(item.ExecTime).DayOfWeek) continue;
                                    kc.UpdateBackupIsBakup(item.Id);
                                    ThreadPool.QueueUserWorkItem(new WaitCallback(BackupTiming), item);
                                    break;
                                // One-time entries must match year, month, day, hour and minute,
                                // and they call UpdateBackupState instead of UpdateBackupIsBakup.
                                case 2: //一次性备份
                                    //注:执行时间为日期 年月日时:分:秒的，要在前面判断年月日
                                    DateTime _execTime = Convert.ToDateTime(item.ExecTime);
                                    if (nowDate.Year != _execTime.Year) continue;
                                    if (nowDate.Month != _execTime.Month) continue;
                                    if (nowDate.Day != _execTime.Day) continue;
                                    if (nowDate.Hour != _execTime.Hour) continue;
                                    if (nowDate.Minute != _execTime.Minute) continue;
                                    kc.UpdateBackupState(item.Id);
                                    ThreadPool.QueueUserWorkItem(new WaitCallback(BackupTiming), item);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    // Runs after the loop on any tick inside the 00:00 minute; with 30-second
                    // ticks that can be two calls.
                    if (nowDate.Hour == 0 && nowDate.Minute == 0)
                    {
                        kc.UpdateIsBakup();
                    }
                }
                finally
                {
                    Backup._IsBackup = true;
                }
            }

        }


        //添加计划任务
        public bool InsertBackup(KnightConfig.TimingBackupInfo model)
        {
            // Uses a fresh KnightConfig and returns InsertTimingBack's result unchanged.
            KnightConfig.KnightConfig kc = new KnightConfig.KnightConfig();
            return kc.InsertTimingBack(model);
        }
    }
}
