<%@ Page Language="C#" MasterPageFile="main.master" AutoEventWireup="true" CodeBehind="generateconfigset.aspx.cs" Inherits="eWebEditorExt.Web.eWebEditorExt.manage_generateConfigSet" Title="上传设置" %>

<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr>
            <td>上传路径：</td>
            <td><asp:TextBox ID="txt_upLoadPath" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td>图片允许类型：</td>
            <td><asp:TextBox ID="txt_imageType" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td>图片允许大小(KB)：</td>
            <td><asp:TextBox ID="txt_imageSize" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td>Flash允许类型：</td>
            <td><asp:TextBox ID="txt_flashType" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td>Flash允许大小(KB)：</td>
            <td><asp:TextBox ID="txt_flashSize" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td>视频允许类型：</td>
            <td><asp:TextBox ID="txt_VideoType" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td>视频允许大小(KB)：</td>
            <td><asp:TextBox ID="txt_VideoSize" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td>文件允许类型：</td>
            <td><asp:TextBox ID="txt_OtherType" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td>文件允许大小(KB)：</td>
            <td><asp:TextBox ID="txt_OtherSize" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td>图片添加水印：</td>
            <td><asp:RadioButtonList ID="rbtn_watermark" runat="server" RepeatDirection="Horizontal">
                    <asp:ListItem Value="1">是</asp:ListItem>
                    <asp:ListItem Value="0">否</asp:ListItem>
                </asp:RadioButtonList></td>
        </tr>
        <tr>
            <td></td>
            <td><asp:Button ID="btn_save" runat="server" Text="保 存" OnClick="btn_save_Click" /></td>
        </tr>
    </table>
</asp:Content>
