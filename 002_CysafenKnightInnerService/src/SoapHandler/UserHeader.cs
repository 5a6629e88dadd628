/*
 * SOAP header carrying a user name and password, which InService reads into UserHeaderValue.
 */
using System.Web.Services.Protocols;

namespace Cysafen.Knight.InnerService.SoapHandler
{
    /// <summary>
    /// 调用服务的用户名、密码(由KnightSoapExtension验证)
    /// </summary>
    public class UserHeader : SoapHeader
    {
        public string UserName;
        public string Password;
    }
}
