/*
 * Keeps an in-memory list of product records mirrored from the current user's database, and writes
 * every change back through typed table adapters. Reads take `locker` and return the shared
 * product objects or a copied list. Each write takes `dbLocker`, loads its table, edits rows,
 * saves them, and calls Load to rebuild the list, then raises its event after leaving the lock.
 * Load reuses existing objects for IDs already held, so references kept by callers stay current.
 * Init must run first, because it sets the connection string and thumbnail manager the other
 * members use; plans can also be exported, imported and uploaded.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Net;
using System.Xml;
using X.AliFaFa.Data;
using X.AliFaFa.Data.AliProduct;
using X.AliFaFa.Data.AliProductDataSetTableAdapters;
using X.AliFaFa.Data.Plans;
using X.AliFaFa.Funcs.AliProducts;
using X.AliFaFa.Funcs.AliProducts.PlansUpdater;
using X.CommLib.AliBaBa.AliBaBaCn.AliBaBaBaManagent;

namespace X.AliFaFa.Funcs
{
    /// <summary>
    /// 买家留言更新事件Handle
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="msg">留言信息</param>
    public delegate void AliFaFaBuyerMsgUpdateHandle(
        Object sender, Data.AliFaFaProduct.AliFaFaBuyerMsg msg);

    /// <summary>
    /// 状态信息事件Handle
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="message">状态信息</param>
    public delegate void StateMessageHandle(Object sender, String message);
}

namespace X.AliFaFa.Funcs
{
    /// <summary>
    /// 商品管理器：在当前用户的数据库中保存商品、关键词、分类、扩展信息与重发计划，并在变更时通知
    /// </summary>
    public class AliProductManager
    {
        /// <summary>
        /// 计划文件版本
        /// </summary>
        const int PlanFileVersion = 1;

        /// <summary>
        /// 计划文件中的日期格式
        /// </summary>
        const string PlanDateFormat = "yyyyMMddHHmmss.fff";

        /// <summary>
        /// `locker` guards only the in-memory list, while `dbLocker` makes each load-edit-save
        /// cycle run alone so two writers cannot save over each other's tables; readers wait only
        /// for the short list swap in Load.
        /// </summary>
        private readonly object locker = new object();
        private readonly object dbLocker = new object();
        /// <summary>
        /// Replaced as a whole by Load under `locker` rather than edited in place, so a copy taken
        /// by GetAllAliProductInfo never changes length underneath its holder.
        /// </summary>
        private List<AliProductInfo> products = new List<AliProductInfo>();
        private string connString;
        private AliThumbnailManager thumbnailManager;

        /// <summary>
        /// 状态消息
        /// </summary>
        public event StateMessageHandle OnStateMessage;

        /// <summary>
        /// 商品信息(商品列表、关键词、分类、扩展信息)更新
        /// </summary>
        public event AliProductInfoChangeHander OnAliProductInfoUpdated;

        /// <summary>
        /// 商品重发计划更新
        /// </summary>
        public event AliProductInfoChangeHander OnAliProductPlanUpdated;

        /// <summary>
        /// 打开当前用户的数据库并载入商品
        /// </summary>
        public void Init()
        {
            // The connection string must be set before the thumbnail manager is built and before
            // Load runs, since both use it.
            connString = AliFaFaPath.GetUserDataConnectString();
            thumbnailManager = new AliThumbnailManager(connString);
            // Messages from the thumbnail manager are raised again as this manager's own
            // OnStateMessage.
            thumbnailManager.OnStateMessage += (s, m) => SetStateMessage(m);
            Load();
            SetStateMessage("商品信息载入完成,共" + GetAliProductCount() + "个商品");
        }

        /// <summary>
        /// 关闭管理器，中止缩略图下载
        /// </summary>
        public void Close()
        {
            // The null check lets Close run even when Init was never called.
            if (thumbnailManager != null) thumbnailManager.StopDownloadImages();
        }

        /// <summary>
        /// 定时维护(每分钟)：更新商品缩略图(缩略图管理器自行控制为每小时一次)
        /// </summary>
        public void OnMaintenanceProcess()
        {
            if (thumbnailManager != null) thumbnailManager.UpdataImages();
        }

        /// <summary>
        /// Handlers run synchronously on whatever thread produced the message, which can be a
        /// thumbnail download thread.
        /// </summary>
        protected void SetStateMessage(string msg)
        {
            if (OnStateMessage != null) OnStateMessage(this, msg);
        }

        #region 读取

        /// <summary>
        /// 返回指定编号的商品，不存在时返回 null
        /// </summary>
        public AliProductInfo GetAliProductInfo(int id)
        {
            // Returns the shared cached object, not a copy, so changes to it are seen by every
            // holder.
            lock (locker) return products.Find(p => p.ID == id);
        }

        /// <summary>
        /// 返回全部商品(列表为副本)
        /// </summary>
        public List<AliProductInfo> GetAllAliProductInfo()
        {
            // Only the list is copied; its items are the same objects the manager keeps and Load
            // updates.
            lock (locker) return new List<AliProductInfo>(products);
        }

        /// <summary>
        /// 返回数据库中的商品表
        /// </summary>
        public AliProductDataSet.AliProductsDataTable GetAllProductTable()
        {
            // Reads the table straight from the database on a new connection without taking either
            // lock, so it may differ from the cached list during a save.
            return new AliProductsTableAdapter { Connection = new OleDbConnection(connString) }.GetData();
        }

        /// <summary>
        /// 返回所有不重复的关键词(按字母排序)
        /// </summary>
        public List<string> GetKeyWords()
        {
            // The Contains check is ordinal and case-sensitive, so "Shoe" and "shoe" both appear;
            // sorting happens after the lock is released because the list is local.
            var words = new List<string>();
            lock (locker)
            {
                foreach (var p in products)
                    if (!string.IsNullOrEmpty(p.KeyWord) && !words.Contains(p.KeyWord)) words.Add(p.KeyWord);
            }
            words.Sort(StringComparer.CurrentCulture);
            return words;
        }

        /// <summary>
        /// 商品数量
        /// </summary>
        public int GetAliProductCount()
        {
            lock (locker) return products.Count;
        }

        /// <summary>
        /// 从数据库载入商品及其关键词、分类、扩展信息与计划
        /// </summary>
        protected void Load()
        {
            // The new list is built outside `locker`, so readers keep seeing the previous list
            // until the swap below.
            var list = new List<AliProductInfo>();
            var infos = InfosAdapter().GetProductInfos();
            var plans = PlanAdapter().GetAllPlans();
            foreach (AliProductDataSet.AliProductsRow row in GetAllProductTable().Rows)
            {
                var info = new AliProductInfo
                {
                    ID = row.ID, Title = row.Title, Url = row.Url, AliPay = row.AliPay, Price = row.Price,
                    ExtPrice = row.ExtPrice, ThumbnailUrl = row.ThumbnailUrl,
                    UpdateTime = row.IsNull("UpdateTime") ? DateTime.MinValue : row.UpdateTime
                };
                // Rows.Find relies on ID being the table's primary key; a product without an info
                // row keeps a null KeyWord, Memo and ProductExtInfo.
                var ext = (AliProductDataSet.AliProductInfosRow)infos.Rows.Find(row.ID);
                if (ext != null)
                {
                    info.KeyWord = ext.KeyWord;
                    info.Memo = ext.Memo;
                    // Extended info is built only when Star is set, so a row holding just a
                    // keyword or memo leaves ProductExtInfo null.
                    if (!ext.IsStarNull())
                        info.ProductExtInfo = new AliProductExtInfo
                        {
                            SubClass = ext.SubClass, Star = ext.Star, Price = ext.Price,
                            ReCommand = !ext.IsNull("ReCommand") && ext.ReCommand,
                            OverTime = ext.IsNull("OverTime") ? DateTime.MinValue : ext.OverTime
                        };
                }
                var planRow = (AliProductDataSet.ReporstPlanRow)plans.Rows.Find(row.ID);
                if (planRow != null)
                {
                    // TimePoint is stored as ticks; a time of 08:30 is stored as 306000000000 and
                    // read back as 08:30:00.
                    info.Plan = new Plan { ID = row.ID, TimePoint = new TimeSpan(planRow.TimePoint) };
                    info.Plan.SetStartInfo(planRow.StartDate, planRow.SpanDays);
                }
                list.Add(info);
            }
            lock (locker)
            {
                // 界面持有原来的商品对象：同一ID的商品更新原对象而不是替换它
                for (var i = 0; products != null && i < list.Count; i++)
                {
                    var old = products.Find(p => p.ID == list[i].ID);
                    if (old == null) continue;
                    var n = list[i];
                    old.Title = n.Title;
                    old.Url = n.Url;
                    old.AliPay = n.AliPay;
                    old.Price = n.Price;
                    old.ExtPrice = n.ExtPrice;
                    old.ThumbnailUrl = n.ThumbnailUrl;
                    old.UpdateTime = n.UpdateTime;
                    old.KeyWord = n.KeyWord;
                    old.Memo = n.Memo;
                    old.ProductExtInfo = n.ProductExtInfo;
                    old.Plan = n.Plan;
                    // Putting the old object back into the new list keeps its identity; products
                    // missing from the database are dropped, and new IDs keep their fresh objects.
                    list[i] = old;
                }
                products = list;
            }
        }

        /// <summary>
        /// Each adapter gets its own connection, so adapters are never shared across calls.
        /// </summary>
        private AliProductInfosTableAdapter InfosAdapter()
        {
            return new AliProductInfosTableAdapter { Connection = new OleDbConnection(connString) };
        }

        private ReporstPlanTableAdapter PlanAdapter()
        {
            return new ReporstPlanTableAdapter { Connection = new OleDbConnection(connString) };
        }

        #endregion

        #region 商品列表、关键词、分类与扩展信息

        /// <summary>
        /// 保存取回的商品列表：新商品加入，已有商品更新，列表中已不存在的商品删除(其关键词与计划保留，商品再出现时恢复)
        /// </summary>
        public void UpdateAliProducts(List<AliProductInfo> infos)
        {
            // Collects the IDs accepted from the input; it also decides which stored rows survive
            // the delete pass below.
            var ids = new List<int>();
            lock (dbLocker)
            {
                var adapter = new AliProductsTableAdapter { Connection = new OleDbConnection(connString) };
                var table = adapter.GetData();
                foreach (var info in infos)
                {
                    // Null entries, ID 0 and repeated IDs are skipped, so for IDs [5, 0, 5] only
                    // the first 5 is written.
                    if (info == null || info.ID == 0 || ids.Contains(info.ID)) continue;
                    ids.Add(info.ID);
                    var row = (AliProductDataSet.AliProductsRow)table.Rows.Find(info.ID);
                    if (row == null)
                    {
                        row = table.NewAliProductsRow();
                        row.ID = info.ID;
                    }
                    row.Title = info.Title;
                    row.Url = info.Url;
                    row.AliPay = info.AliPay;
                    row.Price = info.Price;
                    row.ExtPrice = info.ExtPrice;
                    row.ThumbnailUrl = info.ThumbnailUrl;
                    // A missing update time (DateTime.MinValue) is stamped with the current time.
                    row.UpdateTime = info.UpdateTime == DateTime.MinValue ? DateTime.Now : info.UpdateTime;
                    // A Detached row is one created above; it joins the table only after all its
                    // fields are set.
                    if (row.RowState == DataRowState.Detached) table.Rows.Add(row);
                }
                // Any stored product not in this input is deleted, so an empty input deletes every
                // product row; newly added rows are skipped because they are all in `ids`.
                foreach (var row in table)
                    if (row.RowState != DataRowState.Added && !ids.Contains(row.ID)) row.Delete();
                adapter.Update(table);
                // Reloading while still holding `dbLocker` makes the cache match the saved table
                // before another writer can start.
                Load();
            }
            SetStateMessage("商品列表保存完成,共" + ids.Count + "个商品");
            // The event carries the whole product list, not just the rows that changed.
            RaiseInfoUpdated(GetAllAliProductInfo());
        }

        /// <summary>
        /// 设置商品的关键词(空串清除关键词)
        /// </summary>
        public void SetProductKeyWord(string keyWord, List<AliProductInfo> infos)
        {
            // Only a non-empty keyword is trimmed, so "  " is stored as an empty string rather
            // than null.
            UpdateInfoRows(infos, (row, info) => row.KeyWord = string.IsNullOrEmpty(keyWord) ? null : keyWord.Trim());
        }

        /// <summary>
        /// 设置商品分类(保存为商品备注 Memo)
        /// </summary>
        public void SetProductClass(string className, AliProductInfo info)
        {
            // The class name is stored unchanged; null is written as given.
            UpdateInfoRows(new List<AliProductInfo> { info }, (row, i) => row.Memo = className);
        }

        /// <summary>
        /// 保存后台取回的扩展信息：param[0] 为 List&lt;ProductsManagerLite.ProductInfo&gt;，param[1] 为橱窗推荐的商品编号
        /// </summary>
        public void SetProductExtInfo(object[] param)
        {
            // The cast throws when param[0] has any other type; a missing or non-IList param[1]
            // sets ReCommand to false for every product.
            var extInfos = (List<ProductsManagerLite.ProductInfo>)param[0];
            var recommends = param.Length > 1 ? param[1] as IList<int> : null;
            var byId = new Dictionary<int, ProductsManagerLite.ProductInfo>();
            // When two entries share an Id, the later one wins.
            foreach (var ext in extInfos) byId[ext.Id] = ext;
            // Only products already in the cache get info rows; extended info for unknown IDs is
            // dropped.
            var infos = GetAllAliProductInfo().FindAll(p => byId.ContainsKey(p.ID));
            UpdateInfoRows(infos, (row, info) =>
            {
                var ext = byId[info.ID];
                row.SubClass = ext.SubClass;
                row.Star = ext.Star;
                row.Price = ext.Price;
                row.OverTime = ext.OverTime;
                row.ReCommand = recommends != null && recommends.Contains(ext.Id);
            });
        }

        /// <summary>
        /// 修改商品的信息行(没有时新建)，保存后重新载入并通知
        /// </summary>
        private void UpdateInfoRows(List<AliProductInfo> infos, Action<AliProductDataSet.AliProductInfosRow, AliProductInfo> change)
        {
            // A null or empty list returns at once and raises no event.
            if (infos == null || infos.Count == 0) return;
            lock (dbLocker)
            {
                var adapter = InfosAdapter();
                var table = adapter.GetProductInfos();
                foreach (var info in infos)
                {
                    var row = (AliProductDataSet.AliProductInfosRow)table.Rows.Find(info.ID);
                    if (row == null)
                    {
                        row = table.NewAliProductInfosRow();
                        row.ID = info.ID;
                    }
                    change(row, info);
                    if (row.RowState == DataRowState.Detached) table.Rows.Add(row);
                }
                adapter.Update(table);
                Load();
            }
            // The event carries the reloaded objects, falling back to the passed object when its
            // ID is no longer in the cache.
            RaiseInfoUpdated(infos.ConvertAll(i => GetAliProductInfo(i.ID) ?? i));
        }

        private void RaiseInfoUpdated(List<AliProductInfo> infos)
        {
            if (OnAliProductInfoUpdated != null) OnAliProductInfoUpdated(this, infos);
        }

        #endregion

        #region 重发计划

        /// <summary>
        /// 设置商品的重发计划(按计划的 ID 对应商品)
        /// </summary>
        public void SetProductsPlans(List<Plan> plans)
        {
            // With no IDs to clean this only inserts or updates, and plan rows are written even
            // for IDs that match no product.
            ChangePlans(plans, null);
        }

        /// <summary>
        /// 清除指定商品的重发计划
        /// </summary>
        public void CleanProductsPlans(List<AliProductInfo> infos)
        {
            // An empty plan list makes ChangePlans perform only the deletions.
            ChangePlans(new List<Plan>(), infos.ConvertAll(i => i.ID));
        }

        /// <summary>
        /// 清除所有商品的重发计划
        /// </summary>
        public void CleanAllProductsPlans()
        {
            CleanProductsPlans(GetAllAliProductInfo());
        }

        /// <summary>
        /// 先删除 cleanIds 的计划，再写入 plans，保存后重新载入并通知
        /// </summary>
        private void ChangePlans(List<Plan> plans, List<int> cleanIds)
        {
            // Holds every ID touched; a cleaned ID is counted even when it had no plan row.
            var changed = new List<int>();
            lock (dbLocker)
            {
                var adapter = PlanAdapter();
                var table = adapter.GetAllPlans();
                if (cleanIds != null)
                {
                    foreach (var id in cleanIds)
                    {
                        var row = table.Rows.Find(id);
                        if (row != null) row.Delete();
                        changed.Add(id);
                    }
                }
                foreach (var plan in plans)
                {
                    var row = (AliProductDataSet.ReporstPlanRow)table.Rows.Find(plan.ID);
                    if (row == null)
                    {
                        row = table.NewReporstPlanRow();
                        row.ID = plan.ID;
                    }
                    // Saved as ticks so that Load can rebuild the TimeSpan from the same number.
                    row.TimePoint = plan.TimePoint.Ticks;
                    row.StartDate = plan.StartDate;
                    row.SpanDays = plan.SpanDays;
                    if (row.RowState == DataRowState.Detached) table.Rows.Add(row);
                    // Keeps an ID from being counted twice when it was both cleaned and given a
                    // plan.
                    if (!changed.Contains(plan.ID)) changed.Add(plan.ID);
                }
                adapter.Update(table);
                Load();
            }
            // The count may include IDs with no product, while the event below lists only products
            // found after the reload.
            SetStateMessage("重发计划已更新,共" + changed.Count + "个商品");
            var infos = new List<AliProductInfo>();
            foreach (var id in changed)
            {
                var info = GetAliProductInfo(id);
                if (info != null) infos.Add(info);
            }
            if (OnAliProductPlanUpdated != null) OnAliProductPlanUpdated(this, infos);
        }

        /// <summary>
        /// 导入计划文件(Plan.tpn 格式的 xml，或包含 Plan.tpn 的压缩包)：文件中有计划的商品设置计划，没有计划的商品清除计划
        /// </summary>
        public void ImportProductsPlans(string file)
        {
            // The format is decided by the file's first bytes, not its extension.
            ImportPlansInfo info = IsZipFile(file) ? ImportPlansInfo.ParseZipPlansPath(file) : ImportPlansInfo.ParsePlansPath(file);
            var plans = new List<Plan>();
            foreach (var plan in info.Plans)
                if (GetAliProductInfo(plan.ID) != null) plans.Add(plan);
            var clean = new List<int>();
            // For example, with products 1, 2 and 3 in the file, a plan only for 2, and local
            // products 1 and 2, product 2 gets its plan and product 1 is cleaned.
            foreach (var product in info.ProductInfos)
                if (!plans.Exists(p => p.ID == product.ID) && GetAliProductInfo(product.ID) != null) clean.Add(product.ID);
            ChangePlans(plans, clean);
        }

        private static bool IsZipFile(string file)
        {
            // Zip archives begin with the bytes "PK"; a file shorter than two bytes gets -1 from
            // ReadByte and counts as not zip.
            using (var fs = File.OpenRead(file))
                return fs.ReadByte() == 'P' && fs.ReadByte() == 'K';
        }

        /// <summary>
        /// 导出全部商品及其计划：扩展名为 .tpn 或 .xml 时写 xml，否则写包含 Plan.tpn 的压缩包
        /// </summary>
        public void ExportProductsPlans(string file)
        {
            // The extension is lowercased, so ".TPN" and ".Xml" also produce plain xml.
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (ext == ".tpn" || ext == ".xml")
            {
                WritePlansFile(file);
                return;
            }
            // A random temporary folder keeps concurrent exports apart, and the non-recursive zip
            // of it contains only Plan.tpn.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                WritePlansFile(Path.Combine(dir, "Plan.tpn"));
                // Any existing target file is removed before the archive is created.
                if (File.Exists(file)) File.Delete(file);
                new ICSharpCode.SharpZipLib.Zip.FastZip().CreateZip(file, dir, false, null);
            }
            finally
            {
                // The temporary folder is removed even when writing or zipping fails.
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// 写出 ImportPlansInfo 读取的计划 xml
        /// </summary>
        private void WritePlansFile(string file)
        {
            // The element layout is what ImportPlansInfo parses, so changing names or order here
            // affects imports.
            using (XmlWriter w = XmlWriter.Create(file, new XmlWriterSettings { Indent = true }))
            {
                w.WriteStartElement("Information");
                w.WriteElementString("Type", "Plan");
                w.WriteElementString("AliName", AliFaFaManager.Manager.LoginedUser.AliName);
                w.WriteElementString("Version", PlanFileVersion.ToString());
                // CreateTime is written as ticks, while the other dates use PlanDateFormat.
                w.WriteElementString("CreateTime", DateTime.Now.Ticks.ToString());
                w.WriteStartElement("Products");
                foreach (var p in GetAllAliProductInfo())
                {
                    w.WriteStartElement("Product");
                    w.WriteElementString("ID", p.ID.ToString());
                    w.WriteElementString("Title", p.Title ?? "");
                    w.WriteElementString("Url", p.Url ?? "");
                    w.WriteElementString("AliPay", p.AliPay.ToString());
                    w.WriteElementString("Price", p.Price ?? "");
                    w.WriteElementString("ExtPrice", p.ExtPrice ?? "");
                    w.WriteElementString("ThumbnailUrl", p.ThumbnailUrl ?? "");
                    w.WriteElementString("UpdateTime", p.UpdateTime.ToString(PlanDateFormat));
                    // The "c" format writes a time such as 08:30:00; products without a plan get
                    // empty TimePoint, StartDate and SpanDays.
                    w.WriteElementString("TimePoint", p.Plan == null ? "" : p.Plan.TimePoint.ToString("c"));
                    // A plan whose start date is DateTime.MinValue is written with an empty
                    // StartDate.
                    w.WriteElementString("StartDate", p.Plan == null || p.Plan.StartDate == DateTime.MinValue ? "" : p.Plan.StartDate.ToString(PlanDateFormat));
                    w.WriteElementString("SpanDays", p.Plan == null ? "" : p.Plan.SpanDays.ToString());
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteEndElement();
            }
        }

        /// <summary>
        /// 上传计划文件到计划服务器(ProductPlanNetManager 从同一位置下载)。
        /// 上传地址取配置 "plans upload address"(http 地址以 POST 上传，ftp 地址以 STOR 上传)，文件名为 帐号.rar
        /// </summary>
        public void ExportProductsPlansToFtp()
        {
            // When the configuration key is missing or empty, the built-in default address is
            // used.
            string address = ConfigurationManager.AppSettings["plans upload address"];
            if (string.IsNullOrEmpty(address)) address = "http://www.plans-host.example/AliFaFa/UserPlans/";
            // The .zip extension makes ExportProductsPlans write the archive form rather than
            // plain xml.
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".zip");
            try
            {
                ExportProductsPlans(file);
                using (var client = new WebClient())
                    client.UploadFile(address.TrimEnd('/') + "/" + ProductPlanNetManager.GetPlanWebName(AliFaFaManager.Manager.LoginedUser.AliName), file);
                SetStateMessage("计划已上传到服务器");
            }
            finally
            {
                // The temporary archive is deleted whether or not the upload succeeded.
                if (File.Exists(file)) File.Delete(file);
            }
        }

        #endregion
    }
}
