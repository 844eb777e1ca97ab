/*
 * Holds the watermark settings as strings, loaded and saved by ImageWaterMarkInfoFactory and read
 * by the image upload while it draws. WComType selects text or picture drawing, and WComLocation
 * selects a corner or the centre. The numeric fields go through Convert.ToSingle or
 * Convert.ToInt32 at use, so a non-numeric value makes that upload fail with an alert.
 */
namespace eWebEditorExt.Web
{
    public class ImageWaterMarkInfo
    {
        private string _wComType;
        private string _wComDiaphaneity;
        private string _wComLocation;
        /// <summary>
        /// Pixel size. The upload also multiplies it by the text length to estimate the mark's
        /// width.
        /// </summary>
        private string _wTextFontSize;
        /// <summary>
        /// Parsed with ColorTranslator.FromHtml, so values like "#000000" or "Black" work.
        /// </summary>
        private string _wTextFontColor;
        private string _wTextFontType;
        private string _wTextContent;
        /// <summary>
        /// Converted with Convert.ToInt32 into the target rectangle's height. The mark image is
        /// stretched to WPicWidth by WPicHeight.
        /// </summary>
        private string _wPicHeight;
        private string _wPicWidth;
        /// <summary>
        /// A virtual path that the upload page maps with Server.MapPath before opening the image.
        /// </summary>
        private string _wPicFilePath;

        /// <summary>
        /// 水印类型(text:文字;pic:图片)
        /// </summary>
        public string WComType
        {
            get { return _wComType; }
            set { _wComType = value; }
        }
        /// <summary>
        /// 水印透明度
        /// </summary>
        public string WComDiaphaneity
        {
            get { return _wComDiaphaneity; }
            set { _wComDiaphaneity = value; }
        }
        /// <summary>
        /// 水印所处位置(0：左上角；1：右上角；2：左下角；3：右下角；4：居中)
        /// </summary>
        public string WComLocation
        {
            get { return _wComLocation; }
            set { _wComLocation = value; }
        }
        /// <summary>
        /// 文字大小
        /// </summary>
        public string WTextFontSize
        {
            get { return _wTextFontSize; }
            set { _wTextFontSize = value; }
        }
        /// <summary>
        /// 文字字体颜色
        /// </summary>
        public string WTextFontColor
        {
            get { return _wTextFontColor; }
            set { _wTextFontColor = value; }
        }
        /// <summary>
        /// 文字字体类型
        /// </summary>
        public string WTextFontType
        {
            get { return _wTextFontType; }
            set { _wTextFontType = value; }
        }
        /// <summary>
        /// 文字内容
        /// </summary>
        public string WTextContent
        {
            get { return _wTextContent; }
            set { _wTextContent = value; }
        }
        /// <summary>
        /// 缩放高度
        /// </summary>
        public string WPicHeight
        {
            get { return _wPicHeight; }
            set { _wPicHeight = value; }
        }
        /// <summary>
        /// 缩放宽度
        /// </summary>
        public string WPicWidth
        {
            get { return _wPicWidth; }
            set { _wPicWidth = value; }
        }
        /// <summary>
        /// 图片文件路径
        /// </summary>
        public string WPicFilePath
        {
            get { return _wPicFilePath; }
            set { _wPicFilePath = value; }
        }
        
    }
}
