/*
 * Loads and saves GenerateConfigInfo through SerializationHelper at
 * jc_inc/GenerateConfigInfo.config. The relative path is mapped against the current request's
 * folder, so calls work only from pages beside jc_inc, and an HttpContext must be present.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Caching;
using System.Data.SqlClient;

namespace eWebEditorExt.Web
{
    public class GenerateConfigInfoFactory
    {
        /// <summary>
        /// 读取配置信息
        /// </summary>
        public static GenerateConfigInfo GetGenerateConfigInfo()
        {
            GenerateConfigInfo configInfo = null;
            string configPath = System.Web.HttpContext.Current.Server.MapPath("jc_inc/GenerateConfigInfo.config");
            try
            {
                configInfo = (GenerateConfigInfo)SerializationHelper.Load(configPath, typeof(GenerateConfigInfo));
            }
            catch
            {
                // Any load failure, whatever its cause, surfaces as this one Exception with a
                // fixed message.
                throw new Exception("配置文件发生错误！");
            }
            return configInfo;
        }
        /// <summary>
        /// 保存配置信息
        /// </summary>
        public static void SaveGenerateConfigInfo(GenerateConfigInfo rc)
        {
            string configPath = System.Web.HttpContext.Current.Server.MapPath("jc_inc/GenerateConfigInfo.config");
            if (System.IO.File.Exists(configPath))
            {
                 SerializationHelper.Save(configPath, rc);
            }
            else
            {
                // Creates an empty file and closes its handle at once so Save can open the path.
                // Both branches then save the same way.
                System.IO.File.Create(configPath).Close();
                SerializationHelper.Save(configPath, rc);
            }
        }
    }
}
