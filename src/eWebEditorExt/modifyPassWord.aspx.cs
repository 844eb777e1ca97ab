/*
 * Lets the administrator change the login name and password. The first load shows the stored name
 * in both name boxes. Saving reads admin.config again and checks the typed old name, plus the MD5
 * hex of the old password, against it. On a match it writes a new record holding the new name and
 * the hashed new password. The outcome is reported by writing an alert script into the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

#region 命名空间
using System.Security.Cryptography;
#endregion



namespace eWebEditorExt.Web.eWebEditorExt
{
    public class manage_modifyPassWord : System.Web.UI.Page
    {
        #region 控件

        protected TextBox txt_adminName;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txt_pass0;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox txt_newAdminName;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected TextBox txt_pass1;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected TextBox txt_pass2;
        protected RequiredFieldValidator RequiredFieldValidator5;
        protected CompareValidator CompareValidator1;
        protected Button btn_save;
        protected ValidationSummary ValidationSummary1;

        #endregion

        #region 页面加载

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // GetAdminManage throws a generic exception when the config cannot be read, and
                // nothing here catches it.
                AdminManage am = AdminManageFactory.GetAdminManage();
                txt_adminName.Text = am.AdminName;
                txt_newAdminName.Text = am.AdminName;
            }
        }

        #endregion

        #region 事件

        /// <summary>
        /// 保存管理员信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            AdminManage am_new = new AdminManage();
            // This load sits outside the try, so a failure to read the config escapes instead of
            // becoming an alert.
            AdminManage am = AdminManageFactory.GetAdminManage();
            try
            {
                // The old name is compared as typed, without the Trim that syslogin applies, so a
                // stray space makes the check fail here.
                if (GetMD5Str(txt_pass0.Text) == am.AdminPassword && txt_adminName.Text == am.AdminName)
                {
                    am_new.AdminName = txt_newAdminName.Text;
                    // The new password is stored in the same lowercase hex MD5 form that syslogin
                    // computes. The two GetMD5Str helpers must keep the same encoding and
                    // formatting for logins to match.
                    am_new.AdminPassword = GetMD5Str(txt_pass1.Text);
                    AdminManageFactory.SaveAdminManage(am_new);
                    Response.Write("<script>alert('修改成功！');location.href='manage_modifyPassWord.aspx'</script>");
                }
                else
                {
                    Response.Write("<script>alert('原用户名或密码错误！');history.back(-1)</script>");
                }
            }
            catch (Exception ex)
            {
                // The message is JavaScript-encoded so that quotes or line breaks in it stay
                // inside the alert's string literal.
                Response.Write("<script>alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "');history.back(-1)</script>");
            }
        }
        #endregion

        #region MD5加密摘要算法
        /// <summary>
        /// 得到加密后结果
        /// </summary>
        /// <param name="str">要加密的字符串</param>
        /// <returns>返回加密后结果</returns>
        private string GetMD5Str(string str)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            // Hashes the GB2312 bytes of the text, so the same text in a different encoding would
            // give a different digest.
            byte[] hash = md5.ComputeHash(System.Text.Encoding.GetEncoding("GB2312").GetBytes(str));

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            for (int i = 0; i < hash.Length; i++)
            {
                // Each byte becomes two lowercase hex digits: 0x0a gives 'a', which is padded to
                // '0a'. The 16-byte digest therefore always yields 32 characters.
                sb.Append(hash[i].ToString("x").PadLeft(2, '0'));
            }

            return sb.ToString();
        }

        #endregion
    }
}
