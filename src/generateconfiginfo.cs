/*
 * Holds the upload settings as strings, loaded and saved by GenerateConfigInfoFactory through
 * SerializationHelper. The upload panel parses them at the point of use. Each AllowType is a
 * "|"-separated list of dotted extensions compared case-insensitively, and each AllowSize is a
 * kilobyte count parsed with Convert.ToSingle. ImageWaterMarkAllow enables watermarking only when
 * it is exactly "1".
 */
namespace eWebEditorExt.Web
{
    public class GenerateConfigInfo
    {
        /// <summary>
        /// A virtual path prefix that must end in "/". The upload panel appends a yyyy-MM folder to
        /// it and maps the result with Server.MapPath.
        /// </summary>
        private string _upLoadPath;
        private string _upLoadImageAllowType;
        /// <summary>
        /// Kilobytes as text, compared against the upload size rounded down to whole kilobytes. A
        /// non-numeric value makes the size check throw.
        /// </summary>
        private string _upLoadImageAllowSize;
        private string _upLoadFlashAllowType;
        private string _upLoadFlashAllowSize;
        private string _upLoadVideoAllowType;
        private string _upLoadVideoAllowSize;
        private string _upLoadOtherAllowType;
        private string _upLoadOtherAllowSize;
        private string _imageWaterMarkAllow;


        /// <summary>
        /// 上传路径
        /// </summary>
        public string UpLoadPath
        {
            get { return _upLoadPath; }
            set { _upLoadPath = value; }
        }
        /// <summary>
        /// 上传图片允许类型
        /// </summary>
        public string UpLoadImageAllowType
        {
            get { return _upLoadImageAllowType; }
            set { _upLoadImageAllowType =value; }
        }
        /// <summary>
        /// 上传图片允许大小
        /// </summary>
        public string UpLoadImageAllowSize
        {
            get { return _upLoadImageAllowSize; }
            set { _upLoadImageAllowSize = value; }
        }
        /// <summary>
        /// 上传Flash允许类型
        /// </summary>
        public string UpLoadFlashAllowType
        {
            get { return _upLoadFlashAllowType; }
            set { _upLoadFlashAllowType = value; }
        }
        /// <summary>
        /// 上传Flash允许大小
        /// </summary>
        public string UpLoadFlashAllowSize
        {
            get { return _upLoadFlashAllowSize; }
            set { _upLoadFlashAllowSize = value; }
        }
        /// <summary>
        /// 上传Video允许类型
        /// </summary>
        public string UpLoadVideoAllowType
        {
            get { return _upLoadVideoAllowType; }
            set { _upLoadVideoAllowType = value; }
        }
        /// <summary>
        /// 上传Video允许大小
        /// </summary>
        public string UpLoadVideoAllowSize
        {
            get { return _upLoadVideoAllowSize; }
            set { _upLoadVideoAllowSize = value; }
        }
        /// <summary>
        /// 上传文件允许类型
        /// </summary>
        public string UpLoadOtherAllowType
        {
            get { return _upLoadOtherAllowType; }
            set { _upLoadOtherAllowType = value; }
        }
        /// <summary>
        /// 上传文件允许大小
        /// </summary>
        public string UpLoadOtherAllowSize
        {
            get { return _upLoadOtherAllowSize; }
            set { _upLoadOtherAllowSize = value; }
        }
        /// <summary>
        /// 图片添加水印
        /// </summary>
        public string ImageWaterMarkAllow
        {
            get { return _imageWaterMarkAllow; }
            set { _imageWaterMarkAllow = value; }
        }
    }
}
