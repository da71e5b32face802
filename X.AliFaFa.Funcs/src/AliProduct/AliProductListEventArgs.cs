/*
 * Progress, error and completion arguments for both enumerators. State tells which kind it is, and
 * only the fields set by the raising step are meaningful.
 */
using System;
using X.AliFaFa.Data.AliProduct;

namespace X.AliFaFa.Funcs.AliProduct
{
    /// <summary>
    /// 商品列表枚举状态参数类
    /// </summary>
    public class AliProductListEventArgs : EventArgs
    {
        public AliProductListState State { get; set; }
        public Exception Error { get; set; }
        public string Message { get; set; }
        public int CurrentProduct { get; set; }
        public int PageCount { get; set; }
        public int CurrnetPage { get; set; }

    }
}
