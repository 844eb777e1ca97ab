/*
 * Loads and saves ImageWaterMarkInfo through SerializationHelper at
 * jc_inc/ImageWaterMarkInfo.config. The path is resolved against the current request's folder,
 * which requires an HttpContext and a jc_inc folder beside the calling page.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Caching;
using System.Data.SqlClient;

namespace eWebEditorExt.Web
{
    public class ImageWaterMarkInfoFactory
    {
        /// <summary>
        /// 读取配置信息
        /// </summary>
        public static ImageWaterMarkInfo GetImageWaterMarkInfo()
        {
            ImageWaterMarkInfo configInfo = null;
            string configPath = System.Web.HttpContext.Current.Server.MapPath("jc_inc/ImageWaterMarkInfo.config");
            try
            {
                configInfo = (ImageWaterMarkInfo)SerializationHelper.Load(configPath, typeof(ImageWaterMarkInfo));
            }
            catch
            {
                // Any load failure is replaced by this single Exception with a fixed message.
                throw new Exception("配置文件发生错误！");
            }
            return configInfo;
        }
        /// <summary>
        /// 保存配置信息
        /// </summary>
        public static void SaveImageWaterMarkInfo(ImageWaterMarkInfo rc)
        {
            string configPath = System.Web.HttpContext.Current.Server.MapPath("jc_inc/ImageWaterMarkInfo.config");
            if (System.IO.File.Exists(configPath))
            {
                SerializationHelper.Save(configPath, rc);
            }
            else
            {
                // Creates an empty file and closes its handle at once so Save can write to that
                // path.
                System.IO.File.Create(configPath).Close();
                SerializationHelper.Save(configPath, rc);
            }
        }
    }
}
