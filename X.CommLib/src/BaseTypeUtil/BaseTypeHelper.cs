namespace X.CommLib.BaseTypeUtil
{
    /// <summary>
    /// 基本类型工具命名空间(X.AliFaFa.Data.AliClub.ClubPostData 引用此命名空间，但不调用其中成员)
    /// </summary>
    public static class BaseTypeHelper
    {
    }
}
