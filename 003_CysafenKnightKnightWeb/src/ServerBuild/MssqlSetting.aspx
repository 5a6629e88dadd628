<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MssqlSetting.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.ServerBuild.MssqlSetting" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>MSSQL设置</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>MSSQL设置</h3>
    <p>MSSQL服务的启动和停止见<a href="../DatabaseManager/DatabaseService.aspx">数据库服务</a>。</p>
    </form>
</body>
</html>
