using System;

namespace X.AliFaFa.Data.AliProduct
{
    /// <summary>
    /// 商品扩展信息(分类、星级、橱窗、价格、过期时间)
    /// </summary>
    public class AliProductExtInfo
    {
        /// <summary>
        /// 子分类
        /// </summary>
        public string SubClass { get; set; }

        /// <summary>
        /// 星级，1 到 5
        /// </summary>
        public int Star { get; set; }

        /// <summary>
        /// 是否橱窗推荐
        /// </summary>
        public bool ReCommand { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        public string Price { get; set; }

        /// <summary>
        /// 过期时间
        /// </summary>
        public DateTime OverTime { get; set; }
    }
}
