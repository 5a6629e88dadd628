<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="index.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.ServerBuild.index" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>环境搭建</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>环境搭建</h3>
    <ul>
        <li><a href="install.aspx">安装</a></li>
        <li><a href="setting.aspx">设置</a></li>
    </ul>
    </form>
</body>
</html>
