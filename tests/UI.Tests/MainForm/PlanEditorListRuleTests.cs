/*
 * Checks how the plan editor filters, sorts and selects its product list, reading the result back
 * through PlanEditor.Rows and the list control. Each test opens a PlanEditor and, where needed,
 * sets plans or keywords through PlanEditor.Products. It then drives a search, a filter control, a
 * column click or a selection handler and compares the rows with the stored products. Handlers are
 * reached by name with Click or Call. Call passes the sender the handler reads, such as a
 * ButtonItem whose Tag carries a keyword or a count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Xunit;
using X.AliFaFa.Data.AliProduct;
using X.AliFaFa.Data.Plans;

namespace X.AliFaFa.UI.Tests
{
    /// <summary>
    ///     The plan editor's list rules: search words joined by '+', the exclude word, the
    ///     [time:…] token, the pay and price filters, column sort (ProductListViewSorter) and the
    ///     selection helpers. The list is searched again after each change made through the
    ///     manager.
    /// </summary>
    [Collection("UI")]
    public class PlanEditorListRuleTests
    {
        /// <summary>
        /// Returns the titles of the rows currently shown, in list order.
        /// </summary>
        private static List<string> Titles(PlanEditor editor)
        {
            return editor.Rows.Select(p => p.Title).ToList();
        }

        [Fact]
        public void SearchJoinsWordsWithPlusExcludesAndNarrows()
        {
            using (var editor = new PlanEditor())
            {
                var all = PlanEditor.Products.GetAllAliProductInfo();
                editor.Search("扳手 + 钳子");
                // Two words joined by '+' match either one. The count looks for each word after a
                // space, so only whole-word matches are counted.
                Assert.Equal(all.Count(p => p.Title.Contains(" 扳手") || p.Title.Contains(" 钳子")), editor.Rows.Count);
                Assert.All(Titles(editor), t => Assert.True(t.Contains("扳手") || t.Contains("钳子")));
                // The second argument is the exclude word: any title containing 8寸 drops out,
                // while the 12寸 pliers stay.
                editor.Search("扳手+钳子", "8寸");
                Assert.DoesNotContain(Titles(editor), t => t.Contains("8寸"));
                Assert.Contains("艾克玛 钳子 12寸", Titles(editor));
                editor.Search("钳子", "", false);
                Assert.All(Titles(editor), t => Assert.Contains("钳子", t));
                Assert.Contains("艾克玛 钳子 12寸", Titles(editor));
                // A domestic key must end a word of the title; a price or an ID matches too.
                editor.Search("扳");
                // 扳 does not end any word of any title, so nothing matches.
                Assert.Empty(editor.Rows);
                // The price text 45.00 matches only the 12寸 wrench.
                editor.Search("45.00");
                Assert.Equal(new[] { "艾克玛 扳手 12寸" }, Titles(editor));
                // Searching for a ProductID yields exactly that product.
                editor.Search(all[3].ProductID);
                Assert.Equal(all[3].ID, editor.Rows.Single().ID);
            }
        }

        [Fact]
        public void TimeTokenKeepsPlansWhoseTimeMatches()
        {
            using (var editor = new PlanEditor())
            {
                var all = PlanEditor.Products.GetAllAliProductInfo();
                var a = all.First(p => p.Title.Contains("扳手"));
                var b = all.First(p => p.Title.Contains("钳子"));
                var c = all.First(p => p.Title.Contains("套筒"));
                PlanEditor.Products.SetProductsPlans(new List<Plan>
                {
                    new Plan { ID = a.ID, TimePoint = new TimeSpan(0, 8, 30, 15, 7) },
                    new Plan { ID = b.ID, TimePoint = new TimeSpan(8, 45, 0) },
                    new Plan { ID = c.ID, TimePoint = new TimeSpan(9, 30, 0) }
                });
                // Runs a search and returns the shown IDs sorted, so the comparisons ignore list
                // order.
                Func<string, int[]> ids = key =>
                {
                    editor.Search(key);
                    return editor.Rows.Select(p => p.ID).OrderBy(i => i).ToArray();
                };
                // [time:08] keeps both plans in hour 8, 08:30:15.007 and 08:45, and drops 09:30.
                Assert.Equal(new[] { a.ID, b.ID }.OrderBy(i => i), ids("[time:08]"));
                // With 08:3x only 08:30:15.007 remains; 08:45 fails on the minutes.
                Assert.Equal(new[] { a.ID }, ids("[time:08:3x]"));
                // Seconds and milliseconds can be given too, here as 15.007.
                Assert.Equal(new[] { a.ID }, ids("[time:08:30:15.007]"));
                // The tag matches regardless of case, and a full-width colon works like ':'.
                Assert.Equal(new[] { c.ID }, ids("[TIME：09]"));
                // A word before the tag narrows the result further: the pliers at 08:45 drop out.
                Assert.Equal(new[] { a.ID }, ids("扳手[time:08]"));
                // An empty time keeps every product that has a plan, here a, b and c.
                Assert.Equal(new[] { a.ID, b.ID, c.ID }.OrderBy(i => i), ids("[time:]"));
            }
        }

        [Fact]
        public void PayAndPriceFiltersNarrowTheSearchResult()
        {
            using (var editor = new PlanEditor())
            {
                var pay = editor.Get<ComboBox>("aliPayComboBoxEx");
                // Index 1 keeps products with AliPay, 2 keeps those without and 0 keeps all. Rows
                // are checked right after each change, with no extra search call.
                pay.SelectedIndex = 1;
                Assert.NotEmpty(editor.Rows);
                Assert.All(editor.Rows, p => Assert.True(p.AliPay));
                pay.SelectedIndex = 2;
                Assert.All(editor.Rows, p => Assert.False(p.AliPay));
                pay.SelectedIndex = 0;
                Assert.Equal(PlanEditor.Products.GetAliProductCount(), editor.Rows.Count);

                // The price filter applies only while the box is checked; both bounds are
                // inclusive, so 10 and 20 are kept.
                editor.Get<CheckBox>("enablePriceCBx").Checked = true;
                editor.Get<TextBox>("minPriceTextBoxX").Text = "10";
                editor.Get<TextBox>("maxPriceTextBoxX").Text = "20";
                var prices = editor.Rows.Select(p => double.Parse(p.Price)).ToList();
                Assert.Equal(PlanEditor.Products.GetAllAliProductInfo().Count(p => double.Parse(p.Price) >= 10 && double.Parse(p.Price) <= 20), prices.Count);
                Assert.All(prices, x => Assert.InRange(x, 10, 20));
                // A bound that does not parse is no bound.
                editor.Get<TextBox>("maxPriceTextBoxX").Text = "";
                Assert.Contains(45.0, editor.Rows.Select(p => double.Parse(p.Price)));
                Assert.DoesNotContain(editor.Rows, p => double.Parse(p.Price) < 10);
                // Unchecking restores the full list even though the min bound is still set.
                editor.Get<CheckBox>("enablePriceCBx").Checked = false;
                Assert.Equal(PlanEditor.Products.GetAliProductCount(), editor.Rows.Count);
            }
        }

        [Fact]
        public void ASearchWithRowsSelectedAndScrolledBeyondTheNewListShowsItAll()
        {
            using (var editor = new PlanEditor())
            {
                // Scrolls and selects first, so the search must reset the view: top item back to 0
                // and no selection.
                editor.List.TopItem = editor.List.Items[10];
                editor.Select(16, 17);
                editor.Search("扳手");
                Assert.Equal(0, editor.List.TopItem.Index);
                Assert.Equal(PlanEditor.Products.GetAllAliProductInfo().Count(p => p.Title.Contains(" 扳手")), editor.Rows.Count);
                Assert.Empty(editor.List.SelectedIndices);
            }
        }

        [Fact]
        public void ColumnClickSortsAndASecondClickReverses()
        {
            using (var editor = new PlanEditor())
            {
                var ids = PlanEditor.Products.GetAllAliProductInfo().Select(p => p.ID).ToList();
                // The first three products get plans at 12:00, 11:00 and 10:00.
                PlanEditor.Products.SetProductsPlans(ids.Take(3).Select((id, i) => new Plan { ID = id, TimePoint = new TimeSpan(12 - i, 0, 0) }).ToList());
                editor.Search("");
                // check clicks a column, then tests each neighbouring pair of rows. Column 4
                // compares by price value and any other column by plan ticks, with no plan counted
                // as 0. A sign of 1 means descending and -1 ascending.
                Action<int, int> check = (column, sign) =>
                {
                    editor.Call("productsListViewEx_ColumnClick", editor.Form, new ColumnClickEventArgs(column));
                    var rows = editor.Rows;
                    for (var i = 1; i < rows.Count; i++)
                    {
                        var c = column == 4 ? double.Parse(rows[i - 1].Price).CompareTo(double.Parse(rows[i].Price))
                            : (rows[i - 1].Plan == null ? 0 : rows[i - 1].Plan.TimePoint.Ticks).CompareTo(rows[i].Plan == null ? 0 : rows[i].Plan.TimePoint.Ticks);
                        Assert.True(sign * c >= 0, column + ": " + rows[i - 1].Title + " / " + rows[i].Title);
                    }
                };
                // The first click sorts descending (a new sorter starts with Ascending false); prices
                // sort by value, so 45.00 comes before 8.00.
                check(4, 1);
                Assert.Equal("递减", editor.Get<ButtonX>("sortButX").Text);
                check(4, -1);
                Assert.Equal("递增", editor.Get<ButtonX>("sortButX").Text);
                // The first click on column 2 sorts descending again, which puts 12:00 first.
                check(2, 1);
                Assert.Equal(new TimeSpan(12, 0, 0), editor.Rows[0].Plan.TimePoint);
            }
        }

        [Fact]
        public void SelectionHelpersPickByKeywordPlanAndCount()
        {
            using (var editor = new PlanEditor())
            {
                var all = PlanEditor.Products.GetAllAliProductInfo();
                // Every product whose title holds 卷尺 gets that keyword, and the first five
                // products get 09:00 plans.
                PlanEditor.Products.SetProductKeyWord("卷尺", all.Where(p => p.Title.Contains("卷尺")).ToList());
                PlanEditor.Products.SetProductsPlans(all.Take(5).Select(p => new Plan { ID = p.ID, TimePoint = TimeSpan.FromHours(9) }).ToList());
                editor.Search("");
                // Maps the selected indices to rows, giving the selected products.
                Func<List<AliProductInfo>> selected = () => editor.List.SelectedIndices.Cast<int>().Select(i => editor.Rows[i]).ToList();

                // The ButtonItem's Tag carries the keyword to select by.
                editor.Call("selectButX_Click", new ButtonItem { Tag = "卷尺" }, EventArgs.Empty);
                Assert.Equal(all.Count(p => p.Title.Contains("卷尺")), selected().Count);
                Assert.All(selected(), p => Assert.Equal("卷尺", p.KeyWord));
                // Without a Tag, every row is selected.
                editor.Call("selectButX_Click", new ButtonItem(), EventArgs.Empty);
                Assert.Equal(all.Count, selected().Count);

                editor.Click("selAllUnplanButItem_Click");
                // Selects every product except the five planned ones.
                Assert.Equal(all.Count - 5, selected().Count);
                Assert.All(selected(), p => Assert.Null(p.Plan));
                // Tag "3" selects the first three rows, indices 0 to 2; Tag "0" clears the
                // selection.
                editor.Call("selectNumberItemBut_Click", new ButtonItem { Tag = "3" }, EventArgs.Empty);
                Assert.Equal(new[] { 0, 1, 2 }, editor.List.SelectedIndices.Cast<int>());
                editor.Call("selectNumberItemBut_Click", new ButtonItem { Tag = "0" }, EventArgs.Empty);
                Assert.Empty(selected());
            }
        }
    }
}
