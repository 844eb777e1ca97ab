/*
 * Edits the image watermark settings and uploads the watermark picture. On the first load the
 * stored ImageWaterMarkInfo fills the form. Save builds a new record from the form and copies
 * WComDiaphaneity, which no control edits, from the stored settings before writing through
 * ImageWaterMarkInfoFactory. Upload saves the picture in a watermark folder under the upload path
 * and puts its virtual path into txt_wPicFilePath. That path reaches the config only when save is
 * clicked afterwards.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

namespace eWebEditorExt.Web.eWebEditorExt
{
    public class manage_watermark : System.Web.UI.Page
    {
        #region 控件

        protected RadioButtonList rbtn_wComType;
        protected DropDownList ddl_wComLocation;
        protected TextBox txt_wTextContent;
        protected TextBox txt_wTextSize;
        protected TextBox txt_wTextFontColor;
        protected TextBox txt_wTextFontType;
        protected TextBox txt_wPicHeight;
        protected TextBox txt_wPicWidth;
        protected TextBox txt_wPicFilePath;
        protected FileUpload fu_Upload;
        protected Button btn_upload;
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
            if (!IsPostBack)
            {
                ImageWaterMarkInfo rc = ImageWaterMarkInfoFactory.GetImageWaterMarkInfo();
                // The stored location is inserted as the first list entry. Values other than '0'
                // to '4', including null, fall back to the top-left entry.
                switch (rc.WComLocation)
                { 
                    case "0":
                        ddl_wComLocation.Items.Insert(0, new ListItem("左上角", "0"));
                        break;
                    case "1":
                        ddl_wComLocation.Items.Insert(0, new ListItem("右上角", "1"));
                        break;
                    case "2":
                        ddl_wComLocation.Items.Insert(0, new ListItem("左下角", "2"));
                        break;
                    case "3":
                        ddl_wComLocation.Items.Insert(0, new ListItem("右下角", "3"));
                        break;
                    case "4":
                        ddl_wComLocation.Items.Insert(0, new ListItem("正中间", "4"));
                        break;
                    default:
                        ddl_wComLocation.Items.Insert(0, new ListItem("左上角", "0"));
                        break;
                }
                // Any type other than 'text', including null, selects the picture option.
                if (rc.WComType == "text")
                {
                    rbtn_wComType.Items[0].Selected = true;
                }
                else
                {
                    rbtn_wComType.Items[1].Selected = true;
                }
                txt_wTextContent.Text = rc.WTextContent;
                txt_wTextFontColor.Text = rc.WTextFontColor;
                txt_wTextSize.Text = rc.WTextFontSize;
                txt_wTextFontType.Text = rc.WTextFontType;
                txt_wPicFilePath.Text = rc.WPicFilePath;
                txt_wPicHeight.Text = rc.WPicHeight;
                txt_wPicWidth.Text = rc.WPicWidth;
                rc = null;
            }
        }

        #endregion

        #region 保存和上传
        /// <summary>
        /// 保存配置信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            ImageWaterMarkInfo rc = new ImageWaterMarkInfo();
            // Stores the chosen item's value string, for example '3' for the bottom-right entry
            // inserted in Page_Load.
            rc.WComLocation = ddl_wComLocation.SelectedValue;
            // Item 0 maps to 'text' and anything else to 'pic', matching the mapping in Page_Load.
            if (rbtn_wComType.Items[0].Selected)
            {
                rc.WComType = "text";
            }
            else { rc.WComType = "pic"; }
            rc.WPicFilePath = txt_wPicFilePath.Text;
            rc.WPicHeight = txt_wPicHeight.Text;
            rc.WPicWidth = txt_wPicWidth.Text;
            rc.WTextContent = txt_wTextContent.Text;
            rc.WTextFontColor = txt_wTextFontColor.Text;
            rc.WTextFontSize = txt_wTextSize.Text;
            rc.WTextFontType = txt_wTextFontType.Text;
            // Reads the config file again only to carry this value over. Without this line it
            // would be saved with the type's default.
            rc.WComDiaphaneity = ImageWaterMarkInfoFactory.GetImageWaterMarkInfo().WComDiaphaneity;
            ImageWaterMarkInfoFactory.SaveImageWaterMarkInfo(rc);
            rc = null;
           
        }

        /// <summary>
        /// 上传
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btn_upload_Click(object sender, EventArgs e)
        {
            // Nothing happens when no file was posted.
            if (fu_Upload.HasFile)
            {
                GenerateConfigInfo gc = GenerateConfigInfoFactory.GetGenerateConfigInfo();
                // The allowed types are a '|' separated list compared in lowercase against the
                // extension including its dot, so the entries need the dot. For example,
                // '.gif|.jpg' accepts 'Logo.JPG', while 'gif|jpg' matches nothing.
                if (Array.IndexOf(gc.UpLoadImageAllowType.ToLower().Split(new char[] { '|' }), Path.GetExtension(fu_Upload.FileName).ToLower()) < 0)
                {
                    // A rejected file only gets an alert script and an early return; the page
                    // still renders normally.
                    Response.Write("<script>alert('格式不正确！')</script>");
                    return;
                }
                // Assumes UpLoadPath ends with '/'; for example, '/upload/' gives
                // '/upload/watermark/'.
                string path1 = gc.UpLoadPath +"watermark/";

                // The watermark folder is created on the first upload.
                if (!Directory.Exists(Server.MapPath(path1)))
                {
                    Directory.CreateDirectory(Server.MapPath(path1));
                }
                // The uploaded file keeps its own name inside the watermark folder.
                string fileName = path1 + fu_Upload.FileName;
                // An existing file with the same name is removed first, so a new upload replaces
                // the old picture.
                if (File.Exists(Server.MapPath(fileName)))
                {
                    File.Delete(Server.MapPath(fileName));
                }
                fu_Upload.SaveAs(Server.MapPath(fileName));
                // Shows the new virtual path in the form; it is stored only when btn_save is
                // clicked.
                txt_wPicFilePath.Text = fileName;
                
            }

        }

        #endregion
    }
} 
