<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="browse.aspx.cs" Inherits="eWebEditorExt.Web.eWebEditorExt.browse" %>
