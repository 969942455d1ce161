namespace PrinoVio.APISdk.EnumData
{
    /// <summary>
    /// 接口执行码
    /// The server sends the code as this number, so each member keeps an explicit value.
    /// </summary>
    public enum Enum_ExcuteCode
    {
        /// <summary>
        /// 未执行
        /// </summary>
        Default = 0,

        /// <summary>
        /// 执行成功
        /// </summary>
        Success = 1,

        /// <summary>
        /// 参数错误
        /// </summary>
        Fail_Params_ParamsIsError = 1001,

        /// <summary>
        /// 接口返回结果反序列化失败
        /// </summary>
        Fail_Inner_DeSerializeError = 2001,

        /// <summary>
        /// 请求接口出现异常
        /// </summary>
        Fail_Client_RequestAPIException = 3001,

        /// <summary>
        /// 请求接口被重定向
        /// </summary>
        Fail_Client_RequestAPIRedirect = 3002,

        /// <summary>
        /// 请求的接口不存在
        /// </summary>
        Fail_Client_RequestAPINotFound = 3003,

        /// <summary>
        /// 接口服务器错误
        /// </summary>
        Fail_Client_RequestAPIIsServerError = 3004,

        /// <summary>
        /// 请求接口超时
        /// </summary>
        Fail_Client_RequestAPITimeOut = 3005,

        /// <summary>
        /// 接口没有找到该数据
        /// </summary>
        Fail_Outer_RequestAPIReturnNotFoundThisData = 4001,
    }
}
