/*
 * Lists the subfolders and files of a folder inside the configured upload path in two GridViews,
 * and lets the user delete entries or move one level up. On the first request the folder comes
 * from the path query-string value, which is checked against the upload root. It is then kept in
 * ViewState as CurrentFolder, so paging postbacks rebind the same folder. GetDirectoryList and
 * GetFileList build each list as a fresh DataTable from disk. The delete handlers read a row's
 * data key as a virtual path, map it to disk, and then redirect to manage_files.aspx with a path
 * value, so the next GET redraws both lists.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

namespace eWebEditorExt.Web.eWebEditorExt
{
    public class manage_files : System.Web.UI.Page
    {
        #region 控件

        protected Image Image1;
        protected HyperLink btn_goRoot;
        protected Image Image2;
        protected LinkButton btn_up;
        protected GridView GV_Directorys;
        protected GridView GV_Files;

        #endregion

        #region 属性区域

        /// <summary>
        /// 当前目录
        /// </summary>
        public string CurrentFolder
        {
            // ViewState carries the folder across postbacks of this page. The value is null until
            // Page_Load sets it on the first request.
            get { return (string)ViewState["CurrentFolder"]; }
            set { ViewState["CurrentFolder"] = value; }
        }

        private string _upFolder;
        /// <summary>
        /// 上层目录
        /// </summary>
        public string UpFolder
        {
            set { _upFolder = value; }
            get { return _upFolder; }
        }

        #endregion

        #region 页面加载

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request chooses the folder and binds the grids. Postbacks take the
            // folder from ViewState instead.
            if (!IsPostBack)
            {
                // A path is accepted only when it is present, non-empty, not the exact root
                // string, and resolves inside the upload root. Evaluation short-circuits, so
                // IsInUpLoadPath runs only after the earlier checks pass. Any other value,
                // including one that points outside the root, falls back to the root with the up
                // button disabled.
                if (!object.Equals(Request.QueryString["path"], null) && Request.QueryString["path"].ToString() != "" && Request.QueryString["path"].ToString() != generateConfig.UpLoadPath && IsInUpLoadPath(Request.QueryString["path"].ToString()))
                {
                    CurrentFolder = Request.QueryString["path"].ToString();
                    if (btn_up.Enabled == false)
                    {
                        btn_up.Enabled = true;
                    }
                }
                else
                {
                    if (btn_up.Enabled == true)
                    {
                        btn_up.Enabled = false;
                    }
                    CurrentFolder = generateConfig.UpLoadPath;
                }
                // Entry paths are built by joining this folder string and each name directly, so
                // the folder is expected to end with a slash. For example, '/upload/' plus 'a.jpg'
                // gives '/upload/a.jpg'.
                BindDirectoryList(CurrentFolder);
                BindFileList(CurrentFolder);
            }
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定文件夹列表
        /// </summary>
        /// <param name="folderpath">当前路径</param>
        private void BindDirectoryList(string folderpath)
        {
            // The data source is a new DataTable read from disk at bind time, not a cached copy.
            GV_Directorys.DataSource = GetDirectoryList(folderpath);
            GV_Directorys.DataBind();
        }
        /// <summary>
        /// 绑定文件列表
        /// </summary>
        /// <param name="folderpath">当前路径</param>
        private void BindFileList(string folderpath)
        {
            GV_Files.DataSource = GetFileList(folderpath);
            GV_Files.DataBind();
        }
        #endregion

        #region 分页
        /// <summary>
        /// 文件列表分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GV_Files_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Paging lists the disk contents again using the folder saved in ViewState, so files
            // added or removed since the last render appear.
            GV_Files.PageIndex = e.NewPageIndex;
            BindFileList(CurrentFolder);
        }
        #endregion

        #region 向上
        /// <summary>
        /// 向上
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btn_up_Click(object sender, EventArgs e)
        {
            // Moving up works from the query string, not from CurrentFolder. Without a usable path
            // value it returns to the root listing.
            if (!object.Equals(Request.QueryString["path"], null) && Request.QueryString["path"].ToString() != "" && Request.QueryString["path"].ToString() != generateConfig.UpLoadPath)
            {
                string path = Request.QueryString["path"].ToString();
                // Only the lowercase '%2f' form is turned back into '/'.
                path = path.Replace("%2f", "/");
                // Drops the last character, taken to be the trailing slash, and then cuts
                // everything after the last remaining slash. For example, '/upload/a/b/' becomes
                // '/upload/a/b' and then '/upload/a/'.
                path = path.Remove(path.Length - 1);
                path = path.Remove(path.LastIndexOf('/') + 1);
                // The parent path is appended to the URL as it is. The load that follows the
                // redirect checks it again with IsInUpLoadPath.
                Response.Redirect("manage_files.aspx?path=" + path);
            }
            else
            {
                Response.Redirect("manage_files.aspx");
            }
        }
        #endregion

        #region 删除

        /// <summary>
        /// 删除目录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GV_Directorys_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The row's data key is a virtual path, here the FolderPath value built by
            // GetDirectoryList, and it is mapped to disk below.
            string FolderPath = GV_Directorys.DataKeys[e.RowIndex].Value.ToString();
            if (Directory.Exists(Server.MapPath(FolderPath)))
            {
                // The delete is recursive and removes every subfolder and file. A folder that is
                // already gone is skipped without error.
                Directory.Delete(Server.MapPath(FolderPath), true);
            }
            // Redirects back to the folder named in the query string rather than CurrentFolder, so
            // the listing is rebuilt from disk on a fresh GET.
            if (!object.Equals(Request.QueryString["path"], null) && Request.QueryString["path"].ToString() != "" && Request.QueryString["path"].ToString() != generateConfig.UpLoadPath)
            {
                string path = Request.QueryString["path"].ToString();
                path = path.Replace("%2f", "/");
                Response.Redirect("manage_files.aspx?path=" + path);
            }
            else
            {
                Response.Redirect("manage_files.aspx");
            }
        }
        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GV_Files_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // Follows the same flow as directory deletion, but for a single file. A file that is
            // already missing is skipped.
            string FilePath = GV_Files.DataKeys[e.RowIndex].Value.ToString();
            if (File.Exists(Server.MapPath(FilePath)))
            {
                File.Delete(Server.MapPath(FilePath));
            }
            if (!object.Equals(Request.QueryString["path"], null) && Request.QueryString["path"].ToString() != "" && Request.QueryString["path"].ToString() != generateConfig.UpLoadPath)
            {
                string path = Request.QueryString["path"].ToString();
                path = path.Replace("%2f", "/");
                Response.Redirect("manage_files.aspx?path=" + path);
            }
            else
            {
                Response.Redirect("manage_files.aspx");
            }
        }

        #endregion

        #region 在gridview上绑定事件

        /// <summary>
        /// 目录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GV_Directorys_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows get the confirmation prompt; header and footer rows are skipped. The
            // first control in cell 4 is cast to LinkButton, so the grid's columns must keep the
            // delete button there, or the cast or the index fails.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ((LinkButton)e.Row.Cells[4].Controls[0]).Attributes.Add("onclick", "return confirm('你确定要删除该目录吗，如果删除将删除该目录下的所有子目录和文件？')");
            }
        }
        /// <summary>
        /// 文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GV_Files_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Follows the same column rule as the directory grid: the delete LinkButton has to be
            // the first control in cell 4.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ((LinkButton)e.Row.Cells[4].Controls[0]).Attributes.Add("onclick", "return confirm('你确定要删除该文件吗？')");
            }
        }

        #endregion

        #region 得到目录及文件信息

        /// <summary>
        /// 得到目录列表
        /// </summary>
        /// <param name="FolderPath">当前文件夹路径</param>
        /// <returns>返回结果</returns>
        private DataTable GetDirectoryList(string FolderPath)
        {
            // GetFileList builds the same four columns. FolderType holds the path of an icon
            // image, not a type name.
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("FolderType", typeof(string)));
            dt.Columns.Add(new DataColumn("FolderName", typeof(string)));
            dt.Columns.Add(new DataColumn("FolderPostTime", typeof(string)));
            dt.Columns.Add(new DataColumn("FolderPath", typeof(string)));
            // A folder that does not exist on disk gives an empty table rather than an error.
            if (Directory.Exists(Server.MapPath(FolderPath)))
            {
                foreach (string folder in Directory.GetDirectories(Server.MapPath(FolderPath)))
                {
                    DataRow dr = dt.NewRow();
                    // Every subfolder gets the same folder icon.
                    dr["FolderType"] = "jc_style/img/folder.gif";
                    dr["FolderName"] = Path.GetFileName(folder);
                    // The creation time goes into a string column, so it is stored as text.
                    dr["FolderPostTime"] = Directory.GetCreationTime(folder);
                    // This is the subfolder's virtual path with no trailing slash, and it is what
                    // the directory delete handler reads back.
                    dr["FolderPath"] = FolderPath + Path.GetFileName(folder);
                    dt.Rows.Add(dr);
                }
            }
            return dt;
        }
        /// <summary>
        /// 得到这个文件夹里面的文件列表
        /// </summary>
        /// <param name="FolderPath">当前文件夹路径</param>
        /// <returns>返回结果</returns>
        private DataTable GetFileList(string FolderPath)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("FolderType", typeof(string)));
            dt.Columns.Add(new DataColumn("FolderName", typeof(string)));
            dt.Columns.Add(new DataColumn("FolderPostTime", typeof(string)));
            dt.Columns.Add(new DataColumn("FolderPath", typeof(string)));
            if (Directory.Exists(Server.MapPath(FolderPath)))
            {
                // Lists only files directly inside this folder, not files in its subfolders.
                foreach (string file in Directory.GetFiles(Server.MapPath(FolderPath)))
                {
                    DataRow dr = dt.NewRow();
                    // The icon is chosen by the lowercased extension, so '.JPG' and '.jpg' both
                    // get the picture icon.
                    switch (Path.GetExtension(file).ToLower())
                    {
                        case ".gif":
                            dr["FolderType"] = "jc_style/img/pic.gif";
                            break;
                        case ".jpg":
                            dr["FolderType"] = "jc_style/img/pic.gif";
                            break;
                        case ".bmp":
                            dr["FolderType"] = "jc_style/img/pic.gif";
                            break;
                        case ".png":
                            dr["FolderType"] = "jc_style/img/pic.gif";
                            break;
                        case ".mpeg":
                            dr["FolderType"] = "jc_style/img/avi.gif";
                            break;
                        case ".mp3":
                            dr["FolderType"] = "jc_style/img/avi.gif";
                            break;
                        case ".wmv":
                            dr["FolderType"] = "jc_style/img/avi.gif";
                            break;
                        case ".wma":
                            dr["FolderType"] = "jc_style/img/avi.gif";
                            break;
                        case ".avi":
                            dr["FolderType"] = "jc_style/img/avi.gif";
                            break;
                        case ".rm":
                            dr["FolderType"] = "jc_style/img/avi.gif";
                            break;
                        case ".rmvb":
                            dr["FolderType"] = "jc_style/img/avi.gif";
                            break;
                        case ".flv":
                            dr["FolderType"] = "jc_style/img/avi.gif";
                            break;
                        case ".swf":
                            dr["FolderType"] = "jc_style/img/avi.gif";
                            break;
                        case ".doc":
                            dr["FolderType"] = "jc_style/img/doc.gif";
                            break;
                        case ".pdf":
                            dr["FolderType"] = "jc_style/img/pdf.gif";
                            break;
                        case ".xls":
                            dr["FolderType"] = "jc_style/img/xls.gif";
                            break;
                        case ".rar":
                            dr["FolderType"] = "jc_style/img/rar.gif";
                            break;
                        case ".zip":
                            dr["FolderType"] = "jc_style/img/rar.gif";
                            break;
                        case ".ppt":
                            dr["FolderType"] = "jc_style/img/ppt.gif";
                            break;
                        case ".mdb":
                            dr["FolderType"] = "jc_style/img/mdb.gif";
                            break;
                        case ".hlp":
                            dr["FolderType"] = "jc_style/img/hlp.gif";
                            break;
                        case ".chm":
                            dr["FolderType"] = "jc_style/img/hlp.gif";
                            break;
                        case ".txt":
                            dr["FolderType"] = "jc_style/img/txt.gif";
                            break;
                        case ".htm":
                            dr["FolderType"] = "jc_style/img/htm.gif";
                            break;
                        case ".asp":
                            dr["FolderType"] = "jc_style/img/htm.gif";
                            break;
                        case ".aspx":
                            dr["FolderType"] = "jc_style/img/htm.gif";
                            break;
                        case ".html":
                            dr["FolderType"] = "jc_style/img/htm.gif";
                            break;
                        case ".shtml":
                            dr["FolderType"] = "jc_style/img/htm.gif";
                            break;
                        case ".php":
                            dr["FolderType"] = "jc_style/img/htm.gif";
                            break;
                        case ".jsp":
                            dr["FolderType"] = "jc_style/img/htm.gif";
                            break;
                        case ".cgi":
                            dr["FolderType"] = "jc_style/img/htm.gif";
                            break;
                        // Any extension not listed above, or a file with no extension, gets the
                        // unknown icon.
                        default:
                            dr["FolderType"] = "jc_style/img/unknow.gif";
                            break;
                    }
                    dr["FolderName"] = Path.GetFileName(file);
                    dr["FolderPostTime"] = File.GetCreationTime(file);
                    // Uses the same virtual path form as GetDirectoryList; the file delete handler
                    // maps it back with Server.MapPath.
                    dr["FolderPath"] = FolderPath + Path.GetFileName(file);
                    dt.Rows.Add(dr);
                }
            }
            return dt;
        }

        /// <summary>
        /// 路径是否在上传目录之内
        /// </summary>
        /// <param name="folderpath">路径</param>
        /// <returns>返回结果</returns>
        private bool IsInUpLoadPath(string folderpath)
        {
            string root = Path.GetFullPath(Server.MapPath(generateConfig.UpLoadPath)).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // The root itself also passes this test. Page_Load excludes only the exact root
            // string, and it does so before calling this.
            return (Path.GetFullPath(Server.MapPath(folderpath)).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar).StartsWith(root, StringComparison.Ordinal);
        }

        #endregion

        /// <summary>
        /// Loaded when the page object is constructed, once per request and before Page_Load. The
        /// handlers that check the query path read UpLoadPath from it.
        /// </summary>
        private GenerateConfigInfo generateConfig = GenerateConfigInfoFactory.GetGenerateConfigInfo();
    }
}
