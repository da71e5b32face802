/*
 * Copies products, promotion plans and keyword info from an imported database into an account's
 * own database. Update first checks that the import database exists and that the account is not
 * logged in. It then points AliFaFaPath at the target install, zips a backup of it, and makes sure
 * the account's database exists by copying the UserData.mdb template if needed. Finally it runs
 * the three table copies in order. Each copy loads both tables through a typed table adapter,
 * deletes target rows and saves, then appends the source rows and saves again.
 */
using System;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Xml.XPath;
using X.AliFaFa.Funcs.RegPath;
using X.AliFaFa.Funcs.BackUp;
using X.AliFaFa.Funcs.AliProduct;
using X.AliFaFa.Data.AliProductDataSetTableAdapters;
using AliProductsRow = X.AliFaFa.Data.AliProductDataSet.AliProductsRow;
using ReporstPlanRow = X.AliFaFa.Data.AliProductDataSet.ReporstPlanRow;
using AliProductInfosRow = X.AliFaFa.Data.AliProductDataSet.AliProductInfosRow;

namespace X.AliFaFa.Funcs.Export
{
    public abstract class ImportSetting
    {

        /// <summary>
        /// dbConn is the source and tDbConn the target. With CleanAndUpdate every target row is
        /// deleted; otherwise only target rows that share an ID with a source row are deleted.
        /// Example: source IDs 1 and 2 with target IDs 2 and 3 ends as 1, 2 and 3, with row 2 now
        /// holding the source values; with CleanAndUpdate it ends as 1 and 2.
        /// </summary>
        public static void UpdateProductInfo(ImportInfo info, string dbConn, string tDbConn){
            if (!info.UpProduct) return;
            var adp1 = new AliProductsTableAdapter { Connection = new OleDbConnection(dbConn) };
            var adp2 = new AliProductsTableAdapter { Connection = new OleDbConnection(tDbConn) };
            var data1 = adp1.GetData();
            var data2 = adp2.GetData();

            if (info.CleanAndUpdate){
                foreach (AliProductsRow row2 in data2.Rows){
                    if (row2 != null) row2.Delete();
                }
            }
            else{
                foreach (AliProductsRow row1 in data1.Rows){
                    if (row1 == null) continue;
                    foreach (AliProductsRow row2 in data2.Rows){
                        // Deleted rows are skipped and the loop stops at the first match, so each
                        // source row removes at most one target row.
                        if (row2 == null || row2.RowState == DataRowState.Deleted || row2.ID != row1.ID) continue;
                        row2.Delete();
                        break;
                    }
                }
            }
            // This first save writes the deletions and accepts the changes, which drops those rows
            // from data2 before source rows with the same IDs are added.
            adp2.Update(data2);

            foreach (AliProductsRow row1 in data1.Rows)
                data2.Rows.Add(row1.ItemArray);
            adp2.Update(data2);
        }

        /// <summary>
        /// Same delete-then-append copy as UpdateProductInfo, applied to promotion plans and gated
        /// by UpReporst.
        /// </summary>
        public static void UpdateProductPlan(ImportInfo info, string dbConn, string tDbConn){
            if (!info.UpReporst) return;
            var adp1 = new ReporstPlanTableAdapter { Connection = new OleDbConnection(dbConn) };
            var adp2 = new ReporstPlanTableAdapter { Connection = new OleDbConnection(tDbConn) };
            var data1 = adp1.GetAllPlans();
            var data2 = adp2.GetAllPlans();

            if (info.CleanAndUpdate)
            {
                foreach (ReporstPlanRow row2 in data2.Rows)
                {
                    if (row2 != null) row2.Delete();
                }
            }
            else{
                foreach (var row1 in data1){
                    if (row1 == null) continue;
                    foreach (var row2 in data2){
                        if (row2 == null || row2.RowState == DataRowState.Deleted || row2.ID != row1.ID) continue;
                        row2.Delete();
                        break;
                    }
                }
            }
            adp2.Update(data2);

            foreach (var row1 in data1)
                data2.Rows.Add(row1.ItemArray);
            adp2.Update(data2);
        }

        /// <summary>
        /// Same copy again, applied to product info rows and gated by UpKeyWord.
        /// </summary>
        public static void UpdateKeyWords(ImportInfo info, string dbConn, string tDbConn){
            if (!info.UpKeyWord) return;
            var adp1 = new AliProductInfosTableAdapter { Connection = new OleDbConnection(dbConn) };
            var adp2 = new AliProductInfosTableAdapter { Connection = new OleDbConnection(tDbConn) };
            var data1 = adp1.GetProductInfos();
            var data2 = adp2.GetProductInfos();

            if (info.CleanAndUpdate)
            {
                foreach (AliProductInfosRow row2 in data2.Rows)
                {
                    if (row2 != null) row2.Delete();
                }
            }
            else{
                foreach (var row1 in data1){
                    if (row1 == null) continue;
                    foreach (var row2 in data2){
                        if (row2 == null || row2.RowState == DataRowState.Deleted || row2.ID != row1.ID) continue;
                        row2.Delete();
                        break;
                    }
                }
            }
            adp2.Update(data2);

            foreach (AliProductInfosRow row1 in data1)
                data2.Rows.Add(row1.ItemArray);
            adp2.Update(data2);
        }

        /// <summary>
        /// 开始计划更新
        /// </summary>
        public static void Update(ImportInfo info){
            var dbPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, info.DbName);
            if (!File.Exists(dbPath)) throw new ApplicationException("更新数据不存在");
            // The import is refused while AliFaFaManager.IsLogin reports the account as logged in.
            if(AliFaFaManager.IsLogin(info.AliName))
                throw new ApplicationException("用户" + info.AliName + "当前正在工作，请关闭阿里发发再次更新");

            // Set before the path lookups below. It is process-wide static state, and the template
            // database is also looked up under it.
            AliFaFaPath.BasePath = info.UpPath;

            string title = string.Format("计划更新器创建于{0}\r\n备注：\r\n更新计划", DateTime.Now);
            // The backup of the target install is made before any table is touched.
            BackUpProcess.ZipAliFaFa(info.UpPath, title);

            var dir = AliFaFaPath.GetUserProfilePath(info.AliName);
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);

            var dbFile = AliFaFaPath.GetUserDataBaseFilePath(info.AliName);
            // conn points at the imported database and dbConn at the account's own. They are
            // passed to the copy methods as dbConn and tDbConn respectively, so data flows from
            // the import into the account.
            var conn = AliFaFaPath.GetConnectString(dbPath);
            var dbConn = AliFaFaPath.GetConnectString(dbFile);
            if (!File.Exists(dbFile)){
                var srcDbFile = Path.Combine(AliFaFaPath.BasePath, "UserData.mdb");
                if (!File.Exists(srcDbFile)) throw new ApplicationException("未找到模板数据库");
                File.Copy(srcDbFile, dbFile);
            }

            // Each copy saves on its own, so an exception in a later one leaves the earlier tables
            // already changed.
            UpdateProductInfo(info, conn, dbConn);
            UpdateProductPlan(info, conn, dbConn);
            UpdateKeyWords(info, conn, dbConn);
        }

        public static ImportInfo LoadImportInfo(){
            string path = GetUpInfoPath();
            return ImportInfo.LoadFromFile(path);
        }

        static string GetUpInfoPath(){
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Updata.xml");
        }
    }
}
