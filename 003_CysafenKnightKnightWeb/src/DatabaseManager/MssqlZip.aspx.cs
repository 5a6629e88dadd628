/*
 * Lets a user pick an MS SQL database from a dropdown and have the server wrapper compress it,
 * reporting the result on a label and logging it. On the first load, Page_Load fills the dropdown
 * from the database list. On a button postback, btnZip_Click reads the selection and calls the
 * compress operation, and on success it also updates the database status. The message label is
 * cleared on every request so an earlier result does not carry over.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Cysafen.Knight.KnightWeb.DatabaseManager;
using log4net;

namespace Cysafen.Knight.KnightWeb.DatabaseManager
{
    public class MssqlZip : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected DropDownList ddlDatabase;
        protected Button btnZip;
        protected Label lblMsg;

        protected void Page_Load(object sender, EventArgs e)
        {
            lblMsg.Text = string.Empty;
            // Binding only on the first load keeps the user's selection across postbacks, because
            // rebinding clears the items and would reset SelectedValue.
            if (!Page.IsPostBack)
            {
                BindDDLDatabase(InnerSvrCls.Instance.Databases(KnightServer.DatabaseType.MsSQL));
            }
        }

        public void BindDDLDatabase(DataSet ds)
        {
            ddlDatabase.Items.Clear();
            // This leading item has an empty value, which btnZip_Click treats as nothing chosen.
            // AppendDataBoundItems keeps it ahead of the bound rows.
            ddlDatabase.Items.Add(new ListItem("选择数据库", ""));
            ddlDatabase.AppendDataBoundItems = true;
            // Each row's "name" column supplies both the shown text and the value later passed on
            // as databaseName.
            ddlDatabase.DataTextField = "name";
            ddlDatabase.DataValueField = "name";
            ddlDatabase.DataSource = ds;
            ddlDatabase.DataBind();
        }

        protected void btnZip_Click(object sender, EventArgs e)
        {
            string databaseName = ddlDatabase.SelectedValue;
            if (string.IsNullOrEmpty(databaseName))
            {
                lblMsg.ForeColor = System.Drawing.Color.Red;
                lblMsg.Text = "请选择数据库";
                return;
            }
            if (InnerSvrCls.Instance.DataBaseZip(KnightServer.DatabaseType.MsSQL, databaseName))
            {
                lblMsg.ForeColor = System.Drawing.Color.Green;
                lblMsg.Text = "压缩成功";
                
                //修改数据库状态
                InnerSvrCls.Instance.DatabaseStatus(KnightServer.DatabaseType.MsSQL, true);

                //写日志
                ILog objLog = LogManager.GetLogger(typeof(MssqlZip));
                log4net.Config.XmlConfigurator.Configure();
                objLog.Info(string.Format("[{0}] -- 压缩MMSQL数据库{1} 成功", Session["UserName"].ToString(), databaseName));
                objLog.Logger.Repository.Shutdown();
            }
            else
            {
                lblMsg.ForeColor = System.Drawing.Color.Red;
                lblMsg.Text = "操作失败";
                ILog objLog = LogManager.GetLogger(typeof(MssqlZip));
                log4net.Config.XmlConfigurator.Configure();
                objLog.Info(string.Format("[{0}] -- 压缩MMSQL数据库{1} 失败", Session["UserName"].ToString(), databaseName));
                objLog.Logger.Repository.Shutdown();
            }
        }
    }
}
