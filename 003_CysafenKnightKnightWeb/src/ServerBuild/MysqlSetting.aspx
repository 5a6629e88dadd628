<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MysqlSetting.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.ServerBuild.MysqlSetting" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>MySQL设置</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>MySQL设置</h3>
    <asp:Panel ID="pnlInstall" runat="server">
        <p>没有安装MySQL数据库服务。</p>
    </asp:Panel>
    <asp:Panel ID="pnlSetting" runat="server">
        <p>版本:<asp:Literal ID="litVer" runat="server" /></p>
        <p>安装路径:<asp:Literal ID="litPath" runat="server" /></p>
        <p>服务:<asp:LinkButton ID="lbtnStart" runat="server" Text="启动" OnClick="lbtnStart_Click" /> | <asp:LinkButton ID="lbtnStop" runat="server" Text="停止" OnClick="lbtnStop_Click" /></p>
        <p><input type="checkbox" id="cbxPort" runat="server" /> 修改端口:<asp:TextBox ID="txtPort" runat="server" /></p>
        <p><input type="checkbox" id="cbxPwd" runat="server" /> 修改密码(当前链接用户):<asp:TextBox ID="txtPwd1" runat="server" TextMode="Password" /></p>
        <p>确认密码:<asp:TextBox ID="txtPwd2" runat="server" TextMode="Password" /></p>
        <p><asp:Button ID="btnOK" runat="server" Text="确定" OnClick="btnOK_Click" /> <asp:Literal ID="litTip" runat="server" Visible="false" /></p>
    </asp:Panel>
    </form>
</body>
</html>
