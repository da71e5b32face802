using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using X.AliFaFa.Data.AliProduct;
using X.AliFaFa.Data.Plans;
using X.AliFaFa.Funcs;
using X.AliFaFa.Funcs.AliProduct;
using X.AliFaFa.Funcs.AliProducts;
using X.AliFaFa.Funcs.Reporst;
using X.CommLib.AliBaBa.AliBaBaCn.AliBaBaBaManagent;
using Xunit;

namespace Funcs.Tests
{
    /// <summary>
    /// The product jobs: list fetch and store, keywords, plans, chart, thumbnails, class and back-office info.
    /// </summary>
    public class ProductTests
    {
        /// <summary>
        /// Read through the singleton on every use instead of being cached, so each test sees the
        /// product manager its own Session left behind.
        /// </summary>
        private static AliProductManager Pm { get { return AliFaFaManager.Manager.ProductManager; } }

        /// <summary>
        /// Runs one list fetch to its end and returns the request's collected products. The
        /// optional request lets a caller run the same instance more than once.
        /// </summary>
        private static List<AliProductInfo> Fetch(string name, bool international, AliProductsWebRequest request = null)
        {
            request = request ?? new AliProductsWebRequest();
            AliProductListEventArgs end = null;
            // ProductListPage events come once per page, so any other state is taken as the end;
            // only Finished passes the assertion below.
            request.OnAliProductsList += (s, e) => { if (e.State != AliProductListState.ProductListPage) end = e; };
            request.BeginEnumProducts(name, international);
            Env.Wait(() => end != null);
            Assert.Equal(AliProductListState.Finished, end.State);
            return request.ProductInfos;
        }

        private static Plan NewPlan(int id, TimeSpan time)
        {
            return new Plan { ID = id, TimePoint = time };
        }

        [Fact]
        public void DomesticListIsFetchedAndStoredAndALaterListReplacesIt()
        {
            Env.Session("hztools", "hz2024");
            List<AliProductInfo> fetched = Fetch("hztools", false);
            List<AliProductInfo> updated = null;
            Pm.OnAliProductInfoUpdated += (s, infos) => updated = infos;
            // UpdateAliProducts stores the list and raises OnAliProductInfoUpdated with all six
            // products.
            Pm.UpdateAliProducts(fetched);
            Assert.Equal(6, Pm.GetAliProductCount());
            Assert.Equal(6, updated.Count);
            Assert.Equal("恒正 扳手 8寸", Pm.GetAliProductInfo(510001).Title);
            Assert.Equal(6, Pm.GetAllProductTable().Rows.Count);

            // An update replaces the stored list: a product missing from the new list is removed.
            Pm.UpdateAliProducts(fetched.Where(p => p.ID != 510001).ToList());
            Assert.Null(Pm.GetAliProductInfo(510001));
            Assert.Equal(5, Pm.GetAliProductCount());
        }

        [Fact]
        public void InternationalProductAndSellingListsAreFetchedAndStored()
        {
            Env.Session("acmeglobal", "global123");
            Pm.UpdateAliProducts(Fetch("acmeglobal", true));
            // An international fetch combines two lists, products and selling offers, here 12 plus
            // 5.
            Assert.Equal(12 + 5, Pm.GetAliProductCount());
            Assert.Equal("Chrome Vanadium Adjustable Wrench 8 inch", Pm.GetAliProductInfo(2001001).Title);
            Assert.Equal("Selling Adjustable Wrenches Wholesale", Pm.GetAliProductInfo(3001001).Title);

            // The same request is run twice. A count of 17 after the second run shows it starts
            // over, neither appending to the first run's list (34) nor returning nothing.
            var request = new AliProductsWebRequest();
            Fetch("acmeglobal", true, request);
            Assert.Equal(12 + 5, Fetch("acmeglobal", true, request).Count); // a second run takes both lists again
        }

        /// <summary>
        /// The international list parser fed a page as the site writes its rows.
        /// </summary>
        private class EnListPage : AliProductEnWebRequest
        {
            /// <summary>
            /// Chains the two protected parse steps, passing the page URL in WebRequestState; the
            /// assertions show that URL serves as the base for relative links.
            /// </summary>
            public List<AliProductInfo> Parse(string url, string page)
            {
                return ParseProductInfo(new WebRequestState { Url = url }, GetProductListContext(page));
            }
        }

        [Fact]
        public void InternationalListRowsGiveEachProductItsOwnLinkImageAndTitle()
        {
            // One row as the site writes it: {0} is the product number and {1} its link. A
            // commented-out checkbox comes before the real cells, and getting exactly two results
            // shows the comment adds no product.
            const string row = @"<tr bgcolor=""#FFFFFF"">
<!--
<input type=""checkbox"" name=""chkProductIds"" value=""{0}"" checked></td></tr>
-->
<td height=20 width=25 align=center class=f7h1>
<input type=""hidden"" name=""productNumberList"" value=""{0}"">
<input type=""checkbox"" name=""chkProductIds"" value=""{0}"" >
</td>
<td height=20 width=60 align=center> <a href=""{1}"" target=""_blank""><img border=""0"" src=""http://img.example/{0}.jpg_50x50.jpg"" width=""50"" height=""50""></a></td>
<td height=20 width=223> <a href=""{1}"" target=""_blank"">Product {0}</a></td>
<td height=20 width=61 > <a href=""#"" onClick=""editProduct('{0}', 'True','False',false)"">Fast update</a></td>
</tr>
";
            // Row 11 has a site-relative link and row 12 an absolute link on another host.
            string page = "<form name=\"form\" method=\"post\">\n" + string.Format(row, 11, "/product/11/Product_11.html")
                + string.Format(row, 12, "https://shop.example/product/12.html") + "</form>";
            List<AliProductInfo> infos = new EnListPage().Parse("http://acme.en.alibaba.com/productlist-1.html", page);
            // The relative link is joined to the list page's host, and the absolute link is kept
            // as it is.
            Assert.Equal(new[] { "http://acme.en.alibaba.com/product/11/Product_11.html", "https://shop.example/product/12.html" },
                infos.Select(p => p.Url));
            // Each product takes its image and title from its own row.
            Assert.Equal(new[] { "http://img.example/11.jpg_50x50.jpg", "http://img.example/12.jpg_50x50.jpg" }, infos.Select(p => p.ThumbnailUrl));
            Assert.Equal(new[] { "Product 11", "Product 12" }, infos.Select(p => p.Title));
        }

        [Fact]
        public void KeyWordsAreSetListedAndKeptInTheDatabase()
        {
            Env.Session("keywords");
            Pm.UpdateAliProducts(Env.Products(1, 2, 3));
            List<AliProductInfo> updated = null;
            Pm.OnAliProductInfoUpdated += (s, infos) => updated = infos;
            // Only the first two products get the keyword, and the update event carries just those
            // two.
            Pm.SetProductKeyWord("扳手", Pm.GetAllAliProductInfo().Take(2).ToList());
            Assert.Equal(new[] { 1, 2 }, updated.Select(p => p.ID));
            Pm.SetProductKeyWord("钳子", new List<AliProductInfo> { Pm.GetAliProductInfo(3) });
            // Ordinal ordering makes the comparison independent of the order GetKeyWords returns
            // its words in.
            Assert.Equal(new[] { "扳手", "钳子" }, Pm.GetKeyWords().OrderBy(w => w, StringComparer.Ordinal));

            // An empty keyword clears product 3's word, and 钳子 drops out of the keyword list once
            // no product uses it.
            Pm.SetProductKeyWord("", new List<AliProductInfo> { Pm.GetAliProductInfo(3) });
            // A new manager, after Init, shows the keywords were written to the user's database
            // and not only held in memory.
            var reloaded = new AliProductManager();
            reloaded.Init();
            Assert.Equal(new[] { "扳手" }, reloaded.GetKeyWords());
            Assert.Equal("扳手", reloaded.GetAliProductInfo(2).KeyWord);
        }

        [Fact]
        public void PlansAreSetCleanedExportedAndImportedBack()
        {
            Env.Session("plans");
            Pm.UpdateAliProducts(Env.Products(1, 2, 3));
            // TimePoint, start date and span are the fields the export and import round trip has
            // to keep.
            var every2Days = NewPlan(2, new TimeSpan(1, 2, 0, 0));
            every2Days.SetStartInfo(new DateTime(2024, 6, 1), 2);
            List<AliProductInfo> planned = null;
            Pm.OnAliProductPlanUpdated += (s, infos) => planned = infos;
            // Only products 1 and 2 get plans; product 3 stays without one, which the imports
            // below check.
            Pm.SetProductsPlans(new List<Plan> { NewPlan(1, new TimeSpan(9, 30, 0)), every2Days });
            Assert.Equal(2, planned.Count);
            string dir = Env.TempDir();
            // The plans are exported in both the .zip and the .tpn form, so each form can be
            // imported back.
            Pm.ExportProductsPlans(Path.Combine(dir, "plans.zip"));
            Pm.ExportProductsPlans(Path.Combine(dir, "plans.tpn"));

            // Cleaning a given list changes only the products in that list.
            Pm.CleanProductsPlans(new List<AliProductInfo> { Pm.GetAliProductInfo(1) });
            Assert.Null(Pm.GetAliProductInfo(1).Plan);
            Assert.NotNull(Pm.GetAliProductInfo(2).Plan);
            foreach (string file in new[] { "plans.zip", "plans.tpn" })
            {
                // All plans are cleared before each import, so the plans checked afterwards can
                // only have come from the file.
                Pm.CleanAllProductsPlans();
                Assert.All(Pm.GetAllAliProductInfo(), p => Assert.Null(p.Plan));
                Pm.ImportProductsPlans(Path.Combine(dir, file));
                Assert.Equal("09:30:00", Pm.GetAliProductInfo(1).Plan.PlanTimeSecondString);
                Plan back = Pm.GetAliProductInfo(2).Plan;
                Assert.Equal(new TimeSpan(1, 2, 0, 0), back.TimePoint);
                Assert.Equal(new DateTime(2024, 6, 1), back.StartDate);
                Assert.Equal(2, back.SpanDays);
                Assert.Null(Pm.GetAliProductInfo(3).Plan);
            }
            File.WriteAllText(Path.Combine(dir, "other.xml"), "<Information><Type>Other</Type></Information>");
            // A file whose Type the importer does not handle is rejected with
            // ApplicationException.
            Assert.Throws<ApplicationException>(() => Pm.ImportProductsPlans(Path.Combine(dir, "other.xml")));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void PlanChartCountsPlansPerMinuteOfTheDay()
        {
            Env.Session("chart");
            Pm.UpdateAliProducts(Env.Products(1, 2, 3, 4));
            Pm.SetProductKeyWord("Bag", new List<AliProductInfo> { Pm.GetAliProductInfo(1) });
            Pm.SetProductsPlans(new List<Plan>
            {
                NewPlan(1, new TimeSpan(0, 12, 30)), NewPlan(2, new TimeSpan(0, 12, 50)), NewPlan(3, new TimeSpan(2, 0, 0)),
                NewPlan(4, new TimeSpan(1, 2, 0, 0))
            });
            // new TimeSpan(01, 00, 0, 0) in GetPlanShowTable is one day: 1440 one-minute slots; 26:00 falls outside.
            List<ReporstShowInfo> all = ReporstChartHelper.GetPlanShowTable("");
            Assert.Equal(1440, all.Count);
            // The index is minutes from midnight: 00:12:30 and 00:12:50 both fall in slot 12, and
            // 02:00 falls in slot 120.
            Assert.Equal(2, all[12].Point);
            Assert.Equal(1, all[120].Point);
            // The sum over all slots equals the number of plans inside the day, so no plan is
            // counted in two slots.
            Assert.Equal(3, all.Sum(p => p.Point));
            // The filter bag matches the keyword Bag, so matching ignores case, and only product 1
            // counts.
            Assert.Equal(1, ReporstChartHelper.GetPlanShowTable("bag").Sum(p => p.Point));
        }

        [Fact]
        public void ThumbnailsAreDownloadedAndStoredByTheMaintenanceTimer()
        {
            Env.Session("thumbs");
            var products = Env.Products(510000, 510001, 510002);
            products[0].ThumbnailUrl = "http://img.china.alibaba.com/missing/510000.gif"; // answered 404
            // A nopic image gets no stored thumbnail, as the check on 510002 shows.
            products[2].ThumbnailUrl = "http://img.china.alibaba.com/img/nopic.gif";
            Pm.UpdateAliProducts(products);
            bool done = false;
            // The |= keeps done true once the end message has been seen, whatever messages follow
            // it.
            Pm.OnStateMessage += (s, m) => done |= m == "商品信息缩略图下载过程结束";
            // Calling the maintenance handler directly starts the download run without waiting for
            // its timer.
            Pm.OnMaintenanceProcess();
            Env.Wait(() => done);
            var thumbnails = new AliThumbnailManager(AliFaFaPath.GetUserDataConnectString());
            // Stored bytes that begin with GIF show the image was kept as the site served it.
            Assert.Equal("GIF", System.Text.Encoding.ASCII.GetString(thumbnails.GetImage(510001), 0, 3));
            Assert.False(thumbnails.ImageIsExist(510002));
        }

        [Fact]
        public void ProductClassIsReadFromTheDetailPageAndStored()
        {
            Env.Session("hztools", "hz2024");
            Pm.UpdateAliProducts(Env.Products(510003));
            // UpClass fetches the product's detail page and returns its class text; storing that
            // text is a separate step.
            string className = UpProductClassProcess.UpClass(510003);
            Assert.Equal("五金工具-钳子", className);
            Pm.SetProductClass(className, Pm.GetAliProductInfo(510003));
            // SetProductClass keeps the class in the product's Memo field.
            Assert.Equal("五金工具-钳子", Pm.GetAliProductInfo(510003).Memo);
            // An ID the site has no page for throws; ThrowsAny accepts any exception type.
            Assert.ThrowsAny<Exception>(() => UpProductClassProcess.UpClass(999));
        }

        [Fact]
        public void BackOfficeInfoIsStoredAsExtendedInfo()
        {
            Env.Session("hztools", "hz2024");
            Pm.UpdateAliProducts(Env.Products(510001, 510002));
            // The back-office calls use the cookie that LoginCnAliBaBaProcess keeps after signing
            // in, so the login has to succeed first.
            Assert.True(Env.SiteLogin("hztools", "hz2024").Success);
            var manager = new ProductsManagerLite(X.AliFaFa.Funcs.LoginProcess.LoginCnAliBaBaProcess.CookieString);
            var infos = new List<ProductsManagerLite.ProductInfo>();
            // Pages are read until the page number passes the page count the latest call returned.
            // Starting both at 1 makes the first call happen, and each call adds to infos through
            // ref.
            for (uint page = 1, pages = 1; page <= pages; page++) pages = manager.GetProductInfos(page, 0, ref infos);
            var recommends = new RecommendManagerLite(manager.Cookies).GetRecommandProductOffices();
            // Both sources go in as one object array, with the product list first and the
            // recommended offers second.
            Pm.SetProductExtInfo(new object[] { infos, recommends });

            AliProductExtInfo ext = Pm.GetAliProductInfo(510001).ProductExtInfo;
            Assert.Equal("五金工具-扳手", ext.SubClass);
            Assert.Equal(1, ext.Star);
            Assert.True(ext.ReCommand);
            Assert.Equal(AliProductType.ReCommend, Pm.GetAliProductInfo(510001).GetProductType());
            Assert.False(Pm.GetAliProductInfo(510002).ProductExtInfo.ReCommand);
            // OverTime comes from the back-office data for that product.
            Assert.Equal(new DateTime(2027, 2, 8), Pm.GetAliProductInfo(510002).ProductExtInfo.OverTime);
        }
    }
}
