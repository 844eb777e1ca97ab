<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="manage_uploadpanel.aspx.cs" Inherits="eWebEditorExt.Web.eWebEditorExt.manage_uploadpanel" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>上传文件</title>
    <script type="text/javascript">
        function loading() {
            document.getElementById("loading").style.display = "";
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:FileUpload ID="FileUpload1" runat="server" />
        <asp:Button ID="btn_upload" runat="server" Text="上 传" OnClick="btn_upload_Click" />
        <span id="loading" style="display: none">正在上传，请稍候……</span>
    </form>
</body>
</html>
