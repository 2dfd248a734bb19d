using System.IO;
using System.Linq;
using Kolokolchik;
using Xunit;

namespace LanceRing.Tests
{
    public class WebLoaderTests
    {
        [Fact]
        public void SetUpProxyTellsEmptyMalformedAndBadPort()
        {
            WebLoader loader = new WebLoader();
            Assert.Equal(0, loader.SetUpProxy("proxy.example:8080").errNum);
            Assert.Equal(0, loader.SetUpProxy("proxy.example:8080:login:password").errNum);
            Assert.Equal(1, loader.SetUpProxy("  ").errNum);
            Assert.Equal(2, loader.SetUpProxy("proxy.example:8080:login").errNum);
            Assert.Equal(3, loader.SetUpProxy("proxy.example:port").errNum);
        }

        [Fact]
        public void HarvestInnerLinksKeepsTheSitesOwnLinksOnceAfterALoad()
        {
            using (TestServer site = new TestServer("<a href='/a'>a</a><a href='b?x=1'>b</a><a href='/a'>again</a>"
                + "<a href='http://other.example/c'>c</a><a href='javascript:void(0)'>js</a>"))
            {
                WebLoader loader = new WebLoader();
                Assert.True(loader.LoadPageHttpWebRequest(site.Url + "dir/page", "GET", ""));
                Assert.Equal(0, loader.harvestInnerLinks(site.Url + "dir/page").errNum);
                Assert.Equal(new[] { site.Url + "a", site.Url + "dir/b?x=1" }, loader.getInnerLinks());

                loader.getNodeCollectionFromStringByXPATH("<a href='/a'>a</a><a href='http://secure.example/b'>b</a>", "//a");
                Assert.Equal(0, loader.harvestInnerLinks("https://secure.example/dir/page").errNum);
                Assert.Equal(new[] { "https://secure.example/a" }, loader.getInnerLinks());
            }
        }

        [Fact]
        public void XPathSelectsNodesOfAString()
        {
            WebLoader loader = new WebLoader();
            Assert.Equal(new[] { "one", "two" }, loader.getNodeCollectionFromStringByXPATH("<ul><li>one</li><li>two</li></ul>", "//li").Select(n => n.InnerText));
            Assert.Null(loader.getNodeCollectionFromStringByXPATH("", "//li"));
        }

        [Fact]
        public void SaveImagesStoresEachImageLocallyAndPointsThePageAtIt()
        {
            using (TestServer images = new TestServer("image bytes"))
            {
                string folder = Path.Combine(Path.GetTempPath(), "lancering-images-" + System.Guid.NewGuid().ToString("N")) + "/";
                string page = "<p><img src=\"/pics/cat.png\" alt=\"cat\"></p>";
                string saved = WebLoader.saveImages(page, folder, images.Url, "a/b");
                Assert.Equal("<p><img src=\"/img/a_b_1.png\" alt=\"cat\"></p>", saved);
                Assert.Equal("image bytes", File.ReadAllText(folder + "a_b_1.png"));

                images.Page = new string('x', 600000); // a large image is saved whole
                WebLoader.saveImages(page, folder, images.Url, "big");
                Assert.Equal(600000, new FileInfo(folder + "big_1.png").Length);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void CookiesOfAResponseAreKeptUntilCleared()
        {
            using (TestServer site = new TestServer("page") { Headers = "Content-Type: text/html\r\nSet-Cookie: session=abc\r\n" })
            {
                WebLoader loader = new WebLoader();
                Assert.True(loader.LoadPageHttpWebRequest(site.Url, "GET", ""));
                Assert.Equal("Cookie:session === abc\n", loader.getCookieCollectionInfo());
                loader.ClearCookies();
                Assert.Equal("", loader.getCookieCollectionInfo());
            }
        }
    }
}
