using System.IO;
using Cysafen.Knight.Core.System;
using Cysafen.Knight.Core.WebComponent;
using Xunit;

namespace Cysafen.Knight.Tests.Core
{
    public class FtpManagerTests
    {
        [Fact]
        public void InstallRegistersTheServiceThatExistGetPathAndGetVersionFind()
        {
            FtpManager ftp = FtpManager.Instance;
            Assert.False(SystemService.ExistService("Serv-U"), "a Serv-U service is already registered");
            Assert.False(ftp.Exist());
            Assert.Equal("", ftp.GetPath());

            string dir = TestEnv.NewDir();
            File.Copy(typeof(FtpManager).Assembly.Location, dir + "/ServUDaemon.exe");
            string winDir = TestEnv.ToWindows(dir);
            try
            {
                Assert.True(ftp.Install(winDir));
                Assert.True(ftp.Exist());
                Assert.Equal(winDir, ftp.GetPath());
                Assert.Equal("1.0.0", ftp.GetVersion());
                Assert.Contains(winDir + "\\ServUDaemon.exe", Command.RunCommand("sc qc Serv-U"));
            }
            finally
            {
                Assert.True(ftp.Uninstall());
            }
            Assert.False(ftp.Exist());
        }
    }
}
