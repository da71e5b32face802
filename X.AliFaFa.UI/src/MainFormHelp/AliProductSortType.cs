/*
 * Names the product fields a listing can be ordered by, each pinned to an explicit integer code.
 */
namespace X.AliFaFa.UI.MainFormHelp
{
    internal enum AliProductSortType
    {
        /// <summary>
        /// Codes run from zero to thirteen with no gaps or duplicates.
        /// </summary>
        KeyWord = 0,
        Title = 1,
        NextPostTime = 2,
        IsAliPay = 3,
        ProductType = 4,
        Price = 5,
        LastPostTime = 6,
        LastPostState = 7,
        ClassName = 8,
        SubClass = 9,
        Star = 10,
        Recommand = 11,
        OverTime = 12,
        ExPrice = 13
    }
}
