<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FirewalManager.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.ServerManager.FirewalManager" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>防火墙</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>防火墙</h3>
    <p>防火墙状态:<asp:Literal ID="lState" runat="server" /></p>
    <p><asp:Button ID="btnOpen" runat="server" OnClick="btnOpen_Click" /></p>
    </form>
</body>
</html>
