/*
 * Lists the keyword rankings stored by RankingSearcher for one day: one keyword, or every stored
 * keyword when it is empty. The background searcher itself stays switched off (AliFaFaManager);
 * with no running searcher a reader over the user database is made here.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using X.AliFaFa.Data.Ranking;
using X.AliFaFa.Funcs;
using X.AliFaFa.Funcs.Ranking;

namespace X.AliFaFa.UI.Ranking
{
    /// <summary>
    /// 关键词排名
    /// </summary>
    public partial class RankingForm : Form
    {
        public RankingForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 显示指定关键词（空为所有关键词）在指定日期的排名
        /// </summary>
        public static void ShowRankings(string keyWord, DateTime date)
        {
            var searcher = AliFaFaManager.Manager.Rankings ?? new RankingSearcher(AliFaFaPath.GetUserDataConnectString());
            var words = string.IsNullOrEmpty(keyWord) ? searcher.GetKeywords() : new List<string> {keyWord};
            var form = new RankingForm();
            form.Text = string.Format("关键词排名 {0:yyyy-MM-dd}", date);
            foreach (var word in words)
            {
                foreach (RankingInfo info in searcher.GetRankingInfos(word, date))
                {
                    var item = new ListViewItem(new[] {info.KeyWord, info.Top.ToString(), info.Title, info.Date.ToString("HH:mm:ss")});
                    form.rankingListView.Items.Add(item);
                }
            }
            form.Show();
        }
    }
}
