/*
 * Shows an error page whose message comes from the label query-string value. The value is
 * HTML-encoded before it goes into Label1, and a fixed fallback text is used when the parameter is
 * absent.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace eWebEditorExt.Web.eWebEditorExt
{
    public class error : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Label Label1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // An empty label value still passes this check and produces an empty message.
            if (!object.Equals(Request.QueryString["label"], null))
            {
                Label1.Text = HttpUtility.HtmlEncode(Request.QueryString["label"].ToString());
            }
            else
            {
                Label1.Text = "位置错误信息！";
            }
        }
    }
}
