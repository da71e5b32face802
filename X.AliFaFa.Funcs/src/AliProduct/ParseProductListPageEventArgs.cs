using System;
using System.Collections.Generic;
using X.AliFaFa.Data.AliProduct;

namespace X.AliFaFa.Funcs.AliProduct
{
    /// <summary>
    /// 用于通知解析商品列表页完成的事件参数对象
    /// </summary>
    public class ParseProductListPageEventArgs : EventArgs
    {
        /// <summary>
        /// 解析成功或失败
        /// </summary>
        public bool Success { get; set; }
        /// <summary>
        /// 若失败保存失败的原因
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// 发生异常时的异常对象
        /// </summary>
        public Exception Error { get; set; }
        /// <summary>
        /// 原始请求附带的tag新附
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// 网页总页数
        /// </summary>
        public int PageCount { get; set; }
        /// <summary>
        /// 商品总数
        /// </summary>
        public int ProductCount { get; set; }
        /// <summary>
        /// 解析出的商品信息
        /// </summary>
        public List<AliProductInfo> ProductInfos { get; set; }
    }
}
