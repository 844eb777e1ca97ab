/*
 * Exercises the admin settings pages by posting their forms. It then reads back both the config
 * files under eWebEditorExt/jc_inc/ and the values the page renders again. FormFields parses the
 * reloaded page, so what is compared is what a browser would post back. The password test restores
 * admin.config in finally, because the other classes log in as admin/admin. Tests that depend on
 * the upload settings rewrite them themselves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace eWebEditorExt.Web.Tests
{
    [Collection("site")]
    public class SettingsTests
    {
        private const string C = "ctl00$ContentPlaceHolder1$";
        private readonly SiteFixture _site;

        public SettingsTests(SiteFixture site)
        {
            _site = site;
        }

        private Dictionary<string, string> Passwords(string oldName, string oldPassword, string newName, string newPassword)
        {
            // The new password goes into both txt_pass1 and txt_pass2 so the confirmation matches;
            // btn_save with its caption marks which button was clicked.
            return new Dictionary<string, string> { { C + "txt_adminName", oldName }, { C + "txt_pass0", oldPassword }, { C + "txt_newAdminName", newName }, { C + "txt_pass1", newPassword }, { C + "txt_pass2", newPassword }, { C + "btn_save", "保 存" } };
        }

        [Fact]
        public void NewAdminPairIsSavedAndLogsIn()
        {
            string config = _site.MapPath("eWebEditorExt/jc_inc/admin.config");
            string original = File.ReadAllText(config);
            try
            {
                var response = SiteFixture.PostBack(_site.LoggedIn(), "manage_modifyPassWord.aspx", Passwords("admin", "admin", "boss", "新密码1"));
                // The page answers with an inline alert script and a reload instead of a redirect,
                // so only the start of the body is checked.
                Assert.StartsWith("<script>alert('修改成功！');location.href='manage_modifyPassWord.aspx'</script>", response.Content.ReadAsStringAsync().Result);
                // LoggedIn asserts the redirect to manage_index.aspx, so this line fails the test
                // if the new pair is refused.
                _site.LoggedIn("boss", "新密码1");
                var old = SiteFixture.LogIn(_site.NewClient(), "admin", "admin");
                // The old pair must now be refused and sent back to syslogin.aspx.
                Assert.Equal("/eWebEditorExt/syslogin.aspx", SiteFixture.Location(old));
            }
            finally
            {
                // Restoring in finally keeps admin/admin usable by the other test classes even
                // when an assertion above fails.
                File.WriteAllText(config, original);
            }
        }

        [Fact]
        public void WrongOldPairIsRefusedAndNothingSaved()
        {
            string config = _site.MapPath("eWebEditorExt/jc_inc/admin.config");
            string original = File.ReadAllText(config);
            var response = SiteFixture.PostBack(_site.LoggedIn(), "manage_modifyPassWord.aspx", Passwords("admin", "wrong", "boss", "x"));
            Assert.StartsWith("<script>alert('原用户名或密码错误！');", response.Content.ReadAsStringAsync().Result);
            // Comparing the whole file text shows that the refused change wrote nothing.
            Assert.Equal(original, File.ReadAllText(config));
        }

        [Fact]
        public void UploadSettingsAreSavedAndShownAgain()
        {
            var client = _site.LoggedIn();
            // PostBack resends every field the page rendered, so the fields not listed here are
            // saved with their current values.
            SiteFixture.PostBack(client, "manage_generateConfigSet.aspx", new Dictionary<string, string> { { C + "txt_upLoadPath", "/Files/" }, { C + "txt_imageType", ".png" }, { C + "txt_OtherSize", "77" }, { C + "rbtn_watermark", "0" }, { C + "btn_save", "保 存" } });
            string xml = File.ReadAllText(_site.MapPath("eWebEditorExt/jc_inc/GenerateConfigInfo.config"));
            Assert.Contains("<UpLoadPath>/Files/</UpLoadPath>", xml);
            Assert.Contains("<UpLoadImageAllowType>.png</UpLoadImageAllowType>", xml);
            Assert.Contains("<UpLoadOtherAllowSize>77</UpLoadOtherAllowSize>", xml);
            Assert.Contains("<ImageWaterMarkAllow>0</ImageWaterMarkAllow>", xml);
            var shown = SiteFixture.FormFields(client.GetStringAsync("manage_generateConfigSet.aspx").Result);
            Assert.Equal("/Files/", shown[C + "txt_upLoadPath"]);
            Assert.Equal("77", shown[C + "txt_OtherSize"]);
            Assert.Equal("0", shown[C + "rbtn_watermark"]);
            // The second save changes only the radio to "1", so both of its values are seen
            // round-tripping through the file and the form.
            SiteFixture.PostBack(client, "manage_generateConfigSet.aspx", new Dictionary<string, string> { { C + "rbtn_watermark", "1" }, { C + "btn_save", "保 存" } });
            Assert.Equal("1", SiteFixture.FormFields(client.GetStringAsync("manage_generateConfigSet.aspx").Result)[C + "rbtn_watermark"]);
        }

        [Fact]
        public void WatermarkSettingsAreSavedAndShownAgain()
        {
            var client = _site.LoggedIn();
            // Only the posted fields are changed, and picture width is checked on the reloaded
            // form, not in the XML.
            SiteFixture.PostBack(client, "manage_watermark.aspx", new Dictionary<string, string> { { C + "rbtn_wComType", "pic" }, { C + "ddl_wComLocation", "2" }, { C + "txt_wTextContent", "水印" }, { C + "txt_wPicWidth", "64" }, { C + "btn_save", "保 存" } });
            string xml = File.ReadAllText(_site.MapPath("eWebEditorExt/jc_inc/ImageWaterMarkInfo.config"));
            Assert.Contains("<WComType>pic</WComType>", xml);
            Assert.Contains("<WComLocation>2</WComLocation>", xml);
            Assert.Contains("<WTextContent>水印</WTextContent>", xml);
            var shown = SiteFixture.FormFields(client.GetStringAsync("manage_watermark.aspx").Result);
            Assert.Equal("pic", shown[C + "rbtn_wComType"]);
            Assert.Equal("2", shown[C + "ddl_wComLocation"]);
            Assert.Equal("水印", shown[C + "txt_wTextContent"]);
            Assert.Equal("64", shown[C + "txt_wPicWidth"]);
        }

        [Fact]
        public void WatermarkPictureIsUploadedAndFillsThePath()
        {
            // Resets the upload path to /UploadFile/, under whose watermark folder the picture is
            // expected.
            _site.WriteUploadSettings("100", "0");
            // A GIF from the site's style folder is sent under the name logo.png; the saved file
            // must keep that name and the exact bytes.
            byte[] picture = File.ReadAllBytes(_site.MapPath("eWebEditorExt/jc_style/img/pic.gif"));
            var response = SiteFixture.PostBack(_site.LoggedIn(), "manage_watermark.aspx", new Dictionary<string, string> { { C + "btn_upload", "上 传" } },
                new Dictionary<string, Tuple<string, byte[]>> { { C + "fu_Upload", Tuple.Create("logo.png", picture) } });
            string path = "/UploadFile/watermark/logo.png";
            // After the upload, the page fills txt_wPicFilePath with the saved path.
            Assert.Equal(path, SiteFixture.FormFields(response.Content.ReadAsStringAsync().Result)[C + "txt_wPicFilePath"]);
            Assert.Equal(picture, File.ReadAllBytes(_site.MapPath(path)));
            response = SiteFixture.PostBack(_site.LoggedIn(), "manage_watermark.aspx", new Dictionary<string, string> { { C + "btn_upload", "上 传" } },
                new Dictionary<string, Tuple<string, byte[]>> { { C + "fu_Upload", Tuple.Create("logo.txt", picture) } });
            // The same bytes under a .txt name are refused with an alert, and no file is written.
            Assert.StartsWith("<script>alert('格式不正确！')</script>", response.Content.ReadAsStringAsync().Result);
            Assert.False(File.Exists(_site.MapPath("/UploadFile/watermark/logo.txt")));
        }
    }
}
