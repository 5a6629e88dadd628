/*
 * Receives one posted file from the form field "Filedata" and saves it under ~/temp/ with its
 * original file name, creating the folder first when it is absent. It then logs the saved path
 * together with the session user name. Any exception answers with status 500 and a short text
 * body.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using log4net;
using log4net.Config;
namespace Cysafen.Knight.KnightWeb.DatabaseManager
{
    public class Upload : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                string dbName = Request["dbname"];
                //database operation type: upload and attach
                string opr = Request["opr"];
                HttpPostedFile file = Request.Files["Filedata"];
                string path = Server.MapPath("~/temp/");
                //.必须创建临时目录
                string localPath = path;
                if (!System.IO.Directory.Exists(localPath))
                {
                    System.IO.Directory.  CreateDirectory(localPath);
                }
                // Path.GetFileName keeps only the last segment of the client's name, so C:\a\b.mdf
                // is saved as ~/temp/b.mdf; a later upload with the same name replaces the earlier
                // file.
                string localName = path + System.IO.Path.GetFileName(file.FileName);
                file.SaveAs(localName);
                ILog logger = LogManager.GetLogger(typeof(Upload));
                log4net.Config.XmlConfigurator.Configure();
                logger.Info(string.Format("[{0}] --上传文件{1}", Session["UserName"].ToString(), localName));
                logger.Logger.Repository.Shutdown();
            }
            catch
            {
                Response.StatusCode = 500;
                Response.Write("An error occured");
                Response.End();
            }

        }


    }
}
