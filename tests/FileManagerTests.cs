/*
 * Drives the site's file manager over HTTP. Each test creates files in its own folder under the
 * fixture's copied site, so tests sharing the one site don't see each other's files. It then
 * checks three things: the links manage_files.aspx renders, the redirects its postbacks answer
 * with, and where browse.aspx sends a file request. Postbacks go through SiteFixture.PostBack,
 * which loads the page first and resends its hidden fields. Grid events are addressed by the
 * prefix C plus the grid's ID.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace eWebEditorExt.Web.Tests
{
    [Collection("site")]
    public class FileManagerTests
    {
        /// <summary>
        /// Naming-container prefix the pages give to controls inside the content placeholder;
        /// posted field names and event targets must carry it.
        /// </summary>
        private const string C = "ctl00$ContentPlaceHolder1$";
        private readonly SiteFixture _site;

        public FileManagerTests(SiteFixture site)
        {
            _site = site;
            // Other classes in the collection rewrite GenerateConfigInfo.config, so this resets
            // the upload path to /UploadFile/, which every folder below lives in.
            _site.WriteUploadSettings("100", "0");
        }

        private static List<string> Links(string html, string page)
        {
            // Returns the rest of every href that starts with page, in document order; e.g. page
            // "browse.aspx?file=" and href="browse.aspx?file=/UploadFile/list/f00.txt" give
            // "/UploadFile/list/f00.txt". Regex.Escape keeps "?" and "." literal.
            return Regex.Matches(html, "href=\"" + Regex.Escape(page) + "([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
        }

        private void MakeFiles(string folder, int count)
        {
            Directory.CreateDirectory(_site.MapPath(folder));
            // Two-digit names (f00 to f11 for 12) make ordinal sorting match numeric order, which
            // the paging check relies on; each file's text is its index, e.g. "0".
            for (int i = 0; i < count; i++) File.WriteAllText(_site.MapPath(folder + "f" + i.ToString("00") + ".txt"), i.ToString());
        }

        [Fact]
        public void ListsOpensGoesUpAndPagesAFolder()
        {
            MakeFiles("/UploadFile/list/", 12);
            MakeFiles("/UploadFile/list/inner/", 1);
            var client = _site.LoggedIn();
            // Both with no path and with a path outside the upload folder, the listing is expected
            // to link to the test folder.
            Assert.Contains("/UploadFile/list/", Links(client.GetStringAsync("manage_files.aspx").Result, "manage_files.aspx?path="));
            Assert.Contains("/UploadFile/list/", Links(client.GetStringAsync("manage_files.aspx?path=/eWebEditorExt/jc_inc/").Result, "manage_files.aspx?path="));

            string page1 = client.GetStringAsync("manage_files.aspx?path=/UploadFile/list/").Result;
            // Folder links are the only path= links, so inner is the only one here, and it is
            // shown by its last segment.
            Assert.Equal(new[] { "/UploadFile/list/inner/" }, Links(page1, "manage_files.aspx?path="));
            Assert.Contains(">inner</a>", page1);
            // "Page$2" is the grid's paging argument for page 2; the files of both pages, sorted,
            // must be exactly the 12 created, so none is lost or repeated across the page break.
            var page2 = SiteFixture.PostBack(client, "manage_files.aspx?path=/UploadFile/list/", new Dictionary<string, string> { { "__EVENTTARGET", C + "GV_Files" }, { "__EVENTARGUMENT", "Page$2" } });
            var files = Links(page1, "browse.aspx?file=").Concat(Links(page2.Content.ReadAsStringAsync().Result, "browse.aspx?file=")).OrderBy(f => f);
            Assert.Equal(Enumerable.Range(0, 12).Select(i => "/UploadFile/list/f" + i.ToString("00") + ".txt"), files);

            Assert.Equal(new[] { "/UploadFile/list/inner/f00.txt" }, Links(client.GetStringAsync("manage_files.aspx?path=/UploadFile/list/inner/").Result, "browse.aspx?file="));
            // The up button answers with a redirect to the parent folder; the client doesn't
            // follow redirects, so the Location header is read directly.
            var up = SiteFixture.PostBack(client, "manage_files.aspx?path=/UploadFile/list/inner/", new Dictionary<string, string> { { "__EVENTTARGET", C + "btn_up" } });
            Assert.Equal("/eWebEditorExt/manage_files.aspx?path=/UploadFile/list/", SiteFixture.Location(up));
        }

        [Fact]
        public void DeletesAFileAndAFolderWithItsContent()
        {
            MakeFiles("/UploadFile/del/", 1);
            MakeFiles("/UploadFile/del/sub/", 2);
            var client = _site.LoggedIn();
            // "Delete$0" deletes row 0 of the file grid, the only file f00.txt, and the page
            // redirects back to the same folder.
            var file = SiteFixture.PostBack(client, "manage_files.aspx?path=/UploadFile/del/", new Dictionary<string, string> { { "__EVENTTARGET", C + "GV_Files" }, { "__EVENTARGUMENT", "Delete$0" } });
            Assert.Equal("/eWebEditorExt/manage_files.aspx?path=/UploadFile/del/", SiteFixture.Location(file));
            Assert.False(File.Exists(_site.MapPath("/UploadFile/del/f00.txt")));
            // Row 0 of the folder grid is sub, which still holds two files, so the folder must be
            // deleted with its content.
            SiteFixture.PostBack(client, "manage_files.aspx?path=/UploadFile/del/", new Dictionary<string, string> { { "__EVENTTARGET", C + "GV_Directorys" }, { "__EVENTARGUMENT", "Delete$0" } });
            Assert.False(Directory.Exists(_site.MapPath("/UploadFile/del/sub/")));
        }

        [Fact]
        public void BrowseOpensOnlyLocalFiles()
        {
            MakeFiles("/UploadFile/open/", 1);
            var client = _site.NewClient();
            // A client that is not logged in is redirected straight to the file's own path, and
            // fetching it returns "0", the text MakeFiles wrote.
            string location = SiteFixture.Location(client.GetAsync("browse.aspx?file=/UploadFile/open/f00.txt").Result);
            Assert.Equal("/UploadFile/open/f00.txt", location);
            Assert.Equal("0", client.GetStringAsync(location).Result);
            // Absolute and protocol-relative URLs must get no redirect at all.
            foreach (string url in new[] { "http://example.com/x.txt", "//example.com/x.txt" })
            {
                Assert.Null(client.GetAsync("browse.aspx?file=" + url).Result.Headers.Location);
            }
        }
    }
}
