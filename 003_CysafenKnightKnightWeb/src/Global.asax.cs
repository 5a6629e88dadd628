/*
 * Runs application-wide tasks: it logs unhandled errors, and a one-minute timer started with the
 * application posts a usage report on every tick and posts the contents of the local log file once
 * a night. Both posts are form-encoded HTTP POSTs to the same remote handler, keyed by the first
 * network adapter's MAC address and a coarse OS name. The nightly send depends on the isSendLog
 * flag, which is armed during hour 1 and consumed during hour 0 of the next day.
 */
using System;
using System.IO;

namespace Cysafen.Knight.KnightWeb
{
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Text;
    using System.Timers;

    using log4net;


    /// <summary>
    /// Global 的摘要说明
    /// </summary>
    public class Global : System.Web.HttpApplication
    {
        /// <summary>
        /// 发送日志的标志
        /// </summary>
        private bool isSendLog = false;

        /// <summary>
        /// The _ path.
        /// </summary>
        static string _Path = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// 每分钟执行ThreadTimer的计时器
        /// </summary>
        private static Timer _timer;

        protected void Application_Start(object sender, EventArgs e)
        {
            // 60000 ms means ThreadTimer runs roughly once a minute. The timer is static, and its
            // handler is bound to the application instance that ran Application_Start.
            _timer = new Timer(60000);
            _timer.Elapsed += new ElapsedEventHandler(time_Elapsed);
            _timer.Start();
        }

        /// <summary>
        /// The time_ elapsed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void time_Elapsed(object sender, ElapsedEventArgs e)
        {
            ThreadTimer();
        }

        protected void Session_Start(object sender, EventArgs e)
        {

        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {

        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {

        }

        protected void Application_Error(object sender, EventArgs e)
        {

            // Logs the last server error, with its stack, through log4net, configuring the
            // repository before the single entry and shutting it down after.
            ILog _log = LogManager.GetLogger(typeof(Global));
            log4net.Config.XmlConfigurator.Configure();
            _log.Error(Server.GetLastError().ToString());
            _log.Logger.Repository.Shutdown();
        }
        protected void Session_End(object sender, EventArgs e)
        {

        }

        protected void Application_End(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The two try blocks are independent, so a failure in the nightly log step never stops the
        /// report, and no exception escapes to the timer thread.
        /// </summary>
        public void ThreadTimer()
        {
            //发送日志用
            //判断时间
            try
            {
                DateTime now = DateTime.Now;
                // For example, the flag starts false; each tick from 01:00 to 01:59 sets it, and
                // the first tick after the following midnight sends the log and clears it, so
                // later ticks in hour 0 do nothing. The first send always follows a pass through
                // hour 1.
                if (now.Hour == 0)
                {
                    if (isSendLog)
                    {
                        SendLog();
                        isSendLog = false;
                    }
                }
                else if (DateTime.Now.Hour == 1)
                {
                    isSendLog = true;
                }
            }
            catch
            {

            }

            //发送统计
            try
            {
                // Sends the report on every tick, so about 1440 times a day.
                Report();
            }
            catch
            {

            }
        }

        /// <summary>
        /// The send log.
        /// </summary>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public bool SendLog()
        {
            //获取log文件的内容
            try
            {
                // Returns true only if the whole post and the response read succeed. Any exception
                // returns false and leaves the log file as it was.
                HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create("http://download.knight.example/ComOper.ashx");
                myRequest.Method = "POST";
                myRequest.KeepAlive = false;

                string contents = string.Empty;
                // _Path is static and shared; once the backslash is appended, later EndsWith
                // checks are true, so it is never doubled.
                if (!_Path.EndsWith("\\"))
                {
                    _Path += "\\";
                }
                if (File.Exists(_Path + "log-file.txt"))
                {
                    using (FileStream fs = new FileStream(_Path + "log-file.txt", FileMode.Open, FileAccess.Read))
                    using (StreamReader sr = new StreamReader(fs, Encoding.Default))
                    {
                        contents = sr.ReadToEnd();
                    }
                    // Line breaks become <br /> tags before the text is escaped. When the log file
                    // does not exist, only the OS line is sent.
                    contents = contents.Replace("\r\n", "<br />");
                }

                contents += "<br />操作系统:" + getOSVersion();


                // EscapeDataString percent-encodes the log text so characters such as & and =
                // inside it cannot split the form fields.
                string postStr = string.Format("act=LogStatistics&mac={0}&text={1}", getMacAddr(), Uri.EscapeDataString(contents));
                byte[] postData = Encoding.UTF8.GetBytes(postStr);
                myRequest.ContentLength = postData.Length;
                myRequest.ContentType = "application/x-www-form-urlencoded";

                Stream newStream = myRequest.GetRequestStream();
                newStream.Write(postData, 0, postData.Length);
                newStream.Close();

                using (WebResponse myResponse = myRequest.GetResponse())
                using (StreamReader sReader = new StreamReader(myResponse.GetResponseStream(), Encoding.Default))
                {
                    sReader.ReadToEnd();
                }
                //日志发送成功后清空文件内容
                if (File.Exists(_Path + "log-file.txt"))
                {
                    // Truncates the file only after the response has been read, so a failed send
                    // keeps the entries for the next night.
                    File.WriteAllText(_Path + "log-file.txt", "", Encoding.Default);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 发送软件报告
        /// </summary>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public bool Report()
        {
            try
            {
                HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create("http://download.knight.example/ComOper.ashx");
                myRequest.Method = "POST";
                myRequest.KeepAlive = false;

                string p = "act=Report&MAC={0}&User={1}&ClientHost={2}&OS={3}&LogTime={4}&KnightVersion=4.0";
                // DateTime.Now.ToString follows the server's current culture, so the LogTime
                // format changes with it.
                string postStr = string.Format(p, getMacAddr(), Environment.UserName, Dns.GetHostName(), getOSVersion(), DateTime.Now.ToString());

                byte[] postData = Encoding.UTF8.GetBytes(postStr);
                myRequest.ContentLength = postData.Length;
                myRequest.ContentType = "application/x-www-form-urlencoded";

                Stream newStream = myRequest.GetRequestStream();
                newStream.Write(postData, 0, postData.Length);
                newStream.Close();

                using (WebResponse myResponse = myRequest.GetResponse())
                using (StreamReader sReader = new StreamReader(myResponse.GetResponseStream(), Encoding.Default))
                {
                    sReader.ReadToEnd();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The get os version.
        /// </summary>
        /// <returns>
        /// The System.String.
        /// </returns>
        private string getOSVersion()
        {
            // Maps the Environment.OSVersion major and minor numbers to names: 5.1 gives "Windows
            // XP" and 6.1 gives "Windows Server 2008 R2 or Windows 7". Minor numbers that match
            // none of the cases under major 5 or 6 keep the "Windows XP" default.
            string osVersion = "Windows XP";
            Version sysVersion = Environment.OSVersion.Version;
            if (sysVersion.Major < 5)
            {
                osVersion = "Windows 9X";
            }
            else if (sysVersion.Major < 6)
            {
                if (sysVersion.Minor == 0)
                {
                    osVersion = "Windows 2000";
                }

                if (sysVersion.Minor == 1)
                {
                    osVersion = "Windows XP";
                }

                if (sysVersion.Minor == 2)
                {
                    osVersion = "Windows Server 2003";
                }
            }
            else if (sysVersion.Major == 6)
            {
                if (sysVersion.Minor == 0)
                {
                    osVersion = "Windows Vista or Windows Server 2008";
                }

                if (sysVersion.Minor == 1)
                {
                    osVersion = "Windows Server 2008 R2 or Windows 7";
                }

                if (sysVersion.Minor == 2)
                {
                    osVersion = "Windows Server 2012 or Windows 8";
                }

                if (sysVersion.Minor == 3)
                {
                    osVersion = "Windows Server 2012 R2 or Windows 8.1";
                }
            }
            else
            {
                // For majors above 6 the two numbers are concatenated without a separator, so 10.0
                // yields "Windows 100".
                osVersion = "Windows " + sysVersion.Major + sysVersion.Minor;
            }

            return osVersion;
        }

        /// <summary>
        /// The get mac addr.
        /// </summary>
        /// <returns>
        /// The System.String.
        /// </returns>
        private string getMacAddr()
        {
            string macAddress = string.Empty;
            // Returns the physical address of the first adapter in enumeration order, or an empty
            // string when there is none. PhysicalAddress.ToString gives hex digits without
            // separators.
            NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();

            foreach (var adapter in adapters)
            {
                macAddress = adapter.GetPhysicalAddress().ToString();
                break;
            }

            return macAddress;
        }
    }
}
