<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="View.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.SiteManager.View" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>站点信息</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>站点信息</h3>
    <p><a href="SiteList.aspx">返回站点列表</a></p>
    <input type="hidden" runat="server" id="hiddendefdoc" />
    <input type="hidden" runat="server" id="hiddendomain" />
    <fieldset>
        <legend runat="server" id="leg"></legend>
        <asp:Panel ID="pnlShow" runat="server">
            <p>站点名称:<asp:TextBox ID="txtSiteName" runat="server" /></p>
            <p>站点路径:<asp:TextBox ID="txtSitePath" runat="server" /></p>
            <p>日志路径:<asp:TextBox ID="txtLogPath" runat="server" /></p>
            <p>绑定域名:<asp:ListBox ID="lbDomain" runat="server" Rows="4" /></p>
            <p runat="server" id="p1">域名:<asp:TextBox ID="txtDomain" runat="server" /> <asp:LinkButton ID="lbtnDomainAdd" runat="server" Text="添加" OnClick="lbtnDomainAdd_Click" /> <asp:LinkButton ID="lbtnDomainRemove" runat="server" Text="删除选中" OnClick="lbtnDomainRemove_Click" /></p>
            <p>默认文档:<asp:ListBox ID="lbDefDoc" runat="server" Rows="4" /></p>
            <p runat="server" id="p2">文档:<asp:TextBox ID="txtdefdoc" runat="server" /> <asp:LinkButton ID="lbtnDocAdd" runat="server" Text="添加" OnClick="lbtnDocAdd_Click" /> <asp:LinkButton ID="lbtnDocRemove" runat="server" Text="删除选中" OnClick="lbtnDocRemove_Click" /></p>
            <p>端口:<asp:TextBox ID="txtPort" runat="server" /></p>
            <p>最大连接数:<asp:TextBox ID="txtMaxNum" runat="server" /></p>
            <p>最大带宽(KB/s):<asp:TextBox ID="txtMaxWidth" runat="server" /></p>
            <p><input type="checkbox" runat="server" id="cboIsSingleAppPool" /> 独立应用程序池 &nbsp; ASP.NET版本:<asp:DropDownList ID="drlASPver" runat="server" /></p>
        </asp:Panel>
        <asp:Panel ID="pnlSet" runat="server">
            <p><asp:Button ID="btnSet" runat="server" Text="确定" OnClick="btnSet_Click" /> <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" /> <asp:Literal ID="litFaile" runat="server" Visible="false" Text="设置失败!" /></p>
        </asp:Panel>
    </fieldset>
    </form>
</body>
</html>
