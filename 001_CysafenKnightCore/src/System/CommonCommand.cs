namespace Cysafen.Knight.Core.System
{
    /// <summary>
    /// 常用命令
    /// </summary>
    public class CommonCommand
    {
        public static bool StartService(string serviceName)
        {
            return Command.RunCommand(string.Format("sc start \"{0}\"", serviceName)).Contains("RUNNING");
        }

        public static bool StopService(string serviceName)
        {
            return Command.RunCommand(string.Format("sc stop \"{0}\"", serviceName)).Contains("STOPPED");
        }

        public static bool DeleteService(string serviceName)
        {
            return Command.RunCommand(string.Format("sc delete \"{0}\"", serviceName)).Contains("SUCCESS");
        }
    }
}
