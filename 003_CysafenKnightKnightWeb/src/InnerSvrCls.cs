using Microsoft.Win32;
using Cysafen.Knight.KnightWeb.KnightServer;
namespace Cysafen.Knight.KnightWeb
{
    /// <summary>
    /// 管理内部服务的连接
    /// </summary>
    public class InnerSvrCls
    {
        static InService innerSvr = new InService();
        static Cysafen.Knight.KnightWeb.SecuOptions.SecuOptions InSvr = new Cysafen.Knight.KnightWeb.SecuOptions.SecuOptions();
        static InnerSvrCls()
        {
            // GetPortNumber reads the registry on each call, so it runs twice here. A PortNumber
            // of 8080, for example, puts both services on port 8080.
            innerSvr.Url = string.Format("http://127.0.0.1:{0}/InnerService/InService.asmx", GetPortNumber());
            InSvr.Url = string.Format("http://127.0.0.1:{0}/InnerService/SecuOptions.asmx", GetPortNumber());

            // A timeout of -1 makes calls wait without limit, so a long backup or restore holds
            // the page request until the service answers.
            innerSvr.Timeout = -1;
            InSvr.Timeout = -1;

            UserHeader userHeader = new UserHeader();
            userHeader.UserName = "KnightWebServiceUserName";
            userHeader.Password = "SERVICE_PASSWORD_PLACEHOLDER";
            // This header object is sent with every call made through the proxy.
            innerSvr.UserHeaderValue = userHeader;

            Cysafen.Knight.KnightWeb.SecuOptions.UserHeader secuHeader = new Cysafen.Knight.KnightWeb.SecuOptions.UserHeader();
            secuHeader.UserName = "KnightWebServiceUserName";
            secuHeader.Password = "SERVICE_PASSWORD_PLACEHOLDER";
            InSvr.UserHeaderValue = secuHeader;
        }
        public static KnightServer.InService Instance
        {
            get
            {
                return innerSvr;
            }
        }
        public static Cysafen.Knight.KnightWeb.SecuOptions.SecuOptions Ins
        {
            get
            {
                return InSvr;
            }
        }
        #region 获取端口号
        /// <summary>
        /// 获取端口号
        /// </summary>
        /// <returns></returns>
        private static int GetPortNumber()
        {
            int portNumber = 0;
            object obj = GetValue("PortNumber");
            if (obj != null)
            {
                // A missing value, non-numeric text or a number of zero or less all leave
                // portNumber at or below 0. Each of these selects the default port 52188.
                int.TryParse(obj.ToString(), out portNumber);
            }
            if (portNumber <= 0)
            {
                return 52188;
            }
            return portNumber;
        }
        /// <summary>
        /// 取值
        /// </summary>
        /// <param name="key"></param>
        private static object GetValue(string key)
        {
            object obj = null;
            string subKeyName = string.Format(@"SYSTEM\CurrentControlSet\Services\{0}", "KnightService");
            // OpenSubKey returns null when the service's key is absent. Null is then returned, so
            // the default port applies.
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(subKeyName);
            if (rk != null)
            {
                obj = rk.GetValue(key);
                rk.Close();
            }
            return obj;
        }
        #endregion
    }
}
