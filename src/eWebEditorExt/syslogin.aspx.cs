/*
 * Checks the typed name and password against admin.config. On a match it sets the eWebEditorLogin
 * session value, which logout.aspx clears, and sends the user to manage_index.aspx. The password
 * is compared as the lowercase hex MD5 of its GB2312 bytes, the same form that modifyPassWord
 * stores.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
namespace eWebEditorExt.Web.eWebEditorExt
{
    public class syslogin : System.Web.UI.Page
    {
        #region 控件

        protected HtmlForm form1;
        protected TextBox txt_adminName;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txt_pwd;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected Button btn_login;

        #endregion

        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// This has the same body as the helper in modifyPassWord; both must stay identical for
        /// stored passwords to match.
        /// </summary>
        private string GetMD5Str(string str)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] hash = md5.ComputeHash(System.Text.Encoding.GetEncoding("GB2312").GetBytes(str));

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("x").PadLeft(2, '0'));
            }

            return sb.ToString();
        }
        #endregion

        #region 登录

        protected void btn_login_Click(object sender, EventArgs e)
        {
            AdminManage am = AdminManageFactory.GetAdminManage();
            // The name is trimmed before the comparison but the password is not. A failed match
            // just reloads the login page with no message.
            if (GetMD5Str(txt_pwd.Text) == am.AdminPassword && txt_adminName.Text.Trim() == am.AdminName)
            {
                Session["eWebEditorLogin"] = "eWebEditorV1.0";
                Response.Redirect("manage_index.aspx");
            }
            else
            {
                Response.Redirect("syslogin.aspx");
            }
        }
        #endregion

    }
}
