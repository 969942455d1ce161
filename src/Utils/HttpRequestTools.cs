/*
 * Sends GET or POST requests to an API address through HttpWebRequest and puts the outcome into a
 * ResponseResult instead of throwing. The two public entry points only choose the method and the
 * body encoding, then hand off to SendRequest. SendRequest stamps the URL with a time-based rn
 * parameter, sets browser-like headers, writes any form body and reads the reply as text. On
 * failure it records the message and the HTTP status. Cookies from cookie-enabled calls are kept
 * in one static container and sent again on later cookie-enabled calls.
 */
using System.Net;
using System;
using System.IO;
using System.Text;
namespace PrinoVio.APISdk.Utils
{
    public class HttpRequestTools
    {
        /// <summary>
        /// Shared by every call in the process. It is replaced whenever a cookie-enabled response
        /// carries Set-Cookie, and it is attached only to requests made with bWithCookie true.
        /// </summary>
        private static CookieContainer valideCookie;

        /// <summary>
        /// HTTP GET 向接口地址发送请求
        /// </summary>
        /// <param name="URL">待发送的地址</param>
        /// <param name="Timeout">超时时间(秒)</param>
        /// <param name="bWithCookie">是否传递Cookie</param>
        /// <returns>返回: 接收到的接口信息,为null时表示访问失败</returns>
        public static ResponseResult SendRequestByGet(string URL, int Timeout, bool bWithCookie)
        {
            // With no body and no encoding, SendRequest skips the form-writing step.
            return SendRequest(URL, Timeout, "GET", null, null, bWithCookie);
        }

        /// <summary>
        /// HTTP POST 向接口地址发送请求
        /// </summary>
        /// <param name="URL">待发送的地址</param>
        /// <param name="Timeout">超时时间(秒)</param>
        /// <param name="sPostData">POST 携带的数据</param>
        /// <param name="bWithCookie">向接口服务器发送POST请求时，是否携带了 Cookie</param>
        /// <returns>返回: 接收到的接口信息,为null时表示访问失败</returns>
        public static ResponseResult SendRequestByPost(string URL, int Timeout, string sPostData, bool bWithCookie)
        {
            // The body is sent as UTF-8 form data. An empty sPostData still issues a POST but
            // writes no body.
            return SendRequest(URL, Timeout, "POST", sPostData, System.Text.Encoding.UTF8, bWithCookie);
        }

        /// <summary>
        /// HTTP 向接口地址发送请求
        /// </summary>
        /// <param name="URL">待发送的地址</param>
        /// <param name="Timeout">超时时间(秒)</param>
        /// <param name="sMethod">WEB请求方法: 包括 GET 和 POST </param>
        /// <param name="sPostData">POST 携带的数据</param>
        /// <param name="writeEnc">POST 发送后用编码方式</param>
        /// <param name="bWithCookie">向接口服务器发送POST请求时，是否携带了 Cookie</param>
        /// <returns>返回: 接收到的接口信息,为null时表示访问失败</returns>
        private static ResponseResult SendRequest(string URL, int Timeout, string sMethod, string sPostData, System.Text.Encoding writeEnc, bool bWithCookie)
        {
            // Failures are reported through ExceptionMsg and CurrHttpStatuCode on this object,
            // which is returned on every path, the error path included.
            ResponseResult currResult = new ResponseResult();

            // An empty address returns at once with NotFound and never touches the network.
            if (URL == null || string.IsNullOrEmpty(URL))
            {
                currResult.ExceptionMsg = "没有提供待访问的接口地址";
                currResult.CurrHttpStatuCode = HttpStatusCode.NotFound;
                return currResult;
            }
            if (URL.IndexOf("?") > -1)
            {
                URL = string.Format("{0}&rn={1}"
                    , URL, DateTime.Now.ToString("yyyyMMddHHmmsshhh"));
            }
            else
            {
                URL = string.Format("{0}?rn={1}"
                    , URL, DateTime.Now.ToString("yyyyMMddHHmmsshhh"));
            }

            sMethod = sMethod.ToUpper(); //转换为大写
            HttpWebRequest hWebRequest = null;
            HttpWebResponse hWebResponse = null;
            string sSetCookie = "";

            try
            {
                //1. 创建Web访问对象
                hWebRequest = (HttpWebRequest)WebRequest.Create(URL);
                //2. 编辑WEB访问对象的相关属性，如头信息，Cookie，方法等
                hWebRequest.Method = (string.Compare(sMethod, "GET", true) == 0) ? "GET" : "POST";
                hWebRequest.Accept = "text/html, application/xhtml+xml, */*";
                hWebRequest.Headers.Add(HttpRequestHeader.AcceptLanguage, "zh-CN,zh"); //加入语言头文件
                hWebRequest.Headers.Add(HttpRequestHeader.AcceptEncoding, "deflate"); //编码格式
                // Pairs with the deflate Accept-Encoding header above, so a deflate-compressed
                // reply is unpacked before it is read as text.
                hWebRequest.AutomaticDecompression = DecompressionMethods.Deflate; //解压按上面编码返回的内容
                hWebRequest.UserAgent = "Mozilla/5.0 (compatible;Windows NT 6.1; WOW64;Trident/6.0;MSIE 9.0) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/33.0.1750.27 Safari/537.36";
                hWebRequest.KeepAlive = false;
                // Timeout is given in seconds but HttpWebRequest expects milliseconds, so 30
                // becomes 30000.
                hWebRequest.Timeout = Timeout * 1000;
                // The saved container is attached only when the caller asks for cookies and an
                // earlier response has set one.
                if (bWithCookie && valideCookie != null)
                {
                    hWebRequest.CookieContainer = valideCookie;
                }
                // A non-empty body is written as form-urlencoded. ContentLength is set from the
                // encoded byte count before the request stream is opened; for example, a
                // 10-character ASCII string gives 10 bytes.
                if (!string.IsNullOrEmpty(sPostData)) //发送POST请求，传递的值
                {
                    hWebRequest.ContentType = "application/x-www-form-urlencoded";
                    // GET calls pass a null encoding, so UTF-8 is the fallback if a body is ever
                    // supplied.
                    Encoding writeEncoding = writeEnc ?? Encoding.UTF8;
                    byte[] arrayPostData = writeEncoding.GetBytes(sPostData);
                    hWebRequest.ContentLength = arrayPostData.Length;
                    System.IO.Stream stmWebWrite = hWebRequest.GetRequestStream();
                    stmWebWrite.Write(arrayPostData, 0, arrayPostData.Length);
                    stmWebWrite.Close();
                }

                //3. 访问远程WEB对象，并返回相应信息                
                hWebResponse = hWebRequest.GetResponse() as HttpWebResponse;

                //4. 读取访问接口返回的信息
                if (hWebResponse != null)
                {
                    if (bWithCookie)
                    {
                        //处理Cookie对象，为会话后续阶段保存
                        sSetCookie = hWebResponse.Headers.Get("Set-Cookie");
                        // A new container replaces the old one, so only cookies from the latest
                        // Set-Cookie header are kept, scoped to the stamped URL.
                        if (!string.IsNullOrEmpty(sSetCookie))
                        {
                            valideCookie = new CookieContainer();
                            valideCookie.SetCookies(new Uri(URL), sSetCookie);
                        }
                    }

                    currResult.CurrHttpStatuCode = hWebResponse.StatusCode;
                }

                // The body is decoded as UTF-8 whatever charset the server declares.
                using (StreamReader responseReader = new StreamReader(hWebResponse.GetResponseStream(), System.Text.Encoding.UTF8))
                {
                    currResult.ResponseData = responseReader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                currResult.ExceptionMsg = ex.Message;
                // A failed status (404, 503, ...) comes as a WebException carrying the response.
                WebException wex = ex as WebException;
                // The server's status is used when a response came back, and a timeout with no
                // response maps to RequestTimeout. Any other failure leaves the status as it was.
                if (wex != null && wex.Response is HttpWebResponse)
                {
                    currResult.CurrHttpStatuCode = ((HttpWebResponse)wex.Response).StatusCode;
                }
                else if (wex != null && wex.Status == WebExceptionStatus.Timeout)
                {
                    currResult.CurrHttpStatuCode = HttpStatusCode.RequestTimeout;
                }
                // The log entry names the host domain from PublicConst rather than the requested
                // URL, along with the message and the stack trace.
                LogTools.SaveLog(string.Format("访问网络接口【{0}】上的接口出现错误,消息=【{1}】,调试信息【{2}】"
                    , PublicConst.GetHostDomainUrl(), ex.Message, ex.StackTrace));
            }
            finally
            {
                // Closing the response and aborting the request release the connection whether the
                // call succeeded or threw.
                if (hWebResponse != null)
                {
                    hWebResponse.Close();
                }
                if (hWebRequest != null) { hWebRequest.Abort(); hWebRequest = null; }
            }
            return currResult;
        }
    }
}
