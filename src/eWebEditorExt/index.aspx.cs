/*
 * Code-behind for the management start page. Page_Load is empty, so the page shows only its
 * markup. The login page redirects here after a successful sign-in.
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
    public class manage_index : System.Web.UI.Page
    {
        #region 页面加载

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        #endregion
    }
}
