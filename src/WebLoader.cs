/*
 * Wraps HttpWebRequest to fetch pages and images, and keeps state across calls on one instance.
 * Cookies from successful responses are replayed on later requests, the last body is kept for
 * getResponseHTML, and the parsed HtmlAgilityPack document backs harvestInnerLinks and
 * getHTMLNodeOfAGIdoc. Call LoadPageHttpWebRequest before harvestInnerLinks;
 * getNodeCollectionFromStringByXPATH reloads that same document and replaces the loaded page. A
 * proxy set through SetUpProxy or AddProxy applies to later page loads. Static helpers save images
 * to disk and rewrite img sources to local paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using HtmlAgilityPack;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Management;

namespace Kolokolchik
{
    public class WebLoader
    {
        /// <summary>
        /// LoadPageHttpWebRequest reads only element 0. SetUpProxy clears the list first, so a
        /// successful call leaves exactly its own proxy here.
        /// </summary>
        private List<WebProxy> proxyCollection;
        /// <summary>
        /// Holds the absolute URLs from the last harvestInnerLinks call, without duplicates.
        /// getInnerLinks returns this same list object, so the next harvest clears what a caller is
        /// holding.
        /// </summary>
        private List<string> internalLinksCollection;

        /// <summary>
        /// Reset to empty at the start of each LoadPageHttpWebRequest and filled only when the
        /// response status is 200.
        /// </summary>
        private string responseHTML;

        /// <summary>
        /// Cookies from every 200 response accumulate here and are added to each later request
        /// until ClearCookies replaces the collection.
        /// </summary>
        private CookieCollection cookieRepositary;
        private HtmlAgilityPack.HtmlDocument htmlDocAGI;

        /// <summary>
        /// errNum 0 means success and comes with an empty errMes; 10 marks a caught exception,
        /// whose message is copied into errMes.
        /// </summary>
        public struct ErrorInfo
        {
            public int errNum;
            public string errMes;
        }

        //Constructor
        public WebLoader()
        {
            this.responseHTML = "";

            this.cookieRepositary = new CookieCollection();
            this.htmlDocAGI = new HtmlAgilityPack.HtmlDocument();

            this.proxyCollection = new List<WebProxy>();
            this.internalLinksCollection = new List<string>();
        }

        /// <summary>
        /// Set up proxy - at most host:port (w/o credential - host:port:login:password) - throw it into proxyCollection
        ///   
        /// </summary>
        /// <param name="stringProxy">
        /// Стринг, описывающий прокси-адрес и логин и пароль (например,proxyrus.net:8080:USER_LOGIN:PASSWORD
        /// or proxyrus.net:9090
        /// </param>
        /// <returns>
        /// errNum=1 -> пустой параметр,
        /// errNum=2 -> неправильный формат,
        /// errNum=3 -> проблема с представлением порта в виде целого.
        /// </returns>
        public ErrorInfo SetUpProxy(String stringProxy)
        {

            WebProxy curProx = null;
            ErrorInfo errInf = new ErrorInfo();
            errInf.errMes = "";
            errInf.errNum = 0;

            try
            {
                // The list is cleared before validation, so even a rejected string leaves no proxy
                // and later requests use the default proxy setting.
                ClearProxies();

                stringProxy = stringProxy.Trim();
                if (String.IsNullOrEmpty(stringProxy))
                {
                    errInf.errNum = 1;
                    errInf.errMes = "Параметр, задающий прокси пуст";
                    return errInf;
                }

                // Example: "host:8080" splits into 2 parts and "host:8080:user:pw" into 4. Any
                // other count, such as 3, creates no proxy and ends in errNum 2.
                string[] progProperties = stringProxy.Split(':');

                if (progProperties.Length == 2)
                {
                    String pHost = progProperties[0].Trim();
                    int pPort;
                    bool checkPortInt;
                    // TryParse accepts a sign and surrounding spaces. A number that parses but is
                    // not a valid port makes the WebProxy constructor throw, which is reported as
                    // errNum 10.
                    checkPortInt = Int32.TryParse(progProperties[1], out pPort);
                    if (checkPortInt)
                    {
                        curProx = new WebProxy(pHost, pPort);
                    }
                    else
                    {
                        errInf.errNum = 3;
                        errInf.errMes = "Проблема с представлением порта в виде целого числа";
                        return errInf;
                    }
                }

                else if (progProperties.Length == 4)
                {
                    String pHost = progProperties[0].Trim();
                    int pPort;
                    bool checkPortInt;
                    checkPortInt = Int32.TryParse(progProperties[1], out pPort);
                    if (checkPortInt)
                    {
                        curProx = new WebProxy(pHost, pPort);
                        // Login and password are used untrimmed; a colon inside either changes the
                        // part count, and the string is then rejected.
                        String pLogin = progProperties[2];
                        String pPass = progProperties[3];
                        curProx.Credentials = new NetworkCredential(pLogin, pPass);
                    }
                    else
                    {
                        errInf.errNum = 3;
                        errInf.errMes = "Проблема с представлением порта в виде целого числа";
                        return errInf;
                    }

                }

                // curProx is null here only when the part count was neither 2 nor 4, because both
                // port failures return early.
                if (curProx != null)
                {
                    AddProxy(curProx);
                    return errInf;
                }
                else
                {
                    errInf.errNum = 2;
                    errInf.errMes = "Неправильная структура адреса прокси";
                    return errInf;
                }
                        
            }
            catch (Exception ex)
            {
                // A null stringProxy also ends here, since Trim throws on it.
                errInf.errNum = 10;
                errInf.errMes = ex.Message;
                return errInf;
            }
        }//SetUpProxy


        public void AddProxy(WebProxy proxy)
        {
            // Appends without clearing, so a proxy added after another one is never used.
            proxyCollection.Add(proxy);
        }

        public void ClearProxies()
        {
            proxyCollection.Clear();
        }

        public List<String> getInnerLinks()
        {
            return internalLinksCollection;
        }

        private static String ExtractDomainNameFromURL(string Url)
        {
            //http://stackoverflow.com/questions/9510988/pulling-the-domain-from-a-url
            if (!Url.Contains("://"))
            {
                Url = "http://" + Url;
            }
            Uri pageUri = new Uri(Url);
            string URLBase = pageUri.Scheme + "://"; // схема самой страницы: иначе у https-страниц нет своих ссылок
            URLBase += pageUri.Authority; // с портом: иначе страницы не на 80-м порту не имеют своих ссылок
            return URLBase;
        }

        /// <summary>
        /// Precondition -> htmlDocAGI - уже содержит скачанную страницу
        /// </summary>
        /// <param name="pageUrl">URL этой страницы</param>
        /// <returns></returns>
        public ErrorInfo harvestInnerLinks(String pageUrl)
        {
            ErrorInfo errInf = new ErrorInfo();
            errInf.errMes = "";
            errInf.errNum = 0;


            // The list is cleared before the try, so on failure it never keeps links from an
            // earlier page.
            this.internalLinksCollection.Clear();
            try
            {
                //http://stackoverflow.com/questions/251077/how-can-i-generate-an-absolute-url-from-a-relative-one-using-the-htmlagilitypack
                Uri baseUri = new Uri(ExtractDomainNameFromURL(pageUrl));
                Uri fullUriOfPageUrl = new Uri(pageUrl);
                
                foreach (HtmlNode link in this.htmlDocAGI.DocumentNode.SelectNodes("//a[@href]") ?? new HtmlNodeCollection(null)) // без ссылок SelectNodes дает null
                {
                    HtmlAttribute att = link.Attributes["href"];
                    if (att != null)
                    {

                        //http://stackoverflow.com/questions/1960403/determine-if-a-uri-is-fully-qualified
                        //http://stackoverflow.com/questions/251077/how-can-i-generate-an-absolute-url-from-a-relative-one-using-the-htmlagilitypack
                        String href = att.Value;
                        // Hrefs starting with "javascript", in any letter case, are skipped. Other
                        // schemes such as mailto resolve to absolute URIs that then fail the
                        // IsBaseOf check.
                        if (href.StartsWith("javascript", StringComparison.InvariantCultureIgnoreCase) == false)
                        {
                            Uri relative;
                            if (!Uri.TryCreate(href, UriKind.RelativeOrAbsolute, out relative)) continue; // битая ссылка не обрывает сбор остальных
                            if (!relative.IsAbsoluteUri) relative = new Uri(fullUriOfPageUrl, relative);

                            // Only links under the page's scheme and authority are kept. The
                            // Contains check on AbsoluteUri drops repeats, so each URL appears
                            // once, in order of first appearance.
                            if ((baseUri.IsBaseOf(relative)) && (!this.internalLinksCollection.Contains(relative.AbsoluteUri))) this.internalLinksCollection.Add(relative.AbsoluteUri);
                        }
                    }//if (att != null)
                }
            }
            catch (Exception ex)
            {
                // Links gathered before the exception stay in the list.
                errInf.errNum = 10;
                errInf.errMes = ex.Message;
                return errInf;
            }
            
            return errInf;
            
        }//harvestInnerLinks

        public String getResponseHTML() { return this.responseHTML; }

        /// <summary>
        /// Reads the whole response into memory, then creates or overwrites saveto with it. Any
        /// exception, including the WebException that GetResponse throws for an error status,
        /// returns false.
        /// </summary>
        public static Boolean loadImageLocally(String fullPath, String saveto)
        {
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(fullPath);
                WebResponse response = req.GetResponse();
                Stream stream = response.GetResponseStream();
                Byte[] bytes;
                using (stream)
                {
                    MemoryStream wholeImage = new MemoryStream(); // картинка целиком, какого бы размера она ни была
                    stream.CopyTo(wholeImage);
                    bytes = wholeImage.ToArray();
                }
                response.Close();

                using (FileStream fs = new FileStream(saveto, FileMode.Create)) // закрывается и при ошибке записи
                {
                    BinaryWriter bw = new BinaryWriter(fs);
                    bw.Write(bytes);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        //http://www.codeproject.com/Tips/245216/C-regex-find-all-images-img-in-page-fix-its-path
        public static String saveImages(String content, String folderName,
            String urlBase, String title, String newUrlBase = "/img/")
        {
            try
            {
                title = CleanFileName(title);
                if (!Directory.Exists(folderName))
                {
                    Directory.CreateDirectory(folderName);
                }

                String origSrc = "";
                String fileExt = "";

                Regex rTag = null;

                // A tag whose text between the brackets is shorter than 6 or longer than 500
                // characters, or that holds another angle bracket, is not matched and keeps its
                // src.
                rTag = new Regex(@"(<img[^><]{6,500}>)", RegexOptions.IgnoreCase | RegexOptions.Singleline);

                Regex rSrcValue;
                // A double-quoted src lands in group 1 and a single-quoted one in group 2; an
                // unquoted src matches neither, and the tag is skipped.
                rSrcValue = new Regex(@"src=""([^""]+)""|src='([^']+)'", RegexOptions.IgnoreCase | RegexOptions.Singleline);



                MatchCollection mc = rTag.Matches(content);

                Uri uriUrlBase = new Uri(urlBase);
                // i advances only after a successful download, so a failed image's number goes to
                // the next image.
                int i = 1;
                foreach (Match m in mc)
                {

                    GroupCollection grpMatch = m.Groups;
                    String curResult = grpMatch[0].Value;

                    Match m_SrcValue = rSrcValue.Match(curResult);
                    origSrc = m_SrcValue.Groups[1].ToString();
                    if (String.IsNullOrEmpty(origSrc.Trim()))
                        origSrc = m_SrcValue.Groups[2].ToString();

                    if (!String.IsNullOrEmpty(origSrc.Trim()))
                    {

                        // A src that is not a valid URI throws here and ends the whole loop; the
                        // content returned keeps the replacements already made.
                        Uri uriSrc = new Uri(origSrc, UriKind.RelativeOrAbsolute);
                        if (!uriSrc.IsAbsoluteUri) uriSrc = new Uri(uriUrlBase, uriSrc);

                        fileExt = "";
                        String imageFileName = Path.GetFileName(uriSrc.AbsolutePath); // расширение только из имени файла, без хоста и запроса
                        int posLastDot = imageFileName.LastIndexOf(".");
                        if (posLastDot != -1)
                        {
                            fileExt = CleanFileName(imageFileName.Substring(posLastDot));
                        }
                        String fullPath2SaveImage = folderName;
                        fullPath2SaveImage += title;
                        fullPath2SaveImage += "_";
                        fullPath2SaveImage += i.ToString();
                        fullPath2SaveImage += fileExt;

                        if (loadImageLocally(uriSrc.AbsoluteUri, fullPath2SaveImage))
                        {
                            String newRelativeUrl = newUrlBase;
                            newRelativeUrl += title;
                            newRelativeUrl += "_";
                            newRelativeUrl += i.ToString();
                            newRelativeUrl += fileExt;

                            // Replace swaps every occurrence of the src text across the whole
                            // content, not only inside this tag.
                            content = content.Replace(origSrc, newRelativeUrl);
                            i++;
                        }
                    }
                }

            }//try
            catch (Exception ex)
            {
                // Errors are shown in a message box instead of being thrown, and the content is
                // still returned.
                MessageBox.Show(ex.Message, "Ошибка в saveImages(...)");
            }

            return content;

        }//saveImages

        public static String CleanFileName(String filename)//other variants http://stackoverflow.com/questions/309485/c-sharp-sanitize-file-name
        {
            // Each character invalid in a file name is replaced by an underscore, for example
            // "a/b" becomes "a_b"; the length of the name stays the same.
            var fileName = filename;

            //http://msdn.microsoft.com/en-us/library/system.io.path.invalidpathchars(v=vs.110).aspx
            foreach (char invalidFileNameChar in Path.GetInvalidFileNameChars())
            {
                fileName = fileName.Replace(invalidFileNameChar, '_');
            }

            return fileName;
        }//CleanFileName

        public String getCookieCollectionInfo()
        {
            String ret = "";

            if (this.cookieRepositary == null)
            {
                return ret;
            }

            foreach (Cookie cook in this.cookieRepositary)
            {
                // Writes one line per cookie: name, " === ", value, then a newline.
                ret += "Cookie:" + cook.Name + " === " + cook.Value + "\n";
            }

            return ret;
        }

        public void ClearCookies()
        {
            this.cookieRepositary = new CookieCollection();
        }

        public HtmlNode getHTMLNodeOfAGIdoc()
        {
            if (this.htmlDocAGI == null) return null;
            return this.htmlDocAGI.DocumentNode;
        }


        public Boolean LoadPageHttpWebRequest(String URL, String method, String postData,
            String userAgent = "Mozilla/4.0 (compatible; MSIE 6.0; America Online Browser 1.1; rev1.1; Windows NT 5.1;)",
            CookieContainer cookieCont = null)
        {

            // Returns true only for a 200 response, after reading the body, parsing it into
            // htmlDocAGI and storing its cookies. Any other status or any exception returns false.
            // responseHTML is emptied first, so a call that fails before reading leaves it empty.
            responseHTML = "";
            try
            {
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(URL);
                webRequest.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8;";
                webRequest.AllowAutoRedirect = true;
                webRequest.UserAgent = userAgent;
                webRequest.Timeout = 10000; //10 sec app
                webRequest.Method = method;

                if (cookieCont == null)
                {
                    webRequest.CookieContainer = new CookieContainer();
                }
                else
                {
                    // Stored cookies are added into the caller's container too, so the caller sees
                    // them afterwards.
                    webRequest.CookieContainer = cookieCont;
                }

                // With an empty list the request keeps its default proxy setting.
                if (proxyCollection.Count > 0) webRequest.Proxy = this.proxyCollection[0];//try first proxy                    

                if (this.cookieRepositary != null) webRequest.CookieContainer.Add(this.cookieRepositary);

                //REQ DATA POST FOR FORM (if)
                if (webRequest.Method == "POST")
                {
                    webRequest.ContentType = "application/x-www-form-urlencoded";

                    // postData is encoded as ASCII, so it must already be URL-escaped; each
                    // non-ASCII character would become '?'.
                    ASCIIEncoding enc = new ASCIIEncoding();

                    byte[] postBytes = enc.GetBytes(postData);
                    // ContentLength is set to the byte count before the request stream is opened,
                    // as HttpWebRequest requires for a body.
                    webRequest.ContentLength = postBytes.Length;

                    //можно использовать этот стрим, можно вставить запрос в тело самого webRequest
                    Stream ps = webRequest.GetRequestStream();

                    ps.Write(postBytes, 0, postBytes.Length);
                    ps.Close();
                }

                HttpWebResponse webResp = (HttpWebResponse)webRequest.GetResponse();

                if (webResp.StatusCode == HttpStatusCode.OK)
                {
                    Stream respStream = webResp.GetResponseStream();

                    // A charset of windows-1251 or ISO-8859-1 is decoded as code page 1251. Any
                    // other or missing charset uses StreamReader's default of UTF-8 with
                    // byte-order-mark detection.
                    if ((string.Compare(webResp.CharacterSet, "windows-1251", true) == 0)
                        || (string.Compare(webResp.CharacterSet, "ISO-8859-1", true) == 0))
                    {
                        StreamReader sr = new StreamReader(respStream, System.Text.Encoding.GetEncoding(1251));
                        responseHTML = sr.ReadToEnd();
                    }
                    else
                    {
                        StreamReader sr = new StreamReader(respStream);
                        responseHTML = sr.ReadToEnd();
                    }

                    // The parsed document replaces the previous one and is the page that
                    // harvestInnerLinks and getHTMLNodeOfAGIdoc work on.
                    htmlDocAGI.Load(new StringReader(responseHTML));

                    // Cookies are stored only from 200 responses.
                    cookieRepositary.Add(webResp.Cookies);

                    webResp.Close();
                    return true;
                }
                else
                {
                    webResp.Close();
                    return false;
                }

            }
            catch
            {
                return false;
            }
        }//LoadPageHttpWebRequest

        public HtmlNodeCollection getNodeCollectionFromStringByXPATH(String text, String XPATH)
        {
            // Only an exactly empty string returns early. A null text throws in StringReader and
            // ends in the catch, which also returns null.
            if (text == "")
            {
                return null;
            }

            try
            {

                // Loads into the shared htmlDocAGI and replaces the page from the last
                // LoadPageHttpWebRequest, so a later harvestInnerLinks reads this text.
                htmlDocAGI.Load(new StringReader(text));
                HtmlNode htmlNodeAGI = htmlDocAGI.DocumentNode;

                // SelectNodes returns null when nothing matches, so null means either no match or
                // an error.
                return htmlNodeAGI.SelectNodes(XPATH);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка в getNodeCollectionFromStringByXPATH(...)", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return null;

            }
        }//getNodeCollectionFromStringByXPATH
        
    }//class
}
