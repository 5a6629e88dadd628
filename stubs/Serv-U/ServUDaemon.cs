// Stand-in for Serv-U 6's ServUDaemon.exe (the Serv-U FTP server service): a
// placeholder that only runs until stopped and carries Serv-U's file version;
// it serves nothing. stubs/setup compiles it to ServUDaemon.exe (run by mono).
[assembly: System.Reflection.AssemblyTitle("Serv-U FTP Server")]
[assembly: System.Reflection.AssemblyFileVersion("6.4.0.6")]
[assembly: System.Reflection.AssemblyVersion("6.4.0.6")]

static class ServUDaemon
{
    static void Main()
    {
        System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
    }
}
