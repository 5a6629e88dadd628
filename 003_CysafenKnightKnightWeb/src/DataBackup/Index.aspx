<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Index.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.DataBackup.Index" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>数据备份</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>数据备份</h3>
    <p>数据库备份:<a href="../DatabaseManager/MysqlBackup.aspx">MySQL备份</a> | <a href="../DatabaseManager/MssqlBackup.aspx">MSSQL备份</a></p>
    </form>
</body>
</html>
