/*
 * Uploads files without logging in through manage_uploadpanel.aspx and inspects what was saved.
 * The response script gives the stored path, and System.Drawing opens the image to find where a
 * text or picture watermark landed. Each test first writes the upload settings, and the watermark
 * settings when needed, because other classes change both files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace eWebEditorExt.Web.Tests
{
    [Collection("site")]
    public class UploadPanelTests
    {
        private readonly SiteFixture _site;

        public UploadPanelTests(SiteFixture site)
        {
            _site = site;
        }

        private static byte[] Picture(int width, int height, Color colour, ImageFormat format)
        {
            // Solid-colour image encoded in the given format, e.g. a 400×200 blue JPEG.
            using (var bitmap = new Bitmap(width, height))
            using (var stream = new MemoryStream())
            {
                using (var g = Graphics.FromImage(bitmap)) g.Clear(colour);
                bitmap.Save(stream, format);
                return stream.ToArray();
            }
        }

        private HttpResponseMessage Upload(string type, string fileName, byte[] content)
        {
            // A null type leaves out the query parameter entirely, which the panel answers with
            // its own alert.
            string page = "manage_uploadpanel.aspx" + (type == null ? "" : "?type=" + type);
            // A null file name posts no file part at all.
            var files = fileName == null ? null : new Dictionary<string, Tuple<string, byte[]>> { { "FileUpload1", Tuple.Create(fileName, content) } };
            return SiteFixture.PostBack(_site.NewClient(), page, new Dictionary<string, string> { { "btn_upload", "上 传" } }, files);
        }

        /// <summary>响应中 parent.SetUploadPath 交回的路径，须在 上传目录/yyyy-MM/ 下。</summary>
        private static string SavedPath(HttpResponseMessage response)
        {
            // The path is the argument of the parent.SetUploadPath call that must open the body;
            // no match gives an empty string, which fails the assertion below.
            string path = Regex.Match(response.Content.ReadAsStringAsync().Result, @"^<script>parent\.SetUploadPath\('([^']+)'\);").Groups[1].Value;
            // Expects /UploadFile/, the current local year-month folder, a numeric name, an
            // optional "_1" and an extension.
            Assert.Matches("^/UploadFile/" + DateTime.Now.ToString("yyyy-MM") + @"/\d+(_1)?\.\w+$", path);
            return path;
        }

        private void WriteWatermark(string type, string location, string picPath)
        {
            _site.WriteConfig("ImageWaterMarkInfo.config", "ImageWaterMarkInfo", new Dictionary<string, string>
            {
                { "WComType", type }, { "WComLocation", location }, { "WTextFontSize", "20" }, { "WTextFontColor", "#FF0000" }, { "WTextFontType", "DejaVu Sans" },
                { "WTextContent", "AB" }, { "WPicHeight", "30" }, { "WPicWidth", "80" }, { "WPicFilePath", picPath }
            });
        }

        /// <summary>
        /// Loose thresholds allow for JPEG noise and anti-aliased glyph edges.
        /// </summary>
        private static bool IsRed(Color c) { return c.R > 150 && c.G < 100 && c.B < 100; }

        [Fact]
        public void TextWatermarkIsDrawnAtItsPosition()
        {
            _site.WriteUploadSettings("100", "1");
            WriteWatermark("text", "3", "");
            string path = SavedPath(Upload("img", "photo.jpg", Picture(400, 200, Color.Blue, ImageFormat.Jpeg)));
            // With watermarking on, the saved name carries "_1", and no file without the suffix is
            // left beside it.
            Assert.EndsWith("_1.jpg", path);
            Assert.False(File.Exists(_site.MapPath(path.Replace("_1.jpg", ".jpg"))));
            using (var image = new Bitmap(_site.MapPath(path)))
            {
                int inCorner = 0, elsewhere = 0;
                // Samples every other pixel. Location "3" must put red only in the bottom-right
                // corner of the 400×200 image (x ≥ 350, y ≥ 170): more than 5 samples there and
                // none anywhere else.
                for (int x = 0; x < 400; x += 2)
                {
                    for (int y = 0; y < 200; y += 2)
                    {
                        if (IsRed(image.GetPixel(x, y)))
                        {
                            if (x >= 350 && y >= 170) inCorner++; else elsewhere++;
                        }
                    }
                }
                Assert.True(inCorner > 5);
                Assert.Equal(0, elsewhere);
            }
        }

        [Fact]
        public void PictureWatermarkIsDrawnAtItsPosition()
        {
            _site.WriteUploadSettings("100", "1");
            Directory.CreateDirectory(_site.MapPath("/UploadFile/watermark/"));
            File.WriteAllBytes(_site.MapPath("/UploadFile/watermark/mark.png"), Picture(40, 20, Color.Lime, ImageFormat.Png));
            WriteWatermark("pic", "2", "/UploadFile/watermark/mark.png");
            string path = SavedPath(Upload("img", "photo.jpg", Picture(400, 200, Color.Blue, ImageFormat.Jpeg)));
            using (var image = new Bitmap(_site.MapPath(path)))
            {
                // Location "2" must put the lime mark bottom-left, covering (45, 180), while the
                // top-left and bottom-right probes stay blue.
                Assert.True(image.GetPixel(45, 180).G > 200 && image.GetPixel(45, 180).B < 60);
                Assert.True(image.GetPixel(45, 20).B > 200);
                Assert.True(image.GetPixel(350, 180).B > 200);
            }
        }

        [Fact]
        public void FilesWithoutWatermarkAreSavedAsTheyCame()
        {
            _site.WriteUploadSettings("100", "0");
            byte[] photo = Picture(40, 20, Color.Blue, ImageFormat.Png);
            string path = SavedPath(Upload("img", "photo.png", photo));
            Assert.EndsWith(".png", path);
            // With watermarking off, a PNG is saved byte for byte and without the "_1" suffix.
            Assert.DoesNotContain("_1", path);
            Assert.Equal(photo, File.ReadAllBytes(_site.MapPath(path)));
            byte[] sound = { 1, 2, 3 };
            // "song.MP3" is accepted for media although the allowed type is ".mp3", so the type
            // check ignores case.
            path = SavedPath(Upload("media", "song.MP3", sound));
            Assert.Equal(sound, File.ReadAllBytes(_site.MapPath(path)));
        }

        [Fact]
        public void RefusalsAnswerWithTheirAlerts()
        {
            // With an image size limit of "1", a .jpg of 3000 bytes is refused; an .mp3 sent as
            // img fails the type check, and both get the same alert.
            _site.WriteUploadSettings("1", "0");
            Assert.StartsWith("<script>alert('格式不正确或是超过允许上传大小');", Upload("img", "song.mp3", new byte[] { 1 }).Content.ReadAsStringAsync().Result);
            Assert.StartsWith("<script>alert('格式不正确或是超过允许上传大小');", Upload("img", "big.jpg", new byte[3000]).Content.ReadAsStringAsync().Result);
            // No file and no type parameter each get their own alert.
            Assert.StartsWith("<script>alert('请选择上传文件！');", Upload("file", null, null).Content.ReadAsStringAsync().Result);
            Assert.StartsWith("<script>alert('上传类型参数传递错误！')", Upload(null, "a.txt", new byte[] { 1 }).Content.ReadAsStringAsync().Result);
            _site.WriteUploadSettings("100", "1");
            // A watermark picture path with no file behind it makes the upload fail with an alert
            // instead of saving.
            WriteWatermark("pic", "0", "/UploadFile/watermark/none.png");
            Assert.StartsWith("<script>alert('上传失败！", Upload("img", "photo.jpg", Picture(40, 20, Color.Blue, ImageFormat.Jpeg)).Content.ReadAsStringAsync().Result);
        }
    }
}
