<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Welcome.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.Welcome" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>欢迎</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>欢迎</h3>
    <p>欢迎使用服务器管理面板。请从左侧菜单选择要管理的项目。</p>
    </form>
</body>
</html>
