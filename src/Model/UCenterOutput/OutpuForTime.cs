namespace PrinoVio.APISdk.Model.UCenterOutput
{
    /// <summary>
    /// 时间输出接口
    /// </summary>
    public class OutpuForTime:OutputBase
    {
        /// <summary>
        /// 服务器时间.
        /// </summary>
        public string ServerDateTime = "";
    }
}
