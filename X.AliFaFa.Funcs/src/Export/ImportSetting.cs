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
        /// Rows are copied from sourceConn into targetConn. With CleanAndUpdate every target row is
        /// deleted; otherwise only target rows that share an ID with a source row are deleted.
        /// Example: source IDs 1 and 2 with target IDs 2 and 3 ends as 1, 2 and 3, with row 2 now
        /// holding the source values; with CleanAndUpdate it ends as 1 and 2.
        /// </summary>
        public static void UpdateProductInfo(ImportInfo info, string sourceConn, string targetConn){
            if (!info.UpProduct) return;
            var sourceAdapter = new AliProductsTableAdapter { Connection = new OleDbConnection(sourceConn) };
            var targetAdapter = new AliProductsTableAdapter { Connection = new OleDbConnection(targetConn) };
            var sourceTable = sourceAdapter.GetData();
            var targetTable = targetAdapter.GetData();

            if (info.CleanAndUpdate){
                foreach (AliProductsRow targetRow in targetTable.Rows){
                    if (targetRow != null) targetRow.Delete();
                }
            }
            else{
                foreach (AliProductsRow sourceRow in sourceTable.Rows){
                    if (sourceRow == null) continue;
                    foreach (AliProductsRow targetRow in targetTable.Rows){
                        // Deleted rows are skipped and the loop stops at the first match, so each
                        // source row removes at most one target row.
                        if (targetRow == null || targetRow.RowState == DataRowState.Deleted || targetRow.ID != sourceRow.ID) continue;
                        targetRow.Delete();
                        break;
                    }
                }
            }
            // This first save writes the deletions and accepts the changes, which drops those rows
            // from targetTable before source rows with the same IDs are added.
            targetAdapter.Update(targetTable);

            foreach (AliProductsRow sourceRow in sourceTable.Rows)
                targetTable.Rows.Add(sourceRow.ItemArray);
            targetAdapter.Update(targetTable);
        }

        /// <summary>
        /// Same delete-then-append copy as UpdateProductInfo, applied to promotion plans and gated
        /// by UpReporst.
        /// </summary>
        public static void UpdateProductPlan(ImportInfo info, string sourceConn, string targetConn){
            if (!info.UpReporst) return;
            var sourceAdapter = new ReporstPlanTableAdapter { Connection = new OleDbConnection(sourceConn) };
            var targetAdapter = new ReporstPlanTableAdapter { Connection = new OleDbConnection(targetConn) };
            var sourceTable = sourceAdapter.GetAllPlans();
            var targetTable = targetAdapter.GetAllPlans();

            if (info.CleanAndUpdate)
            {
                foreach (ReporstPlanRow targetRow in targetTable.Rows)
                {
                    if (targetRow != null) targetRow.Delete();
                }
            }
            else{
                foreach (var sourceRow in sourceTable){
                    if (sourceRow == null) continue;
                    foreach (var targetRow in targetTable){
                        if (targetRow == null || targetRow.RowState == DataRowState.Deleted || targetRow.ID != sourceRow.ID) continue;
                        targetRow.Delete();
                        break;
                    }
                }
            }
            targetAdapter.Update(targetTable);

            foreach (var sourceRow in sourceTable)
                targetTable.Rows.Add(sourceRow.ItemArray);
            targetAdapter.Update(targetTable);
        }

        /// <summary>
        /// Same copy again, applied to product info rows and gated by UpKeyWord.
        /// </summary>
        public static void UpdateKeyWords(ImportInfo info, string sourceConn, string targetConn){
            if (!info.UpKeyWord) return;
            var sourceAdapter = new AliProductInfosTableAdapter { Connection = new OleDbConnection(sourceConn) };
            var targetAdapter = new AliProductInfosTableAdapter { Connection = new OleDbConnection(targetConn) };
            var sourceTable = sourceAdapter.GetProductInfos();
            var targetTable = targetAdapter.GetProductInfos();

            if (info.CleanAndUpdate)
            {
                foreach (AliProductInfosRow targetRow in targetTable.Rows)
                {
                    if (targetRow != null) targetRow.Delete();
                }
            }
            else{
                foreach (var sourceRow in sourceTable){
                    if (sourceRow == null) continue;
                    foreach (var targetRow in targetTable){
                        if (targetRow == null || targetRow.RowState == DataRowState.Deleted || targetRow.ID != sourceRow.ID) continue;
                        targetRow.Delete();
                        break;
                    }
                }
            }
            targetAdapter.Update(targetTable);

            foreach (AliProductInfosRow sourceRow in sourceTable)
                targetTable.Rows.Add(sourceRow.ItemArray);
            targetAdapter.Update(targetTable);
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
            // importConn points at the imported database and accountConn at the account's own.
            // They are passed to the copy methods as sourceConn and targetConn respectively, so data
            // flows from the import into the account.
            var importConn = AliFaFaPath.GetConnectString(dbPath);
            var accountConn = AliFaFaPath.GetConnectString(dbFile);
            if (!File.Exists(dbFile)){
                var srcDbFile = Path.Combine(AliFaFaPath.BasePath, "UserData.mdb");
                if (!File.Exists(srcDbFile)) throw new ApplicationException("未找到模板数据库");
                File.Copy(srcDbFile, dbFile);
            }

            // Each copy saves on its own, so an exception in a later one leaves the earlier tables
            // already changed.
            UpdateProductInfo(info, importConn, accountConn);
            UpdateProductPlan(info, importConn, accountConn);
            UpdateKeyWords(info, importConn, accountConn);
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
