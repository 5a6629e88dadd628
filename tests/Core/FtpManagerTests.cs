/*
 * Checks FtpManager against the installed FTP server service. It reads the service folder and
 * version, and after an uninstall every query must report nothing. The finally block installs it
 * again from the same folder so that later tests still find it running.
 */
using Cysafen.Knight.Core.System;
using Cysafen.Knight.Core.WebComponent;
using Xunit;

namespace Cysafen.Knight.Tests.Core
{
    public class FtpManagerTests
    {
        [Fact]
        public void FindsUninstallsAndInstallsServU()
        {
            FtpManager ftp = FtpManager.Instance;
            Assert.True(ftp.Exist(), "stubs/setup registers the Serv-U stand-in");
            string dir = ftp.GetPath();
            Assert.EndsWith(@"\stubs\Serv-U", dir);
            Assert.Equal("6.4.0", ftp.GetVersion());
            try
            {
                Assert.True(ftp.Uninstall());
                Assert.False(ftp.Exist());
                Assert.Equal("", ftp.GetPath());
                Assert.Equal("", ftp.GetVersion());
            }
            finally
            {
                Assert.True(ftp.Install(dir));
            }
            Assert.True(ftp.Exist());
            Assert.Equal(dir, ftp.GetPath());
            Assert.True(SystemService.IsRunning("Serv-U"));
            // sc qc prints the service configuration, and its binary path must point into the
            // folder given to Install.
            Assert.Contains(dir + @"\ServUDaemon.exe", Command.RunCommand("sc qc Serv-U"));
        }
    }
}
