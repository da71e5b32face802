/*
 * Main window of the listing editor. It loads every product listing from the shared product
 * manager and narrows the set by text search, product type, price range and keyword. It then sorts
 * the result and shows it in a virtual list view that builds each row on request. Search results
 * go into AliProductSearchCache, FlashProductList filters them into AliProductCache, and
 * SortProductInfos sorts that list and resets the virtual list, so a list-view index is always a
 * position in AliProductCache. Menu, toolbar and context-menu handlers read the selection through
 * those indices and pass the chosen listings to plan, keyword, import and export dialogs or to
 * manager calls. Manager events and status messages may arrive off the UI thread, so they are
 * marshalled back before any control is touched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using X.AliFaFa.Data.AliProduct;
using X.AliFaFa.Funcs;
using X.AliFaFa.Funcs.Miscellaneous;
using X.AliFaFa.Funcs.Reporst;
using X.AliFaFa.UI.AliProduct;
using X.AliFaFa.UI.Export;
using X.AliFaFa.UI.MainFormHelp;
using X.AliFaFa.UI.Miscellaneous;
using X.AliFaFa.UI.Messenger;
using X.AliFaFa.UI.ProductInfo;
using X.AliFaFa.UI.Ranking;
using X.AliFaFa.UI.Reporst;
using X.AliFaFa.UI.Settings;
using ComboBoxItem = DevComponents.DotNetBar.ComboBoxItem;

namespace X.AliFaFa.UI
{
    /// <summary>
    /// Every handler that acts on the selection relies on list-view indices matching positions in
    /// AliProductCache. Any code that replaces or reorders that list must therefore go through
    /// SortProductInfos, or at least clear the row cache and reset VirtualListSize, or rows and
    /// selections will point at the wrong listings.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        ///     商品信息缓冲
        /// </summary>
        private List<AliProductInfo> AliProductCache;

        /// <summary>
        ///     商品搜索缓冲
        /// </summary>
        private List<AliProductInfo> AliProductSearchCache;

        /// <summary>
        /// Virtual-list index of listViewItemCache[0]; the cache covers rows firstItem through
        /// firstItem + listViewItemCache.Length - 1.
        /// </summary>
        private int firstItem;
        /// <summary>
        /// Rows prebuilt for the range the list view last asked to cache; null means nothing is
        /// cached and each row is built on request in RetrieveVirtualItem.
        /// </summary>
        private ListViewItem[] listViewItemCache;
        /// <summary>
        /// Exclude text from the last SearchKeyWord call; it starts as null, which excludes
        /// nothing.
        /// </summary>
        private string searchExcludeKeyWord;
        /// <summary>
        /// Search text from the last SearchKeyWord call, with any [time:…] token already removed;
        /// InitSearchProductList reruns the search with it, and while it is null every listing
        /// matches.
        /// </summary>
        private string searchKeyWord;
        /// <summary>
        /// Differences between planPanel and reporstChartCtrl in height and width, recorded once by
        /// InitReporstChartCtrl so that planPanel_SizeChanged can keep the chart's margins fixed
        /// while the panel resizes.
        /// </summary>
        private int ReporstChartHeight;
        private int ReporstChartWidth;

        /// <summary>
        /// Used by the upload, import, export and extended-info handlers to record the exception
        /// before the user sees the same message in a dialog.
        /// </summary>
        private readonly log4net.ILog _log = log4net.LogManager.GetLogger(typeof(MainForm));

        /// <summary>
        /// Finds a time filter token such as "[time:08:30]" inside the search text; the separators
        /// may be ASCII or full-width colons, the match ignores case, and each part is optional.
        /// For "[time:08:30]" the lazy groups backtrack until the closing bracket fits, giving hour
        /// "08" and minute "30" with second and millisecond empty.
        /// </summary>
        private readonly Regex SearchTimeParamRegexObj = new Regex(@"(?<time>\[time[：:]((?<hour>.*?))?([：:](?<minute>.*?))?([：:](?<second>.*?))?(\.(?<millisecond>.*?))?\])", RegexOptions.Singleline | RegexOptions.IgnoreCase);

        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True while SelectItems changes the selection in bulk, so that
        /// productsListViewEx_SelectedIndexChanged does not reload the detail panel once for every
        /// index added.
        /// </summary>
        private bool UpdateSelectItems { get; set; }

        /// <summary>
        /// Opens the dialog that refreshes the extended listing info; any exception is logged and
        /// shown instead of escaping the click handler.
        /// </summary>
        private void upExtInfoButtonItem_Click(object sender, EventArgs e)
        {
            try
            {
                var dlg = new UpDateAliProductsExtInfoForm();
                dlg.ShowDialog();
            }
            catch (Exception exception)
            {
                _log.Error("更新商品后台信息时发生错误", exception);
                ShowErrorMessage("更新商品后台信息时发生错误", exception);
            }
        }

        /// <summary>
        /// Adds a list column and a matching sorter whose Tag is that same ColumnHeader;
        /// productsListViewEx_ColumnClick and SortProductInfos find the sorter for a column by
        /// comparing Tag with the header.
        /// </summary>
        private void CreateListColumn(string text,
            AliProductSortType sortType = AliProductSortType.Title, int width = 70)
        {
            var header = new ColumnHeader {Text = text, Width = width};
            var sorter = new ProductListViewSorter {Name = text, SortType = sortType, Tag = header};
            productsListViewEx.Columns.Add(header);
            sortComboBoxEx.Items.Add(sorter);
        }

        /// <summary>
        ///     是否显示扩展产品信息列
        /// </summary>
        public bool _showProductExtInfo = false;

        /// <summary>
        /// Adds the five extended columns only in workshop mode; their order must match the
        /// sub-items that ShowExtListViewRow appends to each row.
        /// </summary>
        private void InitExtListviewColumn()
        {
            if (!_showProductExtInfo) return;
            CreateListColumn("分类", AliProductSortType.SubClass);
            CreateListColumn("星级", AliProductSortType.Star);
            CreateListColumn("橱窗", AliProductSortType.Recommand);
            CreateListColumn("过期", AliProductSortType.OverTime);
            CreateListColumn("价格", AliProductSortType.ExPrice, 100);
        }

        /// <summary>
        /// Appends the five extended cells in the same order as InitExtListviewColumn. A listing
        /// without ProductExtInfo still gets five empty cells, so later columns stay aligned; the
        /// expiry date is shown as month-day, for example "03-15".
        /// </summary>
        private void ShowExtListViewRow(ListViewItem.ListViewSubItemCollection subItemCollection,
            AliProductInfo productInfo)
        {
            if (!_showProductExtInfo) return;
            subItemCollection.Add(productInfo.ProductExtInfo == null ? string.Empty : productInfo.ProductExtInfo.SubClass);
            subItemCollection.Add(productInfo.ProductExtInfo == null ? string.Empty : productInfo.ProductExtInfo.Star.ToString());
            subItemCollection.Add(productInfo.ProductExtInfo == null ? string.Empty : productInfo.ProductExtInfo.ReCommand.ToString());
            subItemCollection.Add(productInfo.ProductExtInfo == null ? string.Empty : productInfo.ProductExtInfo.OverTime.ToString("MM-dd"));
            subItemCollection.Add(productInfo.ProductExtInfo == null ? string.Empty : productInfo.ProductExtInfo.Price);
        }

        /// <summary>
        /// When set, SetVisibleCore forces the form to stay hidden whatever visibility is
        /// requested.
        /// </summary>
        public bool HideShow { get; set; }

        /// <summary>
        /// Every Show or Visible change passes through here, so while HideShow is true the window
        /// never appears.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(HideShow ? false : value);
        }

        /// <summary>
        /// Must run whenever AliProductCache changes, because cached rows hold the listing that sat
        /// at each index before the change.
        /// </summary>
        private void CleanListViewItemCache()
        {
            listViewItemCache = null;
            firstItem = 0;
        }

        /// <summary>
        /// Chooses between PlanTimeString and PlanTimeSecondString for the plan-time column in
        /// GetListViewItemFromCache.
        /// </summary>
        private bool ShowFullLenPlanTime = false;

        /// <summary>
        /// Must run before InitUI, because InitSortHelper and the row builder read
        /// _showProductExtInfo, which is set only here.
        /// </summary>
        private void InitWorkShop()
        {
            // The setting must equal "true" exactly: the compare is case-sensitive, and a missing
            // key gives null, which leaves the short time format.
            var showFullLenPlanTime = System.Configuration.ConfigurationManager.AppSettings["ShowFullLenPlanTime"];
            if (string.Compare(showFullLenPlanTime, "true", false) == 0)
            {
                ShowFullLenPlanTime = true;
            }
            // Outside workshop mode the workshop-only items are hidden and the method returns
            // early, so _showProductExtInfo stays false and the extended columns and the category
            // column are never shown.
            if (!AliFaFaManager.IsWorkshop)
            {
                exportSettingButItem.Visible = false;
                buttonItem12.Visible = false;
                modifyPlanBut.Visible = false;
                modifyPlanButItem.Visible = false;
                setPointPLanBut.Visible = true;
                selAllUnplanButItem.Visible = false;
                selHasNotPlanItem.Visible = false;
                select30ItemBut.Visible = false;
                select60ItemBut.Visible = false;
                select100ItemBut.Visible = false;
                select118ItemBut.Visible = false;
                selectItemtextBoxItem.Visible = false;
                modifyPlanMenuItem.Visible = false;
                autoSetKeyWordButItem.Visible = true;
                importToWeb.Visible = false;
                setAllPlansbuttonItem.Visible = false;
                upExtInfoButtonItem.Visible = false;
                return;
            }
            modifyPlanButItem.Visible = true;
            setPointPLanBut.Visible = false;
            // Replaces the caption that MainForm_Load set just before calling this method.
            Text = "阿里发发作坊 " + Application.ProductVersion;
            buttonItem4.Visible = false;
            upbuyerInfoButItem.Visible = false;
            _showProductExtInfo = true;
        }

        /// <summary>
        /// Subscribes to the manager events before building the list, so updates made while the
        /// window is open refresh it; the user tooltip reads the logged-in user's buyer record,
        /// which must already be loaded.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            AliFaFaManager.Manager.OnStateMessage += Manager_OnStateMessage;
            AliFaFaManager.Manager.ProductManager.OnAliProductInfoUpdated += ProductManager_OnAliProductInfoUpdated;
            AliFaFaManager.Manager.ProductManager.OnAliProductPlanUpdated += ProductManager_OnAliProductPlanUpdated;
            Text = "阿里发发计划编辑器 " + Application.ProductVersion;
            currentUserlabelItem.Text = "当前登录用户: " + AliFaFaManager.Manager.LoginedUser.AliName + "   ";
            var sb = new StringBuilder(256);
            sb.AppendLine("公司名称：");
            sb.AppendLine("用户名：" + AliFaFaManager.Manager.LoginedUser.AliName);
            sb.AppendLine("过期时间：" + AliFaFaManager.Manager.LoginedUser.AliFaFaBuyerMsg.OverTime.Date);
            sb.AppendLine("每次重发限制：" + AliFaFaManager.Manager.LoginedUser.AliFaFaBuyerMsg.MaxPosterCount + "次");
            currentUserlabelItem.Tooltip = sb.ToString();
            // Order matters: InitWorkShop decides the workshop flags, and InitUI then builds
            // sorters, columns and the first search from them.
            InitWorkShop();
            InitUI();
            AliFaFaManager.FlushMemory();
        }

        /// <summary>
        /// Plan changes and listing changes both lead to the same refresh in ProductInfoUpdated.
        /// </summary>
        private void ProductManager_OnAliProductPlanUpdated(object sender,
            List<AliProductInfo> infos)
        {
            ProductInfoUpdated(infos);
        }

        private void ProductManager_OnAliProductInfoUpdated(object sender,
            List<AliProductInfo> infos)
        {
            ProductInfoUpdated(infos);
        }

        private delegate void ProductInfoUpdatedHandle(List<AliProductInfo> infos);

        /// <summary>
        /// Marshals to the UI thread with BeginInvoke and re-enters itself there. Cached rows are
        /// dropped so that rows are rebuilt from the current AliProductCache objects, but the
        /// filter and sort are not re-applied unless the update list is null or empty.
        /// </summary>
        private void ProductInfoUpdated(List<AliProductInfo> infos)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ProductInfoUpdatedHandle(ProductInfoUpdated), infos);
            }
            else
            {
                CleanListViewItemCache();
                productsListViewEx.Refresh();
                // A null or empty update list triggers a full reset: search is turned off and
                // every listing is loaded again. Unchecking the box also raises
                // enableSearchCBox_CheckedChanged, which runs the same search when the box was
                // checked.
                if (infos == null || infos.Count == 0)
                {
                    enableSearchCBox.Checked = false;
                    SearchKeyWord("", "", true);
                }
                else
                {
                    productsListViewEx.Select();
                }
            }
        }

        /// <summary>
        /// May be raised from any thread; SetStateMessage does the marshalling.
        /// </summary>
        private void Manager_OnStateMessage(object sender, string message)
        {
            SetStateMessage(message);
        }

        /// <summary>
        /// Runs once from MainForm_Load after InitWorkShop.
        /// </summary>
        protected void InitUI()
        {
            // The international edition replaces the three pay-filter entries with product-type
            // entries; FlashProductList reads only the selected index, so positions 1 and 2 switch
            // meaning from paid/unpaid to offer/product.
            if (AliFaFaManager.InternationalEdition)
            {
                productTypelabelX.Text = "商品类型";
                head_isAliPay.Text = "商品类型";
                aliPayComboBoxEx.Items.Clear();
                aliPayComboBoxEx.Items.Add("显示所有商品信息");
                aliPayComboBoxEx.Items.Add("显示供应信息");
                aliPayComboBoxEx.Items.Add("显示产品信息");
            }
            // On screens up to 1024 pixels wide the detail panel starts collapsed to leave room
            // for the list.
            if (Screen.PrimaryScreen.WorkingArea.Width <= 1024)
            {
                splitContainer1.Panel2Collapsed = true;
            }
            // Builds both listing lists and the sorters, then runs the first search; searchKeyWord
            // is still null here, so every listing is loaded.
            InitSearchProductList();
            InitReporstChartCtrl();
            // The list view draws its own rows; VirtualMode, set in InitializeComponent, supplies
            // them through RetrieveVirtualItem.
            productsListViewEx.OwnerDraw = false;
            productsListViewEx.HideSelection = false;
            productsListViewEx.Select();
        }

        protected void InitChartCtrl()
        {
        }

        /// <summary>
        /// Rebuilds the plan-preview keyword box and selects its first entry, "所有".
        /// </summary>
        protected void InitSelectPlanKeyWordComboBox()
        {
            InitSelectPlanKeyWordComboBox(true);
        }

        /// <summary>
        /// The first entry has an empty-string Tag; selectPlanKeyWordBox_SelectedIndexChanged
        /// passes that Tag to the chart, so the empty string stands for all keywords and any other
        /// entry for one keyword.
        /// </summary>
        protected void InitSelectPlanKeyWordComboBox(bool autoSel)
        {
            var words = AliFaFaManager.Manager.ProductManager.GetKeyWords();
            var itemCache = new List<ComboBoxItem>(words.Count + 1);
            var emptyItem = new ComboBoxItem("所有") {Text = "所有", Tag = string.Empty};
            itemCache.Add(emptyItem);
            foreach (var word in words)
            {
                var item = new ComboBoxItem(word) {Text = word, Tag = word};
                itemCache.Add(item);
            }
            // Items are rebuilt in one AddRange inside Suspend and Resume layout, so the box is
            // not laid out again for each keyword.
            selectPlanKeyWordBox.SuspendLayout();
            selectPlanKeyWordBox.Items.Clear();
            var items = new ComboBoxItem[itemCache.Count];
            itemCache.CopyTo(items);
            selectPlanKeyWordBox.Items.AddRange(items);
            // The DropDown handler passes false, so rebuilding while the user opens the box does
            // not force a selection of the first entry and redraw the chart.
            if (autoSel)
            {
                selectPlanKeyWordBox.SelectedIndex = 0;
            }
            selectPlanKeyWordBox.ResumeLayout(false);
        }

        /// <summary>
        /// Rebuilds the sort choices from the designer's columns. Each sorter's Tag is its
        /// ColumnHeader, which lets a column click find its sorter. No entry is selected here, so
        /// SortProductInfos leaves the list in search order until the user picks one.
        /// </summary>
        protected void InitSortHelper()
        {
            sortComboBoxEx.Items.Clear();
            var sorter = new ProductListViewSorter
            {
                Name = head_keyWord.Text,
                SortType = AliProductSortType.KeyWord,
                Tag = head_keyWord
            };
            sortComboBoxEx.Items.Add(sorter);

            sorter = new ProductListViewSorter
            {
                Name = head_title.Text,
                SortType = AliProductSortType.Title,
                Tag = head_title
            };
            sortComboBoxEx.Items.Add(sorter);

            sorter = new ProductListViewSorter
            {
                Name = head_nextTime.Text,
                SortType = AliProductSortType.NextPostTime,
                Tag = head_nextTime
            };
            sortComboBoxEx.Items.Add(sorter);

            // The fourth column shows pay status in the domestic edition and product type in the
            // international one, so its sorter's SortType is switched the same way.
            sorter = new ProductListViewSorter
            {
                Name = head_isAliPay.Text,
                SortType = AliFaFaManager.InternationalEdition ? AliProductSortType.ProductType : AliProductSortType.IsAliPay,
                Tag = head_isAliPay
            };
            sortComboBoxEx.Items.Add(sorter);

            sorter = new ProductListViewSorter
            {
                Name = head_price.Text,
                SortType = AliProductSortType.Price,
                Tag = head_price
            };
            sortComboBoxEx.Items.Add(sorter);
            // The category column and its sorter exist only with extended info on; otherwise the
            // column is removed, so the row's sixth sub-item is never added either and columns and
            // cells stay matched.
            if (_showProductExtInfo)
            {
                sorter = new ProductListViewSorter
                {
                    Name = head_class.Text,
                    SortType = AliProductSortType.ClassName,
                    Tag = head_class
                };
                sortComboBoxEx.Items.Add(sorter);
            }
            else
            {
                productsListViewEx.Columns.Remove(head_class);
                upProductClassButItem.Visible = false;
            }
            // Extended columns are added after the fixed ones, matching the order of sub-items in
            // GetListViewItemFromCache.
            InitExtListviewColumn();
        }

        /// <summary>
        /// Matches a title against a key in one of two ways chosen by international. An empty title or
        /// key still goes through the split and compare below.
        /// </summary>
        private static bool IsContainThisKey(string title, string key, bool international = false)
        {
            // International rule: the key is split into words, and every word must occur somewhere
            // in the title, ignoring case. Example: key "led lamp" with title "LED Desk Lamp"
            // succeeds. Empty pieces from doubled separators always pass, because IndexOf of an
            // empty string returns 0.
            if (international)
            {
                var words = key.Split(new[] {' ', '　', ',', '.', '，', '。', '、', '(', '（', '·'});
                foreach (var word in words)
                {
                    if (title.IndexOf(word, StringComparison.OrdinalIgnoreCase) == -1)
                        return false;
                }
                return true;
            }
            {
                // Domestic rule: the title is split into tokens, and the whole key must end one of
                // them. Example: title "真皮 女包" with key "女包" matches the last token, while key "真"
                // fails because "真皮" does not end with it. A key that itself contains a separator
                // can never equal a token's ending.
                var tokens = title.Split(new[] {' ', '　', ',', '.', '，', '。', '、', '(', '（', '·'});
                foreach (var token in tokens)
                {
                    //支付宝定义的关键词为词尾完全相配
                    var index = token.LastIndexOf(key, StringComparison.CurrentCultureIgnoreCase);
                    // LastIndexOf gives the last occurrence, so if the key appears at the end of
                    // the token, that is the index found and the length test confirms it.
                    if (index >= 0 && index == token.Length - key.Length)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Tests one listing against one search word and one exclude word. Exclusion wins over any
        /// match, and an empty search word accepts every listing that was not excluded.
        /// </summary>
        protected static bool SearchAliProductex(AliProductInfo info, string keyWord,
            string excludeKeyWord, bool international)
        {
            if (info == null) return false;
            // Exclusion looks only at the assigned keyword and the title, using plain substring
            // search.
            if (!string.IsNullOrEmpty(excludeKeyWord))
            {
                if (!string.IsNullOrEmpty(info.KeyWord) && info.KeyWord.IndexOf(excludeKeyWord) != -1)
                {
                    //在关键词中
                    return false;
                }

                if (!string.IsNullOrEmpty(info.Title) && info.Title.IndexOf(excludeKeyWord) != -1)
                {
                    //在标题中
                    return false;
                }
            }

            // Checks run in order and stop at the first hit: keyword substring, title rule from
            // IsContainThisKey, price text, shipping-included price text, then an exact product
            // ID.
            if (!string.IsNullOrEmpty(keyWord))
            {
                //优先搜索关键词
                if (!string.IsNullOrEmpty(info.KeyWord) && info.KeyWord.IndexOf(keyWord) != -1)
                {
                    //判断关键词
                    return true;
                }
                //定标题中的关键词
                if (IsContainThisKey(info.Title, keyWord, international))
                {
                    return true;
                }

                //商品价格
                if (!string.IsNullOrEmpty(info.Price) && info.Price.IndexOf(keyWord) != -1)
                {
                    return true;
                }
                //和包邮价格
                if (!string.IsNullOrEmpty(info.ExtPrice) && info.ExtPrice.IndexOf(keyWord) != -1)
                {
                    return true;
                }
                //商品ID一致
                if (string.Compare(info.ProductID, keyWord) == 0)
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Treats '+' as OR. "bag+shoe" keeps a listing that matches either "bag" or "shoe", and
        /// the exclude word is checked on each try. A null or empty search word goes straight to
        /// SearchAliProductex, which accepts everything not excluded.
        /// </summary>
        protected static bool SearchAliProduct(AliProductInfo info, string keyWord,
            string excludeKeyWord, bool international)
        {
            if (string.IsNullOrEmpty(keyWord))
                return SearchAliProductex(info, keyWord, excludeKeyWord, international);

            var hasPart = false;
            // Each part is trimmed, so "bag + shoe" behaves like "bag+shoe".
            var parts = keyWord.Split(new char[] {'+'});
            foreach (var part in parts)
            {
                if (part == null) continue;
                var key = part.Trim();
                if (!string.IsNullOrEmpty(key))
                {
                    hasPart = true;
                    if (SearchAliProductex(info, key, excludeKeyWord, international))
                        return true;
                }
            }
            // If every part was blank, as with "+" or " + ", the untrimmed original is searched as
            // one word instead of matching nothing.
            if (!hasPart)
            {
                return SearchAliProductex(info, keyWord, excludeKeyWord, international);
            }
            return false;
        }

        private delegate void SetStateMessageHandle(string message);

        /// <summary>
        /// Callable from any thread; off the UI thread it posts itself with BeginInvoke and returns
        /// before the label changes.
        /// </summary>
        private void SetStateMessage(string message)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new SetStateMessageHandle(SetStateMessage), message);
            }
            else
            {
                stateMessagelabelItem.Text = message;
            }
        }

        /// <summary>
        /// Must run before any search, filter or row request, because those read both lists without
        /// null checks. The search at the end fills AliProductSearchCache and then AliProductCache
        /// through FlashProductList.
        /// </summary>
        protected void InitSearchProductList()
        {
            AliProductCache = new List<AliProductInfo>(13);
            AliProductSearchCache = new List<AliProductInfo>(13);
            InitSortHelper();
            SearchKeyWord(searchKeyWord, searchExcludeKeyWord, true);
        }

        /// <summary>
        /// Characters kept by GetNumberString: the ten digits and the decimal point.
        /// </summary>
        private const string numberString = "0123456789.";

        /// <summary>
        /// Returns the leading run of digits and dots after trimming. "12.50元/件" gives "12.50",
        /// "面议" gives "", and "1.2.3" gives "1.2.3", which the caller then fails to parse.
        /// </summary>
        private static string GetNumberString(string price)
        {
            if (string.IsNullOrEmpty(price))
            {
                return "";
            }
            price = price.Trim();
            for (var i = 0; i < price.Length; i++)
            {
                if (numberString.IndexOf(price[i]) == -1)
                {
                    return price.Substring(0, i);
                }
            }
            return price;
        }

        /// <summary>
        /// Rebuilds the displayed list from the last search result in three passes: product type or
        /// pay status from aliPayComboBoxEx, then the price range, then the assigned keyword. It
        /// then hands the result to SortProductInfos, which resets the list view. Changing any
        /// filter control calls this without searching again.
        /// </summary>
        protected void FlashProductList()
        {
            var filtered = new List<AliProductInfo>();
            var index = aliPayComboBoxEx.SelectedIndex;
            // Index 1 keeps offers and 2 keeps products in the international edition. Index 0 or
            // no selection (-1) keeps everything.
            if (AliFaFaManager.InternationalEdition)
            {
                switch (index)
                {
                    case 1:
                    {
                        foreach (var info in AliProductSearchCache)
                        {
                            if (info.GetProductType() == AliProductType.Offer)
                            {
                                filtered.Add(info);
                            }
                        }
                    }
                        break;
                    case 2:
                    {
                        foreach (var info in AliProductSearchCache)
                        {
                            if (info.GetProductType() == AliProductType.Product)
                            {
                                filtered.Add(info);
                            }
                        }
                    }
                        break;
                    default:
                        filtered.AddRange(AliProductSearchCache);
                        break;
                }
            }
            else
            {
                // Domestic edition: index 1 keeps listings that use Alipay, index 2 those that do
                // not, and anything else keeps all.
                switch (index)
                {
                    case 1:
                    {
                        foreach (var info in AliProductSearchCache)
                        {
                            if (info.AliPay)
                            {
                                filtered.Add(info);
                            }
                        }
                    }
                        break;
                    case 2:
                    {
                        foreach (var info in AliProductSearchCache)
                        {
                            if (!info.AliPay)
                            {
                                filtered.Add(info);
                            }
                        }
                    }
                        break;
                    default:
                        filtered.AddRange(AliProductSearchCache);
                        break;
                }
            }


            // A bound whose text does not parse is ignored, so an empty max box means no upper
            // limit. When the filter is on, listings whose price has no parsable leading number
            // are dropped. Example: min 10, max 50 keeps "12.5元" and drops "60元" and "面议".
            if (enablePriceCBx.Checked)
            {
                var hasMax = double.TryParse(maxPriceTextBoxX.Text, out var maxPrice);
                var hasMin = double.TryParse(minPriceTextBoxX.Text, out var minPrice);
                var unfiltered = new List<AliProductInfo>();
                unfiltered.AddRange(filtered);
                filtered.Clear();
                foreach (var productInfo in unfiltered)
                {
                    // Only the numeric prefix of the price text is parsed, so units and ranges
                    // after the number are ignored: "30-40元" is compared as 30.
                    var numberText = GetNumberString(productInfo.Price);
                    if (!string.IsNullOrEmpty(numberText))
                    {
                        if (double.TryParse(numberText, out var price))
                        {
                            if (hasMax && price > maxPrice) continue;
                            if (hasMin && price < minPrice) continue;
                            filtered.Add(productInfo);
                        }
                    }
                }
            }
            {
                // The first keyword entry, "显示全部", has no Tag, so it skips this filter; any other
                // entry keeps only listings whose keyword equals it, ignoring case.
                var item = keyWordComboBox.SelectedItem as DevComponents.Editors.ComboItem;
                if (item != null && item.Tag != null && !string.IsNullOrEmpty(item.Tag.ToString()))
                {
                    var unfiltered = new List<AliProductInfo>();
                    unfiltered.AddRange(filtered);
                    filtered.Clear();
                    foreach (var productInfo in unfiltered)
                    {
                        if (string.Compare(productInfo.KeyWord, item.Tag.ToString(), true) == 0)
                        {
                            filtered.Add(productInfo);
                        }
                    }
                }
            }
            // AliProductCache is filled in place rather than replaced.
            AliProductCache.Clear();
            AliProductCache.AddRange(filtered);
            // Always followed by a sort and a list-view reset, so the view never shows the old row
            // count.
            SortProductInfos();
        }

        /// <summary>
        /// Sorts AliProductCache with the selected sorter, updates the direction button and the
        /// header arrows, then drops cached rows and resets the virtual list size. With no sorter
        /// selected the list keeps filter order, but the reset still happens.
        /// </summary>
        protected void SortProductInfos()
        {
            if (sortComboBoxEx.SelectedItem is ProductListViewSorter sorter)
            {
                // Passed by ref, so SortInfos may hand back a different list object; code
                // elsewhere must read AliProductCache again after this call.
                ProductListViewSorter.SortInfos(sorter, ref AliProductCache);
                sortButX.Text = sorter.Ascending ? "递增" : "递减";
                sortButX.Image = sorter.Ascending ? global::X.AliFaFa.UI.Properties.Resources.arrowup : global::X.AliFaFa.UI.Properties.Resources.arrowdown;

                var sortedHeader = sorter.Tag as ColumnHeader;
                if (sortedHeader != null)
                {
                    // Indices 3 and 2 are the up and down arrows in ListimageList; only the sorted
                    // column shows one.
                    sortedHeader.ImageIndex = sorter.Ascending ? 3 : 2;
                }
                // Every other sorter's column loses its arrow (-1 means no image). The cast
                // assumes the box holds only ProductListViewSorter items, which InitSortHelper and
                // CreateListColumn ensure.
                foreach (ProductListViewSorter other in sortComboBoxEx.Items)
                {
                    if (other != null)
                    {
                        if (other.Tag is ColumnHeader header)
                        {
                            if (header != sortedHeader)
                            {
                                header.ImageIndex = -1;
                            }
                        }
                    }
                }
            }

            // Cached rows must be dropped here, because their indices refer to the order before
            // sorting.
            CleanListViewItemCache();
            var size = AliProductCache == null ? 0 : AliProductCache.Count;
            SetVirtualListSize(size);
            SetStateMessage("显示商品数据 " + size + "个");
        }

        /// <summary>
        /// Clears the selection, because old indices would point at other listings after a change,
        /// and tries to keep the scroll position.
        /// </summary>
        protected void SetVirtualListSize(int size)
        {
            var listview = productsListViewEx;
            // AliProductCache may already be shorter than the old selection: the detail panel is
            // not reloaded while indices are removed.
            UpdateSelectItems = true;
            listview.SelectedIndices.Clear();
            UpdateSelectItems = false;
            // The top row is clamped to the new last index. Example: top row 50 with new size 20
            // gives 19; size 0 gives -1, which skips scrolling.
            var origTopIndex = listview.TopItem == null ? 0 : listview.TopItem.Index;
            origTopIndex = Math.Min(origTopIndex, size - 1);
            if (origTopIndex > 0)
            {
                listview.TopItem = listview.Items[origTopIndex];
            }
            // Setting VirtualListSize makes the list view ask for rows again through
            // CacheVirtualItems and RetrieveVirtualItem.
            listview.VirtualListSize = size;
            // Mono keeps that top row when the whole new list fits the view, leaving the rows above
            // it out of sight with no scroll bar; such a list is shown from its first row.
            if (size > 0 && listview.GetItemRect(0).Height * (size + 1) <= listview.ClientSize.Height)
            {
                listview.TopItem = listview.Items[0];
            }
            listview.Refresh();
        }

        /// <summary>
        /// The list view calls this for each row it draws.
        /// </summary>
        private void productsListViewEx_RetrieveVirtualItem(object sender,
            RetrieveVirtualItemEventArgs e)
        {
            // A row inside the cached window is served from the cache, and any other row is built
            // on the spot without being stored.
            if (listViewItemCache != null && e.ItemIndex >= firstItem && e.ItemIndex < firstItem + listViewItemCache.Length)
            {
                e.Item = listViewItemCache[e.ItemIndex - firstItem];
            }
            else
            {
                e.Item = GetListViewItemFromCache(e.ItemIndex);
            }
            // GetListViewItemFromCache always returns a row, but a null row here would break the
            // list view, so this fails loudly instead.
            if (e.Item == null) throw new System.ApplicationException("列表项不能为空");
        }

        private void hiddenProductInfo_Click(object sender, EventArgs e)
        {
            splitContainer1.Panel2Collapsed = true;
        }

        /// <summary>
        /// Toggles the detail panel on the right of the split.
        /// </summary>
        private void showProductInfo_Click(object sender, EventArgs e)
        {
            splitContainer1.Panel2Collapsed = !splitContainer1.Panel2Collapsed;
        }

        /// <summary>
        /// Syncs the Info menu as it opens: the detail item shows whether the panel is visible, and
        /// actions that need a listing are enabled only when one is selected.
        /// </summary>
        private void productInfoMenu_PopupShowing(object sender, EventArgs e)
        {
            showProductInfo.Checked = !splitContainer1.Panel2Collapsed;
            var info = GetSelectedAliProduct();
            vistProductWeb.Enabled = info != null;
            reporstInfo.Enabled = info != null;
            setKeyWordButItem.Enabled = info != null;
        }

        /// <summary>
        /// Shows the selection count in the status bar and puts focus back on the list.
        /// </summary>
        private void ShowSelectedItems()
        {
            var selected = productsListViewEx.SelectedIndices;
            var count = 0;
            if (selected != null)
            {
                count = selected.Count;
            }
            SetStateMessage("当前选择" + count + "条商品");
            productsListViewEx.Select();
        }

        /// <summary>
        /// Shows the first selected listing in the detail control; skipped during bulk selection
        /// and when nothing is selected.
        /// </summary>
        private void productsListViewEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (UpdateSelectItems) return;
            var info = GetSelectedAliProduct();
            if (info == null) return;
            aliProductCtrl.ShowAliProductInfo(info.ID);
        }

        /// <summary>
        /// Reached only from testButItem, which InitializeComponent hides.
        /// </summary>
        private void testButItem_Click(object sender, EventArgs e)
        {
            //获得商品信息
            var repost = new RepostProcess();
            repost.BeginReposte(1750945272);
        }

        private void setKeyWordButItem_Click(object sender, EventArgs e)
        {
            SetSelectItemKeyWord();
        }

        /// <summary>
        /// Assigns the keyword chosen in KeyWordForm to every selected listing; nothing happens if
        /// nothing is selected or the dialog is cancelled.
        /// </summary>
        protected void SetSelectItemKeyWord()
        {
            var infos = GetSelectedAliProducts();
            if (infos.Count == 0) return;
            var dlg = new KeyWordForm();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
               AliFaFaManager.Manager.ProductManager.SetProductKeyWord(dlg.KeyWord, infos);
            }
        }

        private void reporstInfo_Click(object sender, EventArgs e)
        {
            ReporstInfos();
        }

        /// <summary>
        /// Collects the selected listings and opens ReporstForm without blocking, so the main
        /// window stays usable while it is open.
        /// </summary>
        protected void ReporstInfos()
        {
            var selected = productsListViewEx.SelectedIndices;
            if (selected == null || selected.Count == 0) return;
            var infos = new List<AliProductInfo>(selected.Count);
            foreach (int index in selected)
            {
                // Selected indices are positions in AliProductCache, which holds as long as every
                // list change goes through SortProductInfos.
                infos.Add(AliProductCache[index]);
            }
            if (infos.Count == 0) return;
            var reporstForm = new ReporstForm {Products = infos};
            reporstForm.Show();
        }

        /// <summary>
        /// Builds one list-view row from AliProductCache[idx]. It never returns null, which
        /// RetrieveVirtualItem and the cache builder depend on.
        /// </summary>
        private ListViewItem GetListViewItemFromCache(int idx)
        {
            AliProductInfo productInfo;
            // An index outside the list gets a row for an empty AliProductInfo instead of
            // throwing, for example when the list view asks for a row just after the list shrank.
            if (idx < 0 || idx >= AliProductCache.Count)
            {
                productInfo = new AliProductInfo();
            }
            else
            {
                productInfo = AliProductCache[idx];
            }
            int imageIdx;
            string ispayText;
            // Indices 0 and 1 in ListimageList are the Alipay and non-Alipay icons; in the
            // international edition 5 marks an offer and 4 a product.
            if (!AliFaFaManager.InternationalEdition)
            {
                imageIdx = productInfo.AliPay ? 0 : 1;
                ispayText = productInfo.AliPay ? "支付宝" : "非支付宝";
            }
            else
            {
                if (productInfo.GetProductType() == AliProductType.Offer)
                {
                    imageIdx = 5;
                    ispayText = "供应信息";
                }
                else
                {
                    imageIdx = 4;
                    ispayText = "产品信息";
                }
            }

            var item = new ListViewItem(productInfo.KeyWord, imageIdx);
            // An empty cell when the listing has no plan; otherwise the long or short time text
            // chosen by ShowFullLenPlanTime.
            var timeString = productInfo.Plan == null ? "" : ShowFullLenPlanTime ? productInfo.Plan.PlanTimeString : productInfo.Plan.PlanTimeSecondString;
            var mem = productInfo.Memo ?? "";
            // Cell order must follow the columns set in InitializeComponent and InitSortHelper:
            // keyword as the item text, then title, plan time, pay or type text and price.
            item.SubItems.AddRange(new[] {productInfo.Title, timeString, ispayText, productInfo.Price});
            // In workshop mode the sixth cell, under the category column, shows Memo, with an
            // empty string for null; the extended cells follow.
            if (_showProductExtInfo)
            {
                item.SubItems.Add(mem);
            }
            ShowExtListViewRow(item.SubItems, productInfo);
            // The listing is stored on the row too, though other handlers read listings from
            // AliProductCache by index.
            item.Tag = productInfo;
            return item;
        }

        /// <summary>
        /// The list view announces which rows it is about to draw so they can be built in one pass.
        /// A request inside the current window keeps the cache, and anything else replaces it.
        /// </summary>
        private void productsListViewEx_CacheVirtualItems(object sender, CacheVirtualItemsEventArgs e)
        {
            if (listViewItemCache != null &&
                e.StartIndex >= firstItem &&
                e.EndIndex <= firstItem + listViewItemCache.Length)
            {
                // If the newly requested cache is a subset of the old cache, 
                // no need to rebuild everything, so do nothing.
                return;
            }

            // Now we need to rebuild the cache.
            firstItem = e.StartIndex;
            // Example: StartIndex 40 and EndIndex 59 give 20 cached rows, 40 through 59.
            var length = e.EndIndex - e.StartIndex + 1; // indexes are inclusive
            listViewItemCache = new ListViewItem[length];

            // Fill the cache with the appropriate ListViewItems.
            for (var i = 0; i < listViewItemCache.Length; i++)
            {
                listViewItemCache[i] = GetListViewItemFromCache(firstItem + i);
            }
        }

        /// <summary>
        /// Picking a sort field re-sorts the current list in its stored direction.
        /// </summary>
        private void sortComboBoxEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            SortProductInfos();
        }

        /// <summary>
        /// Opens the page of every selected listing, skipping null entries.
        /// </summary>
        private void vistProductWeb_Click(object sender, EventArgs e)
        {
            if (productsListViewEx.SelectedIndices.Count <= 0) return;
            var urls = new List<string>(3);
            AliProductInfo product;

            foreach (int index in productsListViewEx.SelectedIndices)
            {
                product = AliProductCache[index];
                if (product != null)
                {
                    urls.Add(product.Url);
                }
            }

            // More than five pages asks first, with No as the default button.
            if (urls.Count > 5)
            {
                if (
                    MessageBox.Show(string.Format("你确定想同时打开{0}个浏览器页面吗？", urls.Count), "询问",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) !=
                    DialogResult.Yes)
                {
                    return;
                }
            }
            OpenUrlFuncs.OpenUrls(urls);
        }

        /// <summary>
        /// Flips the direction of the selected sorter, then re-sorts; with no sorter the list is
        /// just reset in its current order.
        /// </summary>
        private void sortButX_Click(object sender, EventArgs e)
        {
            var sorter = sortComboBoxEx.SelectedItem as ProductListViewSorter;
            if (sorter != null)
            {
                sorter.Ascending = !sorter.Ascending;
            }
            SortProductInfos();
        }

        /// <summary>
        /// Finds the sorter tied to the clicked column; columns without one do nothing.
        /// </summary>
        private void productsListViewEx_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            var head = productsListViewEx.Columns[e.Column];
            if (head == null) return;

            foreach (ProductListViewSorter sorter in sortComboBoxEx.Items)
            {
                if (sorter != null && sorter.Tag == head)
                {
                    // A second click on the active column reverses the direction.
                    if (sorter == sortComboBoxEx.SelectedItem)
                    {
                        sorter.Ascending = !sorter.Ascending;
                    }
                    else
                    {
                        // Changing the selected sorter raises sortComboBoxEx_SelectedIndexChanged,
                        // which already sorts, so the call below sorts the list a second time.
                        sortComboBoxEx.SelectedItem = sorter;
                    }
                    SortProductInfos();
                }
            }
        }

        /// <summary>
        /// Fixed-interval plan: opens ReporstGuideForm for the selection. This and the other plan
        /// handlers below warn and return when nothing is selected, and leave all plan changes to
        /// their dialogs.
        /// </summary>
        private void setPLanButItem_Click(object sender, EventArgs e)
        {
            var products = GetSelectedAliProducts();
            if (products.Count == 0)
            {
                MessageBox.Show("请从列表中选择你所需要调整的商品信息后再进行操作。", "警告", MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return;
            }

            var guideForm = new ReporstGuideForm {Products = products};
            guideForm.ShowDialog();
        }

        /// <summary>
        /// Fixed start and end plan: passes the selection to ReporstEndTimeForm.
        /// </summary>
        private void setBeginEndPLanButItem_Click(object sender, EventArgs e)
        {
            var products = GetSelectedAliProducts();
            if (products.Count == 0)
            {
                MessageBox.Show("请从列表中选择你所需要调整的商品信息后再进行操作。", "警告", MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return;
            }

            var endTimeForm = new ReporstEndTimeForm {Products = products};
            endTimeForm.ShowDialog();
        }

        private void closeButItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected AliProductInfo GetSelectedAliProduct()
        {
            var selected = productsListViewEx.SelectedIndices;
            if (selected == null || selected.Count == 0) return null;
            return AliProductCache[selected[0]];
        }

        protected List<AliProductInfo> GetSelectedAliProducts()
        {
            var infos = new List<AliProductInfo>(0);
            var selected = productsListViewEx.SelectedIndices;
            if (selected == null || selected.Count == 0) return infos;
            foreach (int index in selected)
            {
                infos.Add(AliProductCache[index]);
            }
            return infos;
        }

        /// <summary>
        /// Fixed-time plan: passes the selection to ReporstPointForm.
        /// </summary>
        private void setPointPLanButItem_Click(object sender, EventArgs e)
        {
            var products = GetSelectedAliProducts();
            if (products.Count == 0)
            {
                MessageBox.Show("请从列表中选择你所需要调整的商品信息后再进行操作。", "警告", MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return;
            }

            var dlg = new ReporstPointForm {Products = products};
            dlg.ShowDialog();
        }

        /// <summary>
        /// Clears the plans of the selected listings after a confirmation whose default button is
        /// No.
        /// </summary>
        private void cleanPLanButItem_Click(object sender, EventArgs e)
        {
            var products = GetSelectedAliProducts();
            if (products.Count == 0)
            {
                MessageBox.Show("请从列表中选择你所需要调整的商品信息后再进行操作。", "警告", MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return;
            }
            if (MessageBox.Show(string.Format("你确定要重置当前选择的{0}条商品信息的重发时间计划吗?", products.Count), "提示",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                AliFaFaManager.Manager.ProductManager.CleanProductsPlans(products);
            }
        }

        /// <summary>
        /// Clears every listing's plan, not only the visible ones; the prompt shows the manager's
        /// total count.
        /// </summary>
        private void cleanAllPLanButItem_Click(object sender, EventArgs e)
        {
            if (
                MessageBox.Show(
                    string.Format("你确定要重置所有的{0}条商品信息的重发时间计划吗?", AliFaFaManager.Manager.ProductManager.GetAliProductCount()), "提示",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) ==
                DialogResult.Yes)
            {
                AliFaFaManager.Manager.ProductManager.CleanAllProductsPlans();
            }
        }

        /// <summary>
        /// Shifts the existing plan times of the selection through ReporstOffsetTimeForm.
        /// </summary>
        private void modifyPlanButItem_Click(object sender, EventArgs e)
        {
            var products = GetSelectedAliProducts();
            if (products.Count == 0)
            {
                MessageBox.Show("请从列表中选择你所需要调整的商品信息后再进行操作。", "警告", MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return;
            }
            var form = new ReporstOffsetTimeForm {Products = products};
            form.ShowDialog();
        }

        /// <summary>
        /// The splitter takes the panel's old visibility before the panel is toggled, so both end
        /// up in the same state.
        /// </summary>
        protected void ShowHiddenPlanPanel()
        {
            expandableSplitter.Visible = !planPanel.Visible;
            planPanel.Visible = !planPanel.Visible;
        }

        private void showPlanTimeButX_Click(object sender, EventArgs e)
        {
            ShowHiddenPlanPanel();
        }

        private void showPlanTimeButItem_Click(object sender, EventArgs e)
        {
            ShowHiddenPlanPanel();
        }

        private void showPlanKeyWordCmd_Executed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Redraws the plan preview chart for the chosen keyword; the "所有" entry passes an empty
        /// string.
        /// </summary>
        private void selectPlanKeyWordBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(selectPlanKeyWordBox.SelectedItem is ComboBoxItem item)) return;
            reporstChartCtrl.ShowChart(item.Tag as string);
        }

        /// <summary>
        /// Keeps the menu's check mark in step with the preview panel, which can also be hidden by
        /// its own close button.
        /// </summary>
        private void buttonItem3_PopupShowing(object sender, EventArgs e)
        {
            showPlanTimeButItem.Checked = planPanel.Visible;
        }

        /// <summary>
        /// Leaves a 20-pixel strip at the top of the detail panel for hiddenProductInfo and fills
        /// the rest with the detail control.
        /// </summary>
        private void productInfoPanel_SizeChanged(object sender, EventArgs e)
        {
            aliProductCtrl.Location = new Point(0, 20);
            aliProductCtrl.Width = productInfoPanel.Width;
            aliProductCtrl.Height = productInfoPanel.Height - 20;
        }

        /// <summary>
        /// Both ranking items open the same view; InitializeComponent hides both.
        /// </summary>
        private void rainkInfosButItem_Click(object sender, EventArgs e)
        {
            RankingForm.ShowRankings("", DateTime.Now);
        }

        private void aboutButItem_Click(object sender, EventArgs e)
        {
            var dlg = new AboutBox();
            dlg.ShowDialog();
        }

        private void RinkingFormButItem_Click(object sender, EventArgs e)
        {
            RankingForm.ShowRankings("", DateTime.Now);
        }

        private void updateProducts_Click(object sender, EventArgs e)
        {
            EnumProductForm.UpdataAliProduct();
        }

        /// <summary>
        /// A new search over all listings, as opposed to advSearchButItem_Click, which searches
        /// only the current results.
        /// </summary>
        private void searchProductButItem_Click(object sender, EventArgs e)
        {
            SearchKeyWord(searchTextBoxX.Text, unSearchTextBoxX.Text, true);
        }

        /// <summary>
        /// Runs a text search, optionally narrowed by a [time:…] token, and stores the result in
        /// AliProductSearchCache before refiltering. With reSearch true it starts from every
        /// listing the manager holds, and with false it starts from the previous result, so
        /// repeated calls narrow it step by step.
        /// </summary>
        protected void SearchKeyWord(string key, string exclude, bool reSearch)
        {
            string timeToken = null;
            // The time token is cut out of the text before the word search, so "bag [time:08]"
            // searches for "bag" and filters by hour 08.
            if (!string.IsNullOrEmpty(key))
            {
                var timeMatch = SearchTimeParamRegexObj.Match(key);
                if (timeMatch.Success)
                {
                    if (timeMatch.Groups["time"].Success)
                    {
                        timeToken = timeMatch.Groups["time"].Value;
                    }
                }
                key = SearchTimeParamRegexObj.Replace(key, "");
            }
            searchKeyWord = key;
            searchExcludeKeyWord = exclude;
            List<AliProductInfo> candidates;
            // The manager list and the previous result are both only read here; the result is
            // collected in a new list first.
            if (reSearch)
            {
                candidates = AliFaFaManager.Manager.ProductManager.GetAllAliProductInfo();
            }
            else
            {
                // When searching within results, candidates may be AliProductSearchCache itself,
                // which is why it is cleared only after the loop has finished.
                candidates = AliProductSearchCache ?? (new List<AliProductInfo>(0));
            }
            var result = new List<AliProductInfo>();
            foreach (var info in candidates)
            {
                if (SearchAliProduct(info, key, exclude, AliFaFaManager.InternationalEdition))
                {
                    result.Add(info);
                }
            }

            // The stored token is matched again to split it into parts.
            if (!string.IsNullOrEmpty(timeToken))
            {
                var timeSearchMatch = SearchTimeParamRegexObj.Match(timeToken);
                if (timeSearchMatch.Success)
                {
                    // A missing or empty part matches any two digits, or any three for
                    // milliseconds.
                    var hour = "\\d\\d";
                    var minute = "\\d\\d";
                    var second = "\\d\\d";
                    var millisecond = "\\d\\d\\d";
                    var hasHour = timeSearchMatch.Groups["hour"].Success && timeSearchMatch.Groups["hour"].Length > 0;
                    var hasMinute = timeSearchMatch.Groups["minute"].Success && timeSearchMatch.Groups["minute"].Length > 0;
                    var hasSecond = timeSearchMatch.Groups["second"].Success && timeSearchMatch.Groups["second"].Length > 0;
                    var hasMillisecond = timeSearchMatch.Groups["millisecond"].Success && timeSearchMatch.Groups["millisecond"].Length > 0;
                    if (hasHour)
                    {
                        hour = timeSearchMatch.Groups["hour"].Value.Trim();
                    }
                    if (hasMinute)
                    {
                        minute = timeSearchMatch.Groups["minute"].Value.Trim();
                    }
                    if (hasSecond)
                    {
                        second = timeSearchMatch.Groups["second"].Value.Trim();
                    }
                    if (hasMillisecond)
                    {
                        millisecond = timeSearchMatch.Groups["millisecond"].Value.Trim();
                    }
                    // An x or X in a part matches any digit: "[time:1x:30]" becomes hour "1\d" and
                    // minute "30".
                    hour = hour.Replace("x", "\\d");
                    hour = hour.Replace("X", "\\d");
                    minute = minute.Replace("x", "\\d");
                    minute = minute.Replace("X", "\\d");
                    second = second.Replace("x", "\\d");
                    second = second.Replace("X", "\\d");
                    millisecond = millisecond.Replace("x", "\\d");
                    millisecond = millisecond.Replace("X", "\\d");
                    // A part that does not form a valid pattern throws while the Regex is built;
                    // the empty catch then leaves the result without the time filter.
                    try
                    {
                        // Example: "[time:08:3x]" builds "08:3\d:\d\d.\d\d\d", which IsMatch finds
                        // in "08:35:12.000".
                        var regex = new Regex($"{hour}:{minute}:{second}.{millisecond}");
                        var matched = new List<AliProductInfo>();
                        foreach (var info in result)
                        {
                            // Listings without a plan are always dropped once a time filter is
                            // given.
                            if (info.Plan != null)
                            {
                                // The plan time is written as two-digit hour, minute and second
                                // plus three-digit milliseconds: 8 h 5 min 3 s 7 ms gives
                                // "08:05:03.007".
                                var planTime = $"{info.Plan.TimePoint.Hours.ToString("00")}:{info.Plan.TimePoint.Minutes.ToString("00")}:{info.Plan.TimePoint.Seconds.ToString("00")}.{info.Plan.TimePoint.Milliseconds.ToString("000")}";
                                if (regex.IsMatch(planTime))
                                {
                                    matched.Add(info);
                                }
                            }
                        }
                        result.Clear();
                        result.AddRange(matched);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // The list is refilled in place, and FlashProductList then applies the type, price and
            // keyword filters to it.
            AliProductSearchCache.Clear();
            AliProductSearchCache.AddRange(result);
            FlashProductList();
        }

        /// <summary>
        /// Searches within the current results, so several searches can be chained.
        /// </summary>
        private void advSearchButItem_Click(object sender, EventArgs e)
        {
            SearchKeyWord(searchTextBoxX.Text, unSearchTextBoxX.Text, false);
        }

        /// <summary>
        /// Enabling only unlocks the search boxes; unchecking resets the view to every listing with
        /// no search text.
        /// </summary>
        private void enableSearchCBox_CheckedChanged(object sender, EventArgs e)
        {
            searchTextBoxX.Enabled = enableSearchCBox.Checked;
            unSearchTextBoxX.Enabled = enableSearchCBox.Checked;
            searchProductButItem.Enabled = enableSearchCBox.Checked;
            if (!enableSearchCBox.Checked)
            {
                SearchKeyWord("", "", true);
            }
        }

        /// <summary>
        /// Type, keyword and price changes only refilter the stored search result; no new search
        /// runs.
        /// </summary>
        private void aliPayComboBoxEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            FlashProductList();
        }

        private void keyWordComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            FlashProductList();
        }

        /// <summary>
        /// Rebuilds the keyword filter list each time it opens. Entry 0, "显示全部", is kept and every
        /// other entry is replaced from the manager's current keywords.
        /// </summary>
        private void keyWordComboBox_DropDown(object sender, EventArgs e)
        {
            while (keyWordComboBox.Items.Count > 1)
            {
                keyWordComboBox.Items.RemoveAt(1);
            }
            var words = AliFaFaManager.Manager.ProductManager.GetKeyWords();
            foreach (var word in words)
            {
                var item = new DevComponents.Editors.ComboItem() {Text = word, Tag = word};
                keyWordComboBox.Items.Add(item);
            }
        }

        /// <summary>
        /// The price boxes are editable only while the filter is on; toggling it refilters at once.
        /// </summary>
        private void enablePriceCBx_CheckedChanged(object sender, EventArgs e)
        {
            minPriceTextBoxX.Enabled = enablePriceCBx.Checked;
            maxPriceTextBoxX.Enabled = enablePriceCBx.Checked;
            FlashProductList();
        }

        /// <summary>
        /// Refilters on every keystroke, so a half-typed number such as "1." is applied as soon as
        /// it parses.
        /// </summary>
        private void minPriceTextBoxX_TextChanged(object sender, EventArgs e)
        {
            FlashProductList();
        }

        private void maxPriceTextBoxX_TextChanged(object sender, EventArgs e)
        {
            FlashProductList();
        }

        /// <summary>
        /// These button, toolbar and context-menu handlers forward to the menu handlers, so each
        /// action has a single implementation.
        /// </summary>
        private void setPLanBut_Click(object sender, EventArgs e)
        {
            setPLanButItem_Click(sender, e);
        }

        private void setBeginEndPLanBut_Click(object sender, EventArgs e)
        {
            setBeginEndPLanButItem_Click(sender, e);
        }

        private void setPointPLanBut_Click(object sender, EventArgs e)
        {
            setPointPLanButItem_Click(sender, e);
        }

        private void modifyPlanBut_Click(object sender, EventArgs e)
        {
            modifyPlanButItem_Click(sender, e);
        }

        private void cleanPLanBut_Click(object sender, EventArgs e)
        {
            cleanPLanButItem_Click(sender, e);
        }

        private void cleanAllPLanBut_Click(object sender, EventArgs e)
        {
            cleanAllPLanButItem_Click(sender, e);
        }

        /// <summary>
        /// Reloads the user's licence details from the manager; on failure only the exception
        /// message is shown.
        /// </summary>
        private void upbuyerInfoButItem_Click(object sender, EventArgs e)
        {
            try
            {
                AliFaFaManager.Manager.UpdateAliFaFaBuyerInfo();
                MessageBox.Show("授权信息更新完成", "完成", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exception)
            {
                MessageBox.Show("更新授权信息发生错误，" + exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same syncing as the Info menu, for the list's context menu, which is attached to the
        /// list view in InitializeComponent.
        /// </summary>
        private void mainFormbutItems_PopupShowing(object sender, EventArgs e)
        {
            showDetailMenuItem.Checked = !splitContainer1.Panel2Collapsed;
            var info = GetSelectedAliProduct();
            visitWebMenuItem.Enabled = info != null;
            reporstMenuItem.Enabled = info != null;
            setKeywordMenuItem.Enabled = info != null;
            planMenuItem.Enabled = info != null;
        }

        private void visitWebMenuItem_Click(object sender, EventArgs e)
        {
            vistProductWeb_Click(sender, e);
        }

        private void reporstMenuItem_Click(object sender, EventArgs e)
        {
            reporstInfo_Click(sender, e);
        }

        private void setKeywordMenuItem_Click(object sender, EventArgs e)
        {
            setKeyWordButItem_Click(sender, e);
        }

        private void showDetailMenuItem_Click(object sender, EventArgs e)
        {
            showProductInfo_Click(sender, e);
        }

        private void setPLanMenuItem_Click(object sender, EventArgs e)
        {
            setPLanButItem_Click(sender, e);
        }

        private void setBeginEndPLanMenuItem_Click(object sender, EventArgs e)
        {
            setBeginEndPLanButItem_Click(sender, e);
        }

        private void setPointPLanMenuItem_Click(object sender, EventArgs e)
        {
            setPointPLanButItem_Click(sender, e);
        }

        private void modifyPlanMenuItem_Click(object sender, EventArgs e)
        {
            modifyPlanButItem_Click(sender, e);
        }

        private void cleanPLanMenuItem_Click(object sender, EventArgs e)
        {
            cleanPLanButItem_Click(sender, e);
        }

        /// <summary>
        /// Opens the settings dialog modally.
        /// </summary>
        private void settingButtonItem_Click(object sender, EventArgs e)
        {
            var settingForm = new SettingsForm();
            settingForm.ShowDialog();
        }

        /// <summary>
        /// Enter in either search box runs a new full search, the same as clicking the search
        /// button.
        /// </summary>
        private void searchTextBoxX_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                searchProductButItem_Click(sender, e);
            }
        }

        private void unSearchTextBoxX_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                searchProductButItem_Click(sender, e);
            }
        }

        /// <summary>
        /// Replaces the selection: an empty keyword selects every row in the list, and otherwise
        /// every row whose keyword equals it, ignoring case.
        /// </summary>
        private void SelectItems(string keyWord)
        {
            // Held true for the whole bulk change so the detail panel is not reloaded for each
            // added index.
            UpdateSelectItems = true;
            productsListViewEx.SelectedIndices.Clear();
            if (string.IsNullOrEmpty(keyWord))
            {
                // BeginUpdate and EndUpdate wrap the select-all loop so the list draws once rather
                // than once per row.
                productsListViewEx.BeginUpdate();
                var maxSize = productsListViewEx.VirtualListSize;
                for (var i = 0; i < maxSize; i++)
                {
                    productsListViewEx.SelectedIndices.Add(i);
                }
                productsListViewEx.EndUpdate();
            }
            else
            {
                // Loops over AliProductCache, whose count matches VirtualListSize after
                // SortProductInfos.
                for (var i = 0; i < AliProductCache.Count; i++)
                {
                    if (string.Compare(keyWord, AliProductCache[i].KeyWord, true) == 0)
                    {
                        productsListViewEx.SelectedIndices.Add(i);
                    }
                }
            }
            // Cleared before ShowSelectedItems, so later selection changes update the detail panel
            // again.
            UpdateSelectItems = false;
            ShowSelectedItems();
        }

        /// <summary>
        /// The main selectButX has no Tag and selects everything; the keyword items that
        /// selectButX_PopupOpen adds carry their keyword in Tag and select just those rows.
        /// </summary>
        private void selectButX_Click(object sender, EventArgs e)
        {
            var keyWord = "";
            if (sender is Control)
            {
                var ctrl = sender as Control;
                if (ctrl.Tag != null) keyWord = ctrl.Tag.ToString();
            }
            else
            {
                var item = sender as BaseItem;
                if (item != null && item.Tag != null)
                {
                    keyWord = item.Tag.ToString();
                }
            }
            SelectItems(keyWord);
        }

        /// <summary>
        /// Rebuilds the keyword items in the Select drop-down each time it opens. Every sub-item
        /// after the TextBoxItem was added on an earlier opening and is removed, then one item is
        /// added per current keyword.
        /// </summary>
        private void selectButX_PopupOpen(object sender, EventArgs e)
        {
            var keyWordItems = new List<object>(selectButX.SubItems.Count);
            var pastTextBoxItem = false;
            // Items to remove are gathered first, because removing from SubItems while enumerating
            // it would break the loop. The TextBoxItem is the boundary, so it must stay the last
            // fixed entry.
            foreach (var obj in selectButX.SubItems)
            {
                if (pastTextBoxItem)
                {
                    keyWordItems.Add(obj);
                    continue;
                }
                if (obj is TextBoxItem)
                {
                    pastTextBoxItem = true;
                }
            }

            foreach (var obj in keyWordItems)
            {
                if (obj is BaseItem item)
                {
                    selectButX.SubItems.Remove(item);
                }
            }
            selectButX.SuspendLayout();
            var words = AliFaFaManager.Manager.ProductManager.GetKeyWords();
            ButtonItem buttonItem;
            var first = true;
            foreach (var word in words)
            {
                buttonItem = new ButtonItem {Text = "选择 " + word, Tag = word};
                // The first keyword item starts a new group, drawing a separator below the fixed
                // entries.
                if (first)
                {
                    buttonItem.BeginGroup = true;
                    first = false;
                }
                buttonItem.Click += selectButX_Click;
                selectButX.SubItems.Add(buttonItem);
            }
            selectButX.ResumeLayout();
        }

        private void setKeyWordButX_Click(object sender, EventArgs e)
        {
            setKeyWordButItem_Click(sender, e);
        }

        /// <summary>
        /// Ctrl+A selects every row through the bulk path rather than the list view's own handling.
        /// </summary>
        private void productsListViewEx_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
            {
                SelectItems("");
            }
        }

        /// <summary>
        /// Refreshes the keywords when the box opens without reselecting the first entry.
        /// </summary>
        private void selectPlanKeyWordBox_DropDown(object sender, EventArgs e)
        {
            InitSelectPlanKeyWordComboBox(false);
        }

        /// <summary>
        /// A click refreshes the status-bar count.
        /// </summary>
        private void productsListViewEx_Click(object sender, EventArgs e)
        {
            ShowSelectedItems();
        }

        /// <summary>
        /// Passes the selected listings to ProductUpClassForm by filling its list; InitSortHelper
        /// hides the menu item unless extended info is on.
        /// </summary>
        private void upProductClassButItem_Click(object sender, EventArgs e)
        {
            var infos = GetSelectedAliProducts();
            if (infos.Count == 0) return;
            var form = new ProductUpClassForm();
            form.UpAliProductInfos.Clear();
            form.UpAliProductInfos.AddRange(infos);
            form.ShowDialog();
        }

        /// <summary>
        /// The fixed count items carry their count in Tag ("0", "30", "60", "100", "118"); "0" only
        /// clears the selection.
        /// </summary>
        private void selectNumberItemBut_Click(object sender, EventArgs e)
        {
            var item = sender as BaseItem;
            if (item == null)
            {
                return;
            }
            if (item.Tag == null) return;
            if (int.TryParse(item.Tag.ToString(), out var count))
            {
                SelectItems(count);
            }
        }

        /// <summary>
        /// Selects the first count rows from the top. With selAll false, rows that already have a
        /// plan are skipped and not counted. Example: count 30 with rows 0 to 4 planned selects
        /// rows 5 to 34, if none of those has a plan.
        /// </summary>
        private void SelectItems(int count, bool selAll)
        {
            UpdateSelectItems = true;
            productsListViewEx.SelectedIndices.Clear();
            // Negative counts act as positive ones, and 0 clears the selection without selecting
            // anything.
            count = Math.Abs(count);
            if (count > 0)
            {
                productsListViewEx.BeginUpdate();
                var maxSize = productsListViewEx.VirtualListSize;
                var selCount = 0;
                for (var i = 0; i < maxSize; i++)
                {
                    if (selCount >= count) break;
                    // Reads AliProductCache by list index, so it assumes the list and
                    // VirtualListSize match, which SortProductInfos keeps true.
                    if (!selAll)
                    {
                        var info = AliProductCache[i];
                        if (info.Plan != null)
                        {
                            continue;
                        }
                    }
                    productsListViewEx.SelectedIndices.Add(i);
                    selCount++;
                }
                productsListViewEx.EndUpdate();
            }

            // Cleared before ShowSelectedItems so later user clicks update the detail panel again.
            UpdateSelectItems = false;
            ShowSelectedItems();
        }

        /// <summary>
        /// The selHasNotPlanItem toggle decides whether counted selections skip listings that
        /// already have a plan.
        /// </summary>
        private void SelectItems(int count)
        {
            var selAll = !selHasNotPlanItem.Checked;
            SelectItems(count, selAll);
        }

        private void selectItemtextBoxItem_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The typed count is applied when the box loses focus; text that is not a number is
        /// ignored.
        /// </summary>
        private void selectItemtextBoxItem_LostFocus(object sender, EventArgs e)
        {
            if (int.TryParse(selectItemtextBoxItem.Text.Trim(), out var count))
            {
                SelectItems(count);
            }
        }

        /// <summary>
        /// Only flips the check mark; SelectItems(int) reads it the next time a count is chosen.
        /// </summary>
        private void selHasNotPlanItem_Click(object sender, EventArgs e)
        {
            selHasNotPlanItem.Checked = !selHasNotPlanItem.Checked;
        }

        /// <summary>
        /// Passes the full row count with unplanned-only, so every listing without a plan is
        /// selected.
        /// </summary>
        private void selAllUnplanButItem_Click(object sender, EventArgs e)
        {
            SelectItems(productsListViewEx.VirtualListSize, false);
        }

        private void ShoNoticeForm_Click(object sender, EventArgs e)
        {
            MessengerForm.ShowMessageForm();
        }

        private void productsListViewEx_Leave(object sender, EventArgs e)
        {
        }

        private void aliFaFaUpgraderBut_Click(object sender, EventArgs e)
        {
            RunAliFaFaUpgrader();
        }

        /// <summary>
        /// Starts the updater program found next to the application, with that folder as its
        /// working directory; Process.Start throws if the file is missing.
        /// </summary>
        public static void RunAliFaFaUpgrader()
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AliFaFaUpgrader.exe");
            var info = new System.Diagnostics.ProcessStartInfo(path)
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
            };
            System.Diagnostics.Process.Start(info);
        }

        /// <summary>
        /// Assigns keywords automatically: each entered key goes to every listing whose title has a
        /// token ending with it, using the domestic rule of IsContainThisKey in both editions.
        /// </summary>
        private void autoSetKeyWordButItem_Click(object sender, EventArgs e)
        {
            var dlg = new AutoKeyWordsForm();
            if (dlg.ShowDialog() != DialogResult.OK) return;
            var allProducts = AliFaFaManager.Manager.ProductManager.GetAllAliProductInfo();
            var matches = new List<AliProductInfo>(13);
            var keysText = dlg.KeyWords.Trim();
            // Splitting on '\r' and '\n' as well as spaces accepts one key per line; the empty
            // pieces this leaves are skipped.
            var keys = keysText.Split(new[] {' ', '\r', '\n'});
            foreach (var key in keys)
            {
                var keyWord = key.Trim();
                if (!string.IsNullOrEmpty(keyWord))
                {
                    foreach (var product in allProducts)
                    {
                        if (product == null) continue;
                        // A listing with no keyword always takes the key. One that has a keyword
                        // takes it only if the key is longer: "bag" (3) replaces nothing on a
                        // listing keyed "tote" (4), while "handbag" (7) replaces "bag".
                        if (IsContainThisKey(product.Title, keyWord))
                        {
                            if (string.IsNullOrEmpty(product.KeyWord))
                            {
                                matches.Add(product);
                            }
                            else if (product.KeyWord.Length < keyWord.Length)
                            {
                                matches.Add(product);
                            }
                        }
                    }
                    if (matches.Count > 0)
                    {
                        AliFaFaManager.Manager.ProductManager.SetProductKeyWord(keyWord, matches);
                    }
                    // The match list is emptied and reused for the next key.
                    matches.RemoveRange(0, matches.Count);
                }
            }
        }

        private void showsmallReportTableButItem_Click(object sender, EventArgs e)
        {
            var form = new SmallReportForm();
            form.ShowDialog();
        }

        private void productInfoMenu_Click(object sender, EventArgs e)
        {
        }

        private void setAllPlansbuttonItem_Click(object sender, EventArgs e)
        {
            var form = new PostPlanDisige();
            form.ShowDialog();
        }

        /// <summary>
        /// Records the margins from the designer sizes: a 827×160 panel and an 819×115 chart give 8
        /// and 45.
        /// </summary>
        private void InitReporstChartCtrl()
        {
            ReporstChartWidth = planPanel.Width - reporstChartCtrl.Width;
            ReporstChartHeight = planPanel.Height - reporstChartCtrl.Height;
            InitChartCtrl();
        }

        /// <summary>
        /// Keeps the recorded margins, so a panel widened to 1000 gives a chart 992 wide.
        /// </summary>
        private void planPanel_SizeChanged(object sender, EventArgs e)
        {
            reporstChartCtrl.Width = planPanel.Width - ReporstChartWidth;
            reporstChartCtrl.Height = planPanel.Height - ReporstChartHeight;
        }

        /// <summary>
        /// Shows the given context line, then the exception message on a new line.
        /// </summary>
        private static void ShowErrorMessage(string message, Exception err)
        {
            MessageBox.Show(string.Format("{0}{1}{2}", message, Environment.NewLine, err.Message), "错误",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Opens the dialog that downloads plans from the server.
        /// </summary>
        private void importFromWebButtonItem_Click(object sender, EventArgs e)
        {
            var form = new Reporst.UpNetPlansPlansForm();
            form.ShowDialog();
        }

        /// <summary>
        /// Uploads all plans through the manager; the success box appears only if no exception was
        /// thrown.
        /// </summary>
        private void importToWeb_Click(object sender, EventArgs e)
        {
            try
            {
                AliFaFaManager.Manager.ProductManager.ExportProductsPlansToFtp();
                MessageBox.Show("上传配置到服务器成功");
            }
            catch (Exception exception)
            {
                _log.Error("上传配置到服务器时发生错误", exception);
                ShowErrorMessage("上传配置到服务器时发生错误", exception);
            }
        }

        /// <summary>
        /// Exports plans to a file the user picks on the desktop by default. The suggested name
        /// holds the user name and the current time, for example "name 2024年01月02日 03时04分05秒 计划配置",
        /// and any failure is logged and shown.
        /// </summary>
        private void exportPlanButItem_Click(object sender, EventArgs e)
        {
            try
            {
                var fileName = AliFaFaManager.Manager.LoginedUser.AliName + " " + DateTime.Now.ToString("yyyy年MM月dd日 HH时mm分ss秒") + " 计划配置";
                var saveDlg = new SaveFileDialog
                {
                    Title = "请选择计划导出配置文件路径",
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                    Filter = "计划配置文件|*.tpn|xml配置文件|*.xml|压缩文件|*.zip",
                    FilterIndex = 0,
                    ValidateNames = true,
                    CheckPathExists = true,
                    CheckFileExists = false,
                    AddExtension = true,
                    RestoreDirectory = true,
                    FileName = fileName
                };
                if (saveDlg.ShowDialog() == DialogResult.OK)
                {
                    AliFaFaManager.Manager.ProductManager.ExportProductsPlans(saveDlg.FileName);
                }
            }
            catch (Exception exception)
            {
                _log.Error("保存配置文件时发生了错误", exception);
                ShowErrorMessage("保存配置文件时发生了错误", exception);
            }
        }

        /// <summary>
        /// Loads plans from a .tpn, .xml or .zip file; the file must exist, and errors are logged
        /// and shown instead of escaping the handler.
        /// </summary>
        private void importPlanButItem_Click(object sender, EventArgs e)
        {
            try
            {
                var openDlg = new OpenFileDialog
                {
                    Title = "请选择计划导入配置文件路径",
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                    Filter = "所有支持格式|*.tpn;*.xml;*.zip|计划配置文件|*.tpn|xml配置文件|*.xml|压缩文件|*.zip",
                    FilterIndex = 0,
                    ValidateNames = true,
                    CheckPathExists = true,
                    CheckFileExists = true,
                    AddExtension = true,
                    RestoreDirectory = true,
                    FileName = AliFaFaManager.Manager.LoginedUser.AliName + " 计划配置",
                    Multiselect = false
                };
                if (openDlg.ShowDialog() == DialogResult.OK)
                {
                    AliFaFaManager.Manager.ProductManager.ImportProductsPlans(openDlg.FileName);
                }
            }
            catch (Exception exception)
            {
                _log.Error("载入配置文件时发生了错误", exception);
                ShowErrorMessage("载入配置文件时发生了错误", exception);
            }
        }

        /// <summary>
        /// Opens the settings export dialog, which InitWorkShop hides outside workshop mode.
        /// </summary>
        private void exportSettingButItem_Click(object sender, EventArgs e)
        {
            var dlg = new ExportForm();
            dlg.ShowDialog();
        }

        /// <summary>
        /// Opens the plan setup guide; its button is hidden in InitializeComponent.
        /// </summary>
        private void postPlanbuttonX_Click(object sender, EventArgs e)
        {
            var dlg = new PlanSettingGuideForm();
            dlg.ShowDialog();
        }

        /// <summary>
        /// Opens the help page with the system's default handler.
        /// </summary>
        private void manualButtonItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.manual.example/new/help.asp.html");
        }

        /// <summary>
        /// Disposes the components container, which owns the image list, the commands and the style
        /// manager.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Owns the non-visual components created in InitializeComponent, so Dispose can release
        /// them with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.Bar menuBar;
        private DevComponents.DotNetBar.ButtonItem buttonItem1;
        private DevComponents.DotNetBar.ButtonItem productInfoMenu;
        private DevComponents.DotNetBar.ButtonItem buttonItem3;
        private DevComponents.DotNetBar.ButtonItem buttonItem4;
        private DevComponents.DotNetBar.ButtonItem buttonItem5;
        private DevComponents.DotNetBar.ButtonItem closeButItem;
        private DevComponents.DotNetBar.Bar stateBar;
        private System.Windows.Forms.Panel panel1;
        private DevComponents.DotNetBar.ButtonItem aboutButItem;
        private DevComponents.DotNetBar.LabelItem labelItem1;
        private DevComponents.DotNetBar.ButtonItem settingButtonItem;
        private DevComponents.DotNetBar.ButtonItem reporstInfo;
        private DevComponents.DotNetBar.ButtonItem showProductInfo;
        private DevComponents.DotNetBar.ButtonItem showsmallReportTableButItem;
        private DevComponents.DotNetBar.LabelItem currentUserlabelItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel toolPanel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private DevComponents.DotNetBar.Controls.ListViewEx productsListViewEx;
        private System.Windows.Forms.ColumnHeader head_keyWord;
        private System.Windows.Forms.ColumnHeader head_title;
        private System.Windows.Forms.ColumnHeader head_nextTime;
        private System.Windows.Forms.ColumnHeader head_isAliPay;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Panel productInfoPanel;
        private DevComponents.DotNetBar.ButtonX hiddenProductInfo;
        private System.Windows.Forms.ColumnHeader head_price;
        /// <summary>
        /// Icon order is fixed: 0 and 1 are the pay icons, 2 and 3 the sort arrows, 4 and 5 the
        /// product and offer icons, and code elsewhere uses these indices directly.
        /// </summary>
        private System.Windows.Forms.ImageList ListimageList;
        private DevComponents.DotNetBar.ButtonX buttonX7;
        private DevComponents.DotNetBar.ButtonX buttonX8;
        private System.Windows.Forms.Panel listTopPanel;
        private DevComponents.DotNetBar.LabelItem stateMessagelabelItem;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private DevComponents.DotNetBar.ButtonItem testButItem;
        private DevComponents.DotNetBar.ButtonItem setKeyWordButItem;
        private System.Windows.Forms.Panel planPanel;
        private System.Windows.Forms.Panel reportPanel;
        private DevComponents.DotNetBar.LabelX labelX5;
        private DevComponents.DotNetBar.ButtonX buttonX6;
        private System.Windows.Forms.Panel listRightPanel;
        private System.Windows.Forms.Panel listLeftPanel;
        private System.Windows.Forms.Panel listBottonPanel;
        private DevComponents.DotNetBar.ButtonItem vistProductWeb;
        private DevComponents.DotNetBar.ButtonItem cleanPLanButItem;
        private DevComponents.DotNetBar.ButtonItem setPLanButItem;
        private DevComponents.DotNetBar.ButtonItem cleanAllPLanButItem;
        private DevComponents.DotNetBar.ButtonItem setBeginEndPLanButItem;
        private DevComponents.DotNetBar.ButtonItem setPointPLanButItem;
        private DevComponents.DotNetBar.ButtonX showPlanTimeButX;
        private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter;
        private X.AliFaFa.UI.Reporst.ReporstChartCtrl reporstChartCtrl;
        private DevComponents.DotNetBar.ButtonItem modifyPlanButItem;
        private DevComponents.DotNetBar.ButtonItem showPlanTimeButItem;
        private DevComponents.DotNetBar.Command showPlanKeyWordCmd;
        private DevComponents.DotNetBar.ButtonItem manualButtonItem;
        private DevComponents.DotNetBar.ButtonItem aliFaFaUpgraderBut;
        private DevComponents.DotNetBar.Controls.ComboBoxEx selectPlanKeyWordBox;
        private X.AliFaFa.UI.AliProduct.AliProductCtrl aliProductCtrl;
        private DevComponents.DotNetBar.ButtonItem rainkInfosButItem;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.DotNetBar.ButtonItem RinkingFormButItem;
        private DevComponents.DotNetBar.ButtonItem updateProducts;
        private System.Windows.Forms.GroupBox groupBox1;
        private DevComponents.DotNetBar.ButtonX modifyPlanBut;
        private DevComponents.DotNetBar.ButtonX cleanPLanBut;
        private DevComponents.DotNetBar.ButtonX setBeginEndPLanBut;
        private DevComponents.DotNetBar.ButtonX setPLanBut;
        private System.Windows.Forms.GroupBox groupBox2;
        private DevComponents.DotNetBar.ButtonX sortButX;
        private DevComponents.DotNetBar.Controls.ComboBoxEx sortComboBoxEx;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.Controls.TextBoxX searchTextBoxX;
        private DevComponents.DotNetBar.LabelX productTypelabelX;
        private DevComponents.DotNetBar.Controls.ComboBoxEx aliPayComboBoxEx;
        private DevComponents.Editors.ComboItem comboItem1;
        private DevComponents.Editors.ComboItem comboItem2;
        private DevComponents.Editors.ComboItem comboItem3;
        private DevComponents.DotNetBar.Controls.CheckBoxX enablePriceCBx;
        private DevComponents.DotNetBar.Controls.TextBoxX maxPriceTextBoxX;
        private DevComponents.DotNetBar.Controls.TextBoxX minPriceTextBoxX;
        private DevComponents.DotNetBar.LabelX labelX6;
        private DevComponents.DotNetBar.LabelX labelX7;
        private DevComponents.DotNetBar.Controls.ComboBoxEx keyWordComboBox;
        private DevComponents.DotNetBar.Controls.CheckBoxX enableSearchCBox;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.Controls.TextBoxX unSearchTextBoxX;
        private DevComponents.DotNetBar.ButtonX searchProductButItem;
        private DevComponents.DotNetBar.ButtonItem advSearchButItem;
        private DevComponents.DotNetBar.ButtonItem upbuyerInfoButItem;
        private DevComponents.DotNetBar.ContextMenuBar contextMenuBar1;
        private DevComponents.DotNetBar.ButtonItem mainFormbutItems;
        private DevComponents.DotNetBar.ButtonItem visitWebMenuItem;
        private DevComponents.DotNetBar.ButtonItem reporstMenuItem;
        private DevComponents.DotNetBar.ButtonItem setKeywordMenuItem;
        private DevComponents.DotNetBar.ButtonItem planMenuItem;
        private DevComponents.DotNetBar.ButtonItem showDetailMenuItem;
        private DevComponents.DotNetBar.ButtonItem setPLanMenuItem;
        private DevComponents.DotNetBar.ButtonItem setBeginEndPLanMenuItem;
        private DevComponents.DotNetBar.ButtonItem setPointPLanMenuItem;
        private DevComponents.DotNetBar.ButtonItem modifyPlanMenuItem;
        private DevComponents.DotNetBar.ButtonItem cleanPLanMenuItem;
        private DevComponents.DotNetBar.ButtonItem buttonItem7;
        private DevComponents.DotNetBar.ButtonItem exportPlanButItem;
        private DevComponents.DotNetBar.ButtonItem importPlanButItem;
        private DevComponents.DotNetBar.ButtonItem buttonItem12;
        private DevComponents.DotNetBar.ButtonX selectButX;
        private DevComponents.DotNetBar.Command selectItemsCmd;
        private DevComponents.DotNetBar.ButtonItem select30ItemBut;
        private DevComponents.DotNetBar.ButtonX setKeyWordButX;
        private DevComponents.DotNetBar.ButtonItem exportSettingButItem;
        private System.Windows.Forms.ColumnHeader head_class;
        private DevComponents.DotNetBar.ButtonItem upProductClassButItem;
        private DevComponents.DotNetBar.ButtonItem select60ItemBut;
        private DevComponents.DotNetBar.ButtonItem select100ItemBut;
        private DevComponents.DotNetBar.ButtonItem select118ItemBut;
        /// <summary>
        /// selectButX_PopupOpen treats this box as the last fixed entry in the Select drop-down and
        /// removes everything after it, so it must stay last among the fixed items.
        /// </summary>
        private DevComponents.DotNetBar.TextBoxItem selectItemtextBoxItem;
        private DevComponents.DotNetBar.ButtonItem select0ItemBut;
        private DevComponents.DotNetBar.ButtonX setPointPLanBut;
        private DevComponents.DotNetBar.ButtonItem selHasNotPlanItem;
        private DevComponents.DotNetBar.ButtonItem selAllUnplanButItem;
        private DevComponents.DotNetBar.ButtonItem ShoNoticeForm;
        private DevComponents.DotNetBar.ButtonItem autoSetKeyWordButItem;
        private DevComponents.Editors.ComboItem comboItem4;
        private DevComponents.DotNetBar.ButtonItem upExtInfoButtonItem;
        private DevComponents.DotNetBar.StyleManager styleManager1;
        private DevComponents.DotNetBar.ButtonItem importToWeb;
        private DevComponents.DotNetBar.ButtonItem setAllPlansbuttonItem;
        private DevComponents.DotNetBar.ButtonItem importFromWebButtonItem;
        private DevComponents.DotNetBar.ButtonX postPlanbuttonX;

        /// <summary>
        /// Creates the controls, lays them out and attaches every event handler used above. The
        /// product list runs in VirtualMode, so its rows come only from RetrieveVirtualItem and
        /// CacheVirtualItems, and the plan preview panel and its splitter start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            menuBar = new DevComponents.DotNetBar.Bar();
            labelItem1 = new DevComponents.DotNetBar.LabelItem();
            buttonItem1 = new DevComponents.DotNetBar.ButtonItem();
            buttonItem7 = new DevComponents.DotNetBar.ButtonItem();
            exportPlanButItem = new DevComponents.DotNetBar.ButtonItem();
            importPlanButItem = new DevComponents.DotNetBar.ButtonItem();
            importToWeb = new DevComponents.DotNetBar.ButtonItem();
            importFromWebButtonItem = new DevComponents.DotNetBar.ButtonItem();
            exportSettingButItem = new DevComponents.DotNetBar.ButtonItem();
            buttonItem12 = new DevComponents.DotNetBar.ButtonItem();
            upbuyerInfoButItem = new DevComponents.DotNetBar.ButtonItem();
            closeButItem = new DevComponents.DotNetBar.ButtonItem();
            productInfoMenu = new DevComponents.DotNetBar.ButtonItem();
            vistProductWeb = new DevComponents.DotNetBar.ButtonItem();
            reporstInfo = new DevComponents.DotNetBar.ButtonItem();
            setKeyWordButItem = new DevComponents.DotNetBar.ButtonItem();
            autoSetKeyWordButItem = new DevComponents.DotNetBar.ButtonItem();
            rainkInfosButItem = new DevComponents.DotNetBar.ButtonItem();
            showProductInfo = new DevComponents.DotNetBar.ButtonItem();
            RinkingFormButItem = new DevComponents.DotNetBar.ButtonItem();
            showsmallReportTableButItem = new DevComponents.DotNetBar.ButtonItem();
            upProductClassButItem = new DevComponents.DotNetBar.ButtonItem();
            updateProducts = new DevComponents.DotNetBar.ButtonItem();
            upExtInfoButtonItem = new DevComponents.DotNetBar.ButtonItem();
            buttonItem3 = new DevComponents.DotNetBar.ButtonItem();
            setPLanButItem = new DevComponents.DotNetBar.ButtonItem();
            setBeginEndPLanButItem = new DevComponents.DotNetBar.ButtonItem();
            setPointPLanButItem = new DevComponents.DotNetBar.ButtonItem();
            modifyPlanButItem = new DevComponents.DotNetBar.ButtonItem();
            setAllPlansbuttonItem = new DevComponents.DotNetBar.ButtonItem();
            cleanPLanButItem = new DevComponents.DotNetBar.ButtonItem();
            cleanAllPLanButItem = new DevComponents.DotNetBar.ButtonItem();
            showPlanTimeButItem = new DevComponents.DotNetBar.ButtonItem();
            buttonItem4 = new DevComponents.DotNetBar.ButtonItem();
            aliFaFaUpgraderBut = new DevComponents.DotNetBar.ButtonItem();
            ShoNoticeForm = new DevComponents.DotNetBar.ButtonItem();
            settingButtonItem = new DevComponents.DotNetBar.ButtonItem();
            buttonItem5 = new DevComponents.DotNetBar.ButtonItem();
            manualButtonItem = new DevComponents.DotNetBar.ButtonItem();
            aboutButItem = new DevComponents.DotNetBar.ButtonItem();
            testButItem = new DevComponents.DotNetBar.ButtonItem();
            currentUserlabelItem = new DevComponents.DotNetBar.LabelItem();
            stateBar = new DevComponents.DotNetBar.Bar();
            stateMessagelabelItem = new DevComponents.DotNetBar.LabelItem();
            panel1 = new System.Windows.Forms.Panel();
            splitContainer1 = new System.Windows.Forms.SplitContainer();
            contextMenuBar1 = new DevComponents.DotNetBar.ContextMenuBar();
            mainFormbutItems = new DevComponents.DotNetBar.ButtonItem();
            visitWebMenuItem = new DevComponents.DotNetBar.ButtonItem();
            reporstMenuItem = new DevComponents.DotNetBar.ButtonItem();
            setKeywordMenuItem = new DevComponents.DotNetBar.ButtonItem();
            planMenuItem = new DevComponents.DotNetBar.ButtonItem();
            setPLanMenuItem = new DevComponents.DotNetBar.ButtonItem();
            setBeginEndPLanMenuItem = new DevComponents.DotNetBar.ButtonItem();
            setPointPLanMenuItem = new DevComponents.DotNetBar.ButtonItem();
            modifyPlanMenuItem = new DevComponents.DotNetBar.ButtonItem();
            cleanPLanMenuItem = new DevComponents.DotNetBar.ButtonItem();
            showDetailMenuItem = new DevComponents.DotNetBar.ButtonItem();
            productsListViewEx = new DevComponents.DotNetBar.Controls.ListViewEx();
            head_keyWord = new System.Windows.Forms.ColumnHeader();
            head_title = new System.Windows.Forms.ColumnHeader();
            head_nextTime = new System.Windows.Forms.ColumnHeader();
            head_isAliPay = new System.Windows.Forms.ColumnHeader();
            head_price = new System.Windows.Forms.ColumnHeader();
            head_class = new System.Windows.Forms.ColumnHeader();
            ListimageList = new System.Windows.Forms.ImageList(components);
            expandableSplitter = new DevComponents.DotNetBar.ExpandableSplitter();
            planPanel = new System.Windows.Forms.Panel();
            labelX3 = new DevComponents.DotNetBar.LabelX();
            selectPlanKeyWordBox = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            reporstChartCtrl = new X.AliFaFa.UI.Reporst.ReporstChartCtrl();
            showPlanTimeButX = new DevComponents.DotNetBar.ButtonX();
            listBottonPanel = new System.Windows.Forms.Panel();
            listRightPanel = new System.Windows.Forms.Panel();
            listLeftPanel = new System.Windows.Forms.Panel();
            reportPanel = new System.Windows.Forms.Panel();
            labelX5 = new DevComponents.DotNetBar.LabelX();
            buttonX6 = new DevComponents.DotNetBar.ButtonX();
            listTopPanel = new System.Windows.Forms.Panel();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            toolPanel = new System.Windows.Forms.Panel();
            groupBox2 = new System.Windows.Forms.GroupBox();
            searchProductButItem = new DevComponents.DotNetBar.ButtonX();
            advSearchButItem = new DevComponents.DotNetBar.ButtonItem();
            unSearchTextBoxX = new DevComponents.DotNetBar.Controls.TextBoxX();
            labelX1 = new DevComponents.DotNetBar.LabelX();
            enableSearchCBox = new DevComponents.DotNetBar.Controls.CheckBoxX();
            keyWordComboBox = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            comboItem4 = new DevComponents.Editors.ComboItem();
            labelX7 = new DevComponents.DotNetBar.LabelX();
            labelX6 = new DevComponents.DotNetBar.LabelX();
            maxPriceTextBoxX = new DevComponents.DotNetBar.Controls.TextBoxX();
            minPriceTextBoxX = new DevComponents.DotNetBar.Controls.TextBoxX();
            enablePriceCBx = new DevComponents.DotNetBar.Controls.CheckBoxX();
            aliPayComboBoxEx = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            comboItem1 = new DevComponents.Editors.ComboItem();
            comboItem2 = new DevComponents.Editors.ComboItem();
            comboItem3 = new DevComponents.Editors.ComboItem();
            productTypelabelX = new DevComponents.DotNetBar.LabelX();
            sortButX = new DevComponents.DotNetBar.ButtonX();
            sortComboBoxEx = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            labelX2 = new DevComponents.DotNetBar.LabelX();
            searchTextBoxX = new DevComponents.DotNetBar.Controls.TextBoxX();
            groupBox1 = new System.Windows.Forms.GroupBox();
            postPlanbuttonX = new DevComponents.DotNetBar.ButtonX();
            setPointPLanBut = new DevComponents.DotNetBar.ButtonX();
            setKeyWordButX = new DevComponents.DotNetBar.ButtonX();
            selectButX = new DevComponents.DotNetBar.ButtonX();
            selectItemsCmd = new DevComponents.DotNetBar.Command(components);
            selAllUnplanButItem = new DevComponents.DotNetBar.ButtonItem();
            select0ItemBut = new DevComponents.DotNetBar.ButtonItem();
            selHasNotPlanItem = new DevComponents.DotNetBar.ButtonItem();
            select30ItemBut = new DevComponents.DotNetBar.ButtonItem();
            select60ItemBut = new DevComponents.DotNetBar.ButtonItem();
            select100ItemBut = new DevComponents.DotNetBar.ButtonItem();
            select118ItemBut = new DevComponents.DotNetBar.ButtonItem();
            selectItemtextBoxItem = new DevComponents.DotNetBar.TextBoxItem();
            modifyPlanBut = new DevComponents.DotNetBar.ButtonX();
            cleanPLanBut = new DevComponents.DotNetBar.ButtonX();
            setBeginEndPLanBut = new DevComponents.DotNetBar.ButtonX();
            setPLanBut = new DevComponents.DotNetBar.ButtonX();
            productInfoPanel = new System.Windows.Forms.Panel();
            aliProductCtrl = new X.AliFaFa.UI.AliProduct.AliProductCtrl();
            buttonX1 = new DevComponents.DotNetBar.ButtonX();
            buttonX8 = new DevComponents.DotNetBar.ButtonX();
            buttonX7 = new DevComponents.DotNetBar.ButtonX();
            hiddenProductInfo = new DevComponents.DotNetBar.ButtonX();
            pictureBox2 = new System.Windows.Forms.PictureBox();
            showPlanKeyWordCmd = new DevComponents.DotNetBar.Command(components);
            styleManager1 = new DevComponents.DotNetBar.StyleManager(components);
            ((System.ComponentModel.ISupportInitialize)(menuBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stateBar)).BeginInit();
            panel1.SuspendLayout();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(contextMenuBar1)).BeginInit();
            planPanel.SuspendLayout();
            reportPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            toolPanel.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox1.SuspendLayout();
            productInfoPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).BeginInit();
            SuspendLayout();
            // 
            // menuBar
            // 
            menuBar.AccessibleDescription = "DotNetBar Bar (menuBar)";
            menuBar.AccessibleName = "DotNetBar Bar";
            menuBar.AccessibleRole = System.Windows.Forms.AccessibleRole.MenuBar;
            menuBar.BarType = DevComponents.DotNetBar.eBarType.MenuBar;
            menuBar.CanDockLeft = false;
            menuBar.CanDockRight = false;
            menuBar.CanDockTab = false;
            menuBar.Dock = System.Windows.Forms.DockStyle.Top;
            menuBar.DockedBorderStyle = DevComponents.DotNetBar.eBorderType.Raised;
            menuBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                labelItem1,
                buttonItem1,
                productInfoMenu,
                buttonItem3,
                buttonItem4,
                buttonItem5,
                testButItem,
                currentUserlabelItem});
            menuBar.ItemSpacing = 15;
            menuBar.Location = new System.Drawing.Point(0, 0);
            menuBar.MenuBar = true;
            menuBar.Name = "menuBar";
            menuBar.Size = new System.Drawing.Size(1276, 58);
            menuBar.Stretch = true;
            menuBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            menuBar.TabIndex = 0;
            menuBar.TabStop = false;
            menuBar.Text = "bar1";
            // 
            // labelItem1
            // 
            labelItem1.Name = "labelItem1";
            labelItem1.Text = "      ";
            // 
            // buttonItem1
            // 
            buttonItem1.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            buttonItem1.Image = global::X.AliFaFa.UI.Properties.Resources.home32;
            buttonItem1.KeyTips = "F";
            buttonItem1.Name = "buttonItem1";
            buttonItem1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                buttonItem7,
                upbuyerInfoButItem,
                closeButItem});
            buttonItem1.Text = "文件(&F)";
            // 
            // buttonItem7
            // 
            buttonItem7.Name = "buttonItem7";
            buttonItem7.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                exportPlanButItem,
                importPlanButItem,
                importToWeb,
                importFromWebButtonItem,
                exportSettingButItem,
                buttonItem12});
            buttonItem7.Text = "导入导出";
            // 
            // exportPlanButItem
            // 
            exportPlanButItem.Name = "exportPlanButItem";
            exportPlanButItem.Text = "导出计划设置...";
            exportPlanButItem.Click += new System.EventHandler(exportPlanButItem_Click);
            // 
            // importPlanButItem
            // 
            importPlanButItem.Name = "importPlanButItem";
            importPlanButItem.Text = "导入计划设置...";
            importPlanButItem.Click += new System.EventHandler(importPlanButItem_Click);
            // 
            // importToWeb
            // 
            importToWeb.Name = "importToWeb";
            importToWeb.Text = "上传计划到服务器";
            importToWeb.Click += new System.EventHandler(importToWeb_Click);
            // 
            // importFromWebButtonItem
            // 
            importFromWebButtonItem.Name = "importFromWebButtonItem";
            importFromWebButtonItem.Text = "从服务器导入计划...";
            importFromWebButtonItem.Click += new System.EventHandler(importFromWebButtonItem_Click);
            // 
            // exportSettingButItem
            // 
            exportSettingButItem.Name = "exportSettingButItem";
            exportSettingButItem.Text = "导出配置文件...";
            exportSettingButItem.Click += new System.EventHandler(exportSettingButItem_Click);
            // 
            // buttonItem12
            // 
            buttonItem12.Enabled = false;
            buttonItem12.Name = "buttonItem12";
            buttonItem12.Text = "导入3.0计划...";
            // 
            // upbuyerInfoButItem
            // 
            upbuyerInfoButItem.Name = "upbuyerInfoButItem";
            upbuyerInfoButItem.Text = "更新授权信息";
            upbuyerInfoButItem.Click += new System.EventHandler(upbuyerInfoButItem_Click);
            // 
            // closeButItem
            // 
            closeButItem.BeginGroup = true;
            closeButItem.Name = "closeButItem";
            closeButItem.Text = "关闭(&C)";
            closeButItem.Click += new System.EventHandler(closeButItem_Click);
            // 
            // productInfoMenu
            // 
            productInfoMenu.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            productInfoMenu.Image = global::X.AliFaFa.UI.Properties.Resources.abcTXT_32;
            productInfoMenu.Name = "productInfoMenu";
            productInfoMenu.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                vistProductWeb,
                reporstInfo,
                setKeyWordButItem,
                autoSetKeyWordButItem,
                rainkInfosButItem,
                showProductInfo,
                RinkingFormButItem,
                showsmallReportTableButItem,
                upProductClassButItem,
                updateProducts,
                upExtInfoButtonItem});
            productInfoMenu.Text = "信息(&I)";
            productInfoMenu.PopupShowing += new System.EventHandler(productInfoMenu_PopupShowing);
            productInfoMenu.Click += new System.EventHandler(productInfoMenu_Click);
            // 
            // vistProductWeb
            // 
            vistProductWeb.Name = "vistProductWeb";
            vistProductWeb.Text = "浏览商品页";
            vistProductWeb.Click += new System.EventHandler(vistProductWeb_Click);
            // 
            // reporstInfo
            // 
            reporstInfo.Name = "reporstInfo";
            reporstInfo.Text = "立即重发(&M)";
            reporstInfo.Click += new System.EventHandler(reporstInfo_Click);
            // 
            // setKeyWordButItem
            // 
            setKeyWordButItem.BeginGroup = true;
            setKeyWordButItem.Name = "setKeyWordButItem";
            setKeyWordButItem.Text = "设置关键词";
            setKeyWordButItem.Click += new System.EventHandler(setKeyWordButItem_Click);
            // 
            // autoSetKeyWordButItem
            // 
            autoSetKeyWordButItem.Name = "autoSetKeyWordButItem";
            autoSetKeyWordButItem.Text = "自动设置关键词...";
            autoSetKeyWordButItem.Click += new System.EventHandler(autoSetKeyWordButItem_Click);
            // 
            // rainkInfosButItem
            // 
            rainkInfosButItem.Name = "rainkInfosButItem";
            rainkInfosButItem.Text = "关键词排名历史";
            rainkInfosButItem.Visible = false;
            rainkInfosButItem.Click += new System.EventHandler(rainkInfosButItem_Click);
            // 
            // showProductInfo
            // 
            showProductInfo.BeginGroup = true;
            showProductInfo.Name = "showProductInfo";
            showProductInfo.Text = "显示详细信息(&S)";
            showProductInfo.Click += new System.EventHandler(showProductInfo_Click);
            // 
            // RinkingFormButItem
            // 
            RinkingFormButItem.Name = "RinkingFormButItem";
            RinkingFormButItem.Text = "关键词排名历史";
            RinkingFormButItem.Visible = false;
            RinkingFormButItem.Click += new System.EventHandler(RinkingFormButItem_Click);
            // 
            // showsmallReportTableButItem
            // 
            showsmallReportTableButItem.Name = "showsmallReportTableButItem";
            showsmallReportTableButItem.Text = "简易报表(&R)";
            showsmallReportTableButItem.Click += new System.EventHandler(showsmallReportTableButItem_Click);
            // 
            // upProductClassButItem
            // 
            upProductClassButItem.Name = "upProductClassButItem";
            upProductClassButItem.Text = "更新商品类目...";
            upProductClassButItem.Click += new System.EventHandler(upProductClassButItem_Click);
            // 
            // updateProducts
            // 
            updateProducts.Name = "updateProducts";
            updateProducts.Text = "更新商品信息...";
            updateProducts.Click += new System.EventHandler(updateProducts_Click);
            // 
            // upExtInfoButtonItem
            // 
            upExtInfoButtonItem.Name = "upExtInfoButtonItem";
            upExtInfoButtonItem.Text = "更新商品扩展信息...";
            upExtInfoButtonItem.Click += new System.EventHandler(upExtInfoButtonItem_Click);
            // 
            // buttonItem3
            // 
            buttonItem3.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            buttonItem3.Image = global::X.AliFaFa.UI.Properties.Resources.cuteclock32;
            buttonItem3.Name = "buttonItem3";
            buttonItem3.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                setPLanButItem,
                setBeginEndPLanButItem,
                setPointPLanButItem,
                modifyPlanButItem,
                setAllPlansbuttonItem,
                cleanPLanButItem,
                cleanAllPLanButItem,
                showPlanTimeButItem});
            buttonItem3.Text = "发布计划(&P)";
            buttonItem3.PopupShowing += new System.EventHandler(buttonItem3_PopupShowing);
            // 
            // setPLanButItem
            // 
            setPLanButItem.Name = "setPLanButItem";
            setPLanButItem.Text = "固定时间间隔";
            setPLanButItem.Click += new System.EventHandler(setPLanButItem_Click);
            // 
            // setBeginEndPLanButItem
            // 
            setBeginEndPLanButItem.Name = "setBeginEndPLanButItem";
            setBeginEndPLanButItem.Text = "固定起止时间";
            setBeginEndPLanButItem.Click += new System.EventHandler(setBeginEndPLanButItem_Click);
            // 
            // setPointPLanButItem
            // 
            setPointPLanButItem.Name = "setPointPLanButItem";
            setPointPLanButItem.Text = "固定发布时间";
            setPointPLanButItem.Click += new System.EventHandler(setPointPLanButItem_Click);
            // 
            // modifyPlanButItem
            // 
            modifyPlanButItem.Name = "modifyPlanButItem";
            modifyPlanButItem.Text = "调整发布时间";
            modifyPlanButItem.Click += new System.EventHandler(modifyPlanButItem_Click);
            // 
            // setAllPlansbuttonItem
            // 
            setAllPlansbuttonItem.Name = "setAllPlansbuttonItem";
            setAllPlansbuttonItem.Text = "批量设置计划";
            setAllPlansbuttonItem.Click += new System.EventHandler(setAllPlansbuttonItem_Click);
            // 
            // cleanPLanButItem
            // 
            cleanPLanButItem.BeginGroup = true;
            cleanPLanButItem.Name = "cleanPLanButItem";
            cleanPLanButItem.Text = "重置当前选择";
            cleanPLanButItem.Click += new System.EventHandler(cleanPLanButItem_Click);
            // 
            // cleanAllPLanButItem
            // 
            cleanAllPLanButItem.Name = "cleanAllPLanButItem";
            cleanAllPLanButItem.Text = "重置所有计划";
            cleanAllPLanButItem.Click += new System.EventHandler(cleanAllPLanButItem_Click);
            // 
            // showPlanTimeButItem
            // 
            showPlanTimeButItem.BeginGroup = true;
            showPlanTimeButItem.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            showPlanTimeButItem.Image = global::X.AliFaFa.UI.Properties.Resources.statistics_16;
            showPlanTimeButItem.Name = "showPlanTimeButItem";
            showPlanTimeButItem.Text = "发布时间预览";
            showPlanTimeButItem.Click += new System.EventHandler(showPlanTimeButItem_Click);
            // 
            // buttonItem4
            // 
            buttonItem4.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            buttonItem4.Image = global::X.AliFaFa.UI.Properties.Resources.setting32;
            buttonItem4.Name = "buttonItem4";
            buttonItem4.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                aliFaFaUpgraderBut,
                ShoNoticeForm,
                settingButtonItem});
            buttonItem4.Text = "工具(&T)";
            // 
            // aliFaFaUpgraderBut
            // 
            aliFaFaUpgraderBut.Image = global::X.AliFaFa.UI.Properties.Resources.arrowdown;
            aliFaFaUpgraderBut.Name = "aliFaFaUpgraderBut";
            aliFaFaUpgraderBut.Text = "维护向导...";
            aliFaFaUpgraderBut.Click += new System.EventHandler(aliFaFaUpgraderBut_Click);
            // 
            // ShoNoticeForm
            // 
            ShoNoticeForm.Name = "ShoNoticeForm";
            ShoNoticeForm.Text = "查看通知...";
            ShoNoticeForm.Click += new System.EventHandler(ShoNoticeForm_Click);
            // 
            // settingButtonItem
            // 
            settingButtonItem.Name = "settingButtonItem";
            settingButtonItem.Text = "设置(&S)...";
            settingButtonItem.Click += new System.EventHandler(settingButtonItem_Click);
            // 
            // buttonItem5
            // 
            buttonItem5.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            buttonItem5.Image = global::X.AliFaFa.UI.Properties.Resources.information;
            buttonItem5.Name = "buttonItem5";
            buttonItem5.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                manualButtonItem,
                aboutButItem});
            buttonItem5.Text = "帮助(&H)";
            // 
            // manualButtonItem
            // 
            manualButtonItem.Image = global::X.AliFaFa.UI.Properties.Resources.SearchEx;
            manualButtonItem.Name = "manualButtonItem";
            manualButtonItem.Text = "手册(&M)";
            manualButtonItem.Click += new System.EventHandler(manualButtonItem_Click);
            // 
            // aboutButItem
            // 
            aboutButItem.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            aboutButItem.Icon = ((System.Drawing.Icon)(resources.GetObject("aboutButItem.Icon")));
            aboutButItem.Name = "aboutButItem";
            aboutButItem.Text = "关于(&A)";
            aboutButItem.Click += new System.EventHandler(aboutButItem_Click);
            // 
            // testButItem
            // 
            testButItem.Name = "testButItem";
            testButItem.Text = "测试";
            testButItem.Visible = false;
            testButItem.Click += new System.EventHandler(testButItem_Click);
            // 
            // currentUserlabelItem
            // 
            currentUserlabelItem.Image = global::X.AliFaFa.UI.Properties.Resources.user_48x48;
            currentUserlabelItem.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            currentUserlabelItem.Name = "currentUserlabelItem";
            currentUserlabelItem.SingleLineColor = System.Drawing.Color.FromArgb(59, 97, 156);
            currentUserlabelItem.Text = "显示用户名";
            // 
            // stateBar
            // 
            stateBar.AccessibleDescription = "DotNetBar Bar (stateBar)";
            stateBar.AccessibleName = "DotNetBar Bar";
            stateBar.AccessibleRole = System.Windows.Forms.AccessibleRole.StatusBar;
            stateBar.BarType = DevComponents.DotNetBar.eBarType.StatusBar;
            stateBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            stateBar.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
            stateBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                stateMessagelabelItem});
            stateBar.Location = new System.Drawing.Point(0, 518);
            stateBar.Name = "stateBar";
            stateBar.Size = new System.Drawing.Size(1276, 21);
            stateBar.Stretch = true;
            stateBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            stateBar.TabIndex = 1;
            stateBar.TabStop = false;
            stateBar.Text = "状态栏";
            // 
            // stateMessagelabelItem
            // 
            stateMessagelabelItem.Name = "stateMessagelabelItem";
            stateMessagelabelItem.Text = "就绪";
            // 
            // panel1
            // 
            panel1.BackColor = System.Drawing.Color.White;
            panel1.Controls.Add(splitContainer1);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 58);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(1276, 460);
            panel1.TabIndex = 2;
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            splitContainer1.Location = new System.Drawing.Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(contextMenuBar1);
            splitContainer1.Panel1.Controls.Add(productsListViewEx);
            splitContainer1.Panel1.Controls.Add(expandableSplitter);
            splitContainer1.Panel1.Controls.Add(planPanel);
            splitContainer1.Panel1.Controls.Add(listBottonPanel);
            splitContainer1.Panel1.Controls.Add(listRightPanel);
            splitContainer1.Panel1.Controls.Add(listLeftPanel);
            splitContainer1.Panel1.Controls.Add(reportPanel);
            splitContainer1.Panel1.Controls.Add(listTopPanel);
            splitContainer1.Panel1.Controls.Add(pictureBox1);
            splitContainer1.Panel1.Controls.Add(toolPanel);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(productInfoPanel);
            splitContainer1.Panel2.Controls.Add(pictureBox2);
            splitContainer1.Size = new System.Drawing.Size(1276, 460);
            splitContainer1.SplitterDistance = 847;
            splitContainer1.TabIndex = 0;
            // 
            // contextMenuBar1
            // 
            contextMenuBar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                mainFormbutItems});
            contextMenuBar1.Location = new System.Drawing.Point(491, 214);
            contextMenuBar1.Name = "contextMenuBar1";
            contextMenuBar1.Size = new System.Drawing.Size(75, 27);
            contextMenuBar1.Stretch = true;
            contextMenuBar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            contextMenuBar1.TabIndex = 14;
            contextMenuBar1.TabStop = false;
            contextMenuBar1.Text = "contextMenuBar1";
            // 
            // mainFormbutItems
            // 
            mainFormbutItems.AutoExpandOnClick = true;
            mainFormbutItems.Name = "mainFormbutItems";
            mainFormbutItems.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                visitWebMenuItem,
                reporstMenuItem,
                setKeywordMenuItem,
                planMenuItem,
                showDetailMenuItem});
            mainFormbutItems.Text = "主窗口菜单";
            mainFormbutItems.PopupShowing += new System.EventHandler(mainFormbutItems_PopupShowing);
            // 
            // visitWebMenuItem
            // 
            visitWebMenuItem.FontBold = true;
            visitWebMenuItem.Name = "visitWebMenuItem";
            visitWebMenuItem.Text = "浏览商品页";
            visitWebMenuItem.Click += new System.EventHandler(visitWebMenuItem_Click);
            // 
            // reporstMenuItem
            // 
            reporstMenuItem.Name = "reporstMenuItem";
            reporstMenuItem.Text = "立即重发";
            reporstMenuItem.Visible = false;
            reporstMenuItem.Click += new System.EventHandler(reporstMenuItem_Click);
            // 
            // setKeywordMenuItem
            // 
            setKeywordMenuItem.Name = "setKeywordMenuItem";
            setKeywordMenuItem.Text = "设置关键词";
            setKeywordMenuItem.Click += new System.EventHandler(setKeywordMenuItem_Click);
            // 
            // planMenuItem
            // 
            planMenuItem.Name = "planMenuItem";
            planMenuItem.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                setPLanMenuItem,
                setBeginEndPLanMenuItem,
                setPointPLanMenuItem,
                modifyPlanMenuItem,
                cleanPLanMenuItem});
            planMenuItem.Text = "发布计划";
            // 
            // setPLanMenuItem
            // 
            setPLanMenuItem.Name = "setPLanMenuItem";
            setPLanMenuItem.Text = "固定时间间隔...";
            setPLanMenuItem.Click += new System.EventHandler(setPLanMenuItem_Click);
            // 
            // setBeginEndPLanMenuItem
            // 
            setBeginEndPLanMenuItem.Name = "setBeginEndPLanMenuItem";
            setBeginEndPLanMenuItem.Text = "固定起止时间...";
            setBeginEndPLanMenuItem.Click += new System.EventHandler(setBeginEndPLanMenuItem_Click);
            // 
            // setPointPLanMenuItem
            // 
            setPointPLanMenuItem.Name = "setPointPLanMenuItem";
            setPointPLanMenuItem.Text = "固定发布时间...";
            setPointPLanMenuItem.Click += new System.EventHandler(setPointPLanMenuItem_Click);
            // 
            // modifyPlanMenuItem
            // 
            modifyPlanMenuItem.Name = "modifyPlanMenuItem";
            modifyPlanMenuItem.Text = "调整发布时间...";
            modifyPlanMenuItem.Click += new System.EventHandler(modifyPlanMenuItem_Click);
            // 
            // cleanPLanMenuItem
            // 
            cleanPLanMenuItem.BeginGroup = true;
            cleanPLanMenuItem.Name = "cleanPLanMenuItem";
            cleanPLanMenuItem.Text = "重置发布时间";
            cleanPLanMenuItem.Click += new System.EventHandler(cleanPLanMenuItem_Click);
            // 
            // showDetailMenuItem
            // 
            showDetailMenuItem.BeginGroup = true;
            showDetailMenuItem.Name = "showDetailMenuItem";
            showDetailMenuItem.Text = "详细信息";
            showDetailMenuItem.Click += new System.EventHandler(showDetailMenuItem_Click);
            // 
            // productsListViewEx
            // 
            productsListViewEx.Border.Class = "ListViewBorder";
            productsListViewEx.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            productsListViewEx.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                head_keyWord,
                head_title,
                head_nextTime,
                head_isAliPay,
                head_price,
                head_class});
            contextMenuBar1.SetContextMenuEx(productsListViewEx, mainFormbutItems);
            productsListViewEx.Dock = System.Windows.Forms.DockStyle.Fill;
            productsListViewEx.FullRowSelect = true;
            productsListViewEx.GridLines = true;
            productsListViewEx.Location = new System.Drawing.Point(10, 170);
            productsListViewEx.Margin = new System.Windows.Forms.Padding(15);
            productsListViewEx.Name = "productsListViewEx";
            productsListViewEx.ShowGroups = false;
            productsListViewEx.Size = new System.Drawing.Size(827, 69);
            productsListViewEx.SmallImageList = ListimageList;
            productsListViewEx.TabIndex = 2;
            productsListViewEx.UseCompatibleStateImageBehavior = false;
            productsListViewEx.View = System.Windows.Forms.View.Details;
            productsListViewEx.VirtualMode = true;
            productsListViewEx.CacheVirtualItems += new System.Windows.Forms.CacheVirtualItemsEventHandler(productsListViewEx_CacheVirtualItems);
            productsListViewEx.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(productsListViewEx_ColumnClick);
            productsListViewEx.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(productsListViewEx_RetrieveVirtualItem);
            productsListViewEx.SelectedIndexChanged += new System.EventHandler(productsListViewEx_SelectedIndexChanged);
            productsListViewEx.Click += new System.EventHandler(productsListViewEx_Click);
            productsListViewEx.KeyDown += new System.Windows.Forms.KeyEventHandler(productsListViewEx_KeyDown);
            productsListViewEx.Leave += new System.EventHandler(productsListViewEx_Leave);
            // 
            // head_keyWord
            // 
            head_keyWord.Text = "关键字";
            head_keyWord.Width = 120;
            // 
            // head_title
            // 
            head_title.Text = "标题";
            head_title.Width = 250;
            // 
            // head_nextTime
            // 
            head_nextTime.Text = "发布时间";
            head_nextTime.Width = 130;
            // 
            // head_isAliPay
            // 
            head_isAliPay.Text = "使用支付宝";
            head_isAliPay.Width = 80;
            // 
            // head_price
            // 
            head_price.Text = "商品价格";
            head_price.Width = 100;
            // 
            // head_class
            // 
            head_class.Text = "类目";
            head_class.Width = 160;
            // 
            // ListimageList
            // 
            ListimageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ListimageList.ImageStream")));
            ListimageList.TransparentColor = System.Drawing.Color.Transparent;
            ListimageList.Images.SetKeyName(0, "aliPaySmallIcon.png");
            ListimageList.Images.SetKeyName(1, "aliPayGSmallIcon.png");
            ListimageList.Images.SetKeyName(2, "arrow-down-bottom.png");
            ListimageList.Images.SetKeyName(3, "arrow-up-top.png");
            ListimageList.Images.SetKeyName(4, "ProductSmallIcon.png");
            ListimageList.Images.SetKeyName(5, "SellingSmallIcon.png");
            // 
            // expandableSplitter
            // 
            expandableSplitter.BackColor = System.Drawing.SystemColors.ControlLight;
            expandableSplitter.BackColor2 = System.Drawing.Color.Empty;
            expandableSplitter.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.None;
            expandableSplitter.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.None;
            expandableSplitter.Cursor = System.Windows.Forms.Cursors.HSplit;
            expandableSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            expandableSplitter.ExpandFillColor = System.Drawing.Color.FromArgb(254, 142, 75);
            expandableSplitter.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            expandableSplitter.ExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 128);
            expandableSplitter.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            expandableSplitter.GripDarkColor = System.Drawing.Color.FromArgb(0, 0, 128);
            expandableSplitter.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            expandableSplitter.GripLightColor = System.Drawing.Color.FromArgb(246, 246, 246);
            expandableSplitter.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            expandableSplitter.HotBackColor = System.Drawing.Color.FromArgb(255, 213, 140);
            expandableSplitter.HotBackColor2 = System.Drawing.Color.Empty;
            expandableSplitter.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.None;
            expandableSplitter.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemCheckedBackground;
            expandableSplitter.HotExpandFillColor = System.Drawing.Color.FromArgb(254, 142, 75);
            expandableSplitter.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            expandableSplitter.HotExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 128);
            expandableSplitter.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            expandableSplitter.HotGripDarkColor = System.Drawing.Color.FromArgb(0, 0, 128);
            expandableSplitter.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            expandableSplitter.HotGripLightColor = System.Drawing.Color.FromArgb(246, 246, 246);
            expandableSplitter.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            expandableSplitter.Location = new System.Drawing.Point(10, 239);
            expandableSplitter.Name = "expandableSplitter";
            expandableSplitter.Size = new System.Drawing.Size(827, 5);
            expandableSplitter.Style = DevComponents.DotNetBar.eSplitterStyle.Mozilla;
            expandableSplitter.TabIndex = 1;
            expandableSplitter.TabStop = false;
            expandableSplitter.Visible = false;
            // 
            // planPanel
            // 
            planPanel.Controls.Add(labelX3);
            planPanel.Controls.Add(selectPlanKeyWordBox);
            planPanel.Controls.Add(reporstChartCtrl);
            planPanel.Controls.Add(showPlanTimeButX);
            planPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            planPanel.Location = new System.Drawing.Point(10, 244);
            planPanel.Name = "planPanel";
            planPanel.Size = new System.Drawing.Size(827, 160);
            planPanel.TabIndex = 3;
            planPanel.Visible = false;
            planPanel.SizeChanged += new System.EventHandler(planPanel_SizeChanged);
            // 
            // labelX3
            // 
            labelX3.BackgroundStyle.Class = "";
            labelX3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            labelX3.Location = new System.Drawing.Point(6, 8);
            labelX3.Name = "labelX3";
            labelX3.Size = new System.Drawing.Size(84, 23);
            labelX3.TabIndex = 7;
            labelX3.Text = "发布时间预览";
            // 
            // selectPlanKeyWordBox
            // 
            selectPlanKeyWordBox.DisplayMember = "Text";
            selectPlanKeyWordBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            selectPlanKeyWordBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            selectPlanKeyWordBox.FormattingEnabled = true;
            selectPlanKeyWordBox.ItemHeight = 17;
            selectPlanKeyWordBox.Location = new System.Drawing.Point(94, 8);
            selectPlanKeyWordBox.Name = "selectPlanKeyWordBox";
            selectPlanKeyWordBox.Size = new System.Drawing.Size(121, 23);
            selectPlanKeyWordBox.TabIndex = 6;
            selectPlanKeyWordBox.DropDown += new System.EventHandler(selectPlanKeyWordBox_DropDown);
            selectPlanKeyWordBox.SelectedIndexChanged += new System.EventHandler(selectPlanKeyWordBox_SelectedIndexChanged);
            // 
            // reporstChartCtrl
            // 
            reporstChartCtrl.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            reporstChartCtrl.Location = new System.Drawing.Point(6, 38);
            reporstChartCtrl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            reporstChartCtrl.Name = "reporstChartCtrl";
            reporstChartCtrl.Size = new System.Drawing.Size(819, 115);
            reporstChartCtrl.TabIndex = 4;
            // 
            // showPlanTimeButX
            // 
            showPlanTimeButX.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            showPlanTimeButX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            showPlanTimeButX.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            showPlanTimeButX.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            showPlanTimeButX.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
            showPlanTimeButX.HoverImage = global::X.AliFaFa.UI.Properties.Resources.closeActiveSmallBut;
            showPlanTimeButX.Image = global::X.AliFaFa.UI.Properties.Resources.closeSmallBut;
            showPlanTimeButX.Location = new System.Drawing.Point(806, 6);
            showPlanTimeButX.Name = "showPlanTimeButX";
            showPlanTimeButX.PressedImage = global::X.AliFaFa.UI.Properties.Resources.closeActiveSmallBut;
            showPlanTimeButX.Size = new System.Drawing.Size(17, 17);
            showPlanTimeButX.TabIndex = 3;
            showPlanTimeButX.Tooltip = "隐藏发布时间预览";
            showPlanTimeButX.Click += new System.EventHandler(showPlanTimeButX_Click);
            // 
            // listBottonPanel
            // 
            listBottonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            listBottonPanel.Location = new System.Drawing.Point(10, 404);
            listBottonPanel.Name = "listBottonPanel";
            listBottonPanel.Size = new System.Drawing.Size(827, 5);
            listBottonPanel.TabIndex = 13;
            // 
            // listRightPanel
            // 
            listRightPanel.Dock = System.Windows.Forms.DockStyle.Right;
            listRightPanel.Location = new System.Drawing.Point(837, 170);
            listRightPanel.Name = "listRightPanel";
            listRightPanel.Size = new System.Drawing.Size(10, 239);
            listRightPanel.TabIndex = 12;
            // 
            // listLeftPanel
            // 
            listLeftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            listLeftPanel.Location = new System.Drawing.Point(0, 170);
            listLeftPanel.Name = "listLeftPanel";
            listLeftPanel.Size = new System.Drawing.Size(10, 239);
            listLeftPanel.TabIndex = 11;
            // 
            // reportPanel
            // 
            reportPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            reportPanel.Controls.Add(labelX5);
            reportPanel.Controls.Add(buttonX6);
            reportPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            reportPanel.Location = new System.Drawing.Point(0, 409);
            reportPanel.Name = "reportPanel";
            reportPanel.Size = new System.Drawing.Size(847, 51);
            reportPanel.TabIndex = 9;
            reportPanel.Visible = false;
            // 
            // labelX5
            // 
            labelX5.BackgroundStyle.Class = "";
            labelX5.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            labelX5.Location = new System.Drawing.Point(11, 6);
            labelX5.Name = "labelX5";
            labelX5.Size = new System.Drawing.Size(88, 23);
            labelX5.TabIndex = 3;
            labelX5.Text = "<b>当前排名结果</b>";
            // 
            // buttonX6
            // 
            buttonX6.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            buttonX6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            buttonX6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            buttonX6.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            buttonX6.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
            buttonX6.HoverImage = global::X.AliFaFa.UI.Properties.Resources.closeActiveSmallBut;
            buttonX6.Image = global::X.AliFaFa.UI.Properties.Resources.closeSmallBut;
            buttonX6.Location = new System.Drawing.Point(825, 6);
            buttonX6.Name = "buttonX6";
            buttonX6.PressedImage = global::X.AliFaFa.UI.Properties.Resources.closeActiveSmallBut;
            buttonX6.Size = new System.Drawing.Size(17, 17);
            buttonX6.TabIndex = 2;
            buttonX6.Tooltip = "隐藏商品信息面板";
            // 
            // listTopPanel
            // 
            listTopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            listTopPanel.Location = new System.Drawing.Point(0, 160);
            listTopPanel.Name = "listTopPanel";
            listTopPanel.Size = new System.Drawing.Size(847, 10);
            listTopPanel.TabIndex = 0;
            // 
            // pictureBox1
            // 
            pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
            pictureBox1.Image = global::X.AliFaFa.UI.Properties.Resources.lineSpce;
            pictureBox1.Location = new System.Drawing.Point(0, 150);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(847, 10);
            pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            pictureBox1.TabIndex = 3;
            pictureBox1.TabStop = false;
            // 
            // toolPanel
            // 
            toolPanel.Controls.Add(groupBox2);
            toolPanel.Controls.Add(groupBox1);
            toolPanel.Dock = System.Windows.Forms.DockStyle.Top;
            toolPanel.Location = new System.Drawing.Point(0, 0);
            toolPanel.Name = "toolPanel";
            toolPanel.Size = new System.Drawing.Size(847, 150);
            toolPanel.TabIndex = 0;
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(searchProductButItem);
            groupBox2.Controls.Add(unSearchTextBoxX);
            groupBox2.Controls.Add(labelX1);
            groupBox2.Controls.Add(enableSearchCBox);
            groupBox2.Controls.Add(keyWordComboBox);
            groupBox2.Controls.Add(labelX7);
            groupBox2.Controls.Add(labelX6);
            groupBox2.Controls.Add(maxPriceTextBoxX);
            groupBox2.Controls.Add(minPriceTextBoxX);
            groupBox2.Controls.Add(enablePriceCBx);
            groupBox2.Controls.Add(aliPayComboBoxEx);
            groupBox2.Controls.Add(productTypelabelX);
            groupBox2.Controls.Add(sortButX);
            groupBox2.Controls.Add(sortComboBoxEx);
            groupBox2.Controls.Add(labelX2);
            groupBox2.Controls.Add(searchTextBoxX);
            groupBox2.Location = new System.Drawing.Point(3, 6);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(548, 138);
            groupBox2.TabIndex = 10;
            groupBox2.TabStop = false;
            groupBox2.Text = "过滤排序";
            // 
            // searchProductButItem
            // 
            searchProductButItem.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            searchProductButItem.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            searchProductButItem.Enabled = false;
            searchProductButItem.Location = new System.Drawing.Point(472, 100);
            searchProductButItem.Name = "searchProductButItem";
            searchProductButItem.Size = new System.Drawing.Size(70, 23);
            searchProductButItem.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                advSearchButItem});
            searchProductButItem.SubItemsExpandWidth = 25;
            searchProductButItem.TabIndex = 29;
            searchProductButItem.Text = "搜索";
            searchProductButItem.Click += new System.EventHandler(searchProductButItem_Click);
            // 
            // advSearchButItem
            // 
            advSearchButItem.GlobalItem = false;
            advSearchButItem.Name = "advSearchButItem";
            advSearchButItem.Text = "在当前结果中搜索";
            advSearchButItem.Click += new System.EventHandler(advSearchButItem_Click);
            // 
            // unSearchTextBoxX
            // 
            unSearchTextBoxX.Border.Class = "TextBoxBorder";
            unSearchTextBoxX.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            unSearchTextBoxX.Enabled = false;
            unSearchTextBoxX.ImeMode = System.Windows.Forms.ImeMode.On;
            unSearchTextBoxX.Location = new System.Drawing.Point(325, 100);
            unSearchTextBoxX.Name = "unSearchTextBoxX";
            unSearchTextBoxX.Size = new System.Drawing.Size(131, 23);
            unSearchTextBoxX.TabIndex = 28;
            unSearchTextBoxX.WatermarkText = "输入排除条件";
            unSearchTextBoxX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(unSearchTextBoxX_KeyPress);
            // 
            // labelX1
            // 
            labelX1.BackgroundStyle.Class = "";
            labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            labelX1.Location = new System.Drawing.Point(269, 100);
            labelX1.Name = "labelX1";
            labelX1.Size = new System.Drawing.Size(50, 23);
            labelX1.TabIndex = 27;
            labelX1.Text = "排除：";
            // 
            // enableSearchCBox
            // 
            enableSearchCBox.BackgroundStyle.Class = "";
            enableSearchCBox.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            enableSearchCBox.Location = new System.Drawing.Point(13, 100);
            enableSearchCBox.Name = "enableSearchCBox";
            enableSearchCBox.Size = new System.Drawing.Size(75, 23);
            enableSearchCBox.TabIndex = 26;
            enableSearchCBox.Text = "搜索条件";
            enableSearchCBox.CheckedChanged += new System.EventHandler(enableSearchCBox_CheckedChanged);
            // 
            // keyWordComboBox
            // 
            keyWordComboBox.DisplayMember = "Text";
            keyWordComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            keyWordComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            keyWordComboBox.FormattingEnabled = true;
            keyWordComboBox.ItemHeight = 17;
            keyWordComboBox.Items.AddRange(new object[] {
                comboItem4});
            keyWordComboBox.Location = new System.Drawing.Point(94, 66);
            keyWordComboBox.Name = "keyWordComboBox";
            keyWordComboBox.Size = new System.Drawing.Size(169, 23);
            keyWordComboBox.TabIndex = 25;
            keyWordComboBox.DropDown += new System.EventHandler(keyWordComboBox_DropDown);
            keyWordComboBox.SelectedIndexChanged += new System.EventHandler(keyWordComboBox_SelectedIndexChanged);
            // 
            // comboItem4
            // 
            comboItem4.Text = "显示全部";
            // 
            // labelX7
            // 
            labelX7.BackgroundStyle.Class = "";
            labelX7.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            labelX7.Location = new System.Drawing.Point(13, 66);
            labelX7.Name = "labelX7";
            labelX7.Size = new System.Drawing.Size(75, 23);
            labelX7.TabIndex = 24;
            labelX7.Text = "显示关键词";
            // 
            // labelX6
            // 
            labelX6.BackgroundStyle.Class = "";
            labelX6.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            labelX6.Location = new System.Drawing.Point(439, 33);
            labelX6.Name = "labelX6";
            labelX6.Size = new System.Drawing.Size(10, 23);
            labelX6.TabIndex = 23;
            labelX6.Text = "-";
            // 
            // maxPriceTextBoxX
            // 
            maxPriceTextBoxX.Border.Class = "TextBoxBorder";
            maxPriceTextBoxX.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            maxPriceTextBoxX.Enabled = false;
            maxPriceTextBoxX.Location = new System.Drawing.Point(455, 33);
            maxPriceTextBoxX.Name = "maxPriceTextBoxX";
            maxPriceTextBoxX.Size = new System.Drawing.Size(87, 23);
            maxPriceTextBoxX.TabIndex = 22;
            maxPriceTextBoxX.WatermarkText = "最高价格";
            maxPriceTextBoxX.TextChanged += new System.EventHandler(maxPriceTextBoxX_TextChanged);
            // 
            // minPriceTextBoxX
            // 
            minPriceTextBoxX.Border.Class = "TextBoxBorder";
            minPriceTextBoxX.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            minPriceTextBoxX.Enabled = false;
            minPriceTextBoxX.Location = new System.Drawing.Point(346, 33);
            minPriceTextBoxX.Name = "minPriceTextBoxX";
            minPriceTextBoxX.Size = new System.Drawing.Size(87, 23);
            minPriceTextBoxX.TabIndex = 21;
            minPriceTextBoxX.WatermarkText = "最低价格";
            minPriceTextBoxX.TextChanged += new System.EventHandler(minPriceTextBoxX_TextChanged);
            // 
            // enablePriceCBx
            // 
            enablePriceCBx.BackgroundStyle.Class = "";
            enablePriceCBx.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            enablePriceCBx.Location = new System.Drawing.Point(269, 33);
            enablePriceCBx.Name = "enablePriceCBx";
            enablePriceCBx.Size = new System.Drawing.Size(85, 23);
            enablePriceCBx.TabIndex = 20;
            enablePriceCBx.Text = "价格过滤";
            enablePriceCBx.CheckedChanged += new System.EventHandler(enablePriceCBx_CheckedChanged);
            // 
            // aliPayComboBoxEx
            // 
            aliPayComboBoxEx.DisplayMember = "Text";
            aliPayComboBoxEx.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            aliPayComboBoxEx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            aliPayComboBoxEx.FormattingEnabled = true;
            aliPayComboBoxEx.ItemHeight = 17;
            aliPayComboBoxEx.Items.AddRange(new object[] {
                comboItem1,
                comboItem2,
                comboItem3});
            aliPayComboBoxEx.Location = new System.Drawing.Point(94, 33);
            aliPayComboBoxEx.Name = "aliPayComboBoxEx";
            aliPayComboBoxEx.Size = new System.Drawing.Size(169, 23);
            aliPayComboBoxEx.TabIndex = 19;
            aliPayComboBoxEx.SelectedIndexChanged += new System.EventHandler(aliPayComboBoxEx_SelectedIndexChanged);
            // 
            // comboItem1
            // 
            comboItem1.Text = "显示所有商品信息";
            // 
            // comboItem2
            // 
            comboItem2.Text = "显示支付宝商品信息";
            // 
            // comboItem3
            // 
            comboItem3.Text = "显示非支付宝商品信息";
            // 
            // productTypelabelX
            // 
            productTypelabelX.BackgroundStyle.Class = "";
            productTypelabelX.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            productTypelabelX.Location = new System.Drawing.Point(13, 33);
            productTypelabelX.Name = "productTypelabelX";
            productTypelabelX.Size = new System.Drawing.Size(75, 23);
            productTypelabelX.TabIndex = 18;
            productTypelabelX.Text = "支付宝商品";
            // 
            // sortButX
            // 
            sortButX.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            sortButX.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            sortButX.Image = ((System.Drawing.Image)(resources.GetObject("sortButX.Image")));
            sortButX.Location = new System.Drawing.Point(488, 66);
            sortButX.Name = "sortButX";
            sortButX.Size = new System.Drawing.Size(54, 23);
            sortButX.TabIndex = 17;
            sortButX.Text = "递增";
            sortButX.Click += new System.EventHandler(sortButX_Click);
            // 
            // sortComboBoxEx
            // 
            sortComboBoxEx.DisplayMember = "Text";
            sortComboBoxEx.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            sortComboBoxEx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            sortComboBoxEx.FormattingEnabled = true;
            sortComboBoxEx.ItemHeight = 17;
            sortComboBoxEx.Location = new System.Drawing.Point(325, 66);
            sortComboBoxEx.Name = "sortComboBoxEx";
            sortComboBoxEx.Size = new System.Drawing.Size(157, 23);
            sortComboBoxEx.TabIndex = 14;
            sortComboBoxEx.SelectedIndexChanged += new System.EventHandler(sortComboBoxEx_SelectedIndexChanged);
            // 
            // labelX2
            // 
            labelX2.BackgroundStyle.Class = "";
            labelX2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            labelX2.Location = new System.Drawing.Point(269, 66);
            labelX2.Name = "labelX2";
            labelX2.Size = new System.Drawing.Size(35, 23);
            labelX2.TabIndex = 13;
            labelX2.Text = "排序:";
            // 
            // searchTextBoxX
            // 
            searchTextBoxX.Border.Class = "TextBoxBorder";
            searchTextBoxX.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            searchTextBoxX.ButtonCustom.Image = global::X.AliFaFa.UI.Properties.Resources.SearchEx;
            searchTextBoxX.ButtonCustom.Text = "高级";
            searchTextBoxX.ButtonCustom2.Text = "高级";
            searchTextBoxX.Enabled = false;
            searchTextBoxX.ImeMode = System.Windows.Forms.ImeMode.On;
            searchTextBoxX.Location = new System.Drawing.Point(94, 100);
            searchTextBoxX.Name = "searchTextBoxX";
            searchTextBoxX.Size = new System.Drawing.Size(169, 23);
            searchTextBoxX.TabIndex = 9;
            searchTextBoxX.WatermarkText = "输入搜索条件";
            searchTextBoxX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(searchTextBoxX_KeyPress);
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(postPlanbuttonX);
            groupBox1.Controls.Add(setPointPLanBut);
            groupBox1.Controls.Add(setKeyWordButX);
            groupBox1.Controls.Add(selectButX);
            groupBox1.Controls.Add(modifyPlanBut);
            groupBox1.Controls.Add(cleanPLanBut);
            groupBox1.Controls.Add(setBeginEndPLanBut);
            groupBox1.Controls.Add(setPLanBut);
            groupBox1.Location = new System.Drawing.Point(557, 6);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(288, 138);
            groupBox1.TabIndex = 9;
            groupBox1.TabStop = false;
            groupBox1.Text = "发布计划";
            // 
            // postPlanbuttonX
            // 
            postPlanbuttonX.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            postPlanbuttonX.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            postPlanbuttonX.Location = new System.Drawing.Point(254, 22);
            postPlanbuttonX.Name = "postPlanbuttonX";
            postPlanbuttonX.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(2);
            postPlanbuttonX.Size = new System.Drawing.Size(259, 90);
            postPlanbuttonX.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            postPlanbuttonX.TabIndex = 28;
            postPlanbuttonX.Text = "设置发布计划...";
            postPlanbuttonX.Visible = false;
            postPlanbuttonX.Click += new System.EventHandler(postPlanbuttonX_Click);
            // 
            // setPointPLanBut
            // 
            setPointPLanBut.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            setPointPLanBut.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            setPointPLanBut.Location = new System.Drawing.Point(17, 66);
            setPointPLanBut.Name = "setPointPLanBut";
            setPointPLanBut.Size = new System.Drawing.Size(103, 23);
            setPointPLanBut.TabIndex = 27;
            setPointPLanBut.Text = "固定发布时间";
            setPointPLanBut.Click += new System.EventHandler(setPointPLanButItem_Click);
            // 
            // setKeyWordButX
            // 
            setKeyWordButX.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            setKeyWordButX.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            setKeyWordButX.Location = new System.Drawing.Point(145, 100);
            setKeyWordButX.Name = "setKeyWordButX";
            setKeyWordButX.Size = new System.Drawing.Size(103, 23);
            setKeyWordButX.TabIndex = 26;
            setKeyWordButX.Text = "设置关键词...";
            setKeyWordButX.Click += new System.EventHandler(setKeyWordButX_Click);
            // 
            // selectButX
            // 
            selectButX.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            selectButX.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            selectButX.Command = selectItemsCmd;
            selectButX.Location = new System.Drawing.Point(17, 99);
            selectButX.Name = "selectButX";
            selectButX.Size = new System.Drawing.Size(103, 23);
            selectButX.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                selAllUnplanButItem,
                select0ItemBut,
                selHasNotPlanItem,
                select30ItemBut,
                select60ItemBut,
                select100ItemBut,
                select118ItemBut,
                selectItemtextBoxItem});
            selectButX.SubItemsExpandWidth = 25;
            selectButX.TabIndex = 25;
            selectButX.Text = "选择全部";
            selectButX.PopupOpen += new System.EventHandler(selectButX_PopupOpen);
            selectButX.Click += new System.EventHandler(selectButX_Click);
            // 
            // selectItemsCmd
            // 
            selectItemsCmd.Name = "selectItemsCmd";
            // 
            // selAllUnplanButItem
            // 
            selAllUnplanButItem.GlobalItem = false;
            selAllUnplanButItem.Name = "selAllUnplanButItem";
            selAllUnplanButItem.Text = "选择所有无计划项目";
            selAllUnplanButItem.Click += new System.EventHandler(selAllUnplanButItem_Click);
            // 
            // select0ItemBut
            // 
            select0ItemBut.GlobalItem = false;
            select0ItemBut.Name = "select0ItemBut";
            select0ItemBut.Tag = "0";
            select0ItemBut.Text = "取消选择";
            select0ItemBut.Click += new System.EventHandler(selectNumberItemBut_Click);
            // 
            // selHasNotPlanItem
            // 
            selHasNotPlanItem.BeginGroup = true;
            selHasNotPlanItem.GlobalItem = false;
            selHasNotPlanItem.Name = "selHasNotPlanItem";
            selHasNotPlanItem.Text = "针对无计划项目选择";
            selHasNotPlanItem.Click += new System.EventHandler(selHasNotPlanItem_Click);
            // 
            // select30ItemBut
            // 
            select30ItemBut.GlobalItem = false;
            select30ItemBut.Name = "select30ItemBut";
            select30ItemBut.Tag = "30";
            select30ItemBut.Text = "选择30条";
            select30ItemBut.Click += new System.EventHandler(selectNumberItemBut_Click);
            // 
            // select60ItemBut
            // 
            select60ItemBut.GlobalItem = false;
            select60ItemBut.Name = "select60ItemBut";
            select60ItemBut.Tag = "60";
            select60ItemBut.Text = "选择60条";
            select60ItemBut.Click += new System.EventHandler(selectNumberItemBut_Click);
            // 
            // select100ItemBut
            // 
            select100ItemBut.GlobalItem = false;
            select100ItemBut.Name = "select100ItemBut";
            select100ItemBut.Tag = "100";
            select100ItemBut.Text = "选择100条";
            select100ItemBut.Click += new System.EventHandler(selectNumberItemBut_Click);
            // 
            // select118ItemBut
            // 
            select118ItemBut.GlobalItem = false;
            select118ItemBut.Name = "select118ItemBut";
            select118ItemBut.Tag = "118";
            select118ItemBut.Text = "选择118条";
            select118ItemBut.Click += new System.EventHandler(selectNumberItemBut_Click);
            // 
            // selectItemtextBoxItem
            // 
            selectItemtextBoxItem.GlobalItem = false;
            selectItemtextBoxItem.Name = "selectItemtextBoxItem";
            selectItemtextBoxItem.WatermarkColor = System.Drawing.SystemColors.GrayText;
            selectItemtextBoxItem.WatermarkText = "输入需要选择的数目";
            selectItemtextBoxItem.LostFocus += new System.EventHandler(selectItemtextBoxItem_LostFocus);
            // 
            // modifyPlanBut
            // 
            modifyPlanBut.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            modifyPlanBut.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            modifyPlanBut.Location = new System.Drawing.Point(17, 66);
            modifyPlanBut.Name = "modifyPlanBut";
            modifyPlanBut.Size = new System.Drawing.Size(103, 23);
            modifyPlanBut.TabIndex = 5;
            modifyPlanBut.Text = "调整发布计划";
            modifyPlanBut.Click += new System.EventHandler(modifyPlanBut_Click);
            // 
            // cleanPLanBut
            // 
            cleanPLanBut.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            cleanPLanBut.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            cleanPLanBut.Location = new System.Drawing.Point(145, 66);
            cleanPLanBut.Name = "cleanPLanBut";
            cleanPLanBut.Size = new System.Drawing.Size(103, 23);
            cleanPLanBut.TabIndex = 3;
            cleanPLanBut.Text = "重置发布计划";
            cleanPLanBut.Click += new System.EventHandler(cleanPLanBut_Click);
            // 
            // setBeginEndPLanBut
            // 
            setBeginEndPLanBut.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            setBeginEndPLanBut.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            setBeginEndPLanBut.Location = new System.Drawing.Point(145, 33);
            setBeginEndPLanBut.Name = "setBeginEndPLanBut";
            setBeginEndPLanBut.Size = new System.Drawing.Size(103, 23);
            setBeginEndPLanBut.TabIndex = 1;
            setBeginEndPLanBut.Text = "固定起止时间";
            setBeginEndPLanBut.Click += new System.EventHandler(setBeginEndPLanBut_Click);
            // 
            // setPLanBut
            // 
            setPLanBut.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            setPLanBut.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            setPLanBut.Location = new System.Drawing.Point(17, 33);
            setPLanBut.Name = "setPLanBut";
            setPLanBut.Size = new System.Drawing.Size(103, 23);
            setPLanBut.TabIndex = 0;
            setPLanBut.Text = "固定时间间隔";
            setPLanBut.Click += new System.EventHandler(setPLanBut_Click);
            // 
            // productInfoPanel
            // 
            productInfoPanel.Controls.Add(aliProductCtrl);
            productInfoPanel.Controls.Add(buttonX1);
            productInfoPanel.Controls.Add(buttonX8);
            productInfoPanel.Controls.Add(buttonX7);
            productInfoPanel.Controls.Add(hiddenProductInfo);
            productInfoPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            productInfoPanel.Location = new System.Drawing.Point(10, 0);
            productInfoPanel.Name = "productInfoPanel";
            productInfoPanel.Size = new System.Drawing.Size(415, 460);
            productInfoPanel.TabIndex = 1;
            productInfoPanel.SizeChanged += new System.EventHandler(productInfoPanel_SizeChanged);
            // 
            // aliProductCtrl
            // 
            aliProductCtrl.Dock = System.Windows.Forms.DockStyle.Bottom;
            aliProductCtrl.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            aliProductCtrl.ID = 0;
            aliProductCtrl.Location = new System.Drawing.Point(0, -6);
            aliProductCtrl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            aliProductCtrl.Name = "aliProductCtrl";
            aliProductCtrl.Size = new System.Drawing.Size(415, 466);
            aliProductCtrl.TabIndex = 9;
            // 
            // buttonX1
            // 
            buttonX1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            buttonX1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            buttonX1.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            buttonX1.Image = global::X.AliFaFa.UI.Properties.Resources.deleteSmallBut;
            buttonX1.Location = new System.Drawing.Point(371, 422);
            buttonX1.Name = "buttonX1";
            buttonX1.Size = new System.Drawing.Size(32, 32);
            buttonX1.TabIndex = 8;
            buttonX1.Tooltip = "删除商品信息";
            buttonX1.Visible = false;
            // 
            // buttonX8
            // 
            buttonX8.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            buttonX8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            buttonX8.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            buttonX8.Image = global::X.AliFaFa.UI.Properties.Resources.FlashSmall;
            buttonX8.Location = new System.Drawing.Point(333, 422);
            buttonX8.Name = "buttonX8";
            buttonX8.Size = new System.Drawing.Size(32, 32);
            buttonX8.TabIndex = 7;
            buttonX8.Tooltip = "更新商品信息";
            buttonX8.Visible = false;
            // 
            // buttonX7
            // 
            buttonX7.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            buttonX7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            buttonX7.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            buttonX7.Image = global::X.AliFaFa.UI.Properties.Resources.EditButSmall;
            buttonX7.Location = new System.Drawing.Point(295, 422);
            buttonX7.Name = "buttonX7";
            buttonX7.Size = new System.Drawing.Size(32, 32);
            buttonX7.TabIndex = 6;
            buttonX7.Tooltip = "编辑产品信息";
            buttonX7.Visible = false;
            // 
            // hiddenProductInfo
            // 
            hiddenProductInfo.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            hiddenProductInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            hiddenProductInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            hiddenProductInfo.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            hiddenProductInfo.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
            hiddenProductInfo.HoverImage = global::X.AliFaFa.UI.Properties.Resources.closeActiveSmallBut;
            hiddenProductInfo.Image = global::X.AliFaFa.UI.Properties.Resources.closeSmallBut;
            hiddenProductInfo.Location = new System.Drawing.Point(386, 6);
            hiddenProductInfo.Name = "hiddenProductInfo";
            hiddenProductInfo.PressedImage = global::X.AliFaFa.UI.Properties.Resources.closeActiveSmallBut;
            hiddenProductInfo.Size = new System.Drawing.Size(17, 17);
            hiddenProductInfo.TabIndex = 1;
            hiddenProductInfo.Tooltip = "隐藏商品信息面板";
            hiddenProductInfo.Click += new System.EventHandler(hiddenProductInfo_Click);
            // 
            // pictureBox2
            // 
            pictureBox2.Dock = System.Windows.Forms.DockStyle.Left;
            pictureBox2.Image = global::X.AliFaFa.UI.Properties.Resources.hlineSpce;
            pictureBox2.Location = new System.Drawing.Point(0, 0);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new System.Drawing.Size(10, 460);
            pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            pictureBox2.TabIndex = 0;
            pictureBox2.TabStop = false;
            // 
            // showPlanKeyWordCmd
            // 
            showPlanKeyWordCmd.Name = "showPlanKeyWordCmd";
            showPlanKeyWordCmd.Executed += new System.EventHandler(showPlanKeyWordCmd_Executed);
            // 
            // styleManager1
            // 
            styleManager1.ManagerStyle = DevComponents.DotNetBar.eStyle.Office2007Blue;
            // 
            // MainForm
            // 
            ClientSize = new System.Drawing.Size(1276, 539);
            Controls.Add(panel1);
            Controls.Add(menuBar);
            Controls.Add(stateBar);
            Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "MainForm";
            Text = "阿里发发";
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            Load += new System.EventHandler(MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(menuBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stateBar)).EndInit();
            panel1.ResumeLayout(false);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(contextMenuBar1)).EndInit();
            planPanel.ResumeLayout(false);
            reportPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            toolPanel.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            productInfoPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).EndInit();
            ResumeLayout(false);
        }
    }
}
