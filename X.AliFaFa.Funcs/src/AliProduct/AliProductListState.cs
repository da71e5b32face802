/*
 * Declares the progress states reported while product listings are loaded, the delegates that
 * carry that progress and the loaded product lists, and a two-value kind selector in a separate
 * namespace.
 */
using System;
using System.Collections.Generic;

using X.AliFaFa.Data.AliProduct;

namespace X.AliFaFa.Funcs.AliProduct
{
    /// <summary>
    /// 发布状态
    /// </summary>
    public enum AliProductListState
    {
        /// <summary>
        /// 开始进行商品抓取，
        /// </summary>
        ProductListPage,

        /// <summary>
        /// 本次抓取页面已经完成，开始抓取产品内容
        /// </summary>
        ProductDetailPage,

        /// <summary>
        /// Error sits between ProductDetailPage and Finished, so its underlying value is 2 and
        /// Finished is 3; code that stores or compares the numeric values depends on this order.
        /// </summary>
        Error,

        /// <summary>
        /// 抓取完成
        /// </summary>
        Finished,
    }

    /// <summary>
    /// 产品加载进度事件
    /// </summary>
    /// <param name="sender">发布者</param>
    /// <param name="e">状态信息</param>
    public delegate void AliProductsListHandle(
        Object sender, AliProduct.AliProductListEventArgs e);

    /// <summary>
    /// EnumAliProductsHandle事件Handle
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="e">状态参数</param>
    public delegate void EnumAliProductsHandle(Object sender, List<AliProductInfo> e);
}

namespace X.AliFaFa.Funcs.AliProduct.En
{
    public enum EnumEnAliInfoType
    {
        /// <summary>
        /// 商品信息
        /// </summary>
        Product,

        /// <summary>
        /// 卖家信息
        /// </summary>
        Selling,
    }
}
