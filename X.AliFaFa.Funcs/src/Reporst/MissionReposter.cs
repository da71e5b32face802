/*
 * Refreshes one listing through ProductPosterLite on a new dedicated thread, using the cookie
 * string from the mainland login process. It reports the outcome with OnRepostFinishedMethod from
 * that thread. The result carries the poster's message, with Error null on success and set to the
 * poster's error otherwise; any exception becomes a failure whose message includes the exception
 * text.
 */
using X.CommLib.AliBaBa.AliBaBaCn.AliBaBaBaManagent;
using System.Threading;
using System.Globalization;
using X.AliFaFa.Data.AliProduct;


namespace X.AliFaFa.Funcs.Reporst
{
    public class MissionReposter : AliProductRepostProcess
    {
        #region Methods

        protected override void BeginingReposte(int id)
        {
            // A new Thread is a foreground thread by default, so the process does not exit while
            // the call is still running.
            var repostThread = new Thread(
                () =>
                {
                    var result = new RepostProcessEventArgs()
                    {
                        ID = ProductId,
                        BeginTime = BeginTime,
                        EndTime = System.DateTime.Now,
                    };
                    try
                    {
                        var proc = new ProductPosterLite(LoginProcess.LoginCnAliBaBaProcess.CookieString);
                        var repostResult =
                            proc.Repost(
                            id.ToString(CultureInfo.InvariantCulture));
                        result.Message = repostResult.Message;
                        result.EndTime = System.DateTime.Now;
                        if (repostResult.Success == true)
                        {
                            result.Error = null;
                        }
                        else
                        {
                            result.Error = repostResult.Error;
                        }
                    }
                    catch (System.Exception err)
                    {
                        result.Message = string.Format("重发信息时发生错误，{0}", err.Message);
                        result.Error = err;
                    }
                    // Reached on both the success and the exception path, so exactly one report is
                    // made per call.
                    OnRepostFinishedMethod(result);
                    return;
                }
                );
            repostThread.Start();
        }
        #endregion
        
        
    }
}
