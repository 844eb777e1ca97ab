<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="syslogin.aspx.cs" Inherits="eWebEditorExt.Web.eWebEditorExt.syslogin" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>管理员登录</title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td>用户名：</td>
                <td><asp:TextBox ID="txt_adminName" runat="server"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_adminName" ErrorMessage="请输入用户名！"></asp:RequiredFieldValidator></td>
            </tr>
            <tr>
                <td>密&nbsp;&nbsp;码：</td>
                <td><asp:TextBox ID="txt_pwd" runat="server" TextMode="Password"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_pwd" ErrorMessage="请输入密码！"></asp:RequiredFieldValidator></td>
            </tr>
            <tr>
                <td></td>
                <td><asp:Button ID="btn_login" runat="server" Text="登 录" OnClick="btn_login_Click" /></td>
            </tr>
        </table>
    </form>
</body>
</html>
