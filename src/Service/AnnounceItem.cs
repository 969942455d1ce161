namespace PrinoVio.Service
{
    /// <summary>
    /// 一条公告
    /// </summary>
    public class AnnounceItem
    {
        /// <summary>
        /// 公告标题
        /// </summary>
        public string Title = "";

        /// <summary>
        /// 公告内容
        /// </summary>
        public string Content = "";
    }
}
