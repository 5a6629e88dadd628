<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SiteList.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.SiteManager.SiteList" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>站点列表</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>站点列表</h3>
    <p>Web服务器:<asp:Literal ID="litServers" runat="server" /> | <a href="Add.aspx">添加站点</a></p>
    <h4><asp:Literal ID="litType" runat="server" /></h4>
    <table>
        <asp:Literal ID="litSites" runat="server" />
    </table>
    </form>
</body>
</html>
