<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MysqlConfig.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.DatabaseManager.MysqlConfig" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>MySQL链接</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>MySQL链接</h3>
    <p>服务器:<asp:TextBox ID="txtServer" runat="server" Text="127.0.0.1" /></p>
    <p>端口:<asp:TextBox ID="txtPort" runat="server" Text="3306" /></p>
    <p>用户名:<asp:TextBox ID="txtUserName" runat="server" /></p>
    <p>密码:<asp:TextBox ID="txtUsePwd" runat="server" TextMode="Password" /></p>
    <p>链接名称:<asp:TextBox ID="txtNick" runat="server" /></p>
    <p><asp:Button ID="btnConnect" runat="server" Text="链接" OnClick="btnConnect_Click" /> <asp:Label ID="lblMsg" runat="server" /></p>
    </form>
</body>
</html>
