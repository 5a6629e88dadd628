<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FtpSetting.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.ServerBuild.FtpSetting" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>FTP设置</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>FTP设置</h3>
    <p>Serv-U的版本和路径见<a href="IisInstall.aspx">安装</a>页面;站点的FTP帐号见<a href="../SiteManager/SiteList.aspx">站点列表</a>。</p>
    </form>
</body>
</html>
