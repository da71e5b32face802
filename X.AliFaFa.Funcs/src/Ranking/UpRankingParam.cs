namespace X.AliFaFa.Funcs.Ranking
{
    /// <summary>
    /// 更新关键词排名的参数
    /// </summary>
    public class UpRankingParam
    {
        /// <summary>
        /// 阿里帐号
        /// </summary>
        public string AliName { get; set; }

        /// <summary>
        /// 关键词
        /// </summary>
        public string KeyWord { get; set; }
    }
}
