/*
 * Downloads product thumbnail images and stores them as binary rows in a database table reached
 * through OLE DB. UpdataImages limits runs to one per hour and hands the product table to
 * DownloadImages, which runs DownloadImagesThread on a separate thread. That thread checks each
 * product against the stored thumbnails, fetches missing images with DownloadImage and saves after
 * each one, reporting progress to log4net and the OnStateMessage event. GetImage and ImageIsExist
 * read single thumbnails through the shared thumbnailTA adapter, while the download thread uses
 * its own adapter and connection. StopDownloadImages aborts a running download.
 */
using System;
using log4net;
using X.AliFaFa.Data;
using X.AliFaFa.Data.AliProductDataSetTableAdapters;
using AliProductsDataTable = X.AliFaFa.Data.AliProductDataSet.AliProductsDataTable;
using AliProductsRow = X.AliFaFa.Data.AliProductDataSet.AliProductsRow;
using AliPridocutThumbnailDataTable = X.AliFaFa.Data.AliProductDataSet.AliPridocutThumbnailDataTable;
using AliPridocutThumbnailRow = X.AliFaFa.Data.AliProductDataSet.AliPridocutThumbnailRow;
using System.Threading;
using System.Net;
using System.IO;

namespace X.AliFaFa.Funcs.AliProducts
{
    /// <summary>
    /// 阿里商品缩略图管理类
    /// </summary>
    public class AliThumbnailManager
    {
        /// <summary>
        /// OLE DB connection string reused for every table adapter this class creates.
        /// </summary>
        private readonly String connstring;
        private readonly ILog log;

        private readonly AliPridocutThumbnailTableAdapter thumbnailTA;
        /// <summary>
        /// Last started download thread; UpdataImages and StopDownloadImages look at whether it is
        /// still alive.
        /// </summary>
        private Thread downloadThread;

        /// <summary>构造函数
        /// </summary>
        public AliThumbnailManager(String conn)
        {
            log = LogManager.GetLogger(GetType());
            connstring = conn;

            thumbnailTA = new AliPridocutThumbnailTableAdapter();
            thumbnailTA.Connection = new System.Data.OleDb.OleDbConnection(
                connstring);
        }

        /// <summary>获取上一次检测更新下载图片的时间
        /// </summary>
        public DateTime LastUpdataTime { get; private set; }

        public event StateMessageHandle OnStateMessage;
        /// <summary>
        /// Raised on whichever thread calls it, so during a download the handlers run on the
        /// download thread, not the caller's.
        /// </summary>
        protected void SetStateMessage(String msg)
        {
            if (OnStateMessage != null)
            {
                OnStateMessage(this, msg);
            }
        }

        /// <summary>手动更新商品对应的缩略图数据(不在一小时时间内)
        /// </summary>
        public void UpdataImages()
        {
            DateTime now = DateTime.Now;

            // LastUpdataTime starts as DateTime.MinValue, so the first call always passes; after a
            // run at 10:00, a call at 10:30 gives 30 minutes and returns without doing anything.
            var ts = now - LastUpdataTime;
            if (ts.TotalMinutes < 60)
            {
                return;
            }

            if (downloadThread != null &&
                downloadThread.IsAlive)
            {
                return;
            }

            var products = AliFaFaManager.Manager.ProductManager.GetAllProductTable();
            DownloadImages(products);
            // Recorded once the thread has been started, not when downloading finishes.
            LastUpdataTime = now;
        }

        /// <summary>异步下载产品图片
        /// </summary>
        /// <param name="param">要下载的商品集合</param>
        public void DownloadImages(Object param)
        {
            // The parameter must be an AliProductsDataTable; anything else makes the new thread
            // report an error and stop.
            downloadThread = new Thread(new ParameterizedThreadStart(DownloadImagesThread));
            downloadThread.Start(param);

        }

        private void DownloadImagesThread(Object param)
        {
            // Counts stored images; the finally block reports it even when the run ends by error
            // or abort.
            int count = 0;
            try
            {
                String msg = "开始下载商品信息缩略图";
                log.Info(msg);
                SetStateMessage(msg);
                var products = param as AliProductsDataTable;
                if (products == null)
                {
                    throw new ApplicationException("需要下载的商品信息参数无效");
                }

                if (products.Rows.Count > 0)
                {
                    // Separate adapter and connection from thumbnailTA, used only by this thread.
                    var downloadAdapter = new AliPridocutThumbnailTableAdapter();
                    downloadAdapter.Connection = new System.Data.OleDb.OleDbConnection(
                        connstring);

                    // All stored thumbnails are loaded once and searched linearly for each
                    // product, so the work grows with products times thumbnails.
                    AliPridocutThumbnailDataTable thumbnails = downloadAdapter.GetData();
                    //线性查找
                    foreach (AliProductsRow product in products.Rows)
                    {
                        if (product != null)
                        {
                            AliPridocutThumbnailRow row = null;
                            foreach (AliPridocutThumbnailRow candidate in thumbnails.Rows)
                            {
                                if (candidate != null && candidate.ID == product.ID)
                                {
                                    row = candidate;
                                    break;
                                }
                            }

                            //如果已经数据表已经缓存
                            if (row != null && !row.IsImageDataNull() &&
                                row.ImageData.Length > 0)
                            {
                                // A product whose stored image data is non-empty is skipped; a row
                                // with null or empty data stays in row and is refilled below.
                                continue;
                            }

                            if (!product.IsThumbnailUrlNull())
                            {
                                String url = product.ThumbnailUrl;
                                if (!String.IsNullOrEmpty(url))
                                {
                                    // File names are compared ignoring case, so a URL ending in
                                    // NoPic.GIF is also treated as the no-picture placeholder and
                                    // never downloaded.
                                    if (String.Compare("nopic.gif", Path.GetFileName(url), true) != 0)
                                    {
                                        byte[] data;
                                        try
                                        {
                                            data = DownloadImage(url);
                                        }
                                        catch (WebException e)
                                        {
                                            // A network failure skips only this product; any other
                                            // exception ends the whole run through the outer
                                            // handlers.
                                            log.Error("下载商品缩略图失败" + url, e);
                                            continue;
                                        }
                                        if (data != null && data.Length != 0)
                                        {
                                            // No stored row for this product yet, so a new one
                                            // keyed by the product ID is added.
                                            if (row == null)
                                            {
                                                row = thumbnails.NewRow() as AliPridocutThumbnailRow;
                                                if (row == null)
                                                {
                                                    throw new ApplicationException("因为参数错误，插入商品缩略图失败");
                                                }

                                                row.ID = product.ID;
                                                thumbnails.Rows.Add(row);
                                            }
                                            row.UpdateTime = DateTime.Now;
                                            // Stores the extension with its dot, e.g. ".jpg" for a
                                            // URL ending in a.jpg.
                                            row.ImageType = Path.GetExtension(url);
                                            row.ImageData = data;
                                            // Saves the table after each image, so images already
                                            // fetched stay stored if a later product fails.
                                            downloadAdapter.Update(thumbnails);
                                            count++;
                                        }

                                    } //不是无图占位图片
                                }
                            }
                        }

                    }

                }
                msg = "商品信息缩略图下载过程结束";
                log.Info(msg);
                SetStateMessage(msg);
            }
            catch (ThreadAbortException taex)
            {
                String msg = "商品信息缩略图下载过程被中止";
                log.Error(msg, taex);
                SetStateMessage(msg);
            }
            catch (Exception e)
            {
                String msg = "商品信息缩略图下载过程出现错误" + e.Message;
                log.Error(msg, e);
                SetStateMessage(msg);
            }
            finally
            {
                if (count != 0)
                {
                    String msg = "共更新缩略图" + count + "个";
                    log.Info(msg);
                    SetStateMessage(msg);
                }
            }
        }

        public void CleanData()
        {
            this.thumbnailTA.CleanData();
        }

        public void StopDownloadImages()
        {
            if (downloadThread != null && //启动过
                downloadThread.IsAlive) //未停止
            {
                // Abort raises ThreadAbortException in the download thread, handled there; Join
                // then waits at most 3 seconds for the thread to end.
                downloadThread.Abort();
                downloadThread.Join(new TimeSpan(0, 0, 0, 3));
            }
        }

        /// <summary>
        /// Downloads through WebClient without setting any of the headers DownloadImage sets.
        /// </summary>
        protected static byte[] DownloadImageEx(String url)
        {
            WebClient client = new WebClient();
            return client.DownloadData(url);
        }

        /// <summary>
        /// Reads the response in 512-byte blocks until Read returns 0, without looking at
        /// Content-Length.
        /// </summary>
        protected static byte[] DownloadBitmap(String url)
        {
            System.Net.WebRequest webRequest =
                System.Net.WebRequest.Create(url);

            HttpWebRequest httpRequest = webRequest as HttpWebRequest;
            if (httpRequest == null)
            {
                throw new ApplicationException(
                    "无法生成网页分析器类型，生成类型为" + webRequest.GetType());
            }

            httpRequest.KeepAlive = true;
            httpRequest.UserAgent =
                "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.0; Mozilla/4.0(Compatible Mozilla/4.0(Compatible-EmbeddedWB 14.59 http://bsalsa.com/ EmbeddedWB- 14.59  from: http://bsalsa.com/ ; SLCC1; .NET CLR 2.0.50727; Media Center PC 5.0; CIBA )";
            using (MemoryStream bufferOut = new MemoryStream())
            {
                System.Net.WebResponse webResponse = httpRequest.GetResponse();

                using (Stream stm = webResponse.GetResponseStream())
                {
                    if (stm != null)
                    {
                        using (StreamReader sr = new StreamReader(stm))
                        {
                            Byte[] tempData = new Byte[512];
                            while (true)
                            {
                                // 读取数据块
                                int readCount = stm.Read(tempData, 0, 512);
                                if (readCount <= 0)
                                {
                                    break;
                                }
                                bufferOut.Write(tempData, 0, readCount);
                            }

                            sr.Close();
                        }

                        stm.Close();
                    }
                }

                byte[] data = bufferOut.ToArray();
                bufferOut.Close();
                return data;
            }
        }

        /// <summary>
        /// Fetches one image synchronously and returns its bytes; an empty body gives an empty
        /// array, and network errors surface as WebException, which DownloadImagesThread catches
        /// per product.
        /// </summary>
        public static byte[] DownloadImage(String url)
        {
            System.Net.WebRequest webRequest =
                System.Net.WebRequest.Create(url);

            HttpWebRequest httpRequest = webRequest as HttpWebRequest;
            if (httpRequest == null)
            {
                throw new ApplicationException(
                    "无法生成网页分析器类型，生成类型为" + webRequest.GetType());
            }

            httpRequest.IfModifiedSince = DateTime.MinValue;
            httpRequest.KeepAlive = true;
            httpRequest.UserAgent =
                "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.0; Mozilla/4.0(Compatible Mozilla/4.0(Compatible-EmbeddedWB 14.59 http://bsalsa.com/ EmbeddedWB- 14.59  from: http://bsalsa.com/ ; SLCC1; .NET CLR 2.0.50727; Media Center PC 5.0; CIBA )";

            httpRequest.IfModifiedSince = DateTime.MinValue;
            // The no-cache header and the minimum If-Modified-Since ask servers and caches for a
            // full fresh copy.
            httpRequest.Headers.Add(HttpRequestHeader.CacheControl, "no-cache");

            using (MemoryStream bufferOut = new MemoryStream())
            {
                System.Net.WebResponse webResponse = httpRequest.GetResponse();

                using (Stream stm = webResponse.GetResponseStream())
                {
                    bool cache = webResponse.IsFromCache;
                    long contentLength = webResponse.ContentLength;
                    // ContentLength is -1 when the server sends no length.
                    bool knownLength = contentLength >= 0;
                    if (stm != null)
                    {
                        using (StreamReader sr = new StreamReader(stm))
                        {
                            // With a known length the buffer holds the whole body; e.g. 1200
                            // bytes: a first read of 800 leaves 400, the next read asks for
                            // exactly 400, and the loop stops at 0 remaining. An unknown length
                            // reads 512-byte blocks until Read returns 0.
                            Byte[] tempData = new Byte[knownLength ? contentLength : 512];
                            while (true)
                            {
                                // 读取数据块
                                int readCount = stm.Read(tempData, 0, knownLength ? (int)contentLength : tempData.Length);
                                if (readCount <= 0)
                                {
                                    break;
                                }
                                bufferOut.Write(tempData, 0, readCount);
                                contentLength -= readCount;

                                if (knownLength && contentLength == 0)
                                {
                                    break;
                                }
                            }
                            sr.Close();
                        }

                        stm.Close();
                    }
                }

                byte[] data = bufferOut.ToArray();
                bufferOut.Close();
                return data;
            }
        }

        /// <summary>
        /// Inserts or updates one product's thumbnail through thumbnailTA, depending on whether
        /// GetImageInfo returns any row for that ID.
        /// </summary>
        protected void AddImage(int productId, String fileType, byte[] Datas)
        {
            var thumbnail = new AliPridocutThumbnailDataTable();
            thumbnailTA.GetImageInfo(thumbnail, productId);

            //如果键值不存在
            if (thumbnail.Rows.Count == 0)
            {
                var row = thumbnail.NewRow() as AliPridocutThumbnailRow;
                if (row == null)
                {
                    throw new ApplicationException("因为参数错误，插入商品缩略图失败");
                }

                thumbnailTA.Insert(productId, fileType, Datas, DateTime.Now);
            }
            else
            {
                thumbnailTA.Update(fileType, Datas, DateTime.Now, productId);
            }
        }

        /// <summary>
        /// Returns the first stored row with non-empty image data, or null when there is no row or
        /// every row is empty.
        /// </summary>
        public byte[] GetImage(int productId)
        {
            var thumbnail = new AliPridocutThumbnailDataTable();
            thumbnailTA.GetImageInfo(thumbnail, productId);

            //如果键值不存在
            if (thumbnail.Rows.Count == 0)
            {
                return null;
            }

            foreach (var o in thumbnail.Rows)
            {
                AliPridocutThumbnailRow row = o as AliPridocutThumbnailRow;
                if (row != null && !row.IsImageDataNull() && row.ImageData.Length > 0)
                {
                    return row.ImageData;
                }
            }

            return null;
        }

        /// <summary>
        /// True only when GetImage finds non-empty data, so a row with empty data counts as
        /// missing.
        /// </summary>
        public Boolean ImageIsExist(int productId)
        {
            return GetImage(productId) != null;
        }
    }

}
