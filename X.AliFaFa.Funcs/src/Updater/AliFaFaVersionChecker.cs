/*
 * Checks for a newer release by reading an XML manifest from the update root and comparing its
 * version with the product version of AliFaFa.exe beside the running application. When the
 * manifest is newer, OnHasNewAliFaFaVersion receives the manifest details. CheckAliFaFaNewVersion
 * logs failures instead of throwing them. AutoCheckAliFaFaNewVersion limits checks to one per hour
 * using lastCheckTime, which starts at DateTime.MinValue, so the first call always checks.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml.XPath;
using System.Xml;
using log4net;

namespace X.AliFaFa.Funcs.Updater
{
    public class AliFaFaVersionChecker
    {
        const string AliFaFaUpUrlRoot = "http://updates.example/AliFaFa/Package/";

        private readonly ILog log;
        DateTime lastCheckTime;
        public AliFaFaVersionChecker()
        {
            log = LogManager.GetLogger(GetType());
        }

        public delegate void HasNewAliFaFaVersionHandle(object sender, ShareAliFaFaVer ver);
        public event HasNewAliFaFaVersionHandle OnHasNewAliFaFaVersion;

        public void AutoCheckAliFaFaNewVersion()
        {
            var newCheckTime = DateTime.Now;
            var sinceLastCheck = newCheckTime - lastCheckTime;
            if (sinceLastCheck.TotalHours < 1)
                return;
            CheckAliFaFaNewVersion();
            // Updated even when the check failed, because failures are caught inside, so the next
            // attempt waits another hour.
            lastCheckTime = newCheckTime;
        }

        public void CheckAliFaFaNewVersion()
        {
            try
            {
                var share = GetShareAliFaFaVerInfo();
                var current = GetCurrentAliFaFaVersion();
                if (share.Ver > current)
                {
                    if (OnHasNewAliFaFaVersion != null)
                        OnHasNewAliFaFaVersion(this, share);
                }
            }
            catch (Exception ex)
            {
                log.Error("检测阿里发发新版本时发生了错误，"+ex.Message,ex);
            }
        }

        public static ShareAliFaFaVer GetShareAliFaFaVerInfo()
        {
            string versionCheckerUrl =  AliFaFaUpUrlRoot + "AliFaFaVerInfo.xml";
            // DTDs in the manifest are ignored rather than processed.
            var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore };
            XPathDocument doc;
            using (var reader = XmlReader.Create(versionCheckerUrl, readerSettings))
            {
                doc = new XPathDocument(reader);
            }
            var navigator = doc.CreateNavigator();
            var shareInfo = new ShareAliFaFaVer();
            // Reads /AliFaFaInfo/Version, Memo and FileName. A missing node makes node.Value
            // throw, and CheckAliFaFaNewVersion catches and logs that.
            var node = navigator.SelectSingleNode("/AliFaFaInfo/Version");
            shareInfo.Ver = new Version(node.Value);
            node = navigator.SelectSingleNode("/AliFaFaInfo/Memo");
            shareInfo.Discrption = node.Value.Trim();

            node = navigator.SelectSingleNode("/AliFaFaInfo/FileName");
            // The root ends with a slash, so Path.Combine simply appends the file name, e.g. a
            // FileName of setup.zip gives the root followed by setup.zip.
            shareInfo.Url = Path.Combine(AliFaFaUpUrlRoot, node.Value);

            return shareInfo;

        }

        public static Version GetCurrentAliFaFaVersion()
        {
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AliFaFa.exe");
            if (!File.Exists(file))
            {
                throw new ApplicationException("当前目录下未发现阿里发发程序");
            }
            var info = FileVersionInfo.GetVersionInfo(file);

            return new Version(info.ProductVersion);
        }
    }

    public class ShareAliFaFaVer
    {
        public string Url { get; set; }
        public Version Ver { get; set; }
        public string Discrption { get; set; }
    }
}
