/*
 * Fetches an account's buyer authorization from the product-deploy web service. The public
 * GetAliFaFaBuyerInfo normalizes the password, then tries the listed endpoints in random order,
 * one call each, until one succeeds. The private overload performs the login call and parses its
 * '@'-separated reply into an AliFaFaBuyerMsg. Failures from all but the last endpoint tried are
 * logged and skipped, and the last one's exception reaches the caller.
 */
using System;
using System.Collections.Generic;
using X.AliFaFa.Funcs.X.AliFaFa.ProductDeploy;
using X.AliFaFa.Data.AliFaFaProduct;
using log4net;
namespace X.AliFaFa.Funcs.AliFaFaProduct
{
    public class AliFaFaBuyerFuncs
    {
        /// <summary>
        /// Trims the password and turns full-width digits into ASCII digits, leaving every other
        /// character as typed. For example, " １２a３ " becomes "12a3".
        /// </summary>
        protected static string FormatPass(string pass)
        {
            pass = pass.Trim();
            string result = string.Empty;
            foreach (char item in pass)
            {
                switch (item)
                {
                    case '１':
                        result += '1';
                        break;
                    case '２':
                        result += '2';
                        break;
                    case '３':
                        result += '3';
                        break;
                    case '４':
                        result += '4';
                        break;
                    case '５':
                        result += '5';
                        break;
                    case '６':
                        result += '6';
                        break;
                    case '７':
                        result += '7';
                        break;
                    case '８':
                        result += '8';
                        break;
                    case '９':
                        result += '9';
                        break;
                    case '０':
                        result += '0';
                        break;
                    default:
                        result += item;
                        break;
                }
            }
            return result;
        }
        /// <summary>
        /// 返回诚意通授权信息
        /// </summary>
        /// <returns></returns>
        private static AliFaFaBuyerMsg GetAliFaFaBuyerInfo(string name, string pass, string url, bool international)
        {
            MYTProductDeploy prodDeploy = new MYTProductDeploy();
            prodDeploy.Url = url;
            string userName = name;
            // International accounts log in as name + "@EN", but the returned message keeps the
            // plain name.
            if (international)
            {
                userName = name + "@EN";
            }
            string retBuyerInfo = prodDeploy.Login(userName, pass);
            if (string.IsNullOrEmpty(retBuyerInfo))
            {
                throw new ApplicationException("诚信通帐号或阿里发发注册号错误");
            }
            // The reply has to split into exactly three parts: maximum poster count, expiry time
            // and token. A bad number or date makes int.Parse or DateTime.Parse throw, and
            // DateTime.Parse follows the current culture.
            string[] allPars = retBuyerInfo.Split(new char[1] { '@' });
            if (allPars.Length != 3)
            {
                throw new ApplicationException("返回阿里发发注册信息失败");
            }
            AliFaFaBuyerMsg buyerMsg = new AliFaFaBuyerMsg();
            buyerMsg.AliName = name;
            buyerMsg.AliFaFaPass = pass;
            buyerMsg.MaxPosterCount = int.Parse(allPars[0]);
            buyerMsg.OverTime = DateTime.Parse(allPars[1]);
            buyerMsg.Token = allPars[2];
            return buyerMsg;
        }
        public static AliFaFaBuyerMsg GetAliFaFaBuyerInfo(string name, string pass, bool international)
        {
            pass = FormatPass(pass);
            string[] allUrls = new string[1] { "http://ws.productdeploy.example/mytProductDeploy.asmx" };
            List<string> urlList = new List<string>(allUrls.Length);
            urlList.AddRange(allUrls);
            // The seed comes from a new Guid, so calls that start within the same clock tick do
            // not share one sequence.
            Random random = new Random(Guid.NewGuid().GetHashCode());
            while (true)
            {
                // Next's upper bound is exclusive. With the single listed endpoint this is Next(0,
                // 0), which returns 0.
                int index = random.Next(0, urlList.Count - 1);
                string url = urlList[index];
                // Each endpoint is removed once it is picked, so none is tried twice and the loop
                // ends when the list is empty.
                urlList.RemoveAt(index);
                try
                {
                    return GetAliFaFaBuyerInfo(name, pass, url, international);
                }
                catch (Exception ex)
                {
                    // With no endpoints left, the exception is rethrown with its stack trace.
                    // Otherwise it is logged and the next endpoint is tried. With one endpoint,
                    // the first failure is rethrown without being logged.
                    if (urlList.Count == 0)
                    {
                        throw;
                    }
                    ILog log = log4net.LogManager.GetLogger(typeof(AliFaFaBuyerFuncs));
                    log.Error(ex.Message, ex);
                }
            }
        }
    }
}
