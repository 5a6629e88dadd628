<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ApacheSetting.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.ServerBuild.ApacheSetting" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Apache设置</title>
    <script type="text/javascript">
        function defDocList() { return document.getElementById('<%= lbxDefDoc.ClientID %>'); }
        function addDefDoc() {
            var lbx = defDocList(), txt = document.getElementById('txtDoc');
            var doc = txt.value.replace(/^\s+|\s+$/g, '');
            if (doc == '') { alert('请输入默认文档'); return; }
            if (/\s/.test(doc)) { alert('默认文档名不能包含空格'); return; }
            for (var i = 0; i < lbx.options.length; i++) {
                if (lbx.options[i].text.toLowerCase() == doc.toLowerCase()) { alert('默认文档已存在'); return; }
            }
            lbx.options.add(new Option(doc, doc));
            txt.value = '';
        }
        function delDefDoc() {
            var lbx = defDocList();
            if (lbx.selectedIndex < 0) { alert('请选择要删除的默认文档'); return; }
            for (var i = lbx.options.length - 1; i >= 0; i--) {
                if (lbx.options[i].selected) { lbx.remove(i); }
            }
        }
        function fillDefDoc() {
            var lbx = defDocList();
            if (!lbx) { return true; }
            var docs = [];
            for (var i = 0; i < lbx.options.length; i++) { docs.push(lbx.options[i].text); }
            document.getElementById('<%= hiddenDefDoc.ClientID %>').value = docs.join(' ');
            lbx.selectedIndex = -1;
            return true;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server" onsubmit="return fillDefDoc();">
    <h3>Apache设置</h3>
    <asp:Panel ID="pnlInstall" runat="server">
        <p>没有安装Apache。请先到<a href="ApacheInstall.aspx">安装</a>页面安装。</p>
    </asp:Panel>
    <asp:Panel ID="pnlSetting" runat="server">
        <p>已安装组件:</p>
        <ul>
            <asp:Literal ID="litApache" runat="server" />
            <asp:Literal ID="litMysql" runat="server" Visible="false" />
            <asp:Literal ID="litPHP" runat="server" Visible="false" />
            <asp:Literal ID="litphpMyAdmin" runat="server" Visible="false" />
            <asp:Literal ID="litZend" runat="server" Visible="false" />
        </ul>
        <p>服务:<asp:LinkButton ID="lbtnStart" runat="server" OnClick="lbtnStart_Click">启动</asp:LinkButton> | <asp:LinkButton ID="lbtnStop" runat="server" OnClick="lbtnStop_Click">停止</asp:LinkButton> | <asp:LinkButton ID="lbtnReStart" runat="server" OnClick="lbtnReStart_Click">重启</asp:LinkButton></p>
        <p><asp:LinkButton ID="lbtnPHP" runat="server" Visible="false" OnClick="lbtnPHP_Click">PHP设置</asp:LinkButton></p>
        <p>端口:<asp:TextBox ID="txtPort" runat="server" /></p>
        <p>默认文档:</p>
        <p><asp:ListBox ID="lbxDefDoc" runat="server" Rows="6" /></p>
        <p><input type="text" id="txtDoc" /> <input type="button" value="添加" onclick="addDefDoc()" /> <input type="button" value="删除" onclick="delDefDoc()" /></p>
        <asp:HiddenField ID="hiddenDefDoc" runat="server" />
        <p><asp:Button ID="btnSet" runat="server" Text="保存" OnClick="btnSet_Click" /> <asp:Literal ID="Literal1" runat="server" Visible="false" /></p>
    </asp:Panel>
    </form>
</body>
</html>
