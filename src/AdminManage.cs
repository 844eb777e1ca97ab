/*
 * Keeps the administrator's name and stored password value, and reads or writes them as XML in
 * jc_inc/admin.config through SerializationHelper. Both factory methods resolve that path with the
 * current request's Server.MapPath, so they can only run while an HTTP request is being handled.
 * The login and password pages compare the stored password against a lowercase hex MD5 string.
 */
using System;
using System.Web;
using System.IO;
namespace eWebEditorExt.Web
{
    public class AdminManage
    {
        private string _adminName;
        public string AdminName
        {
            get { return _adminName; }
            set { _adminName = value; }
        }

        private string _adminPassword;
        public string AdminPassword
        {
            get { return _adminPassword; }
            set { _adminPassword = value; }
        }
    }
    public class AdminManageFactory
    {
        /// <summary>
        /// 得到序列化后的对象
        /// </summary>
        /// <returns></returns>
        public static AdminManage GetAdminManage()
        {
            AdminManage am = null;
            string path = HttpContext.Current.Server.MapPath("jc_inc/admin.config");
            try
            {
                
                am = (AdminManage)SerializationHelper.Load(path, typeof(AdminManage));
            }
            catch
            {
                // Any load failure, such as a missing file or malformed XML, is replaced by this
                // one generic message, and the original exception is not passed on.
                throw (new Exception("配置文件发生错误！"));
            }
            return am;
        }
        /// <summary>
        /// 保存管理员信息
        /// </summary>
        /// <param name="rc"></param>
        public static void SaveAdminManage(AdminManage rc)
        {
            string path = HttpContext.Current.Server.MapPath("jc_inc/admin.config");
            if (File.Exists(path))
            {
                SerializationHelper.Save(path, rc);
            }
            else
            {
                // Creates the file when it is absent and closes the handle at once, so that Save
                // can open it for writing.
                File.Create(path).Close();
                SerializationHelper.Save(path, rc);
            }
        }
    }
}
