/*
 * Edits the upload settings. On the first load each stored GenerateConfigInfo value is copied into
 * a text box. On save a new object is built from those boxes and written back through
 * GenerateConfigInfoFactory. Every value is handled as a string, so sizes and type lists are saved
 * exactly as typed, with no parsing or checks on this page. The watermark switch is stored as '1'
 * or '0' and shown as a two-item radio list whose first item means on.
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
    public class manage_generateConfigSet : System.Web.UI.Page
    {
        #region 控件

        protected TextBox txt_upLoadPath;
        protected TextBox txt_imageType;
        protected TextBox txt_imageSize;
        protected TextBox txt_flashType;
        protected TextBox txt_flashSize;
        protected TextBox txt_VideoType;
        protected TextBox txt_VideoSize;
        protected TextBox txt_OtherType;
        protected TextBox txt_OtherSize;
        protected RadioButtonList rbtn_watermark;
        protected Button btn_save;

        #endregion

        #region 页面加载

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling the form only on the first request keeps the user's edits on postback.
            // Page_Load runs before btn_save_Click, so refilling here would overwrite the typed
            // values with the stored ones.
            if (!IsPostBack)
            {
                GenerateConfigInfo rc = GenerateConfigInfoFactory.GetGenerateConfigInfo();
                txt_flashSize.Text = rc.UpLoadFlashAllowSize;
                txt_flashType.Text = rc.UpLoadFlashAllowType;
                txt_imageSize.Text = rc.UpLoadImageAllowSize;
                txt_imageType.Text = rc.UpLoadImageAllowType;
                txt_OtherSize.Text = rc.UpLoadOtherAllowSize;
                txt_OtherType.Text = rc.UpLoadOtherAllowType;
                txt_upLoadPath.Text = rc.UpLoadPath;
                txt_VideoSize.Text = rc.UpLoadVideoAllowSize;
                txt_VideoType.Text = rc.UpLoadVideoAllowType;
                // Any value other than '1', including null, selects the second item.
                if (rc.ImageWaterMarkAllow == "1")
                {
                    // Both items are set explicitly, so exactly one is selected whatever the
                    // markup preselected.
                    rbtn_watermark.Items[0].Selected = true;
                    rbtn_watermark.Items[1].Selected = false;
                }
                else
                {
                    rbtn_watermark.Items[0].Selected = false;
                    rbtn_watermark.Items[1].Selected = true;
                }
                rc = null;
            }
        }

        #endregion

        #region 保存
        
        /// <summary>
        /// 保存配置信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            // A fresh object is filled from the form, so any GenerateConfigInfo property not
            // assigned below is saved with its default value.
            GenerateConfigInfo rc = new GenerateConfigInfo();
            rc.UpLoadFlashAllowSize = txt_flashSize.Text;
            rc.UpLoadFlashAllowType = txt_flashType.Text;
            rc.UpLoadImageAllowSize = txt_imageSize.Text;
            rc.UpLoadImageAllowType = txt_imageType.Text;
            rc.UpLoadOtherAllowSize = txt_OtherSize.Text;
            rc.UpLoadOtherAllowType = txt_OtherType.Text;
            // The file manager and the watermark upload append names directly to this root, so it
            // is expected to end with '/'.
            rc.UpLoadPath = txt_upLoadPath.Text;
            rc.UpLoadVideoAllowSize = txt_VideoSize.Text;
            rc.UpLoadVideoAllowType = txt_VideoType.Text;
            // Item 0 maps back to '1', matching the mapping in Page_Load.
            if (rbtn_watermark.Items[0].Selected)
            {
                rc.ImageWaterMarkAllow = "1";
            }
            else 
            {
                rc.ImageWaterMarkAllow = "0";
            }
            GenerateConfigInfoFactory.SaveGenerateConfigInfo(rc);
            rc = null;
        }

        #endregion
    }
}
