/*
 * Shows a summary of the server's system information (machine, OS, CPU, disk and memory) in
 * literals and a disk-usage progress bar. Page_Load takes the information from the application
 * cache and fetches it from the server wrapper only when the cache entry is missing. DisPlayInfo
 * then copies each field into its control.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Cysafen.Knight.KnightWeb;
using Cysafen.Knight.KnightWeb.ServerManager;
using Cysafen.Knight.KnightWeb.KnightServer;

namespace Cysafen.Knight.KnightWeb.ServerManager
{
    public class ServerSummary : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Literal limachineName;
        protected Literal liosVision;
        protected Literal lirunTime;
        protected Literal liipAddress;
        protected Literal licpuType;
        protected Literal licpuCount;
        protected Literal lihardDiskType;
        protected Literal lihardDiskRemain;
        protected Literal lihardDiskTotal;
        protected Literal limemoryAvail;
        protected Literal limemoryTotal;
        protected Literal livirtualMemoryAvail;
        protected Literal livirtualMemoryTotal;
        protected Cysafen.Knight.KnightWeb.Controls.ProgressBar pbToatl;
        protected Literal LTotal;

        SystemInformation info;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The entry expires an absolute 30 minutes after insertion with no sliding window, so
            // each request in that span reads the same object and the figures may be up to that
            // old.
            if (Cache["sysInfo"] == null)
            {
                info = InnerSvrCls.Instance.SysInfo();
                Cache.Insert("sysInfo", info, null, DateTime.Now.AddMinutes(30), TimeSpan.Zero);
            }
            else
            {
                info = (SystemInformation)Cache["sysInfo"];
            }

            DisPlayInfo(info);
        }

        private void DisPlayInfo(SystemInformation info)
        {
            limachineName.Text = info.MachineName;
            liipAddress.Text = info.IpAddress;
            liosVision.Text = info.OsVersion;
            licpuCount.Text = info.CpuCount.ToString();
            licpuType.Text = info.CpuType;
            lihardDiskTotal.Text = info.HardDiskTotal.ToString();
            lihardDiskType.Text = info.HardDiskType;
            limemoryTotal.Text = info.MemoryTotal.ToString();
            livirtualMemoryTotal.Text = info.VirtualMemoryTotal.ToString();
            lirunTime.Text = info.RunTime.ToString();
            lihardDiskRemain.Text = info.HardDiskRemain.ToString();
            limemoryAvail.Text = info.MemoryAvail.ToString();
            livirtualMemoryAvail.Text = info.VirtualMemoryAvail.ToString();
            pbToatl.MaxValue = info.HardDiskTotal;
            // The bar shows used space: for example, a total of 500 and a remainder of 120 give a
            // MaxValue of 500 and a Value of 380.
            pbToatl.Value = info.HardDiskTotal - info.HardDiskRemain;
            // Remaining and total are printed as the info object holds them, and the text labels
            // them as GB without converting them.
            LTotal.Text = string.Format("{0}GB可用,共{1}GB", info.HardDiskRemain,info.HardDiskTotal);
        }
    }
}
