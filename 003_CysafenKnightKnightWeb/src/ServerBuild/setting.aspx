<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="setting.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.ServerBuild.setting" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>设置</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>设置</h3>
    <ul>
        <li><a href="iissetting.aspx">IIS</a></li>
        <li><a href="ApacheSetting.aspx">Apache</a></li>
        <li><a href="Nginx.aspx">Nginx</a></li>
        <li><a href="MysqlSetting.aspx">MySQL</a></li>
        <li><a href="MssqlSetting.aspx">MSSQL</a></li>
        <li><a href="FtpSetting.aspx">FTP</a></li>
    </ul>
    </form>
</body>
</html>
