namespace eWebEditorExt.Web.eWebEditorExt
{
    public partial class manage_uploadpanel
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
        protected global::System.Web.UI.WebControls.Button btn_upload;
    }
}
