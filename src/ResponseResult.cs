using System.Net;

namespace PrinoVio.APISdk
{
    /// <summary>
    /// 接收响应后的响应数据结果
    /// </summary>
    public class ResponseResult
    {
        /// <summary>
        /// 返回的数据
        /// </summary>
        public string ResponseData { get; set; }
        
        /// <summary>
        /// 响应的异常信息
        /// </summary>
        public string ExceptionMsg { get; set; }

        /// <summary>
        /// 当前http请求响应的状态码
        /// </summary>
        public HttpStatusCode CurrHttpStatuCode { get; set; }

    }

}
