<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Add.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.SiteManager.Add" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>添加站点</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>添加站点</h3>
    <asp:Panel ID="pnlNav" runat="server">
        <p><a href="SiteList.aspx">站点列表</a> | <a href="Add.aspx">添加站点</a></p>
    </asp:Panel>
    <input type="hidden" runat="server" id="Hidden1" />
    <input type="hidden" runat="server" id="hChkFtp" />
    <input type="hidden" runat="server" id="hChkDb" />
    <fieldset>
        <legend>站点信息</legend>
        <p>Web服务器:<asp:RadioButton ID="rbtnIIS" runat="server" GroupName="WebSvr" Text="IIS" Checked="true" />
            <asp:RadioButton ID="rbtnApa" runat="server" GroupName="WebSvr" Text="Apache" />
            <asp:RadioButton ID="rbtnNgi" runat="server" GroupName="WebSvr" Text="Nginx" /></p>
        <p>站点名称:<asp:TextBox ID="txtSiteName" runat="server" /></p>
        <p>站点路径:<asp:TextBox ID="txtPath" runat="server" /></p>
        <p>绑定域名:<asp:ListBox ID="ListBox1" runat="server" Rows="4" SelectionMode="Multiple" /></p>
        <p>域名:<asp:TextBox ID="txtDomain" runat="server" /> <input type="button" id="btnDomainAdd" value="添加" /> <input type="button" id="btnDomainRemove" value="删除" /></p>
        <p>端口:<asp:TextBox ID="txtSitePort" runat="server" Text="80" /></p>
    </fieldset>
    <fieldset>
        <legend>FTP</legend>
        <p><asp:Label ID="labFtp" runat="server" /></p>
        <asp:Panel ID="ftpPanel" runat="server">
            <p><asp:CheckBox ID="chkFtp" runat="server" Text="同时创建FTP" /></p>
            <p>FTP用户名:<asp:TextBox ID="txtFtpUserName" runat="server" /></p>
            <p>FTP密码:<asp:TextBox ID="txtFtpPassword" runat="server" TextMode="Password" /></p>
            <p>空间大小(MB):<asp:TextBox ID="txtFtpSize" runat="server" Text="100" /></p>
        </asp:Panel>
    </fieldset>
    <fieldset runat="server" id="fieldset1">
        <legend>数据库</legend>
        <p><asp:Label ID="labDbMsg" runat="server" /></p>
        <asp:Panel ID="dbPanel" runat="server">
            <p><asp:CheckBox ID="chkDb" runat="server" Text="同时创建数据库" /></p>
            <p>数据库类型:<asp:DropDownList ID="drpDBType" runat="server" /></p>
            <p>数据库名:<asp:TextBox ID="txtDbName" runat="server" /> <asp:Label ID="lblDBname" runat="server" Visible="false" /></p>
            <p>数据库大小(MB):<asp:TextBox ID="txtDbSize" runat="server" Text="10" /></p>
            <p>数据库路径:<asp:TextBox ID="txtDbPath" runat="server" /> <asp:Label ID="lblDBpath" runat="server" Visible="false" /></p>
            <p>数据库用户名:<asp:TextBox ID="txtUser" runat="server" /></p>
            <p>数据库密码:<asp:TextBox ID="txtPwd" runat="server" TextMode="Password" /></p>
        </asp:Panel>
    </fieldset>
    <p><asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" /> <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" /></p>
    <p><asp:Literal ID="liAddtip" runat="server" Text="提示:多个域名用“添加”按钮加入列表,提交时文本框中的域名也会一并绑定。" /></p>
    </form>
    <script type="text/javascript">
    (function () {
        var list = document.getElementById('<%= ListBox1.ClientID %>');
        var txt = document.getElementById('<%= txtDomain.ClientID %>');
        function trim(s) { return s.replace(/^\s+|\s+$/g, ''); }
        function has(v) {
            for (var i = 0; i < list.options.length; i++) {
                if (list.options[i].value === v) return true;
            }
            return false;
        }
        function addDomains(s) {
            var parts = trim(s).split(/\s+/);
            for (var i = 0; i < parts.length; i++) {
                if (parts[i] !== '' && !has(parts[i])) list.options.add(new Option(parts[i], parts[i]));
            }
        }
        document.getElementById('btnDomainAdd').onclick = function () {
            addDomains(txt.value);
            txt.value = '';
        };
        document.getElementById('btnDomainRemove').onclick = function () {
            for (var i = list.options.length - 1; i >= 0; i--) {
                if (list.options[i].selected) list.remove(i);
            }
        };
        document.getElementById('<%= form1.ClientID %>').onsubmit = function () {
            var all = [];
            for (var i = 0; i < list.options.length; i++) {
                all.push(list.options[i].value);
                list.options[i].selected = false;
            }
            var parts = trim(txt.value).split(/\s+/);
            for (var j = 0; j < parts.length; j++) {
                if (parts[j] !== '' && all.indexOf(parts[j]) < 0) all.push(parts[j]);
            }
            document.getElementById('<%= Hidden1.ClientID %>').value = all.join(' ');
            document.getElementById('<%= hChkFtp.ClientID %>').value = document.getElementById('<%= chkFtp.ClientID %>').checked ? 'true' : 'false';
            document.getElementById('<%= hChkDb.ClientID %>').value = document.getElementById('<%= chkDb.ClientID %>').checked ? 'true' : 'false';
            return true;
        };
    })();
    </script>
</body>
</html>
