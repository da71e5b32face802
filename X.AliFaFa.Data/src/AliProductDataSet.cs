/*
 * The typed DataSet of the user database (UserData.MDB, schema in ../UserData.sql), in the plain
 * shape of a designer-made typed DataSet but holding only the tables, columns and rows that the
 * callers use. Its TableAdapters are in AliProductDataSetTableAdapters.cs.
 *
 * Tables (key in brackets):
 *   AliProducts          [ID] Title, Url, AliPay, Price, ExtPrice, ThumbnailUrl, UpdateTime: the
 *                        product list as read from the marketplace.
 *   AliProductInfos      [ID] what the user keeps per product: KeyWord, Memo (the class shown in
 *                        the list), and the extended info SubClass, Star (1..5), ReCommand, Price,
 *                        OverTime (all may be null; Star null means no extended info).
 *   ReporstPlan          [ID] the repost plan of a product: TimePoint (TimeSpan.Ticks, may exceed
 *                        one day), StartDate and SpanDays (Plan.StartDate/SpanDays;
 *                        DateTime.MinValue and 1 for a plan without start info, so
 *                        Plan.SetStartInfo(StartDate, SpanDays) restores either kind).
 *   AliPridocutThumbnail [ID] ImageType (file extension), ImageData, UpdateTime.
 *   RepostHistory        ID, Message, Success, BeginTime, EndTime: one row per repost attempt.
 *   Ranking              ID, KeyWord, Title, Url, UpDate, Top: one row per ranking lookup.
 *   BlogVisitRecode      [Account] IsVisited, VisitingSuccess, VisitingTime, Message.
 *   ClubPostNotes        (adapter only) ThreadId, Success, CreateTime, NoteId, Subject, Note,
 *                        Message.
 * Typed getters of value columns throw StrongTypingException on DBNull; string and byte[]
 * getters return null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace X.AliFaFa.Data
{
    /// <summary>
    /// 用户数据库的强类型数据集
    /// </summary>
    public partial class AliProductDataSet : DataSet
    {
        /// <summary>
        /// 强类型数据表的基类：按行类型枚举，按序号取行
        /// </summary>
        public abstract class TypedDataTable<TRow> : DataTable, IEnumerable<TRow> where TRow : DataRow
        {
            /// <summary>
            /// InitColumns runs before the key is set because PrimaryKey looks the columns up by
            /// name. Passing no key names gives an empty PrimaryKey, which the adapters read as a
            /// table they can only insert into.
            /// </summary>
            protected TypedDataTable(string tableName, params string[] keyColumns) : base(tableName)
            {
                InitColumns();
                // Setting PrimaryKey also adds a unique constraint and makes those columns
                // non-nullable, so two rows with the same key cannot both sit in the table.
                PrimaryKey = Array.ConvertAll(keyColumns, name => Columns[name]);
            }

            /// <summary>
            /// 添加本表的列
            /// </summary>
            protected abstract void InitColumns();

            /// <summary>
            /// Columns allow DBNull unless allowDBNull is false; adding a row that leaves such a
            /// column empty throws NoNullAllowedException.
            /// </summary>
            protected void AddColumn(string name, Type type, bool allowDBNull = true)
            {
                Columns.Add(new DataColumn(name, type) { AllowDBNull = allowDBNull });
            }

            /// <summary>
            /// Casts the row at that position; an index outside 0 to Rows.Count - 1 throws from
            /// Rows.
            /// </summary>
            public TRow this[int index]
            {
                get { return (TRow)Rows[index]; }
            }

            /// <summary>
            /// Works with each subclass's NewRowFromBuilder so that every row the table makes is a
            /// TRow, which keeps the casts in the indexer and the enumerator valid.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(TRow);
            }

            /// <summary>
            /// Yields rows lazily from Rows, so a foreach sees the table as it is during iteration,
            /// and LINQ over the table gets typed rows.
            /// </summary>
            public IEnumerator<TRow> GetEnumerator()
            {
                foreach (DataRow row in Rows)
                {
                    yield return (TRow)row;
                }
            }

            /// <summary>
            /// The non-generic form forwards to the typed one, so both yield the same rows.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        /// 强类型数据行的基类
        /// </summary>
        public abstract class TypedDataRow : DataRow
        {
            protected TypedDataRow(DataRowBuilder rb) : base(rb)
            {
            }

            /// <summary>
            /// Reference types such as string and byte[] have a null default, so DBNull comes back
            /// as null, while value types throw instead. Example: a row whose Star is DBNull makes
            /// Star throw StrongTypingException, while a DBNull KeyWord just returns null.
            /// </summary>
            protected T Get<T>(string column)
            {
                object value = this[column];
                if (value is DBNull)
                {
                    if (default(T) == null) return default(T);
                    throw new StrongTypingException(string.Format("表“{0}”中列“{1}”的值为 DBNull。", Table.TableName, column));
                }
                // The unboxing cast needs the stored value to be exactly T, which holds because
                // each getter names the same type as its column.
                return (T)value;
            }

            protected void Set(string column, object value)
            {
                // A null string or byte array clears the column to DBNull; value-type setters
                // always store a value, since a boxed int, bool, long or DateTime is never null.
                this[column] = value ?? DBNull.Value;
            }
        }

        public class AliProductsDataTable : TypedDataTable<AliProductsRow>
        {
            /// <summary>
            /// Keyed on ID, so the adapters can write inserts, updates and deletes for this table.
            /// </summary>
            public AliProductsDataTable() : base("AliProducts", "ID") { }

            protected override void InitColumns()
            {
                // ID and AliPay must be set before the row is added; the other columns may stay
                // DBNull.
                AddColumn("ID", typeof(int), false);
                AddColumn("Title", typeof(string));
                AddColumn("Url", typeof(string));
                AddColumn("AliPay", typeof(bool), false);
                AddColumn("Price", typeof(string));
                AddColumn("ExtPrice", typeof(string));
                AddColumn("ThumbnailUrl", typeof(string));
                AddColumn("UpdateTime", typeof(DateTime));
            }

            /// <summary>
            /// NewRow goes through NewRowFromBuilder, so the cast holds; the row stays detached
            /// until it is added to Rows.
            /// </summary>
            public AliProductsRow NewAliProductsRow() { return (AliProductsRow)NewRow(); }

            /// <summary>
            /// Builds the typed row whenever DataTable creates one, including the rows loaded by an
            /// adapter's Fill.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AliProductsRow(builder); }
        }

        public class AliProductsRow : TypedDataRow
        {
            /// <summary>
            /// Internal, so rows come only from the table, through NewAliProductsRow or a Fill.
            /// </summary>
            internal AliProductsRow(DataRowBuilder rb) : base(rb) { }

            public int ID { get { return Get<int>("ID"); } set { Set("ID", value); } }
            public string Title { get { return Get<string>("Title"); } set { Set("Title", value); } }
            public string Url { get { return Get<string>("Url"); } set { Set("Url", value); } }
            public bool AliPay { get { return Get<bool>("AliPay"); } set { Set("AliPay", value); } }
            public string Price { get { return Get<string>("Price"); } set { Set("Price", value); } }
            public string ExtPrice { get { return Get<string>("ExtPrice"); } set { Set("ExtPrice", value); } }
            public string ThumbnailUrl { get { return Get<string>("ThumbnailUrl"); } set { Set("ThumbnailUrl", value); } }
            /// <summary>
            /// UpdateTime may be DBNull, and then this getter throws rather than returning a
            /// default date.
            /// </summary>
            public DateTime UpdateTime { get { return Get<DateTime>("UpdateTime"); } set { Set("UpdateTime", value); } }
            /// <summary>
            /// Gives the same answer as ThumbnailUrl == null, since the string getter maps DBNull
            /// to null.
            /// </summary>
            public bool IsThumbnailUrlNull() { return IsNull("ThumbnailUrl"); }
        }

        public class AliProductInfosDataTable : TypedDataTable<AliProductInfosRow>
        {
            /// <summary>
            /// Keyed on ID like AliProducts; every column except ID may be DBNull.
            /// </summary>
            public AliProductInfosDataTable() : base("AliProductInfos", "ID") { }

            protected override void InitColumns()
            {
                AddColumn("ID", typeof(int), false);
                AddColumn("KeyWord", typeof(string));
                AddColumn("Memo", typeof(string));
                AddColumn("SubClass", typeof(string));
                AddColumn("Star", typeof(int));
                AddColumn("ReCommand", typeof(bool));
                AddColumn("Price", typeof(string));
                AddColumn("OverTime", typeof(DateTime));
            }

            public AliProductInfosRow NewAliProductInfosRow() { return (AliProductInfosRow)NewRow(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AliProductInfosRow(builder); }
        }

        public class AliProductInfosRow : TypedDataRow
        {
            internal AliProductInfosRow(DataRowBuilder rb) : base(rb) { }

            public int ID { get { return Get<int>("ID"); } set { Set("ID", value); } }
            public string KeyWord { get { return Get<string>("KeyWord"); } set { Set("KeyWord", value); } }
            public string Memo { get { return Get<string>("Memo"); } set { Set("Memo", value); } }
            public string SubClass { get { return Get<string>("SubClass"); } set { Set("SubClass", value); } }
            /// <summary>
            /// Throws StrongTypingException on DBNull rather than returning 0, so call IsStarNull
            /// first.
            /// </summary>
            public int Star { get { return Get<int>("Star"); } set { Set("Star", value); } }
            /// <summary>
            /// ReCommand and OverTime have no null test of their own; DataRow.IsNull with the
            /// column name answers it before reading them.
            /// </summary>
            public bool ReCommand { get { return Get<bool>("ReCommand"); } set { Set("ReCommand", value); } }
            public string Price { get { return Get<string>("Price"); } set { Set("Price", value); } }
            public DateTime OverTime { get { return Get<DateTime>("OverTime"); } set { Set("OverTime", value); } }
            public bool IsStarNull() { return IsNull("Star"); }
        }

        public class ReporstPlanDataTable : TypedDataTable<ReporstPlanRow>
        {
            /// <summary>
            /// Keyed on ID; all four columns reject DBNull, so a new plan row must set each of
            /// them.
            /// </summary>
            public ReporstPlanDataTable() : base("ReporstPlan", "ID") { }

            protected override void InitColumns()
            {
                AddColumn("ID", typeof(int), false);
                // TimePoint holds TimeSpan ticks as a long: a time point of 9:30 is 342000000000
                // ticks, and 1.5 days is 1296000000000.
                AddColumn("TimePoint", typeof(long), false);
                AddColumn("StartDate", typeof(DateTime), false);
                AddColumn("SpanDays", typeof(int), false);
            }

            public ReporstPlanRow NewReporstPlanRow() { return (ReporstPlanRow)NewRow(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ReporstPlanRow(builder); }
        }

        public class ReporstPlanRow : TypedDataRow
        {
            internal ReporstPlanRow(DataRowBuilder rb) : base(rb) { }

            public int ID { get { return Get<int>("ID"); } set { Set("ID", value); } }
            public long TimePoint { get { return Get<long>("TimePoint"); } set { Set("TimePoint", value); } }
            public DateTime StartDate { get { return Get<DateTime>("StartDate"); } set { Set("StartDate", value); } }
            public int SpanDays { get { return Get<int>("SpanDays"); } set { Set("SpanDays", value); } }
        }

        public class AliPridocutThumbnailDataTable : TypedDataTable<AliPridocutThumbnailRow>
        {
            /// <summary>
            /// Keyed on ID, so each ID has at most one thumbnail row.
            /// </summary>
            public AliPridocutThumbnailDataTable() : base("AliPridocutThumbnail", "ID") { }

            protected override void InitColumns()
            {
                AddColumn("ID", typeof(int), false);
                AddColumn("ImageType", typeof(string));
                // Stored as byte[], which GetDbType maps to DbType.Binary when the adapters write
                // it.
                AddColumn("ImageData", typeof(byte[]));
                AddColumn("UpdateTime", typeof(DateTime));
            }

            public AliPridocutThumbnailRow NewAliPridocutThumbnailRow() { return (AliPridocutThumbnailRow)NewRow(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AliPridocutThumbnailRow(builder); }
        }

        public class AliPridocutThumbnailRow : TypedDataRow
        {
            internal AliPridocutThumbnailRow(DataRowBuilder rb) : base(rb) { }

            public int ID { get { return Get<int>("ID"); } set { Set("ID", value); } }
            public string ImageType { get { return Get<string>("ImageType"); } set { Set("ImageType", value); } }
            /// <summary>
            /// DBNull reads as null here; IsImageDataNull gives the same answer without reading the
            /// array.
            /// </summary>
            public byte[] ImageData { get { return Get<byte[]>("ImageData"); } set { Set("ImageData", value); } }
            public DateTime UpdateTime { get { return Get<DateTime>("UpdateTime"); } set { Set("UpdateTime", value); } }
            public bool IsImageDataNull() { return IsNull("ImageData"); }
        }

        public class RepostHistoryDataTable : TypedDataTable<RepostHistoryRow>
        {
            /// <summary>
            /// No key names, so PrimaryKey is empty and the same ID may appear in many rows; the
            /// adapters can only insert rows into this table.
            /// </summary>
            public RepostHistoryDataTable() : base("RepostHistory") { }

            protected override void InitColumns()
            {
                AddColumn("ID", typeof(int), false);
                AddColumn("Message", typeof(string));
                // Success, BeginTime and EndTime reject DBNull, so every attempt row must set both
                // times and the outcome; Message may stay empty.
                AddColumn("Success", typeof(bool), false);
                AddColumn("BeginTime", typeof(DateTime), false);
                AddColumn("EndTime", typeof(DateTime), false);
            }

            public RepostHistoryRow NewRepostHistoryRow() { return (RepostHistoryRow)NewRow(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new RepostHistoryRow(builder); }
        }

        public class RepostHistoryRow : TypedDataRow
        {
            internal RepostHistoryRow(DataRowBuilder rb) : base(rb) { }

            public int ID { get { return Get<int>("ID"); } set { Set("ID", value); } }
            public string Message { get { return Get<string>("Message"); } set { Set("Message", value); } }
            public bool Success { get { return Get<bool>("Success"); } set { Set("Success", value); } }
            public DateTime BeginTime { get { return Get<DateTime>("BeginTime"); } set { Set("BeginTime", value); } }
            public DateTime EndTime { get { return Get<DateTime>("EndTime"); } set { Set("EndTime", value); } }
        }

        public class RankingDataTable : TypedDataTable<RankingRow>
        {
            /// <summary>
            /// Also keyless, so each lookup is a new row and duplicate IDs are allowed.
            /// </summary>
            public RankingDataTable() : base("Ranking") { }

            protected override void InitColumns()
            {
                AddColumn("ID", typeof(int), false);
                // KeyWord rejects DBNull; Title and Url may be missing, hence their null tests
                // below.
                AddColumn("KeyWord", typeof(string), false);
                AddColumn("Title", typeof(string));
                AddColumn("Url", typeof(string));
                // UpDate reads as the SQL keyword UPDATE unless bracketed, and the adapters
                // bracket it wherever they name it.
                AddColumn("UpDate", typeof(DateTime), false);
                AddColumn("Top", typeof(int), false);
            }

            public RankingRow NewRankingRow() { return (RankingRow)NewRow(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new RankingRow(builder); }
        }

        public class RankingRow : TypedDataRow
        {
            internal RankingRow(DataRowBuilder rb) : base(rb) { }

            public int ID { get { return Get<int>("ID"); } set { Set("ID", value); } }
            public string KeyWord { get { return Get<string>("KeyWord"); } set { Set("KeyWord", value); } }
            public string Title { get { return Get<string>("Title"); } set { Set("Title", value); } }
            public string Url { get { return Get<string>("Url"); } set { Set("Url", value); } }
            public DateTime UpDate { get { return Get<DateTime>("UpDate"); } set { Set("UpDate", value); } }
            public int Top { get { return Get<int>("Top"); } set { Set("Top", value); } }
            public bool IsTitleNull() { return IsNull("Title"); }
            public bool IsUrlNull() { return IsNull("Url"); }
        }

        public class BlogVisitRecodeDataTable : TypedDataTable<BlogVisitRecodeRow>
        {
            /// <summary>
            /// Keyed on the Account string; DataTable string comparisons are case-insensitive
            /// unless CaseSensitive is set, so "Abc" and "abc" count as one key.
            /// </summary>
            public BlogVisitRecodeDataTable() : base("BlogVisitRecode", "Account") { }

            protected override void InitColumns()
            {
                AddColumn("Account", typeof(string), false);
                AddColumn("IsVisited", typeof(bool), false);
                // VisitingSuccess and VisitingTime may be DBNull and their getters then throw, so
                // test them with DataRow.IsNull first.
                AddColumn("VisitingSuccess", typeof(bool));
                AddColumn("VisitingTime", typeof(DateTime));
                AddColumn("Message", typeof(string));
            }

            public BlogVisitRecodeRow NewBlogVisitRecodeRow() { return (BlogVisitRecodeRow)NewRow(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BlogVisitRecodeRow(builder); }
        }

        public class BlogVisitRecodeRow : TypedDataRow
        {
            internal BlogVisitRecodeRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// Account is the key and rejects DBNull, so it never reads as null for a row in the
            /// table.
            /// </summary>
            public string Account { get { return Get<string>("Account"); } set { Set("Account", value); } }
            public bool IsVisited { get { return Get<bool>("IsVisited"); } set { Set("IsVisited", value); } }
            public bool VisitingSuccess { get { return Get<bool>("VisitingSuccess"); } set { Set("VisitingSuccess", value); } }
            public DateTime VisitingTime { get { return Get<DateTime>("VisitingTime"); } set { Set("VisitingTime", value); } }
            public string Message { get { return Get<string>("Message"); } set { Set("Message", value); } }
        }
    }
}
