<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Index.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.DatabaseManager.Index" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>数据库管理</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>数据库管理</h3>
    <ul>
        <li><a href="DatabaseService.aspx">数据库服务</a></li>
        <li>MySQL:<a href="MysqlIndex.aspx">数据库</a> | <a href="MysqlConfig.aspx">链接</a> | <a href="MysqlCreate.aspx">创建</a> | <a href="MysqlBackup.aspx">备份</a> | <a href="MysqlExecute.aspx">执行SQL</a></li>
        <li>MSSQL:<a href="MssqlIndex.aspx">数据库</a> | <a href="MssqlCreate.aspx">创建</a> | <a href="MssqlBackup.aspx">备份还原</a> | <a href="MssqlZip.aspx">收缩</a> | <a href="MssqlExecute.aspx">执行SQL</a></li>
    </ul>
    </form>
</body>
</html>
