<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ServerMonitor.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.ServerManager.ServerMonitor" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>服务器监控</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>服务器监控</h3>
    <table>
        <tr><td>CPU使用率(%)</td><td id="cpu"></td></tr>
        <tr><td>物理内存已用(MB)</td><td id="memory"></td></tr>
        <tr><td>虚拟内存已用(MB)</td><td id="virtualmemory"></td></tr>
        <tr><td>硬盘读(KB/s)</td><td id="diskread"></td></tr>
        <tr><td>硬盘写(KB/s)</td><td id="diskwrite"></td></tr>
        <tr><td>网络发送(KB/s)</td><td id="netsend"></td></tr>
        <tr><td>网络接收(KB/s)</td><td id="netrecv"></td></tr>
        <tr><td>硬盘空间(已用GB,共GB)</td><td><pre id="disk"></pre></td></tr>
    </table>
    <script type="text/javascript">
        function load(url, id) {
            var xhr = new XMLHttpRequest();
            xhr.onload = function () { document.getElementById(id).innerHTML = xhr.responseText; };
            xhr.open("GET", url + (url.indexOf("?") < 0 ? "?" : "&") + "t=" + new Date().getTime(), true);
            xhr.send();
        }
        function refresh() {
            var ids = ["cpu","memory","virtualmemory","diskread","diskwrite","netsend","netrecv"];
            for (var i = 0; i < ids.length; i++) load("../Ashx/ServerMonitor.ashx?monitor=" + ids[i], ids[i]);
            load("../Ashx/DiskChart.ashx", "disk");
        }
        refresh();
        setInterval(refresh, 3000);
    </script>
    </form>
</body>
</html>
