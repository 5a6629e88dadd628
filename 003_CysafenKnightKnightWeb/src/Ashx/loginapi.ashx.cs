/*
 * Handles a login request posted as form or query values. It reads the act parameter, and for
 * act=login it does three things in order. It refuses a repeat login by the id already stored in
 * the session. It compares the posted MAC with the configured limit when one is set. It then asks
 * InnerSvrCls to verify the credentials. On success the login id is stored in Session["UserName"],
 * which the other pages read when writing their log lines. Every path writes a JSON-like string
 * with unquoted keys to the response. Unknown acts and caught exceptions return the default
 * failure text.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using Cysafen.Knight.KnightWeb.Common;
using Cysafen.Knight.WebServicesHelp;
namespace Cysafen.Knight.KnightWeb.Ashx
{
    /// <summary>
    /// Summary description for login
    /// </summary>
    public class login : IHttpHandler, IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            HttpRequest request = context.Request;
            HttpResponse response = context.Response;
            // Lower-cased and trimmed, so 'LOGIN' and 'login ' both select the login case.
            string act = request["act"].ToLower().Trim();
            // Default reply: it reaches the final Write for any act other than login and whenever
            // the try block throws.
            string json = "{success:false,msg:'未知错误!'}";
            switch (act)
            {
                case "login":
                    string loginId = context.Request["loginId"].Trim();
                    //检验用户已经登录不能重登录
                    if (loginId.Equals(context.Session["UserName"]))
                    {
                        json = "{success:false,msg:'用户" + loginId + "已经登录，不能重复登录!'}";
                        context.Response.Write(json);
                        return;
                    }

                    string pwd = context.Request["password"].Trim();
                    string mac = context.Request["mac"].Trim();
                    //检验该计算机是否是授权计算机
                    string authMac = null;
                    try
                    {
                        authMac = Configuration.GetLimitMAC();
                        // A null or empty configured MAC turns the check off; otherwise the posted
                        // value must match exactly, including letter case.
                        if (!string.IsNullOrEmpty(authMac))
                        {
                            if (!authMac.Equals(mac))
                            {
                                json = "{success:false,msg:'MAC地址错误！'}";
                                response.Write(json);
                                return;
                            }
                        }
                        bool result = InnerSvrCls.Instance.AdminLogin(loginId, pwd);
                        log4net.ILog logger = log4net.LogManager.GetLogger(typeof(login));
                        log4net.Config.XmlConfigurator.Configure();
                        if (result)
                        {
                            logger.Info(string.Format("[{0}]-->登录成功", loginId));
                        }
                        else
                        {
                            logger.Warn(string.Format("[{0}]-->尝试登录", loginId));
                        }
                        // Shutting the repository down closes its appenders after the single log
                        // line; the next request configures log4net again before logging.
                        logger.Logger.Repository.Shutdown();

                        if (result)
                        {
                            // Only a successful login sets the session key that is checked above
                            // and used by other pages for audit logging.
                            context.Session["UserName"] = loginId;
                        }
                        json = result ? "{success:true}" : "{success:false,msg:'帐号或者密码输入错误,请重新输入!'}";
                    }
                    catch (Exception)
                    {
                        // An exception from the MAC lookup, the login call or logging clears the
                        // session user, so the reply stays the default failure and no one is left
                        // logged in.
                        context.Session.Remove("UserName");
                    }
                    break;
                default:
                    break;
            }
            response.Write(json);
        }


        public bool IsReusable
        {
            get
            {
                // Returning false makes ASP.NET create a new handler instance for each request.
                return false;
            }
        }
    }
}
