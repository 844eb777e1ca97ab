<%@ Page Language="C#" MasterPageFile="main.master" AutoEventWireup="true" CodeBehind="modifyPassWord.aspx.cs" Inherits="eWebEditorExt.Web.eWebEditorExt.manage_modifyPassWord" Title="修改密码" %>

<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr>
            <td>原用户名：</td>
            <td><asp:TextBox ID="txt_adminName" runat="server"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_adminName" ErrorMessage="请输入原用户名！">*</asp:RequiredFieldValidator></td>
        </tr>
        <tr>
            <td>原密码：</td>
            <td><asp:TextBox ID="txt_pass0" runat="server" TextMode="Password"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_pass0" ErrorMessage="请输入原密码！">*</asp:RequiredFieldValidator></td>
        </tr>
        <tr>
            <td>新用户名：</td>
            <td><asp:TextBox ID="txt_newAdminName" runat="server"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_newAdminName" ErrorMessage="请输入新用户名！">*</asp:RequiredFieldValidator></td>
        </tr>
        <tr>
            <td>新密码：</td>
            <td><asp:TextBox ID="txt_pass1" runat="server" TextMode="Password"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txt_pass1" ErrorMessage="请输入新密码！">*</asp:RequiredFieldValidator></td>
        </tr>
        <tr>
            <td>确认新密码：</td>
            <td><asp:TextBox ID="txt_pass2" runat="server" TextMode="Password"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txt_pass2" ErrorMessage="请再次输入新密码！">*</asp:RequiredFieldValidator>
                <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txt_pass2" ControlToCompare="txt_pass1" ErrorMessage="两次输入的新密码不一致！">*</asp:CompareValidator></td>
        </tr>
        <tr>
            <td></td>
            <td><asp:Button ID="btn_save" runat="server" Text="保 存" OnClick="btn_save_Click" /></td>
        </tr>
    </table>
    <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
</asp:Content>
