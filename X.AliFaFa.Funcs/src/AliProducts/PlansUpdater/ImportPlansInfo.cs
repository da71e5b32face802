/*
 * Reads a plan export: an XML document whose Information root gives the owner account, a version,
 * a creation time and a list of products, each optionally carrying a schedule. The two static
 * factories are the only way to build an instance. ParseZipPlansPath first extracts an archive
 * into a temporary folder and reads its Plan.tpn, while ParsePlansPath reads a file directly, and
 * both fill the properties through ParsePlansFile. Any missing or malformed required value stops
 * parsing with an exception, so a returned instance has every property set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using X.AliFaFa.Data.AliProduct;
using X.AliFaFa.Data.Plans;

namespace X.AliFaFa.Funcs.AliProducts.PlansUpdater
{
    internal class ImportPlansInfo
    {
        public String FilePath { get; private set; }

        private ImportPlansInfo(String filePath)
        {
            this.FilePath = filePath;
        }

        /// <summary>
        /// One entry per Product element, in document order.
        /// </summary>
        public AliProductInfo[] ProductInfos { get; private set; }

        /// <summary>
        /// Only products with a non-empty TimePoint get a plan, so this can be shorter than
        /// ProductInfos.
        /// </summary>
        public Plan[] Plans { get; private set; }

        public DateTime PlanTime { get; private set; }

        public Int32 Version { get; private set; }

        public String AliName { get; private set; }

        public static ImportPlansInfo ParsePlansPath(String filePath)
        {
            var planInfo = new ImportPlansInfo(filePath);
            planInfo.ParsePlansFile();
            return planInfo;
        }

        public static ImportPlansInfo ParseZipPlansPath(String zipPath)
        {
            // Random subfolder of the temp directory, removed in finally whether parsing succeeds
            // or not; the returned FilePath therefore names a file that no longer exists.
            String tempDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                if (!Directory.Exists(tempDir))
                {
                    Directory.CreateDirectory(tempDir);
                }

                // Entries are checked before anything is extracted, so an archive with an entry
                // resolving outside tempDir is rejected before any file is written.
                CheckZipEntries(zipPath, tempDir);

                ICSharpCode.SharpZipLib.Zip.FastZip fastZip = new ICSharpCode.SharpZipLib.Zip.FastZip();
                fastZip.ExtractZip(zipPath, tempDir, "");

                // The plan must sit at the archive root under exactly this name.
                String planFilePath = Path.Combine(tempDir, "Plan.tpn");
                if (!File.Exists(planFilePath))
                {
                    throw new FileLoadException("无效的压缩配置文件", zipPath);
                }

                ImportPlansInfo info = new ImportPlansInfo(planFilePath);
                info.ParsePlansFile();

                return info;
            }
            finally
            {
                if (Directory.Exists(tempDir))
                {
                    Directory.Delete(tempDir, true);
                }
            }
        }

        private static void CheckZipEntries(String zipPath, String targetDir)
        {
            // The trailing separator keeps a sibling folder with a longer name, e.g. tmp12 next to
            // tmp1, from passing the prefix check.
            String root = Path.GetFullPath(targetDir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            ICSharpCode.SharpZipLib.Zip.ZipFile zipFile = new ICSharpCode.SharpZipLib.Zip.ZipFile(zipPath);
            try
            {
                foreach (ICSharpCode.SharpZipLib.Zip.ZipEntry entry in zipFile)
                {
                    // GetFullPath resolves ".." segments, so an entry named ..\x resolves above
                    // root and fails the check.
                    String entryPath = Path.GetFullPath(Path.Combine(root, entry.Name));
                    if (!entryPath.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new FileLoadException("无效的压缩配置文件", zipPath);
                    }
                }
            }
            finally
            {
                zipFile.Close();
            }
        }

        /// <summary>
        /// Fills the properties from FilePath; the header fields are checked in order, so the first
        /// missing one decides which exception is thrown.
        /// </summary>
        private void ParsePlansFile()
        {
            if (!File.Exists(FilePath))
            {
                throw new FileNotFoundException("配置文件不存在", FilePath);
            }

            using (FileStream fs = File.OpenRead(FilePath))
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs are skipped and no resolver is set, so loading the document fetches no
                // external entities or documents.
                settings.DtdProcessing = DtdProcessing.Ignore;
                settings.XmlResolver = null;
                XPathDocument doc = new XPathDocument(XmlReader.Create(fs, settings));
                XPathNavigator nav = doc.CreateNavigator();

                XPathNavigator typeNode = nav.SelectSingleNode("/Information/Type");
                // Type must equal Plan, ignoring case.
                if (typeNode == null || typeNode.Value == null || String.Compare("Plan", typeNode.Value, true) != 0)
                {
                    throw new ApplicationException("非计划配置文件");
                }

                XPathNavigator aliNameNode = nav.SelectSingleNode("/Information/AliName");
                if (aliNameNode == null || String.IsNullOrEmpty(aliNameNode.Value))
                {
                    throw new InvalidOperationException("未定义使用者的计划配置文件");
                }
                this.AliName = aliNameNode.Value;

                XPathNavigator verNode = nav.SelectSingleNode("/Information/Version");
                if (verNode == null)
                {
                    throw new InvalidOperationException("未定义版本信息的计划配置文件");
                }
                int version;
                if (!Int32.TryParse(verNode.Value, out version))
                {
                    throw new InvalidOperationException("未定义版本信息的计划配置文件");
                }
                this.Version = version;


                XPathNavigator planTimeNode = nav.SelectSingleNode("/Information/CreateTime");
                if (planTimeNode == null || String.IsNullOrEmpty(planTimeNode.Value))
                {
                    throw new FileLoadException("未定义计划创建时间的计划配置文件");
                }
                // CreateTime holds a tick count, e.g. "0" gives DateTime.MinValue; a non-numeric
                // value makes long.Parse throw.
                this.PlanTime = new DateTime(long.Parse(planTimeNode.Value));

                List<AliProductInfo> productInfos = new List<AliProductInfo>();
                List<Plan> plans = new List<Plan>();

                XPathNodeIterator productIterator = nav.Select("/Information/Products/Product");
                while (productIterator.MoveNext())
                {
                    XPathNavigator product = productIterator.Current;

                    // Every child element read here must exist, since a missing one makes
                    // SelectSingleNode return null and the Value access throw.
                    String id = product.SelectSingleNode("ID").Value;
                    String title = product.SelectSingleNode("Title").Value;
                    String url = product.SelectSingleNode("Url").Value;
                    String aliPay = product.SelectSingleNode("AliPay").Value;
                    String price = product.SelectSingleNode("Price").Value;
                    String extPrice = product.SelectSingleNode("ExtPrice").Value;
                    String thumbnailUrl = product.SelectSingleNode("ThumbnailUrl").Value;
                    String updateTime = product.SelectSingleNode("UpdateTime").Value;

                    // Reused below for the plan start date; with RoundtripKind and no offset in
                    // the text, parsed values have Kind Unspecified.
                    DateTime tempTime;
                    //这里要使用"yyyyMMddHHmmss.fff"表示的日期格式
                    if (!DateTime.TryParseExact(updateTime, "yyyyMMddHHmmss.fff", null, System.Globalization.DateTimeStyles.RoundtripKind, out tempTime))
                    {
                        throw new ArgumentException("产品:" + id + "更新日期格式错误");
                    }

                    // ID and AliPay are parsed strictly: a non-integer ID, or an AliPay other than
                    // true or false in any case, throws.
                    AliProductInfo info = new AliProductInfo()
                    {
                        ID = Int32.Parse(id),
                        Title = title,
                        Url = url,
                        AliPay = Boolean.Parse(aliPay),
                        Price = price,
                        ExtPrice = extPrice,
                        ThumbnailUrl = thumbnailUrl,
                        UpdateTime = tempTime
                    };

                    productInfos.Add(info);

                    String timePoint = product.SelectSingleNode("TimePoint").Value;
                    String startDate = product.SelectSingleNode("StartDate").Value;
                    String spanDays = product.SelectSingleNode("SpanDays").Value;

                    // A product with no TimePoint is still imported, just without a plan.
                    if (!String.IsNullOrEmpty(timePoint))
                    {
                        // TimeSpan.Parse takes text such as "08:30:00", giving 8 hours 30 minutes.
                        Plan plan = new Plan()
                        {
                            ID = Int32.Parse(id),
                            TimePoint = TimeSpan.Parse(timePoint)
                        };

                        if (!String.IsNullOrEmpty(startDate))
                        {
                            if (!DateTime.TryParseExact(startDate, "yyyyMMddHHmmss.fff", null, System.Globalization.DateTimeStyles.RoundtripKind, out tempTime))
                            {
                                throw new ArgumentException("产品:" + id + "计划开始日期格式错误");
                            }
                            // An empty SpanDays defaults to 1.
                            plan.SetStartInfo(tempTime, String.IsNullOrEmpty(spanDays) ? 1 : int.Parse(spanDays));
                        }
                        else
                        {
                            // With no StartDate the plan's own default start applies.
                            plan.SetDefaultStartInfo();
                        }

                        plans.Add(plan);
                    }
                }

                this.ProductInfos = productInfos.ToArray();
                this.Plans = plans.ToArray();

                fs.Close();
            }
        }
    }
}
