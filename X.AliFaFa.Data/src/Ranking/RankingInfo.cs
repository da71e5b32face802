using System;

namespace X.AliFaFa.Data.Ranking
{
    /// <summary>
    /// 关键词排名信息
    /// </summary>
    public class RankingInfo
    {
        /// <summary>
        /// 查询日期
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// 商品编号，没有时为 0
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// 关键词
        /// </summary>
        public string KeyWord { get; set; }

        /// <summary>
        /// 商品标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 商品地址
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// 名次；未找到时为负的已查条数
        /// </summary>
        public int Top { get; set; }
    }
}
