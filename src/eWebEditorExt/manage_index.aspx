<%@ Page Language="C#" MasterPageFile="main.master" AutoEventWireup="true" CodeBehind="index.aspx.cs" Inherits="eWebEditorExt.Web.eWebEditorExt.manage_index" Title="管理首页" %>

<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    欢迎进入后台管理，请从左侧菜单选择要进行的操作。
</asp:Content>
