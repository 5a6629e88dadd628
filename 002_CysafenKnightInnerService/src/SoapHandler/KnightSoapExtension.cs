/*
 * Rejects SOAP calls unless they carry a user name and password header with the expected values,
 * checking the headers once the request has been deserialized. Initialize does not use the type
 * returned as the initializer.
 */
using System;
using System.Web;
using System.Web.Services.Protocols;

namespace Cysafen.Knight.InnerService.SoapHandler
{
    public class KnightSoapExtension : SoapExtension
    {
        public override object GetInitializer(Type serviceType)
        {
            return GetType();
        }

        public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute)
        {
            return null;
        }

        public override void Initialize(object initializer)
        {
        }

        public override void ProcessMessage(SoapMessage message)
        {
            // Only this stage is checked, because the incoming headers are available at it. Every
            // other stage passes through.
            if (message.Stage == SoapMessageStage.AfterDeserialize)
            {
                var result = false;
                foreach (var item in message.Headers)
                {
                    if (item is UserHeader)
                    {
                        var uheader = (UserHeader)item;
                        if (uheader.UserName == "KnightWebServiceUserName" && uheader.Password == "SERVICE_PASSWORD_PLACEHOLDER")
                        {
                            result = true;

                            break;
                        }
                    }
                }

                // If no header matched, including when no headers were sent, the call fails with
                // this exception.
                if (!result)
                {
                    throw new Exception("用户名、密码错误");
                }
            }
        }
    }
}
