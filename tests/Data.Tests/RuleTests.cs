/*
 * Tests two pieces of logic that need no database or site: when a Plan is due to post, and how
 * AliProductInfo takes its ID, ProductID and type from a product URL.
 */
using System;
using X.AliFaFa.Data.AliProduct;
using X.AliFaFa.Data.Plans;
using Xunit;

namespace X.AliFaFa.Data.Tests
{
    public class RuleTests
    {
        [Fact]
        public void Plan_NeedPost_FollowsStartDaySpanAndDaysInTimePoint()
        {
            var start = new DateTime(2024, 3, 1, 15, 0, 0);
            var plan = new Plan { ID = 1, TimePoint = new TimeSpan(26, 0, 0) };
            // Before SetStartInfo is called, the plan is due on any day.
            Assert.True(plan.NeedPost(start));
            plan.SetStartInfo(start, 2);
            // Posts fall on the 2nd, 4th, ... (start day plus the one day inside 26:00).
            Assert.False(plan.NeedPost(start));
            // With a span of 2, the day inside the 26:00 TimePoint moves the first post to
            // start+1, then start+3 and so on; a time of midnight on start+3 still counts.
            Assert.True(plan.NeedPost(start.AddDays(1)));
            Assert.False(plan.NeedPost(start.AddDays(2)));
            Assert.True(plan.NeedPost(start.AddDays(3).Date));
            Assert.Equal("26:00:00", plan.PlanTimeSecondString);
            plan.TimePoint = new TimeSpan(0, 8, 5, 3, 7);
            Assert.Equal("08:05:03.007", plan.PlanTimeString);
            // A day before the start day does not post.
            Assert.False(plan.NeedPost(start.AddDays(-2)));
        }

        [Fact]
        public void ProductInfo_TakesIdAndTypeFromUrl()
        {
            var en = new AliProductInfo { Url = "http://www.alibaba.com/product/1262968592/A-PPMY50004_50_PIN.html" };
            // The number in the international product path becomes the numeric ID.
            Assert.Equal(1262968592, en.ID);
            Assert.Equal(AliProductType.Product, en.GetProductType());
            var cn = new AliProductInfo { Url = "http://detail.china.alibaba.com/buyer/offerdetail/123.html" };
            Assert.Equal("123", cn.ProductID);
            Assert.Equal(AliProductType.Offer, cn.GetProductType());
            cn.ProductExtInfo = new AliProductExtInfo { ReCommand = true };
            // Extended info marked ReCommand overrides the type given by the URL.
            Assert.Equal(AliProductType.ReCommend, cn.GetProductType());
            Assert.Equal("77", AliProductInfo.ParseProductIDByUrl("http://sh.vip.alibaba.com/product/selloffer/scrm/view_sell_offer_detail.htm?sellOfferId=77"));
            // A URL with no product number yields an ID of 0 and no exception.
            Assert.Equal(0, new AliProductInfo { Url = "http://3.china.alibaba.com/nopic.gif" }.ID);
        }
    }
}
