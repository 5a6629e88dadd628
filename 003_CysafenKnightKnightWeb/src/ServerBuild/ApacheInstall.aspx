<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ApacheInstall.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.ServerBuild.ApacheInstall" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Apache环境安装</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>Apache环境安装</h3>
    <h4>Apache</h4>
    <asp:Panel ID="pnlServerInstall" runat="server">
        <p>未安装Apache。</p>
        <p>端口:<asp:TextBox ID="txtPort" runat="server" /></p>
    </asp:Panel>
    <asp:Panel ID="pnlServerUninstall" runat="server">
        <p>已安装 版本:<asp:Literal ID="ltrServerVersion" runat="server" /></p>
        <p>端口:<asp:Literal ID="ltrPort" runat="server" /></p>
    </asp:Panel>
    <h4>PHP</h4>
    <asp:Panel ID="pnlPHPInstall" runat="server">
        <p>未安装PHP。 <asp:Button ID="btnInstallPhp" runat="server" Text="安装" /></p>
    </asp:Panel>
    <asp:Panel ID="pnlPHPUninstall" runat="server">
        <p>已安装 版本:<asp:Literal ID="ltrPhpVersion" runat="server" /></p>
        <p>路径:<asp:Literal ID="ltrPhpPath" runat="server" /></p>
        <p><asp:Button ID="Button1" runat="server" Text="卸载" /></p>
    </asp:Panel>
    <h4>MySQL</h4>
    <asp:Panel ID="pnlMysqlInstall" runat="server">
        <p>未安装MySQL。 <asp:Button ID="btnInstallMysql" runat="server" Text="安装" /></p>
    </asp:Panel>
    <asp:Panel ID="pnlMysqlUninstall" runat="server">
        <p>已安装 版本:<asp:Literal ID="ltrMysqlVersion" runat="server" /></p>
        <p>路径:<asp:Literal ID="ltrMysqlPath" runat="server" /></p>
        <p><asp:Button ID="btnUnistallMysql" runat="server" Text="卸载" /></p>
    </asp:Panel>
    <h4>phpMyAdmin</h4>
    <asp:Panel ID="pnlPhpMyAdminInstall" runat="server">
        <p>未安装phpMyAdmin。 <asp:Button ID="btnInstallPhpMyAdmin" runat="server" Text="安装" /></p>
    </asp:Panel>
    <asp:Panel ID="pnlPhpMyAdminUninstall" runat="server">
        <p>已安装 版本:<asp:Literal ID="ltrPhpMyAdminVersion" runat="server" /></p>
        <p>路径:<asp:Literal ID="ltrPhpMyAdminPath" runat="server" /></p>
        <p><asp:Button ID="Button5" runat="server" Text="卸载" /></p>
    </asp:Panel>
    <h4>Serv-U FTP</h4>
    <asp:Panel ID="pnlServUInstall" runat="server">
        <p>未安装Serv-U。 <asp:Button ID="btnServUInstall" runat="server" Text="安装" /></p>
    </asp:Panel>
    <asp:Panel ID="pnlServUUninstall" runat="server">
        <p>已安装 版本:<asp:Literal ID="ltrServUVersion" runat="server" /></p>
        <p>路径:<asp:Literal ID="ltrServUPath" runat="server" /></p>
        <p><asp:Button ID="btnServUUninstall" runat="server" Text="卸载" /></p>
    </asp:Panel>
    <h4>Zend</h4>
    <asp:Panel ID="pnlZendInstall" runat="server">
        <p>未安装Zend。 <asp:Button ID="btnZendInstall" runat="server" Text="安装" /></p>
    </asp:Panel>
    <asp:Panel ID="pnlZendUninstall" runat="server">
        <p>已安装 版本:<asp:Literal ID="ltrZendVersion" runat="server" /></p>
        <p>路径:<asp:Literal ID="ltrZendPath" runat="server" /></p>
        <p><asp:Button ID="btnZendUninstall" runat="server" Text="卸载" /></p>
    </asp:Panel>
    <p>安装路径:<asp:TextBox ID="txtPath" runat="server" Columns="50" /></p>
    <p><asp:Button ID="btnAllInstall" runat="server" Text="全部安装" /> <asp:Button ID="btnAllUninstall" runat="server" Text="全部卸载" /></p>
    </form>
</body>
</html>
