<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Processes.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.SystemTools.Processes" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>进程管理</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>进程管理</h3>
    <p>服务器的进程。</p>
    </form>
</body>
</html>
