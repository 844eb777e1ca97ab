/*
 * Guards every page that uses this master: unless the session value eWebEditorLogin equals a fixed
 * marker string, it redirects to error.aspx with a message in the label parameter.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace eWebEditorExt.Web.eWebEditorExt
{
    public partial class main : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!Object.Equals(Session["eWebEditorLogin"], null) && Session["eWebEditorLogin"].ToString() == "eWebEditorV1.0")
            {
            }
            else
            {
                HttpContext.Current.Response.Redirect("error.aspx?label=你还没有登陆！");
            }
        }
    }
}
