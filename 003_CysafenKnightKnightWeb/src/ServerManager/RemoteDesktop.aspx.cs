/*
 * Shows whether remote desktop is enabled and on which port, lets the user toggle it and edits the
 * port, all through the shared server object held in a field. Page_Load hides both result labels
 * and refreshes the display on every request. The click handlers run afterwards, show their result
 * and refresh again after a change. The toggle button's caption doubles as the command sent to the
 * server.
 */
using System;
using log4net;

namespace Cysafen.Knight.KnightWeb.ServerManager
{
    public partial class RemoteDesktop : System.Web.UI.Page
    {
        /// <summary>
        /// InnerSvrCls.Instance is read once per page instance and used as an InService for every
        /// call.
        /// </summary>
        Cysafen.Knight.KnightWeb.KnightServer.InService inservice = InnerSvrCls.Instance;
        protected void Page_Load(object sender, EventArgs e)
        {
            liChange.Visible = false;
            liStateTip.Visible = false;
            Display();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            liChange.Visible = true;
            int port;
            // Text that does not parse as an integer makes no edit attempt and sets no new message
            // text.
            if (int.TryParse(txtPort.Text.Trim(), out port))
            {
                if (RemoteDesktopPortEdit(port))
                {
                    liChange.Text = "修改成功";
                    Display();
                }
                else
                {
                    liChange.Text = "修改失败";
                }
            }
        }

        protected void btnState_Click(object sender, EventArgs e)
        {
            // Display sets the caption to the action opposite the current state: "关闭" when remote
            // desktop is on and "开启" when it is off. That caption is passed on here and reused in
            // the result message.
            string msg = btnState.Text;
            if (RemoteDesktopConfig(msg))
            {
                Display();
                liStateTip.Visible = true;
                liStateTip.Text = msg + "成功";

                //记录日志
                ILog _log = LogManager.GetLogger(typeof(FirewalManager));
                log4net.Config.XmlConfigurator.Configure();
                _log.Info(string.Format("[{0}] --{1}远程桌面成功", Session["UserName"].ToString(), msg));
                _log.Logger.Repository.Shutdown();
            }
            else
            {
                liStateTip.Visible = true;
                liStateTip.Text = msg + "失败";

                //记录日志
                ILog _log = LogManager.GetLogger(typeof(FirewalManager));
                log4net.Config.XmlConfigurator.Configure();
                _log.Info(string.Format("[{0}] --{1}远程桌面失败", Session["UserName"].ToString(), msg));
                _log.Logger.Repository.Shutdown();
            }
        }

        /// <summary>
        /// 加载页面信息
        /// </summary>
        private void Display()
        {
            if (inservice.RemoteDesktopState())
            {
                liState.Text = "开启";
                btnState.Text = "关闭";
            }
            else
            {
                liState.Text = "关闭";
                btnState.Text = "开启";
            }
            liPort.Text = inservice.RemoteDesktopPort().ToString();
        }

        /// <summary>
        /// 开启或关闭远程桌面
        /// </summary>
        /// <param name="msg">控制</param>
        /// <returns></returns>
        private bool RemoteDesktopConfig(string msg)
        {
            // Maps the caption to true for "开启" and false for "关闭"; any other text returns false
            // without calling the server.
            if (msg == "开启")
            {
               return inservice.RemoteDesktopConfig(true); 
               
            }
            else if (msg == "关闭")
            {
              return inservice.RemoteDesktopConfig(false);  
            }
            return false;
        }

        /// <summary>
        /// 修改端口
        /// </summary>
        /// <param name="port">需要修改的端口</param>
        /// <returns></returns>
        private bool RemoteDesktopPortEdit(int port)
        {
             // Returns the server's edit result unchanged.
             if(inservice.RemoteDesktopPortEdt(port))
             {
                 return true;
             }
             return false;
        }
    }
}
