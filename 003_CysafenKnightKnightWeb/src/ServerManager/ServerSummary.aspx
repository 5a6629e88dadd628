<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ServerSummary.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.ServerManager.ServerSummary" %>
<%@ Register TagPrefix="knight" Namespace="Cysafen.Knight.KnightWeb.Controls" Assembly="Cysafen.Knight.KnightWeb" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>服务器概况</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>服务器概况</h3>
    <table>
        <tr><td>计算机名</td><td><asp:Literal ID="limachineName" runat="server" /></td></tr>
        <tr><td>IP地址</td><td><asp:Literal ID="liipAddress" runat="server" /></td></tr>
        <tr><td>操作系统</td><td><asp:Literal ID="liosVision" runat="server" /></td></tr>
        <tr><td>运行时间</td><td><asp:Literal ID="lirunTime" runat="server" /> 分钟</td></tr>
        <tr><td>CPU</td><td><asp:Literal ID="licpuType" runat="server" /> × <asp:Literal ID="licpuCount" runat="server" /></td></tr>
        <tr><td>硬盘</td><td><asp:Literal ID="lihardDiskType" runat="server" />,可用 <asp:Literal ID="lihardDiskRemain" runat="server" /> GB,共 <asp:Literal ID="lihardDiskTotal" runat="server" /> GB</td></tr>
        <tr><td>物理内存</td><td>可用 <asp:Literal ID="limemoryAvail" runat="server" /> MB,共 <asp:Literal ID="limemoryTotal" runat="server" /> MB</td></tr>
        <tr><td>虚拟内存</td><td>可用 <asp:Literal ID="livirtualMemoryAvail" runat="server" /> MB,共 <asp:Literal ID="livirtualMemoryTotal" runat="server" /> MB</td></tr>
        <tr><td>硬盘使用</td><td><knight:ProgressBar ID="pbToatl" runat="server" /><asp:Literal ID="LTotal" runat="server" /></td></tr>
    </table>
    </form>
</body>
</html>
