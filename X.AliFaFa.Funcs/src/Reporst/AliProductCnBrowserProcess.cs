/*
 * Drives the product repost pages in the main browser for one product. BeginReporstProduct clears
 * AutoClose and opens the repost URL for the id, and ParseReporstWebRequestString then classifies
 * every page that finishes loading. A success page sets AutoClose and raises OnRepostFinished with
 * 成功. A page that asks for a repost starts a further navigation and the process waits for the next
 * page. An error page or any failure raises OnRepostFinished carrying the exception, and AutoClose
 * then detaches the browser.
 */
using System;
using csExWB;
using X.AliFaFa.Data.AliProduct;
using X.AliFaFa.Funcs.Log;
using X.AliFaFa.Funcs.WebBrowser;
using log4net;
using X.AliFaFa.Funcs.Reporst.AliFaFaException;
using X.AliFaFa.Funcs.WebRequestBase;
using System.Text.RegularExpressions;
using X.AliFaFa.Funcs;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace X.AliFaFa.Funcs.Reporst
{
	public class AliProductCnBrowserProcess : BrowserProcess
	{
		public override string ProcessName
		{
			get
			{
				return "商品重发管理器-安全模式";
			}
		}

		protected int ProductID { get; set; }

		protected override void OnDocumentComplete(DocumentCompleteEventArgs e)
		{
			try
			{
				// A false result with no exception means another page is expected. AutoClose stays
				// false and the handler stays attached.
				if (ParseReporstWebRequestString(exBrowser.DocumentSource))
				{
					//完成
					AutoClose = true;

					if (OnRepostFinished != null)
					{
						RepostProcessEventArgs args = new RepostProcessEventArgs { Message = "成功" };
						OnRepostFinished(this, args);
					}
				}
			}
			catch (Exception exp)
			{
				// On failure, the page source is passed to LogHelper.SaveWebSourceFile while a
				// browser is still attached, and listeners receive the error and its message.
				Exception reportedError = exp;
				if (exBrowser != null)
				{
					var fileName = LogHelper.SaveWebSourceFile(exBrowser.DocumentSource);
					if (!string.IsNullOrEmpty(fileName))
					{
						reportedError = new AliWebException(exp.Message + "，扩展代码:" + fileName, exp, fileName);
					}
				}

				log.Error("处理产品重发页时发生了错误", exp);
				if (OnRepostFinished != null)
				{
					RepostProcessEventArgs args = new RepostProcessEventArgs { Error = reportedError, Message = reportedError.Message };
					OnRepostFinished(this, args);
				}

				// Set after notifying, so the base class detaches once this handler returns.
				AutoClose = true;
			}
		}

		protected static void CleanBrowserCache(cEXWB wb)
		{
			try
			{
				if (wb == null)
					return;

				if (string.IsNullOrEmpty(wb.LocationUrl))
				{
					return;
				}
				CleanCache(wb.LocationUrl);
			}
			catch (Exception exp)
			{
				log.Error("清理缓存失败，" + exp.Message, exp);
			}
		}

		/// <summary>
		/// Builds the cache search pattern "Visited:.*" followed by the escaped URL and "$", so
		/// only entries ending in exactly this URL match, and deletes each one. Empty or blank
		/// input returns 0. The count includes entries whose deletion failed; those failures are
		/// only logged.
		/// </summary>
		protected static int CleanCache(string url)
		{
			if (string.IsNullOrEmpty(url))
			{
				return 0;
			}

			url = url.Trim();
			if (url.Length <= 0)
			{
				return 0;
			}

			int count = 0;
			url = Regex.Escape(url);
			url = string.Format("Visited:.*{0}$", url);
			var list = IfacesEnumsStructsClasses.WinApis.FindUrlCacheEntries(url);
			foreach (IfacesEnumsStructsClasses.INTERNET_CACHE_ENTRY_INFO info in list)
			{

				if (!string.IsNullOrEmpty(info.lpszSourceUrlName) && info.lpszSourceUrlName.Trim().Length > 0)
				{
					if (IfacesEnumsStructsClasses.WinApis.DeleteUrlCacheEntry(info.lpszSourceUrlName) == 0)
					{
						var ex = new Win32Exception(Marshal.GetLastWin32Error());
						log.Error("清理缓存出现，" + ex.Message);
					}

					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// 直接重发
		/// </summary>
		/// <param name="id"></param>
		/// <param name="url"></param>
		protected void RepostDirectly(string id, string url)
		{
			log.Info("商品信息" + id + "进入重发阶段");
			// Cleared so that the page loaded by this navigation is also handled.
			AutoClose = false;
			String repostUrl = RepostProcess.GetRepostDirectlyString(id, "");

			// The flag makes the browser fetch the page again rather than reuse a cached copy.
			exBrowser.Navigate(repostUrl, IfacesEnumsStructsClasses.BrowserNavConstants.navNoReadFromCache);

			log.Info("商品信息" + id + "重发阶段完成");
		}

		/// <summary>
		/// 判断是否需要重发
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		protected bool NeedRepostData(string context)
		{
			string pid;
			string url;
			// Returns false without navigating when the page holds no repost data. A navigation
			// error is logged and also gives false.
			if (RepostProcess.ParseReporstData(context, out pid, out url) == false)
				return false;

			try
			{
				log.Info("信息" + pid + "准备重发");
				RepostDirectly(pid, url);
				return true;
			}
			catch (Exception ex)
			{
				log.Error("信息:" + pid + "准备重发时出错;" + ex.Message, ex);
				return false;
			}
		}

		/// <summary>
		/// 判断是否重发成功
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		protected bool ParseReporstWebRequestString(string context)
		{
			// The checks run in a fixed order: success, then a repost request, then an explicit
			// error message, and last an unknown page. An unknown page goes to ProcessUnknowPage
			// and leaves the process waiting.
			context = context.Trim();

			//首先判断是否已经发布完成
			if (RepostProcess.ReporstIsSuccess(context))
			{
				return true;
			}

			string msg;
			if (RepostProcess.NeedReporstProduct(context, out msg))
			{
				// When the repost data was found, a new navigation is already under way, so false
				// means wait for its page.
				if (NeedRepostData(context))//无需再等待
				{
					return false;
				}
				//需要重发，但是没有重发数据，则报错
				string formattedMsg = WebRequestProcess.FormatHtmlCode(msg);
				// If the formatted message is empty, the method goes on to the general error check
				// below instead of throwing.
				if (!string.IsNullOrEmpty(formattedMsg))
				{
					throw new ApplicationException(formattedMsg);
				}
			}

			msg = RepostProcess.GetReporstErrorMessage(context);
			if (!string.IsNullOrEmpty(msg))
			{
				throw new ApplicationException(msg);
			}

			//出现新情况，开始分析页面
			RepostProcess.ProcessUnknowPage(context);
			return false;
		}

		/// <summary>
		/// 开始重发处理产品
		/// </summary>
		/// <returns></returns>
		public void BeginReporstProduct(int id)
		{
			try
			{
				// Cleared before navigating so that the first page cannot detach the process
				// before the repost steps finish.
				AutoClose = false;
				ProductID = id;

				string url = RepostProcess.GetReposterUrl(id);
				exBrowser.Navigate(url, IfacesEnumsStructsClasses.BrowserNavConstants.navNoReadFromCache);
			}
			catch
			{
				// Any failure here detaches the browser, so no handler is left subscribed, and
				// then rethrows to the caller.
				DeteachBrowser();
				throw;
			}
		}

		/// <summary>
		/// 重发完成
		/// </summary>
		public event RepostFinishedHandle OnRepostFinished;
	}
}
