/*
 * Sorts product lists by one chosen field and breaks ties with up to three recently used sorters,
 * newest first. All instances share one static history list. SortInfos is the only path that sets
 * an instance's tie-break list: it takes the shared history without the current sorter, sorts,
 * then pushes the sorter to the front. Each sorter in the tie-break chain applies its own field
 * and direction. Example: after sorts by Price, then KeyWord, then Star, a Title sort breaks ties
 * by Star, then KeyWord, then Price.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using X.AliFaFa.Data.AliProduct;

namespace X.AliFaFa.UI.MainFormHelp
{
    /// <summary>
    /// 产品列表排序类。
    /// </summary>
    class ProductListViewSorter : IComparer<AliProductInfo>
    {
        /// <summary>
        ///  排序历史数组
        /// </summary>
        static List<ProductListViewSorter> sorterHistory;

        /// <summary>
        /// 获取或设置排序类名字
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        ///获取或设置是否递增排序
        /// </summary>
        public bool Ascending { get; set; }
        /// <summary>
        ///获取或设置排序类型
        /// </summary>
        public AliProductSortType SortType { get;set;}

        public object Tag { get; set; }

        /// <summary>
        /// 排序比较函数。
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(AliProductInfo x, AliProductInfo y)
        {
            // If the main field ties, try the history sorters in order; the first non-zero result
            // wins, and if all tie the result stays 0.
            int ret = CompareOnly(x, y);
            if (ret == 0 && currentHistory != null)
            {
                foreach (var item in currentHistory)
                {
                    if (item != null)
                    {
                        ret = item.CompareOnly(x, y);
                        if (ret != 0)
                        {
                            break;
                        }
                    }
                }
            }

            //如果第一层排序相等。则使用第二层排序

            return ret;
        }

        /// <summary>
        /// Compares by this sorter's field only, with no tie-breaking. Null products return before
        /// the direction is applied, so they always sort last in both directions.
        /// </summary>
        public int CompareOnly(AliProductInfo x, AliProductInfo y)
        {
            if (x == null && y == null)
            {
                return 0;
            }
            if (x == null)
            {
                return 1;
            }
            if (y == null)
            {
                return -1;
            }

            int ret = 0;
            switch (SortType)
            {
                case AliProductSortType.KeyWord:
                    ret = string.Compare(x.KeyWord, y.KeyWord);
                    break;
                case AliProductSortType.NextPostTime:
                    // A product without a Plan counts as tick 0, so it comes first in ascending
                    // order.
                    var xTime = x.Plan == null ? 0 : x.Plan.TimePoint.Ticks;
                    var yTime = y.Plan == null ? 0 : y.Plan.TimePoint.Ticks;
                    var difference = xTime - yTime;
                    // The long difference is reduced to its sign instead of being cast to int.
                    if (difference == 0)
                    {
                        ret = 0;
                    }
                    else if (difference < 0)
                    {
                        ret = -1;
                    }
                    else
                    {
                        ret = 1;
                    }
                    break;
                case AliProductSortType.ProductType:
                    AliProductType type1 = x.GetProductType();
                    AliProductType type2 = y.GetProductType();
                    if (type1 == type2)
                    {
                        ret = 0;
                    }
                    else if (type1 == AliProductType.ReCommend)
                    {
                        ret = 1;
                    }
                    else
                    {
                        ret = -1;
                    }
                    break;
                case AliProductSortType.IsAliPay:
                    if (x.AliPay == y.AliPay)
                    {
                        ret = 0;
                    }
                    else if (x.AliPay)
                    {
                        ret = 1;
                    }
                    else
                    {
                        ret = -1;
                    }
                    break;
                case AliProductSortType.Price:
                    ret = ComparePrice(x.Price, y.Price);
                    break;
                case AliProductSortType.ClassName:
                    ret = string.Compare(x.Memo, y.Memo);
                    break;
                case AliProductSortType.LastPostTime:
                    // These two fields always tie, so the order comes entirely from the history
                    // sorters.
                    ret = 0;
                    break;
                case AliProductSortType.LastPostState:
                    ret = 0;
                    break;
                case AliProductSortType.SubClass:
                    ret = SortAliExtInfo(x.ProductExtInfo, y.ProductExtInfo, SortType);
                    break;
                case AliProductSortType.Star:
                    ret = SortAliExtInfo(x.ProductExtInfo, y.ProductExtInfo, SortType);
                    break;
                case AliProductSortType.Recommand:
                    ret = SortAliExtInfo(x.ProductExtInfo, y.ProductExtInfo, SortType);
                    break;
                case AliProductSortType.ExPrice:
                    ret = SortAliExtInfo(x.ProductExtInfo, y.ProductExtInfo, SortType);
                    break;
                case AliProductSortType.OverTime:
                    ret = SortAliExtInfo(x.ProductExtInfo, y.ProductExtInfo, SortType);
                    break;
                default:
                    ret = string.Compare(x.Title, y.Title);
                    break;
            }
            if (!Ascending)
            {
                return -1 * ret;
            }
            return ret;
        }

        
        /// <summary>
        /// Compares the extension fields of two products. A null extension sorts after a non-null
        /// one; this result is negated with the rest when Ascending is false.
        /// </summary>
        static int SortAliExtInfo(AliProductExtInfo x, AliProductExtInfo y, AliProductSortType type)
        {
            if (x == null && y == null)
            {
                return 0;
            }
            if (x == null)
            {
                return 1;
            }
            if (y == null)
            {
                return -1;
            }
            switch (type)
            {
                case AliProductSortType.SubClass:
                    return string.Compare(x.SubClass, y.SubClass);
                case AliProductSortType.Star:
                    // The difference gives the order, e.g. 5 and 2 give 3.
                    return x.Star - y.Star;
                case AliProductSortType.Recommand:
                    if (x.ReCommand != y.ReCommand)
                    {
                        if (x.ReCommand == false)
                        {
                            return -1;
                        }
                        return 1;
                    }
                    return 0;
                case AliProductSortType.ExPrice:
                    return ComparePrice(x.Price, y.Price);
                case AliProductSortType.OverTime:
                    return x.OverTime.CompareTo(y.OverTime);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Compares prices by value, so 8.00 sorts before 45.00. A price that is not a number sorts
        /// after the numbers, and such prices compare as text.
        /// </summary>
        static int ComparePrice(string x, string y)
        {
            double xPrice, yPrice;
            bool isX = double.TryParse(x, NumberStyles.Float, CultureInfo.InvariantCulture, out xPrice);
            bool isY = double.TryParse(y, NumberStyles.Float, CultureInfo.InvariantCulture, out yPrice);
            if (isX && isY)
            {
                return xPrice.CompareTo(yPrice);
            }
            if (isX != isY)
            {
                return isX ? -1 : 1;
            }
            return string.Compare(x, y);
        }
       
        /// <summary>
        /// 把排序类添加到表头
        /// </summary>
        /// <param name="sorter"></param>
        public static void AddSorterHistory(ProductListViewSorter sorter)
        {
            if (sorterHistory == null)
            {
                sorterHistory = new List<ProductListViewSorter>(3);
            }
            // Removing before inserting keeps each sorter in the list at most once and moves a
            // reused one to the front.
            sorterHistory.Remove(sorter);
            sorterHistory.Insert(0, sorter);

            // Drops the oldest entries beyond three.
            while (sorterHistory.Count > 3)
            {
                sorterHistory.RemoveAt(sorterHistory.Count - 1);
            }
        }
        /// <summary>
        /// 除去一个排序功能所用的排序类历史
        /// </summary>
        /// <param name="sorter"></param>
        /// <returns></returns>
        static List<ProductListViewSorter> GetSorterHistory(ProductListViewSorter sorter)
        {
            if (sorterHistory == null)
            {
                sorterHistory = new List<ProductListViewSorter>(3);
            }
            
            // Removes the sorter from the shared list itself and returns that same list, not a
            // copy.
            sorterHistory.Remove(sorter);

            return sorterHistory;
        }

        /// <summary>
        /// Set only by SortInfos just before sorting; it is the shared static list, so later
        /// history changes also show up here.
        /// </summary>
        List<ProductListViewSorter> currentHistory;
        public override string ToString()
        {
            return "按" + Name + "排序";
        }
       
        /// <summary>
        /// 排序产品
        /// </summary>
        /// <param name="sorter">排序规则</param>
        /// <param name="infos">产品列表</param>
        public static void SortInfos(ProductListViewSorter sorter,ref List<AliProductInfo> infos)
        {
            if (sorter == null || infos == null)
            {
                return;
            }
            // The history must be set before Sort so the tie-breaks use the earlier sorters and
            // not this one. The sorter is recorded afterwards so the next sort can use it.
            sorter.currentHistory = GetSorterHistory(sorter);
            infos.Sort(sorter);
            AddSorterHistory(sorter);
        }
    }
}
