using System.Collections.Generic;

using X.AliFaFa.Data.AliProduct;


namespace X.AliFaFa.Funcs.AliProducts
{
    /// <summary>
    /// 产品信息变更Handle
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="infos">商品信息</param>
    public delegate void AliProductInfoChangeHander(object sender, List<AliProductInfo> infos);
}
