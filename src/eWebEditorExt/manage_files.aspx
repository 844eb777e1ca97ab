<%@ Page Language="C#" MasterPageFile="main.master" AutoEventWireup="true" CodeBehind="files.aspx.cs" Inherits="eWebEditorExt.Web.eWebEditorExt.manage_files" Title="文件管理" %>

<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Image ID="Image1" runat="server" ImageUrl="jc_style/img/folder.gif" />
    <asp:HyperLink ID="btn_goRoot" runat="server" NavigateUrl="manage_files.aspx">根目录</asp:HyperLink>
    <asp:Image ID="Image2" runat="server" ImageUrl="jc_style/img/folder.gif" />
    <asp:LinkButton ID="btn_up" runat="server" OnClick="btn_up_Click">上一级</asp:LinkButton>
    <asp:GridView ID="GV_Directorys" runat="server" AutoGenerateColumns="False" DataKeyNames="FolderPath" OnRowDeleting="GV_Directorys_RowDeleting" OnRowDataBound="GV_Directorys_RowDataBound">
        <Columns>
            <asp:ImageField DataImageUrlField="FolderType" HeaderText="类型" />
            <asp:HyperLinkField DataTextField="FolderName" DataNavigateUrlFields="FolderPath" DataNavigateUrlFormatString="manage_files.aspx?path={0}/" HeaderText="目录名" />
            <asp:BoundField DataField="FolderPostTime" HeaderText="创建时间" />
            <asp:BoundField DataField="FolderPath" HeaderText="路径" />
            <asp:CommandField ShowDeleteButton="True" DeleteText="删除" HeaderText="操作" />
        </Columns>
    </asp:GridView>
    <asp:GridView ID="GV_Files" runat="server" AutoGenerateColumns="False" DataKeyNames="FolderPath" AllowPaging="True" PageSize="10" OnPageIndexChanging="GV_Files_PageIndexChanging" OnRowDeleting="GV_Files_RowDeleting" OnRowDataBound="GV_Files_RowDataBound">
        <Columns>
            <asp:ImageField DataImageUrlField="FolderType" HeaderText="类型" />
            <asp:HyperLinkField DataTextField="FolderName" DataNavigateUrlFields="FolderPath" DataNavigateUrlFormatString="browse.aspx?file={0}" Target="_blank" HeaderText="文件名" />
            <asp:BoundField DataField="FolderPostTime" HeaderText="创建时间" />
            <asp:BoundField DataField="FolderPath" HeaderText="路径" />
            <asp:CommandField ShowDeleteButton="True" DeleteText="删除" HeaderText="操作" />
        </Columns>
    </asp:GridView>
</asp:Content>
