<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DatabaseService.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.DatabaseManager.DatabaseService" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>数据库服务</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>数据库服务</h3>
    <fieldset>
        <legend>MySQL</legend>
        <asp:Panel ID="pnlMySQL" runat="server">
            <p>服务状态:<asp:Literal ID="ltMySQLState" runat="server" /> <asp:Button ID="btnMySQL" runat="server" OnClick="btnMySQL_Click" /></p>
            <p><a href="MysqlConfig.aspx">链接设置</a></p>
        </asp:Panel>
        <asp:Panel ID="pnlMySQLNotExist" runat="server">
            <p>没有安装MySQL数据库服务。</p>
        </asp:Panel>
    </fieldset>
    <fieldset>
        <legend>MSSQL</legend>
        <asp:Panel ID="pnlMSSQL" runat="server">
            <p><asp:Literal ID="ltMSSQLDesc" runat="server" /></p>
            <p>服务状态:<asp:Literal ID="ltMSSQLState" runat="server" /> <asp:Button ID="btnMSSQL" runat="server" OnClick="btnMSSQL_Click" /></p>
        </asp:Panel>
        <asp:Panel ID="pnlMSSQLNotExist" runat="server">
            <p>没有安装MSSQL数据库服务。</p>
        </asp:Panel>
    </fieldset>
    </form>
</body>
</html>
