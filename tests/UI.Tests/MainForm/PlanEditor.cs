/*
 * Opens the plan editor (MainForm) for a test and reaches into it by reflection: Get reads private
 * fields, Call and Click run private methods and handlers, and Select, Search and Cells go through
 * the same handlers the form uses. The constructor makes sure the session and the product list
 * exist, clears every plan and keyword so each editor starts from the same data, then shows the
 * form. Dispose closes it, detaches its handlers from the shared managers and clears the plans
 * again. OnDialog and OnMessageBox start WinForms timers before a modal call, so the answer comes
 * from a tick inside that dialog's own message loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using X.AliFaFa.Data.AliProduct;
using X.AliFaFa.Data.Plans;
using X.AliFaFa.Funcs;
using X.AliFaFa.UI.ProductInfo;

namespace X.AliFaFa.UI.Tests
{
    /// <summary>
    ///     The plan editor (MainForm) shown behind the licence check with the seller's products,
    ///     driven through its own handlers; modal dialogs and message boxes are answered by timers
    ///     that run inside their message loops.
    /// </summary>
    public sealed class PlanEditor : IDisposable
    {
        /// <summary>
        /// Covers public and non-public, instance and static members, so one lookup finds private
        /// fields and handlers alike.
        /// </summary>
        private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
        public readonly MainForm Form;

        public PlanEditor()
        {
            LoggedIn.Ensure();
            Ui.UseFormsContext();
            if (Products.GetAliProductCount() == 0)
            {
                Ui.CloseAfter<EnumProductForm>(60);
                EnumProductForm.CheckAndUpdataAliProduct();
            }
            // Plans and keywords are cleared on every construction so a test never sees the edits
            // of another.
            Products.CleanAllProductsPlans();
            Products.SetProductKeyWord("", Products.GetAllAliProductInfo());
            Form = new MainForm();
            Form.Show();
            Application.DoEvents();
        }

        public static AliProductManager Products
        {
            get { return AliFaFaManager.Manager.ProductManager; }
        }

        public ListView List
        {
            get { return Get<ListView>("productsListViewEx"); }
        }

        /// <summary>The listed products, in list order.</summary>
        public List<AliProductInfo> Rows
        {
            get { return Get<List<AliProductInfo>>("AliProductCache"); }
        }

        public T Get<T>(string field)
        {
            // Throws a NullReferenceException when MainForm has no field of that name, and an
            // InvalidCastException when the field's value isn't a T.
            return (T)typeof(MainForm).GetField(field, Any).GetValue(Form);
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, Any).GetValue(owner);
        }

        public object Call(string method, params object[] args)
        {
            // A method is chosen by name and argument count, then by each parameter type accepting
            // its argument's runtime type; Call("SearchKeyWord", "a", "", true) matches a (string,
            // string, bool) method. First throws when none fits, and a null argument throws on
            // GetType.
            var m = typeof(MainForm).GetMethods(Any).First(x => x.Name == method && x.GetParameters().Length == args.Length
                && x.GetParameters().Select(p => p.ParameterType).SequenceEqual(args.Select(a => a.GetType()), new Assignable()));
            return m.Invoke(Form, args);
        }

        /// <summary>Raises a menu, toolbar or context-menu handler.</summary>
        public void Click(string handler)
        {
            // Handlers take a sender and EventArgs, and the form itself is passed as the sender.
            Call(handler, Form, EventArgs.Empty);
        }

        public List<AliProductInfo> Select(params int[] rows)
        {
            // The selection is replaced, not added to, the selection handler is raised by hand,
            // and the returned products are read from the cache at the same indices.
            List.SelectedIndices.Clear();
            foreach (var i in rows) List.SelectedIndices.Add(i);
            Click("productsListViewEx_SelectedIndexChanged");
            return rows.Select(i => Rows[i]).ToList();
        }

        public void Search(string key, string exclude = "", bool all = true)
        {
            Call("SearchKeyWord", key, exclude, all);
        }

        /// <summary>The cell texts of a list row as the virtual list builds it.</summary>
        public string[] Cells(int row)
        {
            // GetListViewItemFromCache builds the row's item; the texts come back in column order,
            // starting with the item's own text.
            var item = (ListViewItem)Call("GetListViewItemFromCache", row);
            return item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
        }

        public static Plan PlanOf(int id)
        {
            return Products.GetAliProductInfo(id).Plan;
        }

        /// <summary>Runs act on the dialog of type T once it is shown (inside its modal loop).</summary>
        public static void OnDialog<T>(Action<T> act) where T : Form
        {
            // Every 200 ms the timer looks for a visible T; it stops once one is found or after 60
            // seconds, and in that case act is not run.
            var timer = new Timer { Interval = 200 };
            var end = DateTime.Now.AddSeconds(60);
            timer.Tick += delegate
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null && DateTime.Now < end) return;
                timer.Stop();
                if (form != null) act(form);
            };
            timer.Start();
        }

        /// <summary>Answers the next message box with the button of that result; returns its text.</summary>
        public static Func<string> OnMessageBox(DialogResult answer)
        {
            string text = null;
            var timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                // The box is matched by the type name MessageBoxForm; text becomes its caption, a
                // colon, then every control's text joined by spaces.
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null) return;
                timer.Stop();
                text = box.Text + ":" + string.Join(" ", All(box).Select(c => c.Text));
                // Buttons are found by the captions Yes, No or OK, and any other answer counts as
                // OK; with no matching button, setting DialogResult closes the modal box.
                var name = answer == DialogResult.Yes ? "Yes" : answer == DialogResult.No ? "No" : "OK";
                var button = All(box).OfType<Button>().FirstOrDefault(b => b.Text == name);
                if (button != null) button.PerformClick();
                else box.DialogResult = answer;
            };
            timer.Start();
            // The returned function gives null until the box has been seen.
            return () => text;
        }

        public static IEnumerable<Control> All(Control c)
        {
            // Walks the tree depth first: each control, then all of its descendants, before its
            // next sibling.
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (var y in All(x)) yield return y;
            }
        }

        public static void ClickButton(Form form, string field)
        {
            Get<Button>(form, field).PerformClick();
        }

        /// <summary>
        ///     MainForm never unsubscribes from the managers' events; a closed editor would then take
        ///     their events from other threads, so its handlers are removed here.
        /// </summary>
        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
            foreach (var source in new object[] { AliFaFaManager.Manager, Products })
            {
                // Events declared as fields keep their delegate in a field of the same name, which
                // GetFields(Any) finds; each invocation aimed at this form is removed and the
                // result, null if none is left, is written back.
                foreach (var field in source.GetType().GetFields(Any))
                {
                    var handlers = field.GetValue(source) as Delegate;
                    if (handlers == null) continue;
                    foreach (var d in handlers.GetInvocationList())
                        if (d.Target == Form) handlers = Delegate.Remove(handlers, d);
                    field.SetValue(source, handlers);
                }
            }
            Products.CleanAllProductsPlans();
        }

        private class Assignable : IEqualityComparer<Type>
        {
            /// <summary>
            /// Equals checks that the parameter type p accepts the argument type a; GetHashCode
            /// returns 0 for every type because SequenceEqual calls only Equals.
            /// </summary>
            public bool Equals(Type p, Type a) { return p.IsAssignableFrom(a); }
            public int GetHashCode(Type t) { return 0; }
        }
    }
}
