/*
 * Runs one copy of the site shared by every test class in the "site" collection. The constructor
 * walks up to the folder holding start.sh and copies src/ to a fresh temp folder. It picks a free
 * loopback port, starts start.sh with PORT and ROOT, and polls syslogin.aspx until it answers.
 * Clients from NewClient keep cookies but don't follow redirects, so tests read redirects with
 * Location. PostBack and FormFields act like a browser submitting a form. WriteConfig writes the
 * XML files the pages read, and Dispose kills the server and deletes the copy.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace eWebEditorExt.Web.Tests
{
    /// <summary>
    /// 把 src/ 复制到临时目录，用 start.sh 在回环端口上运行，测试通过 HTTP 访问各页面。
    /// </summary>
    public class SiteFixture : IDisposable
    {
        /// <summary>
        /// Physical root of the copied site; MapPath resolves paths against it.
        /// </summary>
        public readonly string Root;
        public readonly string BaseUrl;
        private readonly Process _server;

        public SiteFixture()
        {
            string repo = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test output folder; TrimEnd is needed because GetDirectoryName of
            // "/a/b/" returns "/a/b" and would not move up.
            while (!File.Exists(Path.Combine(repo, "start.sh")))
            {
                repo = Path.GetDirectoryName(repo.TrimEnd('/'));
            }
            // The "N" format gives 32 hex digits with no dashes, so each fixture gets its own
            // folder.
            Root = Path.Combine(Path.GetTempPath(), "ewebsite-" + Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(repo, "src"), Root);
            // Binding port 0 lets the OS pick a free port; it is released at once so the server
            // started below can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            BaseUrl = "http://127.0.0.1:" + port + "/eWebEditorExt/";

            // The script runs from the repository and is told through its environment which port
            // to serve and where the copied site is.
            var start = new ProcessStartInfo("bash", "start.sh") { WorkingDirectory = repo, UseShellExecute = false };
            start.EnvironmentVariables["PORT"] = port.ToString();
            start.EnvironmentVariables["ROOT"] = Root;
            _server = Process.Start(start);
            using (var client = NewClient())
            {
                // Polls every 500 ms. A failed connection surfaces from .Result as
                // AggregateException and is ignored. Polling gives up at the 240th try, about two
                // minutes, or as soon as the server process exits.
                for (int i = 0; ; i++)
                {
                    try
                    {
                        if (client.GetAsync(BaseUrl + "syslogin.aspx").Result.StatusCode == HttpStatusCode.OK) break;
                    }
                    catch (AggregateException) { }
                    if (i == 240 || _server.HasExited) throw new Exception("site did not start");
                    Thread.Sleep(500);
                }
            }
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            // Recursive copy that skips bin, obj and UploadFile at every depth, so tests start
            // without uploads left over from earlier runs.
            foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from))
            {
                string name = Path.GetFileName(dir);
                if (name != "bin" && name != "obj" && name != "UploadFile") Copy(dir, Path.Combine(to, name));
            }
        }

        public HttpClient NewClient()
        {
            // A separate cookie container gives each client its own session, and with
            // AllowAutoRedirect off, tests can assert on redirect targets.
            var handler = new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false };
            return new HttpClient(handler) { BaseAddress = new Uri(BaseUrl) };
        }

        /// <summary>网站目录下的物理路径，如 "/UploadFile/a.txt" 或 "eWebEditorExt/jc_inc/admin.config"。</summary>
        public string MapPath(string path)
        {
            // The leading slash is trimmed because Path.Combine returns a rooted second argument
            // alone, which would point outside Root.
            return Path.Combine(Root, path.TrimStart('/'));
        }

        public void WriteConfig(string name, string root, IDictionary<string, string> values)
        {
            string xml = "<?xml version=\"1.0\"?>\n<" + root + ">\n";
            // Values are HTML-encoded, so "<" or "&" keeps the XML well formed; keys and root are
            // written as given, and the whole file is replaced.
            foreach (var pair in values) xml += "  <" + pair.Key + ">" + WebUtility.HtmlEncode(pair.Value) + "</" + pair.Key + ">\n";
            File.WriteAllText(MapPath("eWebEditorExt/jc_inc/" + name), xml + "</" + root + ">\n");
        }

        /// <summary>上传目录为 /UploadFile/，图片 .jpg|.png、Flash .swf、视频 .mp3、文件 .txt，图片以外各 100 KB。</summary>
        public void WriteUploadSettings(string imageSize, string watermark)
        {
            WriteConfig("GenerateConfigInfo.config", "GenerateConfigInfo", new Dictionary<string, string>
            {
                { "UpLoadPath", "/UploadFile/" }, { "UpLoadImageAllowType", ".jpg|.png" }, { "UpLoadImageAllowSize", imageSize },
                { "UpLoadFlashAllowType", ".swf" }, { "UpLoadFlashAllowSize", "100" }, { "UpLoadVideoAllowType", ".mp3" }, { "UpLoadVideoAllowSize", "100" },
                { "UpLoadOtherAllowType", ".txt" }, { "UpLoadOtherAllowSize", "100" }, { "ImageWaterMarkAllow", watermark }
            });
        }

        /// <summary>页面上的隐藏域、文本框、选中的单选项和下拉框的第一项，即浏览器原样回发的值。</summary>
        public static Dictionary<string, string> FormFields(string html)
        {
            var fields = new Dictionary<string, string>();
            // Each pattern matches the exact attribute order the pages render, so an input written
            // in another order is not picked up. Hidden and text values are HTML-decoded because
            // they are encoded in the attribute.
            foreach (Match m in Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                fields[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            foreach (Match m in Regex.Matches(html, "<input type=\"text\" value=\"([^\"]*)\" name=\"([^\"]+)\""))
                fields[m.Groups[2].Value] = WebUtility.HtmlDecode(m.Groups[1].Value);
            // A radio counts only when checked comes right after its value.
            foreach (Match m in Regex.Matches(html, "type=\"radio\" name=\"([^\"]+)\" value=\"([^\"]*)\" checked"))
                fields[m.Groups[1].Value] = m.Groups[2].Value;
            // Takes the value of the first option after the select tag, with or without selected
            // on it.
            foreach (Match m in Regex.Matches(html, "<select name=\"([^\"]+)\"[^>]*>\\s*<option (?:selected=\"selected\" )?value=\"([^\"]*)\""))
                fields[m.Groups[1].Value] = m.Groups[2].Value;
            return fields;
        }

        /// <summary>打开页面，改动其中的字段后回发；files 为上传控件名到 (文件名, 内容)。</summary>
        public static HttpResponseMessage PostBack(HttpClient client, string page, IDictionary<string, string> changes, IDictionary<string, Tuple<string, byte[]>> files = null)
        {
            // Loading the page first gets this render's hidden fields and current values to send
            // back; changes then replace or add fields, such as __EVENTTARGET for a grid event.
            var fields = FormFields(client.GetStringAsync(page).Result);
            foreach (var pair in changes) fields[pair.Key] = pair.Value;
            // Multipart form data is used so file parts can be added next to the plain fields.
            var content = new MultipartFormDataContent();
            foreach (var pair in fields) content.Add(new StringContent(pair.Value), pair.Key);
            if (files != null)
            {
                // The three-argument Add puts the file name into Content-Disposition, so the part
                // is posted as an uploaded file.
                foreach (var pair in files) content.Add(new ByteArrayContent(pair.Value.Item2), pair.Key, pair.Value.Item1);
            }
            return client.PostAsync(page, content).Result;
        }

        public static string Location(HttpResponseMessage response)
        {
            // No Location header means the response was not a redirect.
            if (response.Headers.Location == null) return null;
            // Mono 的 Response.Redirect 原样发出 UTF-8 字节，HttpClient 按 Latin-1 读入
            byte[] raw = Encoding.GetEncoding("ISO-8859-1").GetBytes(response.Headers.Location.OriginalString);
            // Re-encoding as Latin-1 recovers the raw bytes, UTF-8 restores the characters, and
            // unescaping turns %XX sequences into text, so a Chinese label compares equal to the
            // plain string.
            return Uri.UnescapeDataString(Encoding.UTF8.GetString(raw));
        }

        public static HttpResponseMessage LogIn(HttpClient client, string name, string password)
        {
            // The login form's fields are posted under their bare names, without the
            // content-placeholder prefix the admin pages use.
            return PostBack(client, "syslogin.aspx", new Dictionary<string, string> { { "txt_adminName", name }, { "txt_pwd", password }, { "btn_login", "登 录" } });
        }

        public HttpClient LoggedIn(string name = "admin", string password = "admin")
        {
            var client = NewClient();
            // A successful login redirects to manage_index.aspx; anything else fails the calling
            // test right here.
            Assert.Equal("/eWebEditorExt/manage_index.aspx", Location(LogIn(client, name, password)));
            return client;
        }

        public void Dispose()
        {
            // Signals the bash process started by the constructor, then waits up to 20 s before
            // deleting the copied site.
            Process.Start("kill", _server.Id.ToString()).WaitForExit();
            _server.WaitForExit(20000);
            Directory.Delete(Root, true);
        }
    }

    /// <summary>
    /// Binds the fixture to the collection name each test class uses, so xUnit creates one
    /// SiteFixture for all of them and doesn't run those classes in parallel.
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture> { }
}
