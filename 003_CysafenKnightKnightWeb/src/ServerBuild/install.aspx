<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="install.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.ServerBuild.install" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>安装</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>安装</h3>
    <ul>
        <li><a href="IisInstall.aspx">IIS环境</a></li>
        <li><a href="ApacheInstall.aspx">Apache环境</a></li>
        <li><a href="NginxInstall.aspx">Nginx环境</a></li>
    </ul>
    </form>
</body>
</html>
