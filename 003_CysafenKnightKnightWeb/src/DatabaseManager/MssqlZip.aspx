<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MssqlZip.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.DatabaseManager.MssqlZip" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>MSSQL收缩数据库</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>MSSQL收缩数据库</h3>
    <p>数据库:<asp:DropDownList ID="ddlDatabase" runat="server" /></p>
    <p><asp:Button ID="btnZip" runat="server" Text="收缩" OnClick="btnZip_Click" /> <asp:Label ID="lblMsg" runat="server" /></p>
    </form>
</body>
</html>
