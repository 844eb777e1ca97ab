/*
 * Signs the administrator out on every request, postback or not. It clears the eWebEditorLogin
 * session value and redirects to syslogin.aspx.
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
    public class logout : System.Web.UI.Page
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            Session["eWebEditorLogin"] = null;
            Response.Redirect("syslogin.aspx");
        }
        #endregion
    }
}
