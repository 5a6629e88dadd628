<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MysqlCreate.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.DatabaseManager.MysqlCreate" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>创建MySQL数据库</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>创建MySQL数据库</h3>
    <fieldset>
        <legend>创建新数据库</legend>
        <p>数据库名:<asp:TextBox ID="txtDBName" runat="server" /></p>
        <p>数据目录:<asp:TextBox ID="txtPath" runat="server" Columns="50" /></p>
        <p>数据库大小:<asp:TextBox ID="txtDBSize" runat="server" Text="10" Columns="6" /> MB</p>
        <p>日志大小:<asp:TextBox ID="txtDBLogSize" runat="server" Text="3" Columns="6" /> MB</p>
        <p><asp:Button ID="btnCreate" runat="server" Text="创建" OnClick="btnCreate_Click" /> <asp:Label ID="lblCreateMsg" runat="server" /></p>
    </fieldset>
    <fieldset>
        <legend>附加数据库</legend>
        <p>先在下方上传数据表文件(可多次上传),再填写数据库名并点击附加。</p>
        <p>数据库名:<asp:TextBox ID="txtAddtionalName" runat="server" /></p>
        <p><asp:Button ID="btnAdditional" runat="server" Text="附加" OnClick="btnAdditional_Click" /> <asp:Label ID="lblAdditionalMsg" runat="server" /></p>
    </fieldset>
    </form>
    <fieldset>
        <legend>上传数据表文件</legend>
        <form action="Upload.aspx" method="post" enctype="multipart/form-data" target="uploadResult">
            <p><input type="file" name="Filedata" /> <input type="submit" value="上传" /></p>
        </form>
        <iframe name="uploadResult" width="500" height="120"></iframe>
    </fieldset>
</body>
</html>
