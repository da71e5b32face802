/*
 * Finds where a logged-in seller's offers appear in the marketplace keyword search and stores one
 * ranking row for each keyword check. A caller polls BeginUpRankings. Each call made after the
 * pacing interval takes the next keyword from a queue, refilled from the product manager, and
 * hands it to a thread-pool worker that pages through results with GetRankingEx. The result is
 * raised through OnGetRankings, whose handler is subscribed in the constructor and writes it
 * through the shared table adapter. Stored rows are read back by keyword and day, or by product
 * id.
 */
using System;
using System.Collections.Generic;
using X.AliFaFa.Data;
using X.AliFaFa.Data.Ranking;
using X.AliFaFa.Data.AliProductDataSetTableAdapters;
using log4net;
using System.Threading;
using System.Data.OleDb;
using X.AliFaFa.Funcs.WebRequestBase;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using X.AliFaFa.Data.AliProduct;


namespace X.AliFaFa.Funcs.Ranking
{
    /// <summary>
    /// 排名查询类
    /// </summary>
    public class RankingSearcher
    {
        #region - 初始化 -


        readonly ILog log;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="connstr">数据库连接字符串，用于存储每天排名信息</param>
        public RankingSearcher(string connstr)
        {
            // The logger is named after the concrete runtime type, so subclasses log under their
            // own name.
            log = LogManager.GetLogger(GetType());
            // One adapter, bound to the given OleDb connection string, serves every read and also
            // the inserts made by the ranking handler, which can run on thread-pool workers; each
            // use holds the adapter's lock, so overlapping workers and UI reads take turns.
            rankingAd = new RankingTableAdapter()
                            {
                                Connection = new OleDbConnection(connstr)
                            };

            // Subscribing here means every successful result that GetRanking raises is saved,
            // whoever else listens to the event.
            OnGetRankings += RankingSearcher_OnGetRankings;

            // MinValue makes the first BeginUpRankings call pass the interval check at once.
            LastUpTime = DateTime.MinValue;
        }

        /// <summary>
        /// Time of the last call that actually queued a keyword. Calls that return early leave it
        /// unchanged.
        /// </summary>
        public DateTime LastUpTime { get; private set; }

        /// <summary>
        /// 获得某个关键词排名
        /// </summary>
        /// <param name="keyWord"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        public List<RankingInfo> GetRankingInfos(string keyWord, DateTime date)
        {
            List<RankingInfo> infos = new List<RankingInfo>(13);

            // The day is passed as the range from its midnight to the next midnight, so a time of
            // 15:30 and a time of 08:00 on the same day select the same rows.
            AliProductDataSet.RankingDataTable dt;
            lock (rankingAd) dt = rankingAd.GetDataByKeyWord(keyWord, date.Date, date.Date.AddDays(1));
            // When nothing matches, an empty list is returned, never null.
            if (dt == null || dt.Rows.Count == 0)
            {
                return infos;
            }

            foreach (AliProductDataSet.RankingRow row in dt.Rows)
            {
                RankingInfo info = ConvertRowToInfo(row);
                if (info != null)
                    infos.Add(info);
            }

            return infos;
        }

        #endregion

        #region - 通知 -

        /// <summary>
        /// 状态通知
        /// </summary>
        public event StateMessageHandle OnStateMessage;

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        protected void SetStateMessage(string msg)
        {
            if (OnStateMessage != null)
            {
                OnStateMessage(this, msg);
            }
        }

        #endregion

        #region - 更新排名信息 -

        /// <summary>
        /// 开始后台更新关键词排名
        /// </summary>
        /// <remarks>
        /// 用于系统后台自动更新排名，会在一定时间内更新所有关键词，该方法用于自动调用和监视
        /// </remarks>
        public void BeginUpRankings()
        {
            // Meant to be called repeatedly, for example from a timer. At most one keyword is
            // started per interval, and the interval is sized so that the whole keyword list
            // cycles in about five minutes.
            DateTime now = DateTime.Now;
            TimeSpan elapsed = now - LastUpTime;
            if (elapsed < this.upInterval) //间隔时间内不检测
            {
                return;
            }

            // The queue is refilled only once it runs dry. The interval then becomes five minutes
            // divided by the keyword count: 10 keywords give 30 seconds between starts, and an
            // empty list keeps five minutes.
            if (KeyWords.Count == 0)
            {
                List<string> keyWords = AliFaFaManager.Manager.ProductManager.GetKeyWords();
                KeyWords.AddRange(keyWords);
                var fiveMinutes = new TimeSpan(0, 0, 5, 0);
                this.upInterval = KeyWords.Count == 0 ? fiveMinutes : new TimeSpan(fiveMinutes.Ticks / KeyWords.Count);
            }

            if (KeyWords.Count == 0)
            {
                return;
            }

            // The login check comes before dequeuing, so no keyword is lost while nobody is logged
            // in.
            string aliName = AliFaFaManager.Manager.LoginedUser.AliName;
            if (string.IsNullOrEmpty(aliName))
                return;

            // The keyword is removed before the worker runs. A keyword whose lookup fails is
            // therefore not tried again until the next refill.
            string keyword = KeyWords[0];
            //标记为已处理
            KeyWords.RemoveAt(0);

            // An empty keyword is dropped without updating LastUpTime, so the next call moves
            // straight on to the following keyword.
            if (string.IsNullOrEmpty(keyword))
                return;

            //----------组装信息-------------
            UpRankingParam param = new UpRankingParam() { AliName = aliName, KeyWord = keyword };

            // The worker receives its own parameter object and does not touch the KeyWords list.
            ThreadPool.QueueUserWorkItem(UpKeyWordRankings, param);

            LastUpTime = now;
        }

        /// <summary>
        /// 更新某个关键词
        /// </summary>
        /// <param name="state"></param>
        protected void UpKeyWordRankings(object state)
        {
            //读取关键词
            UpRankingParam param = state as UpRankingParam;
            // Any state that is not an UpRankingParam is logged and ignored.
            if (param == null)
            {
                log.Error("开始更新关键词排名，但是参数为空");
                return;
            }

            log.Debug("开始更新关键词" + param.KeyWord + "排名");

            // Everything is caught here because an exception escaping a thread-pool callback would
            // end the process. A network or parsing error for one keyword is only logged, and
            // nothing is saved for it.
            try
            {
                GetRanking(param.KeyWord, param.AliName);
            }
            catch (Exception ex)
            {
                log.Error("更新关键词" + param.KeyWord + "时发生了错误；" + ex.Message, ex);
            }

            log.Debug("关键词" + param.KeyWord + "排名更新结束");
        }

        #endregion

        #region - 数据转换 -

        /// <summary>
        /// Copies a stored row into a RankingInfo, turning null Title and Url columns into empty
        /// strings. Returns null for a null row.
        /// </summary>
        protected static RankingInfo ConvertRowToInfo(AliProductDataSet.RankingRow row)
        {
            if (row == null)
            {
                return null;
            }
            return new RankingInfo
            {
                Date = row.UpDate,
                ID = row.ID,
                KeyWord = row.KeyWord,
                Title = row.IsTitleNull() ? string.Empty : row.Title,
                Top = row.Top,
                Url = row.IsUrlNull() ? string.Empty : row.Url
            };
        }

        /// <summary>
        /// 获得某个关键词的排名信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<RankingInfo> GetRankingInfos(int id)
        {
            //开始遍历
            List<RankingInfo> infos = new List<RankingInfo>(13);

            // Id 0 is what not-found results and product URLs without a numeric id carry, so it is
            // not queried and an empty list comes back.
            if (id == 0)
            {
                return infos;
            }

            AliProductDataSet.RankingDataTable dt;
            lock (rankingAd) dt = rankingAd.GetDataByID(id);
            foreach (AliProductDataSet.RankingRow row in dt.Rows)
            {
                RankingInfo info = ConvertRowToInfo(row);
                if (info != null)
                    infos.Add(info);
            }

            return infos;
        }

        #endregion

        #region - 数据库操作 -

        public List<string> GetKeywords()
        {
            lock (rankingAd) return rankingAd.GetKeyWordsEx();
        }

        #endregion

        #region - 私有变量 -

        readonly RankingTableAdapter rankingAd;
        /// <summary>
        /// Keywords waiting for BeginUpRankings. They are taken from the front, and the list is
        /// refilled only when it is empty.
        /// </summary>
        protected List<string> KeyWords = new List<string>(13);
        /// <summary>
        /// Minimum pause between keyword starts. It starts at five minutes and is recomputed on
        /// every refill.
        /// </summary>
        protected TimeSpan upInterval = new TimeSpan(0, 0, 5, 0);

        #endregion

        #region - 排名处理 -

        /// <summary>
        /// Inserts one new row for each successful result, including not-found results whose Top is
        /// negative. Arguments with Success false are skipped. It runs on whichever thread raised
        /// the event, which is a thread-pool worker when the lookup was started by BeginUpRankings.
        /// </summary>
        void RankingSearcher_OnGetRankings(object sender, RankingInfoEventArgs e)
        {
            if (!e.Success)
            {
                return;
            }

            // A fresh table holding only this Added row makes Update issue a single insert.
            AliProductDataSet.RankingDataTable dataTable = new AliProductDataSet.RankingDataTable();
            AliProductDataSet.RankingRow row = dataTable.NewRow() as AliProductDataSet.RankingRow;
            if (row == null) return;

            row.KeyWord = e.Info.KeyWord;
            row.Title = e.Info.Title;
            row.Url = e.Info.Url;
            row.UpDate = e.Info.Date;
            row.Top = e.Info.Top;
            row.ID = e.Info.ID;
            dataTable.Rows.Add(row);

            lock (rankingAd) rankingAd.Update(dataTable);
        }
        /// <summary>
        /// 排名获取通知
        /// </summary>
        public event GetRankingsHandle OnGetRankings;

        /// <summary>
        /// Code page 0 selects the system's default ANSI encoding. The keyword's bytes therefore
        /// follow the machine's locale before they are percent-encoded into the search URL.
        /// </summary>
        protected static string GetUrl(string keyword)
        {
            keyword = HttpUtility.UrlEncode(keyword, Encoding.GetEncoding(0));
            return string.Format(@"http://search.china.alibaba.com/search/offer_search.htm?keywords={0}", keyword);
        }
        /// <summary>
        /// 最大页码数，当关键字尚未找到时最大页数
        /// </summary>
        public static int StopPageCount = 5;

        /// <summary>
        /// Scans one results page. Every div with class info counts as one listing, and itemCount
        /// is shared by ref across pages, so Top is the overall position: the 3rd listing on page 2
        /// after 40 listings on page 1 gives 43. Returns the first listing whose publisher matches
        /// aliName. Otherwise it returns null and sets nextUrl to the next-page link, or leaves
        /// nextUrl empty.
        /// </summary>
        protected static RankingInfo ParseRankingPage(string page, string keyWord, string aliName, int curPage, ref int itemCount, out string nextUrl)
        {
            nextUrl = string.Empty;

            // The lazy match stops at the first "</div" after the opening tag. The title and the
            // publisher link must therefore come before any inner closing div.
            Match listing = Regex.Match(page, "<div class=\"info\">.*?</div", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (listing.Success == false)
            {
                return null;
            }

            Regex regex = new Regex("<a.*?href=\"(?<ProductUrl>.*?)\".*?>(?<Title>.*?)</a>.*?发布者:.*?<a href=\"http://(?<AliUrl>.*?)\"", RegexOptions.IgnoreCase | RegexOptions.Singleline);

            while (listing.Success)
            {
                // The listing is counted before the pattern test, so listings that do not match
                // still take up a position.
                itemCount++;
                Match match = regex.Match(listing.Value);
                if (match.Success)
                {
                    string title = WebRequestProcess.StripHTML(match.Groups["Title"].Value);

                    string curAliName = GetAliName(match.Groups["AliUrl"].Value);

                    // Seller names are compared ignoring case.
                    if (string.Compare(aliName, curAliName, true) == 0)
                    {
                        string productUrl = match.Groups["ProductUrl"].Value.Trim();
                        string productID = AliProductInfo.ParseProductIDByUrl(productUrl);
                        int id;
                        // A product URL without a numeric id stores ID 0.
                        if (!int.TryParse(productID, out id))
                        {
                            id = 0;
                        }
                        var info = new RankingInfo()
                                       {
                                           Top = itemCount,
                                           Title = title,
                                           Url = productUrl,
                                           Date = DateTime.Now,
                                           KeyWord = keyWord,
                                           ID = id
                                       };

                        return info;
                    }
                }

                listing = listing.NextMatch();
            }

            // curPage holds the page just parsed, so the next page is the anchor whose text is
            // exactly "[n+1]", for example [2] after page 1. This increment is local to this call.
            curPage++;
            string nextPageLabel = string.Format("[{0}]", curPage);
            for (Match match = Regex.Match(page, "<a.*?>(?<Page>.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Multiline);
                 match.Success;
                 match = match.NextMatch())
            {
                if (string.Compare(match.Groups["Page"].Value, nextPageLabel) != 0)
                {
                    continue;
                }

                // If that anchor has no href, the method returns with nextUrl empty, which ends
                // the search.
                Match mUrl = Regex.Match(match.Value, @"href=\""(?<Url>.*?)\""", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Multiline);
                if (mUrl.Success == false)
                {
                    return null;
                }

                nextUrl = mUrl.Groups["Url"].ToString();

                break;
            }
            return null;
        }

        /// <summary>
        /// Fetches result pages from the keyword's search URL until one of three things happens:
        /// the seller's listing is found, there is no next-page link, or StopPageCount pages have
        /// been read. When the listing is not found, Top is the negated count of listings scanned,
        /// for example -120 after 120 listings, and only the keyword, date and Top are set.
        /// </summary>
        public static RankingInfo GetRankingEx(string KeyWord, string aliName)
        {

            string url = GetUrl(KeyWord);
            int curPage = 0;
            int itemCount = 0;
            while (true)
            {
                WebRequestProcess requestProcess = new WebRequestProcess();
                WebResponse response = requestProcess.GetResponse(url, null);

                string page;
                try
                {
                    page = WebRequestProcess.GetResponseString(response);
                }
                finally
                {
                    response.Close();
                }
                // curPage now counts the pages read, so the first call to ParseRankingPage
                // receives 1.
                curPage++;

                string nextUrl;
                RankingInfo info = ParseRankingPage(page, KeyWord, aliName, curPage, ref itemCount, out nextUrl);

                if (info != null)
                {
                    return info;
                }

                if (string.IsNullOrEmpty(nextUrl) || curPage >= StopPageCount)
                {
                    return new RankingInfo() { KeyWord = KeyWord, Date = DateTime.Now, Top = -1 * itemCount };
                }
                url = nextUrl;
            }
        }

        /// <summary>
        /// Runs the whole search synchronously on the calling thread and reports the result with
        /// Success always true. If the lookup throws, the exception reaches the caller before any
        /// event is raised, so nothing is stored.
        /// </summary>
        public void GetRanking(string KeyWord, string aliName)
        {
            var rankingInfo = GetRankingEx(KeyWord, aliName);

            if (OnGetRankings == null)
            {
                return;
            }

            RankingInfoEventArgs e = new RankingInfoEventArgs
            {
                Success = true,
                Info = rankingInfo,
                Message = string.Format("关键词{0}排名{1}", KeyWord, rankingInfo.Top)
            };

            OnGetRankings(this, e);
        }

        /// <summary>
        /// Takes a host-and-path string and returns the seller name it holds. The name is either
        /// the part before cn.alibaba.com or the page name in an athena or company/detail path, so
        /// abc.cn.alibaba.com/ gives abc. Returns an empty string when none of the three forms
        /// matches.
        /// </summary>
        protected static string GetAliName(string aliUrl)
        {
            Match m = Regex.Match(aliUrl, "(?<AliName>.*?).cn.alibaba.com", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (m.Success)
            {
                return m.Groups["AliName"].Value.Trim();
            }
            //尝试一种特殊地址
            m = Regex.Match(aliUrl, @"company.china.alibaba.com/athena/(?<AliName>.*?).html");
            if (m.Success)
            {
                return m.Groups["AliName"].Value.Trim();
            }

            m = Regex.Match(aliUrl, @"china.alibaba.com/company/detail/(?<AliName>.*?).html");
            if (m.Success)
            {
                return m.Groups["AliName"].Value.Trim();
            }

            return "";
        }

        protected static string GetSearchRank(string context)
        {
            int begin = context.IndexOf("<form name=\"batchForm\">", StringComparison.OrdinalIgnoreCase);
            if (begin == -1)
            {
                throw new ApplicationException("未找到搜索内容开始部分");
            }

            int end = context.IndexOf("</form>", begin, StringComparison.OrdinalIgnoreCase);
            if (end == -1)
            {
                throw new ApplicationException("未找到搜索内容结尾部分");
            }

            return context.Substring(begin, end - begin);
        }

        #endregion

        public delegate void GetRankingsHandle(object sender, RankingInfoEventArgs e);

    }
}
