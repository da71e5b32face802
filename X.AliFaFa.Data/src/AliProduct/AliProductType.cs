namespace X.AliFaFa.Data.AliProduct
{
    /// <summary>
    /// 商品信息类型(由 AliProductInfo.GetProductType 按商品地址判断)
    /// </summary>
    public enum AliProductType
    {
        /// <summary>
        /// 供应信息：中文站的 offer 和国际站的 selling 信息(地址含 offer)
        /// </summary>
        Offer = 0,

        /// <summary>
        /// 产品信息：国际站的产品(地址含 product 而不含 offer)
        /// </summary>
        Product = 1,

        /// <summary>
        /// 橱窗推荐的供应信息(扩展信息 ReCommand 为 true)
        /// </summary>
        ReCommend = 2
    }
}
