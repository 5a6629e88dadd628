<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MysqlIndex.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.DatabaseManager.MysqlIndex" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>MySQL数据库</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>MySQL数据库</h3>
    <p>点击数据库名查看能操作此数据库的用户。 <asp:Button ID="btnRefresh" runat="server" Text="刷新" /></p>
    <asp:Repeater ID="Repeater1" runat="server" OnItemCommand="Repeater1_ItemCommand">
        <HeaderTemplate><table><tr><th>数据库名</th></tr></HeaderTemplate>
        <ItemTemplate><tr><td><asp:LinkButton ID="lbldbName" runat="server" CommandName='<%# Eval("database") %>' CommandArgument="lbldbName" Text='<%# Eval("database") %>' /></td></tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
    <%= Substring %>
    </form>
</body>
</html>
