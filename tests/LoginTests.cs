/*
 * Checks the login flow. A right pair lands on manage_index.aspx, whose menu links each admin
 * page. A wrong pair, no login at all, or a logout leaves every admin page redirecting to
 * error.aspx with its label. Each test takes a new client with its own cookies, so sessions don't
 * carry over between tests.
 */
using System.Net;
using Xunit;

namespace eWebEditorExt.Web.Tests
{
    [Collection("site")]
    public class LoginTests
    {
        private readonly SiteFixture _site;

        public LoginTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void RightPairOpensAdminHomeWithMenu()
        {
            var client = _site.LoggedIn();
            var home = client.GetAsync("manage_index.aspx").Result;
            Assert.Equal(HttpStatusCode.OK, home.StatusCode);
            string html = home.Content.ReadAsStringAsync().Result;
            // Menu links must appear exactly as href="page", relative to the current folder,
            // logout.aspx included.
            foreach (string page in new[] { "manage_index.aspx", "manage_generateConfigSet.aspx", "manage_watermark.aspx", "manage_files.aspx", "manage_modifyPassWord.aspx", "logout.aspx" })
            {
                Assert.Contains("href=\"" + page + "\"", html);
            }
        }

        [Fact]
        public void WrongPasswordGoesBackToLogin()
        {
            var client = _site.NewClient();
            var response = SiteFixture.LogIn(client, "admin", "wrong");
            // A failed login redirects back to syslogin.aspx and grants no session, so the next
            // admin request from the same client is still refused.
            Assert.Equal("/eWebEditorExt/syslogin.aspx", SiteFixture.Location(response));
            Assert.Equal("/eWebEditorExt/error.aspx?label=你还没有登陆！", SiteFixture.Location(client.GetAsync("manage_index.aspx").Result));
        }

        [Fact]
        public void AdminPagesNeedLogin()
        {
            var client = _site.NewClient();
            foreach (string page in new[] { "manage_index.aspx", "manage_generateConfigSet.aspx", "manage_watermark.aspx", "manage_files.aspx", "manage_modifyPassWord.aspx" })
            {
                Assert.Equal("/eWebEditorExt/error.aspx?label=你还没有登陆！", SiteFixture.Location(client.GetAsync(page).Result));
            }
        }

        [Fact]
        public void ErrorPageShowsItsLabelOrTheDefault()
        {
            var client = _site.NewClient();
            // The label comes from the query string, and without one the page shows its default
            // text.
            Assert.Contains("<span id=\"Label1\">你还没有登陆！</span>", client.GetStringAsync("error.aspx?label=" + WebUtility.UrlEncode("你还没有登陆！")).Result);
            Assert.Contains("<span id=\"Label1\">位置错误信息！</span>", client.GetStringAsync("error.aspx").Result);
            // The label is HTML-encoded on output, so the literal "&lt;" arrives as "&amp;lt;"
            // rather than being taken as markup.
            Assert.Contains("<span id=\"Label1\">甲 &amp;lt; 乙</span>", client.GetStringAsync("error.aspx?label=" + WebUtility.UrlEncode("甲 &lt; 乙")).Result);
        }

        [Fact]
        public void LogoutEndsTheSession()
        {
            var client = _site.LoggedIn();
            // After logout redirects to the login page, the same client's cookie no longer opens
            // admin pages.
            Assert.Equal("/eWebEditorExt/syslogin.aspx", SiteFixture.Location(client.GetAsync("logout.aspx").Result));
            Assert.Equal("/eWebEditorExt/error.aspx?label=你还没有登陆！", SiteFixture.Location(client.GetAsync("manage_index.aspx").Result));
        }
    }
}
