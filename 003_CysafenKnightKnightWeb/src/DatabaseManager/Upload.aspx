<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Upload.aspx.cs" Inherits="Cysafen.Knight.KnightWeb.DatabaseManager.Upload" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>上传文件</title>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
    <h3>上传文件</h3>
    <p>文件已上传,可继续上传:</p>
    <p><input type="file" name="Filedata" /> <input type="submit" value="上传" /></p>
    </form>
</body>
</html>
