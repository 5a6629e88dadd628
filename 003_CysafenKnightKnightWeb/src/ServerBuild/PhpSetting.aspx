<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PhpSetting.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.ServerBuild.PhpSetting" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>PHP设置</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3><asp:Literal ID="litType" runat="server" /> 的PHP</h3>
    <asp:Panel ID="pnlPhp" runat="server">
        <p>版本:<asp:Literal ID="litVersion" runat="server" /></p>
        <p>路径:<asp:Literal ID="litPath" runat="server" /></p>
    </asp:Panel>
    <asp:Panel ID="pnlNoPhp" runat="server"><p>没有安装PHP</p></asp:Panel>
    </form>
</body>
</html>
