/*
 * Sends the browser to the address in the file query parameter only when IsLocalUrl accepts it;
 * otherwise the page renders normally.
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
    public partial class browse : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["file"]) && IsLocalUrl(Request.QueryString["file"].ToString()))
            {
                Response.Redirect(Request.QueryString["file"].ToString());
            }
        }

        private static bool IsLocalUrl(string url)
        {
            string u = url.Trim();
            if (u.Length == 0)
            {
                return false;
            }
            // Any control character, such as an embedded line break, rejects the whole value.
            foreach (char c in u)
            {
                if (char.IsControl(c))
                {
                    return false;
                }
            }
            // Rejects "//host" and "/\host", which browsers read as a different host, and paths
            // that start with a backslash.
            if (u.StartsWith("//") || u.StartsWith("/\\") || u.StartsWith("\\"))
            {
                return false;
            }
            if (u.StartsWith("/"))
            {
                return true;
            }
            Uri parsed;
            return !Uri.TryCreate(u, UriKind.Absolute, out parsed);
        }
    }
}
