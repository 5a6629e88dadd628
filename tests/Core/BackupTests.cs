/*
 * Exercises timed database backup plans against a live MySQL server. Each test stores plans
 * through Backup.InsertBackup, then fires them through the static timer handler time_Elapsed or
 * through BackupTime. It then polls each plan's folder for the zip the plan should produce, and
 * rereads the stored plan to check its IsBackUp and State flags. Every plan gets a new folder of
 * its own, which is also the key Stored uses to find the plan again.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Cysafen.Knight.Core.Database;
using Cysafen.Knight.Core.KnightConfig;
using Xunit;

namespace Cysafen.Knight.Tests.Core
{
    public class BackupTests
    {
        private const string Db = "knight_backup_test";

        /// <summary>
        /// xUnit builds a new instance for every test, so this runs before each one; the "if not
        /// exists" clauses let it run again on a server that already has the database and table.
        /// </summary>
        public BackupTests()
        {
            TestEnv.NewStore();
            TestEnv.MySql("create database if not exists " + Db);
            TestEnv.MySql("create table if not exists " + Db + ".t(id int)");
        }

        /// <summary>
        /// Stores a plan for the test database and fails the test at once if the insert is refused;
        /// Command is a fresh directory ending in a slash, so each plan writes into, and is found
        /// again by, a folder of its own.
        /// </summary>
        private static TimingBackupInfo Plan(int type, string execTime, int dbType = 0)
        {
            var plan = new TimingBackupInfo { DbType = dbType, DBName = Db, Command = TestEnv.NewDir() + "/", BackUpType = type, ExecTime = execTime };
            Assert.True(new Backup().InsertBackup(plan));
            return plan;
        }

        /// <summary>
        /// Rereads the plan from the configuration store by its Command folder; Single throws when
        /// no plan or more than one plan has that folder.
        /// </summary>
        private static TimingBackupInfo Stored(TimingBackupInfo plan)
        {
            return new KnightConfig().GetBackUpList().Single(p => p.Command == plan.Command);
        }

        /// <summary>
        /// Polls every half second, up to 120 times (about a minute), until a zip appears, then
        /// waits another half second so a late or second file can show up before the listing; after
        /// a timeout it returns whatever is there, possibly nothing.
        /// </summary>
        private static string[] WaitForFiles(string dir)
        {
            for (int i = 0; i < 120 && Directory.GetFiles(dir, "*.zip").Length == 0; i++)
                Thread.Sleep(500);
            Thread.Sleep(500);
            return Directory.GetFiles(dir);
        }

        [Fact]
        public void TimerRunsDuePlansIntoTheirFolderAndLeavesTheRest()
        {
            // the plans are stored and the timer runs within one minute, even on a slow disk
            if (DateTime.Now.Second >= 30)
                Thread.Sleep((61 - DateTime.Now.Second) * 1000);
            // The guard above moves the start into the first half of a minute, so the HH:mm values
            // stay current while five plans are stored; at 10:15:05 the daily plan gets 10:15 and
            // the later one 11:15. Type 0 takes a time, 1 a date and 2 a full date and time.
            DateTime now = DateTime.Now;
            var daily = Plan(0, now.ToString("HH:mm"));
            var weekly = Plan(1, now.ToString("yyyy-MM-dd"));
            var once = Plan(2, now.ToString("yyyy-MM-dd HH:mm:ss"));
            var later = Plan(0, now.AddHours(1).ToString("HH:mm"));
            var lastYear = Plan(2, now.AddYears(-1).ToString("yyyy-MM-dd HH:mm:ss"));

            // The handler is called directly with null sender and arguments instead of waiting for
            // the timer; the files are polled for afterwards rather than expected on return.
            Backup.time_Elapsed(null, null);

            foreach (var plan in new[] { daily, weekly, once })
            {
                // Assert.Single needs exactly one file, so a plan that ran twice fails here; the
                // single zip entry must be a SQL dump that contains the test table.
                string file = Assert.Single(WaitForFiles(plan.Command));
                Assert.StartsWith("MYSQL_" + Db + "_", Path.GetFileName(file));
                using (var zip = System.IO.Compression.ZipFile.OpenRead(file))
                    Assert.Contains("CREATE TABLE `t`", new StreamReader(zip.Entries[0].Open()).ReadToEnd());
            }
            // A daily plan is marked done with IsBackUp 1 but keeps State 0 so it can run on
            // another day, while the one-off plan gets State 1.
            Assert.Equal(1, Stored(daily).IsBackUp);
            Assert.Equal(0, Stored(daily).State);
            Assert.Equal(1, Stored(weekly).IsBackUp);
            Assert.Equal(1, Stored(once).State);
            foreach (var plan in new[] { later, lastYear })
            {
                Assert.Empty(Directory.GetFiles(plan.Command));
                Assert.Equal(0, Stored(plan).State);
                Assert.Equal(0, Stored(plan).IsBackUp);
            }

            // a plan done today is not run again
            Backup.time_Elapsed(null, null);
            // No new file is expected, so there is nothing to poll for; a fixed two-second wait
            // gives a second run time to write one.
            Thread.Sleep(2000);
            Assert.Single(Directory.GetFiles(daily.Command));
        }

        [Fact]
        public void BackupTimeRunsThePlanWhoseTimeIsGiven()
        {
            // Both are one-off plans whose ExecTime is a bare time; only the plan matching the
            // time passed to BackupTime runs and gets State 1.
            var plan = Plan(2, "08:30");
            var other = Plan(2, "09:30");

            new Backup().BackupTime("08:30", DateTime.Now.ToString("yyyy-MM-dd"));

            Assert.Single(WaitForFiles(plan.Command));
            Assert.Equal(1, Stored(plan).State);
            Assert.Equal(0, Stored(other).State);
        }

        [Fact]
        public void TimerGoesOnAfterATickThatCannotReadAPlan()
        {
            // An ExecTime that cannot be parsed makes the handler throw a FormatException to its
            // caller; the plan is then marked through UpdateBackupState by its stored Id before a
            // due daily plan is tried.
            var unreadable = Plan(0, "no time");
            Assert.ThrowsAny<FormatException>(() => Backup.time_Elapsed(null, null));
            new KnightConfig().UpdateBackupState(Stored(unreadable).Id);

            // Waits for the next minute when fewer than ten seconds are left, so the HH:mm taken
            // below still matches when the handler runs.
            if (DateTime.Now.Second >= 50)
                Thread.Sleep((61 - DateTime.Now.Second) * 1000);
            var daily = Plan(0, DateTime.Now.ToString("HH:mm"));
            Backup.time_Elapsed(null, null);
            Assert.Single(WaitForFiles(daily.Command));
        }

        [Fact]
        public void BackupTimeRunsWeeklyAndMonthlyPlansFromTheirStartDate()
        {
            // Both plans have an empty ExecTime, and BackupTime is given a start date shifted back
            // from today: three days makes neither plan due, seven days makes the weekly one due,
            // and a whole number of months makes the monthly one due.
            var monthly = Plan(3, "");
            var weekly = Plan(1, "");
            DateTime today = DateTime.Today;

            // three days after the start: neither is due
            new Backup().BackupTime("", today.AddDays(-3).ToString("yyyy-MM-dd"));
            Thread.Sleep(2000);
            Assert.Empty(Directory.GetFiles(weekly.Command));
            Assert.Empty(Directory.GetFiles(monthly.Command));

            // a week after the start: the weekly plan alone
            new Backup().BackupTime("", today.AddDays(-7).ToString("yyyy-MM-dd"));
            Assert.Single(WaitForFiles(weekly.Command));
            Assert.Equal(1, Stored(weekly).IsBackUp);
            Assert.Empty(Directory.GetFiles(monthly.Command));

            // started on this day of the month in January last year: the monthly plan, with no weekly plan before it
            new Backup().BackupTime("", new DateTime(today.Year - 1, 1, today.Day).ToString("yyyy-MM-dd"));
            // January has 31 days, so new DateTime(year - 1, 1, today.Day) is valid on any day of
            // the month and always lies a whole number of months back.
            Assert.Single(WaitForFiles(monthly.Command));
            Assert.Equal(1, Stored(monthly).IsBackUp);
        }

        [Fact]
        public void DataBaseBakFailsForAnUnknownDatabaseAndWithoutSqlServer()
        {
            string dir = TestEnv.NewDir();
            // DataBaseBak returns false, and leaves no file, for a MySQL database that does not
            // exist and for the MsSQL controller on a host without SQL Server; dumping the real
            // database writes a plain SQL file.
            Assert.False(DataBaseController.GetInstance(DatabaseType.MySQL).DataBaseBak("knight_no_such_db", dir + "/a.bak", false));
            Assert.False(DataBaseController.GetInstance(DatabaseType.MsSQL).DataBaseBak(Db, dir + "/b.bak", false));
            Assert.Empty(Directory.GetFiles(dir));

            Assert.True(DataBaseController.GetInstance(DatabaseType.MySQL).DataBaseBak(Db, dir + "/c.sql", false));
            Assert.Contains("CREATE DATABASE", File.ReadAllText(dir + "/c.sql"));
        }
    }
}
