<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="IisInstall.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.ServerBuild.IisInstall" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>IIS环境安装</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>IIS环境安装</h3>
    <h4>IIS</h4>
    <asp:Panel ID="pnlServerInstall" runat="server">
        <p>未安装IIS。</p>
    </asp:Panel>
    <asp:Panel ID="pnlServerUninstall" runat="server">
        <p>已安装 版本:<asp:Literal ID="ltrServerVersion" runat="server" /></p>
        <p>端口:<asp:Literal ID="ltrPort" runat="server" /></p>
    </asp:Panel>
    <h4>MySQL</h4>
    <asp:Panel ID="pnlMysqlInstall" runat="server">
        <p>未安装MySQL。</p>
    </asp:Panel>
    <asp:Panel ID="pnlMysqlUninstall" runat="server">
        <p>已安装 版本:<asp:Literal ID="ltrMysqlVersion" runat="server" /></p>
        <p>路径:<asp:Literal ID="ltrMysqlPath" runat="server" /></p>
    </asp:Panel>
    <h4>Serv-U FTP</h4>
    <asp:Panel ID="pnlServUInstall" runat="server">
        <p>未安装Serv-U。</p>
    </asp:Panel>
    <asp:Panel ID="pnlServUUninstall" runat="server">
        <p>已安装 版本:<asp:Literal ID="ltrServUVersion" runat="server" /></p>
        <p>路径:<asp:Literal ID="ltrServUPath" runat="server" /></p>
    </asp:Panel>
    <h4>phpMyAdmin</h4>
    <asp:Panel ID="pnlPhpMyAdminInstall" runat="server">
        <p>未安装phpMyAdmin。</p>
    </asp:Panel>
    <asp:Panel ID="pnlPhpMyAdminUninstall" runat="server">
        <p>已安装 版本:<asp:Literal ID="ltrPhpMyAdminVersion" runat="server" /></p>
        <p>路径:<asp:Literal ID="ltrPhpMyAdminPath" runat="server" /></p>
    </asp:Panel>
    <h4>PHP</h4>
    <asp:Panel ID="pnlPHPInstall" runat="server">
        <p>未安装PHP。</p>
    </asp:Panel>
    <asp:Panel ID="pnlPHPUninstall" runat="server">
        <p>已安装 版本:<asp:Literal ID="ltrPhpVersion" runat="server" /></p>
        <p>路径:<asp:Literal ID="ltrPhpPath" runat="server" /></p>
    </asp:Panel>
    <h4>Zend</h4>
    <asp:Panel ID="pnlZendInstall" runat="server">
        <p>未安装Zend。</p>
    </asp:Panel>
    <asp:Panel ID="pnlZendUninstall" runat="server">
        <p>已安装 版本:<asp:Literal ID="ltrZendVersion" runat="server" /></p>
        <p>路径:<asp:Literal ID="ltrZendPath" runat="server" /></p>
    </asp:Panel>
    <p><asp:Button ID="btnAllUninstall" runat="server" Text="全部卸载" /></p>
    </form>
</body>
</html>
