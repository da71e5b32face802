/*
 * Template for reposting one product. BeginReposte records the id and start time, raises
 * OnRepostBegin, and then calls the subclass's BeginingReposte. Completion is reported through
 * OnRepostFinished. The subclass raises it when its work ends, and BeginReposte raises it itself
 * when BeginingReposte throws.
 */
using System;
using X.AliFaFa.Data.AliProduct;
using X.AliFaFa.Funcs.Log;
using X.AliFaFa.Funcs.WebRequestBase;
using log4net;
using System.Web;
using csExWB;

namespace X.AliFaFa.Funcs.Reporst
{
	/// <summary>
	/// 产品重发处理类
	/// </summary>
	public abstract class AliProductRepostProcess
	{

		protected ILog Log;

		/// <summary>
		/// 构造
		/// </summary>
		protected AliProductRepostProcess()
		{
			Log = LogManager.GetLogger(GetType());
		}


		/// <summary>
		/// 当前处理的产品id
		/// </summary>
		public int ProductId { get; private set; }

		/// <summary>
		/// 开始重发
		/// </summary>
		public void BeginReposte(int id)
		{
			Log.Debug("准备开始提交" + id);
			BeginTime = DateTime.Now;
			ProductId = id;

			// The same arguments object is reused for the failure report, so the id and begin time
			// carry over to it.
			RepostProcessEventArgs e = new RepostProcessEventArgs { ID = ProductId, BeginTime = BeginTime, EndTime = BeginTime, Message = "开始提交商品信息" + ProductId };

			OnRepostBeginMethod(e);
			try
			{
				BeginingReposte(id);
				Log.Debug(id + "已提交");
			}
			catch (Exception exp)
			{
				// Only exceptions thrown synchronously by BeginingReposte are caught here. A
				// successful start raises no finished event from this class.
				e.Error = exp;
				e.Message = "重发商品信息" + ProductId + "时发生了错误";

				Log.Error(e.Message, exp);
				OnRepostFinishedMethod(e);
			}
		}

		/// <summary>
		/// 重发开始
		/// </summary>
		/// <returns></returns>
		protected abstract void BeginingReposte(int id);


		/// <summary>
		/// 完成
		/// </summary>
		public event RepostFinishedHandle OnRepostFinished;

		/// <summary>
		/// 发布开始
		/// </summary>
		public event RepostBeginHandle OnRepostBegin;

		protected void OnRepostFinishedMethod(RepostProcessEventArgs e)
		{
			if (OnRepostFinished != null)
			{
				OnRepostFinished(this, e);
			}
		}

		protected void OnRepostBeginMethod(RepostProcessEventArgs e)
		{
			if (OnRepostBegin != null)
			{
				OnRepostBegin(this, e);
			}
		}

		/// <summary>
		/// 重发时间
		/// </summary>
		protected DateTime BeginTime { get; private set; }

		/// <summary>
		/// 获得主浏览器当前页面的Cookie
		/// </summary>
		/// <returns></returns>
		protected static string GetCookiesHead()
		{
			// Reads the cookie of the document shown in the main browser. Throws when the main
			// browser is missing or is not a cEXWB.
			cEXWB ex = AliFaFaManager.Manager.BrowserManager.MainBrowser() as cEXWB;
			if (ex == null)
			{
				throw new ApplicationException("无法返回有效的浏览器");
			}

			return ex.GetActiveDocument().cookie;
		}
	}
}
