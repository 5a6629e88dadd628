/*
 * Wires a repeating timer to Backup.time_Elapsed at application start and starts SystemMonitor;
 * the static field keeps the timer referenced for as long as the application runs.
 */
using System;
using System.Timers;
using Cysafen.Knight.Core.Database;
using Cysafen.Knight.InnerService.Helper;

namespace Cysafen.Knight.InnerService
{
    public class Global : System.Web.HttpApplication
    {
        private static Timer _backupTimer;

        protected void Application_Start(object sender, EventArgs e)
        {
            //每30秒检查一次定时备份
            _backupTimer = new Timer(30000);
            _backupTimer.Elapsed += new ElapsedEventHandler(Backup.time_Elapsed);
            _backupTimer.Start();
            //开始采集系统监控数据
            SystemMonitor.Start();
        }
    }
}
