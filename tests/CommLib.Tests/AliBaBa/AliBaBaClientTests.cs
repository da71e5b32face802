using System;
using System.Collections.Generic;
using System.Linq;
using X.CommLib.AliBaBa.AliBaBaCn.AliBaBaBaManagent;
using X.CommLib.AliBaBa.AliBaBaCn.AliBaBaWebSite;
using X.CommLib.AliBaBa.Commons.UserCodes;
using X.CommLib.Net.WebRequestHelper;
using Xunit;

namespace CommLib.Tests.AliBaBa
{
    /// <summary>
    /// The marketplace client library against the stand-in site and its data file (stubs/site/site.json).
    /// </summary>
    public class AliBaBaClientTests : IClassFixture<SiteFixture>
    {
        /// <summary>
        /// The fixture is not stored. The IClassFixture interface is what makes xUnit start the
        /// site, and set the proxy, before these tests run.
        /// </summary>
        public AliBaBaClientTests(SiteFixture site)
        {
        }

        /// <summary>
        /// The result is the cookie string that the other calls take; the code parser is given a
        /// null form.
        /// </summary>
        private static string Login(string name, string pass)
        {
            return LoginAliBaBaLite.LoginAlibaba(name, pass, new UserInputCodeParser((System.Windows.Forms.Form)null));
        }

        /// <summary>
        /// Page 1 returns the page count, which then bounds the loop over the remaining pages, each
        /// of which appends to the same list. Each later page must report the same count. With a
        /// count of 4, pages 2, 3 and 4 are read after page 1; with a count of 0 or 1 the loop does
        /// not run.
        /// </summary>
        private static List<ProductsManagerLite.ProductInfo> BackOffice(string cookies, out uint pages)
        {
            var manager = new ProductsManagerLite(cookies);
            var infos = new List<ProductsManagerLite.ProductInfo>();
            pages = manager.GetProductInfos(1, 0, ref infos);
            for (uint page = 2; page <= pages; page++)
            {
                Assert.Equal(pages, manager.GetProductInfos(page, 0, ref infos));
            }
            return infos;
        }

        [Fact]
        public void SignsInAKnownAccountAndRefusesAWrongPassword()
        {
            // A good login yields a cookie starting with ali_session=. A wrong password and an
            // unknown name both throw, and only the wrong password's message is checked.
            Assert.StartsWith("ali_session=", Login("acmetools", "acme123"));
            var error = Assert.Throws<ApplicationException>(() => Login("acmetools", "wrong"));
            Assert.Contains("账号或密码错误", error.Message);
            Assert.Throws<ApplicationException>(() => Login("nobody", "acme123"));
        }

        [Fact]
        public void ARepostIsRecordedAndUnknownIdsOrNoSessionFail()
        {
            string cookies = Login("hztools", "hz2024");
            var result = new ProductPosterLite(cookies).Repost("510003");
            Assert.True(result.Success);
            Assert.Null(result.Error);
            Assert.Contains("您选择的信息重发成功", result.Message);

            // another seller's product, a made-up id and no session are all refused
            foreach (var failed in new[]
            {
                new ProductPosterLite(cookies).Repost("1001001"),
                new ProductPosterLite(cookies).Repost("42"),
                new ProductPosterLite(null).Repost("510003")
            })
            {
                Assert.False(failed.Success);
                // A refused repost still returns a result rather than throwing: Success is false,
                // and Error carries the same text as Message.
                Assert.Equal(failed.Message, failed.Error.Message);
            }

            // the back office shows the one repost with its time
            string page = WebRequestCtrl.GetWebContent("http://china.alibaba.com/offer/manage.htm?beginPage=1", null, ref cookies);
            // By default '.' does not match a newline, so the id cell and the reposted cell must
            // share one line. The date is followed by a space, so a time must come after it.
            Assert.Matches("<td class=\"id\">510003</td>.*<td class=\"reposted\">" + DateTime.Now.ToString("yyyy-MM-dd "), page);
            Assert.Contains("今日已重发1条", page);
        }

        [Fact]
        public void RepostsPastTheDailyCapAreRefused()
        {
            var poster = new ProductPosterLite(Login("acmetools", "acme123"));
            // The ids run from 1001001 to 1001011, eleven in all. Exactly ten succeed and the last
            // is refused, so the first ten are the ones that went through.
            var results = Enumerable.Range(0, 11).Select(i => poster.Repost((1001001 + i).ToString())).ToList();
            Assert.Equal(10, results.Count(r => r.Success));
            var refused = results.Last();
            Assert.False(refused.Success);
            Assert.Contains("累计已重发", refused.Message);
            Assert.Contains("重发上限", refused.Message);
        }

        [Fact]
        public void ReadsTheBackOfficeAndTheRecommendedOffers()
        {
            string cookies = Login("acmetools", "acme123");
            uint pages;
            var infos = BackOffice(cookies, out pages);
            // The four back-office pages together hold 20 products. The recommended list must be
            // exactly ids 1001001, 1001005, 1001009, 1001013 and 1001017, in that order.
            Assert.Equal(4u, pages);
            Assert.Equal(20, infos.Count);
            var first = infos[0];
            Assert.Equal(1001001, first.Id);
            Assert.Equal("8.00", first.Price);
            Assert.Equal(1, first.Star);
            Assert.Equal(new DateTime(2027, 1, 1), first.OverTime);
            Assert.Equal(new List<int> { 1001001, 1001005, 1001009, 1001013, 1001017 },
                new RecommendManagerLite(cookies).GetRecommandProductOffices());
            // A session the site does not know makes the very first page read throw.
            Assert.Throws<ApplicationException>(() => BackOffice("ali_session=none", out pages));
        }

        [Fact]
        public void PagesThroughAShopList()
        {
            var titles = new List<string>();
            // The loop starts with a count of 1 so that page 1 is fetched. ParseProductPageCount
            // then raises pageCount to 4, and the loop continues up to that page.
            int pageCount = 1;
            for (int page = 1; page <= pageCount; page++)
            {
                // Each page is fetched with empty cookies, that is, as a visitor who is not signed
                // in.
                string cookies = string.Empty;
                string html = WebRequestCtrl.GetWebContent(ProductGetterLite.GetProductPageUrl("acmetools", page), null, ref cookies);
                int productCount;
                ProductGetterLite.ParseProductPageCount(html, out pageCount, out productCount);
                Assert.Equal(20, productCount);
                var infos = ProductGetterLite.ParseProducts(ProductGetterLite.GetProductsListContent(html));
                // Pages 1 to 3 list 6 products each and page 4 lists 2, which makes 20 and matches
                // productCount. The later check for 20 distinct titles shows that no product
                // appears on two pages.
                Assert.Equal(page < 4 ? 6 : 2, infos.Length);
                titles.AddRange(infos.Select(i => i.Title));
                if (page == 1)
                {
                    Assert.Equal("http://detail.china.alibaba.com/buyer/offerdetail/1001001.html", infos[0].Url);
                    Assert.Equal("http://img.china.alibaba.com/img/1001001.gif", infos[0].ImgUrl);
                    Assert.True(infos[0].IsAlipay);
                    Assert.False(infos[2].IsAlipay);
                }
            }
            Assert.Equal(4, pageCount);
            Assert.Equal(20, titles.Distinct().Count());
        }
    }
}
