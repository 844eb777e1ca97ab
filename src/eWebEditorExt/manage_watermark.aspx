<%@ Page Language="C#" MasterPageFile="main.master" AutoEventWireup="true" CodeBehind="watermarkset.aspx.cs" Inherits="eWebEditorExt.Web.eWebEditorExt.manage_watermark" Title="水印设置" %>

<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr>
            <td>水印类型：</td>
            <td><asp:RadioButtonList ID="rbtn_wComType" runat="server" RepeatDirection="Horizontal">
                    <asp:ListItem Value="text">文字</asp:ListItem>
                    <asp:ListItem Value="pic">图片</asp:ListItem>
                </asp:RadioButtonList></td>
        </tr>
        <tr>
            <td>水印位置：</td>
            <td><asp:DropDownList ID="ddl_wComLocation" runat="server">
                    <asp:ListItem Value="0">左上角</asp:ListItem>
                    <asp:ListItem Value="1">右上角</asp:ListItem>
                    <asp:ListItem Value="2">左下角</asp:ListItem>
                    <asp:ListItem Value="3">右下角</asp:ListItem>
                    <asp:ListItem Value="4">正中间</asp:ListItem>
                </asp:DropDownList></td>
        </tr>
        <tr>
            <td>文字内容：</td>
            <td><asp:TextBox ID="txt_wTextContent" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td>文字大小：</td>
            <td><asp:TextBox ID="txt_wTextSize" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td>文字颜色：</td>
            <td><asp:TextBox ID="txt_wTextFontColor" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td>文字字体：</td>
            <td><asp:TextBox ID="txt_wTextFontType" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td>图片高度：</td>
            <td><asp:TextBox ID="txt_wPicHeight" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td>图片宽度：</td>
            <td><asp:TextBox ID="txt_wPicWidth" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td>图片路径：</td>
            <td><asp:TextBox ID="txt_wPicFilePath" runat="server"></asp:TextBox>
                <asp:FileUpload ID="fu_Upload" runat="server" />
                <asp:Button ID="btn_upload" runat="server" Text="上 传" OnClick="btn_upload_Click" /></td>
        </tr>
        <tr>
            <td></td>
            <td><asp:Button ID="btn_save" runat="server" Text="保 存" OnClick="btn_save_Click" /></td>
        </tr>
    </table>
</asp:Content>
