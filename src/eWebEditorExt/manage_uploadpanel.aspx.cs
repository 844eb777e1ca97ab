/*
 * Handles one upload from FileUpload1. The type query parameter picks one of four save routines.
 * Each routine checks the extension and size against GenerateConfigInfo, saves the file under a
 * yyyy-MM folder of the upload path with a time-based name, and sends the saved virtual path to
 * the parent window as script. Images can also get a text or picture watermark from
 * ImageWaterMarkInfo, written as a separate "_1" file that replaces the plain one. Every outcome
 * is a script block written to the response, and failures inside the save steps become alerts
 * rather than exceptions.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;

namespace eWebEditorExt.Web.eWebEditorExt
{
    public partial class manage_uploadpanel : System.Web.UI.Page
    {
        

        /// <summary>
        /// Runs on every request, postbacks included, so the client-side loading() call is attached
        /// each time the button renders.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            btn_upload.Attributes.Add("onclick", "loading()");
           
        }
        /// <summary>
        /// Reads the config here only for the upload path; each save routine loads it again for its
        /// own limits. A missing type gets an alert, but an unrecognized one reaches the default
        /// branch of SaveAs and writes nothing at all.
        /// </summary>
        protected void btn_upload_Click(object sender, EventArgs e)
        {
            string upLoadPath = GetGenerateInfo().UpLoadPath;
            if (!Object.Equals(Request.QueryString["type"], null))
            {
                  SaveAs(Request.QueryString["type"].ToString(),upLoadPath);
            }
            else
            {
                 Response.Write("<script>alert('上传类型参数传递错误！')</script>");
            }
        }
       
        /// <summary>
        /// 生成文件名
        /// </summary>
        private string CreateFileName(string FileExtName)
        {
            // Uses the default string form of the current time, which depends on the server
            // culture, and appends three-digit milliseconds. It then strips colons, hyphens,
            // spaces and slashes so the result is one path segment. The extension argument keeps
            // the leading dot that Path.GetExtension returns.
            DateTime now = DateTime.Now;
            string s=now.ToString() + now.ToString("fff");
            s=s.Trim();
            s=s.Replace(":","");
            s=s.Replace("-","");
            s=s.Replace(" ","");
            s=s.Replace("/","");
            s = s + FileExtName;
            return s;
        }

        #region 各类型上传类

        /// <summary>
        ///分类型按不同方式上传
        /// </summary>
        /// <param name="uploadPath">上传路径</param>
        private void SaveAs(string Filetype,string uploadPath)
        {
            // Matching is exact and case-sensitive, so "IMG" or an empty value falls to the
            // default branch and nothing is saved.
            switch (Filetype)
            {
                case "img":
                    SaveImageAs(uploadPath);
                    break;
                case "flash":
                    SaveFlashAs(uploadPath);
                    break;
                case "media":
                    SaveMediaAs(uploadPath);
                    break;
                case "file":
                    SaveFileAs(uploadPath);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 验证路径是否存在 不存在则创建
        /// </summary>
        private void ValidationDirectory(string path)
        {
            // Server.MapPath turns the virtual path into a disk path, and
            // Directory.CreateDirectory also creates any missing parent folders.
            if (!System.IO.Directory.Exists(Server.MapPath(path)))
            {
                System.IO.Directory.CreateDirectory(Server.MapPath(path));
            }
        }

        #region 图片上传
        private void SaveImageAs(string UpLoadPath)
        {
            // HasFile is false when no file was chosen or the posted file is empty, and that case
            // gets the "choose a file" alert.
            if (FileUpload1.HasFile)
            {
                bool flag=false;
                string[] fileext=null;
                // GetExtension keeps the dot, and both sides are lowercased, so allow-list entries
                // must carry their dot, for example ".jpg|.gif", and match case-insensitively. A
                // name without an extension yields an empty string, which matches no dotted entry.
                string fileExtName = System.IO.Path.GetExtension(FileUpload1.FileName).ToLower();
                string UpLoadImageAllowType = GetGenerateInfo().UpLoadImageAllowType;
                fileext = UpLoadImageAllowType.Split(new char[] { '|' });
                for (int i = 0; i < fileext.Length; i++)
                {
                    if (fileExtName == fileext[i].ToLower())
                    {
                        // The integer division happens before the float conversion, so sizes are
                        // whole kilobytes rounded down: 2047 bytes counts as 1 KB. The limit
                        // string is parsed on every matching entry, and a non-numeric limit throws
                        // here, outside the try block.
                        float fileSize = FileUpload1.PostedFile.ContentLength / 1024;
                        if (Convert.ToSingle(GetGenerateInfo().UpLoadImageAllowSize) >= fileSize)
                        {
                            // Only an extension match within the size limit sets flag. A match
                            // that is too large keeps scanning and leaves flag false if no later
                            // entry passes.
                            flag=true;
                            break;
                        }
                    }
                }
                if (flag)
                {
                    System.Drawing.Image img = null;
                    try
                    {
                        // UpLoadPath is joined directly to the yyyy-MM folder name, so it must end
                        // with "/". With "/upload/", the file lands in "/upload/<year>-<month>/".
                        ValidationDirectory(UpLoadPath);
                        ValidationDirectory(UpLoadPath + DateTime.Now.ToString("yyyy-MM") + "/");
                        string ImageName = UpLoadPath + DateTime.Now.ToString("yyyy-MM") + "/" + CreateFileName(System.IO.Path.GetExtension(FileUpload1.FileName));
                        // The upload is written to disk first, and the watermark step reopens it
                        // from that same path.
                        FileUpload1.SaveAs(Server.MapPath(ImageName));
                        // Only the exact string "1" turns watermarking on; any other value
                        // publishes the file as saved.
                        if (GetGenerateInfo().ImageWaterMarkAllow == "1")
                        {
                            // Inserts "_1" before the last dot, so ".../a.jpg" becomes
                            // ".../a_1.jpg". A separate name is needed because Image.FromFile
                            // keeps the source file locked while the image is open, so the result
                            // cannot be saved over it.
                            string ImageNameWithWaterMark = ImageName.Substring(0, ImageName.LastIndexOf('.')) + "_1" + ImageName.Substring(ImageName.LastIndexOf('.'));
                            img = System.Drawing.Image.FromFile(Server.MapPath(ImageName));

                            // Images of 10 pixels or less in either dimension get an alert instead
                            // of a watermark, and no path is sent to the parent.
                            if (img.Width > 10 && img.Height > 10)
                            {
                                System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(img);
                                // Each GetImageWaterMarkInfo call loads the settings through the
                                // factory again. A WComType other than "text" or "pic" draws
                                // nothing, but the _1 copy is still saved and the original
                                // deleted.
                                switch (GetImageWaterMarkInfo().WComType)
                                {
                                    case "text":
                                        g.DrawImage(img, 0, 0, img.Width, img.Height);
                                        // The font size is in pixels, so the same number also
                                        // serves as the estimated text height below.
                                        System.Drawing.Font f = new System.Drawing.Font(GetImageWaterMarkInfo().WTextFontType, Convert.ToSingle(GetImageWaterMarkInfo().WTextFontSize), System.Drawing.GraphicsUnit.Pixel);
                                        System.Drawing.Brush b = new System.Drawing.SolidBrush(GetColor(GetImageWaterMarkInfo().WTextFontColor));
                                        // Text width is estimated, not measured, as character
                                        // count times font size: 5 characters at size 20 give
                                        // fWidth 100 and fHeight 20.
                                        float fWidth = GetImageWaterMarkInfo().WTextContent.Length * Convert.ToSingle(GetImageWaterMarkInfo().WTextFontSize);
                                        float fHeight = Convert.ToSingle(GetImageWaterMarkInfo().WTextFontSize);
                                        // Coordinates are the text's top-left corner, with a
                                        // 5-pixel margin at the top or left and 10 pixels at the
                                        // right or bottom. On an 800x600 image with fWidth 100 and
                                        // fHeight 20, location "1" draws at (690, 5) and "3" at
                                        // (690, 570). Location "4" starts the text at the exact
                                        // centre, so it extends right and down, and unknown values
                                        // use the top-left corner.
                                        switch (GetImageWaterMarkInfo().WComLocation)
                                        {
                                            case "0":
                                                g.DrawString(GetImageWaterMarkInfo().WTextContent, f, b, 5, 5);
                                                break;
                                            case "1":
                                                g.DrawString(GetImageWaterMarkInfo().WTextContent, f, b, img.Width - fWidth - 10, 5);
                                                break;
                                            case "2":
                                                g.DrawString(GetImageWaterMarkInfo().WTextContent, f, b, 5, img.Height - fHeight - 10);
                                                break;
                                            case "3":
                                                g.DrawString(GetImageWaterMarkInfo().WTextContent, f, b, img.Width - fWidth - 10, img.Height - fHeight - 10);
                                                break;
                                            case "4":
                                                g.DrawString(GetImageWaterMarkInfo().WTextContent, f, b, img.Width / 2, img.Height / 2);
                                                break;
                                            default:
                                                g.DrawString(GetImageWaterMarkInfo().WTextContent, f, b, 5, 5);
                                                break;
                                        }
                                        // The font and brush hold GDI+ resources and are released
                                        // as soon as the text is drawn.
                                        f.Dispose();
                                        b.Dispose();
                                        break;
                                    case "pic":

                                        // WPicFilePath is a virtual path mapped to disk. A missing
                                        // or unreadable file throws here and is reported by the
                                        // catch below.
                                        System.Drawing.Image wpic = System.Drawing.Image.FromFile(Server.MapPath(GetImageWaterMarkInfo().WPicFilePath));
                                        System.Drawing.Rectangle wrec;
                                        // The mark is stretched to WPicWidth by WPicHeight
                                        // whatever its own size, and placed 5 pixels from the
                                        // chosen edges. A 100x50 mark on an 800x600 image at
                                        // location "3" gets the rectangle (695, 545, 100, 50).
                                        switch (GetImageWaterMarkInfo().WComLocation)
                                        {
                                            case "0":
                                                wrec = new System.Drawing.Rectangle(5, 5, Convert.ToInt32(GetImageWaterMarkInfo().WPicWidth), Convert.ToInt32(GetImageWaterMarkInfo().WPicHeight));
                                                break;
                                            case "1":
                                                wrec = new System.Drawing.Rectangle(img.Width - Convert.ToInt32(GetImageWaterMarkInfo().WPicWidth) - 5, 5, Convert.ToInt32(GetImageWaterMarkInfo().WPicWidth), Convert.ToInt32(GetImageWaterMarkInfo().WPicHeight));

                                                break;
                                            case "2":
                                                wrec = new System.Drawing.Rectangle(5, img.Height - Convert.ToInt32(GetImageWaterMarkInfo().WPicHeight) - 5, Convert.ToInt32(GetImageWaterMarkInfo().WPicWidth), Convert.ToInt32(GetImageWaterMarkInfo().WPicHeight));
                                                break;
                                            case "3":
                                                wrec = new System.Drawing.Rectangle(img.Width - Convert.ToInt32(GetImageWaterMarkInfo().WPicWidth) - 5, img.Height - Convert.ToInt32(GetImageWaterMarkInfo().WPicHeight) - 5, Convert.ToInt32(GetImageWaterMarkInfo().WPicWidth), Convert.ToInt32(GetImageWaterMarkInfo().WPicHeight));
                                                break;
                                            case "4":
                                                wrec = new System.Drawing.Rectangle(img.Width / 2, img.Height / 2, Convert.ToInt32(GetImageWaterMarkInfo().WPicWidth), Convert.ToInt32(GetImageWaterMarkInfo().WPicHeight));
                                                break;
                                            default:
                                                wrec = new System.Drawing.Rectangle(5, 5, Convert.ToInt32(GetImageWaterMarkInfo().WPicWidth), Convert.ToInt32(GetImageWaterMarkInfo().WPicHeight));

                                                break;
                                        }
                                        // Draws the whole source image, from (0, 0) to its full
                                        // width and height, scaled into wrec.
                                        g.DrawImage(wpic, wrec, 0, 0, wpic.Width, wpic.Height, System.Drawing.GraphicsUnit.Pixel);
                                        wpic.Dispose();
                                        break;
                                }
                                // The Graphics is released before saving. The image must also be
                                // disposed before ImageName is deleted, because the open image
                                // holds a lock on that file.
                                g.Dispose();
                                img.Save(Server.MapPath(ImageNameWithWaterMark));
                                img.Dispose();
                                if (System.IO.File.Exists(Server.MapPath(ImageName)))
                                {
                                    System.IO.File.Delete(Server.MapPath(ImageName));
                                }
                                // Only the watermarked copy's path is sent to the parent page.
                                SetUploadFilePath(ImageNameWithWaterMark);
                            }
                            else
                            {
                                Response.Write("<script>alert('水印图片长宽均需大于1！');history.back(-1)</script>");
                            }
                        }
                        else
                        {
                            SetUploadFilePath(ImageName);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Releases the file lock if the image was opened before the failure.
                        if (img != null)
                        {
                            img.Dispose();
                        }
                        // The exception message is JavaScript-encoded so quotes or line breaks in
                        // it do not end the alert's string literal early.
                        Response.Write("<script>alert('上传失败！" + HttpUtility.JavaScriptStringEncode(ex.Message) + "');history.back(-1)</script>");
                    }
                }
                else
                {
                    // Reached when no allow-list entry matches the extension, or when every
                    // matching entry's size limit is exceeded.
                    Response.Write("<script>alert('格式不正确或是超过允许上传大小');history.back(-1)</script>");
                }
            }
            else
            {
                Response.Write("<script>alert('请选择上传文件！');history.back(-1)</script>");
            }
        }
        #endregion
        #region Flash上传
        /// <summary>
        /// Follows the same steps as SaveImageAs with the Flash type list and size limit and no
        /// watermark: check, create the monthly folder, save under a time-based name, report the
        /// path.
        /// </summary>
        private void SaveFlashAs(string UpLoadPath)
        {
            if (FileUpload1.HasFile)
            {
                bool flag=false;
                string[] fileext =null;
                string fileExtName = System.IO.Path.GetExtension(FileUpload1.FileName).ToLower();
                string UpLoadFlashAllowType = GetGenerateInfo().UpLoadFlashAllowType;
                fileext = UpLoadFlashAllowType.Split(new char[] { '|' });
                for (int i = 0; i < fileext.Length; i++)
                {
                    if (fileExtName == fileext[i].ToLower())
                    {
                        float fileSize = FileUpload1.PostedFile.ContentLength / 1024;
                        if (Convert.ToSingle(GetGenerateInfo().UpLoadFlashAllowSize) >= fileSize)
                        {
                            flag=true;
                            break;
                        }
                    }
                }
                if (flag)
                {
                    try{
                        ValidationDirectory(UpLoadPath);
                        ValidationDirectory(UpLoadPath + DateTime.Now.ToString("yyyy-MM") + "/");
                        string FileName = UpLoadPath + DateTime.Now.ToString("yyyy-MM") + "/" + CreateFileName(System.IO.Path.GetExtension(FileUpload1.FileName));
                        FileUpload1.SaveAs(Server.MapPath(FileName));
                        SetUploadFilePath(FileName);
                    }
                    catch (Exception ex)
                    {
                        Response.Write("<script>alert('上传失败！" + HttpUtility.JavaScriptStringEncode(ex.Message) + "');history.back(-1)</script>");
                    }
                }
                else
                {
                    Response.Write("<script>alert('格式不正确或是超过允许上传大小');history.back(-1)</script>");
                }
            }
            else
            {
                Response.Write("<script>alert('请选择上传文件！');history.back(-1)</script>");
            }
        }
        #endregion

        #region Media上传
        /// <summary>
        /// Same flow as SaveFlashAs, but checked against the video type list and video size limit.
        /// </summary>
        private void SaveMediaAs(string UpLoadPath)
        {
            if (FileUpload1.HasFile)
            {
                bool flag=false;
                string[] fileext=null;
                string fileExtName = System.IO.Path.GetExtension(FileUpload1.FileName).ToLower();
                string UpLoadVideoAllowType = GetGenerateInfo().UpLoadVideoAllowType;
                fileext = UpLoadVideoAllowType.Split(new char[] { '|' });
                for (int i = 0; i < fileext.Length; i++)
                {
                    if (fileExtName == fileext[i].ToLower())
                    {
                        float fileSize = FileUpload1.PostedFile.ContentLength / 1024;
                        if (Convert.ToSingle(GetGenerateInfo().UpLoadVideoAllowSize) >= fileSize)
                        {
                            flag=true;
                            break;
                        }
                    }
                }
                if (flag)
                {
                    try
                    {
                       
                        ValidationDirectory(UpLoadPath );
                        ValidationDirectory(UpLoadPath + DateTime.Now.ToString("yyyy-MM") + "/");
                       string FileName = UpLoadPath + DateTime.Now.ToString("yyyy-MM") +"/"+ CreateFileName(System.IO.Path.GetExtension(FileUpload1.FileName));
                        FileUpload1.SaveAs(Server.MapPath(FileName));
                        SetUploadFilePath(FileName);
                    }
                    catch (Exception ex)
                    {
                        Response.Write("<script>alert('上传失败！" + HttpUtility.JavaScriptStringEncode(ex.Message) + "');history.back(-1)</script>");
                    }
                }
                else
                {
                    Response.Write("<script>alert('格式不正确或是超过允许上传大小');history.back(-1)</script>");
                }
            }
            else
            {
                Response.Write("<script>alert('请选择上传文件！');history.back(-1)</script>");
            }
        }
        #endregion
        #region File上传
        /// <summary>
        /// Same flow for all other file kinds, using the UpLoadOther type list and size limit.
        /// </summary>
        private void SaveFileAs(string UpLoadPath)
        {
            if (FileUpload1.HasFile)
            {
                string[] fileext=null;
                bool flag=false;
                string fileExtName = System.IO.Path.GetExtension(FileUpload1.FileName).ToLower();
                string UpLoadOtherAllowType = GetGenerateInfo().UpLoadOtherAllowType;
                fileext = UpLoadOtherAllowType.Split(new char[] { '|' });
                for (int i = 0; i < fileext.Length; i++)
                {
                    if (fileExtName == fileext[i].ToLower())
                    {
                        float fileSize = FileUpload1.PostedFile.ContentLength / 1024;
                        if (Convert.ToSingle(GetGenerateInfo().UpLoadOtherAllowSize) >= fileSize)
                        {
                            flag=true;
                            break;
                        }
                    }
                }
                if (flag)
                {
                    try
                    {
                        ValidationDirectory(UpLoadPath);
                        ValidationDirectory(UpLoadPath + DateTime.Now.ToString("yyyy-MM") + "/");
                        string FileName = UpLoadPath + DateTime.Now.ToString("yyyy-MM") + "/" + CreateFileName(System.IO.Path.GetExtension(FileUpload1.FileName));
                        FileUpload1.SaveAs(Server.MapPath(FileName));
                        SetUploadFilePath(FileName);
                    }
                    catch (Exception ex)
                    {
                        Response.Write("<script>alert('上传失败！" + HttpUtility.JavaScriptStringEncode(ex.Message) + "');history.back(-1)</script>");
                    }
                }
                else
                {
                    Response.Write("<script>alert('格式不正确或是超过允许上传大小');history.back(-1)</script>");
                }
            }
            else
            {
                Response.Write("<script>alert('请选择上传文件！');history.back(-1)</script>");
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// 获取上传截设置信息
        /// </summary>
        private GenerateConfigInfo GetGenerateInfo()
        {
            // The factory calls SerializationHelper.Load on every call and this page keeps no
            // copy, so one upload reads the settings several times.
            return GenerateConfigInfoFactory.GetGenerateConfigInfo();
        }

        /// <summary>
        /// 获取水印设置信息
        /// </summary>
        private ImageWaterMarkInfo GetImageWaterMarkInfo()
        {
            // Like GetGenerateInfo, this goes back to the factory on every call, and the watermark
            // code calls it once per setting it reads.
            return ImageWaterMarkInfoFactory.GetImageWaterMarkInfo();
        }

        /// <summary>
        /// 字符串颜色转化System.Drawing.Color颜色
        /// </summary>
        private System.Drawing.Color GetColor(string htmlColor)
        {
            // Accepts forms such as "#FF0000" or a color name like "Red". An unrecognized value
            // throws, which the image upload's catch turns into a failure alert.
            return System.Drawing.ColorTranslator.FromHtml(htmlColor);
        }

        /// <summary>
        /// 将上传图片路径返回主页面
        /// </summary>
        private void SetUploadFilePath(string filepath)
        {
            // The path is placed inside a single-quoted JavaScript string for SetUploadPath in the
            // parent window, and then parent.CloseFileManager is called.
            Response.Write("<script>parent.SetUploadPath('" + filepath + "');parent.CloseFileManager();</script>");
        }
    }
}
