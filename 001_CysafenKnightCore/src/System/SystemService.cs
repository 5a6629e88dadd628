/*
 * Checks Windows services by running "sc query" on the name and searching its text output: the
 * SERVICE_NAME marker means the service exists, and RUNNING means it is running.
 */
namespace Cysafen.Knight.Core.System
{
    /// <summary>
    /// 系统服务
    /// </summary>
    public class SystemService
    {
        public static bool ExistService(string serviceName)
        {
            return Command.RunCommand(string.Format("sc query \"{0}\"", serviceName)).Contains("SERVICE_NAME");
        }

        public static bool IsRunning(string serviceName)
        {
            return Command.RunCommand(string.Format("sc query \"{0}\"", serviceName)).Contains("RUNNING");
        }
    }
}
