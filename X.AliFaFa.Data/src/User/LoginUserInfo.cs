using System;
using X.AliFaFa.Data.AliFaFaProduct;

namespace X.AliFaFa.Data.User
{
    /// <summary>
    /// 登录用户信息(本地帐号以 BinaryFormatter 保存)
    /// </summary>
    [Serializable]
    public class LoginUserInfo
    {
        /// <summary>
        /// 阿里巴巴帐号
        /// </summary>
        public string AliName { get; set; }

        /// <summary>
        /// 阿里巴巴密码
        /// </summary>
        public string AliPass { get; set; }

        /// <summary>
        /// 阿里发发注册号
        /// </summary>
        public string AliFaFaPass { get; set; }

        /// <summary>
        /// 是否保存密码
        /// </summary>
        public bool SavePass { get; set; }

        /// <summary>
        /// 阿里发发授权信息
        /// </summary>
        public AliFaFaBuyerMsg AliFaFaBuyerMsg { get; set; }

        /// <summary>
        /// 在登录列表中显示的文字(帐号)
        /// </summary>
        public string Text
        {
            get { return AliName; }
        }

        public override string ToString()
        {
            return AliName ?? string.Empty;
        }
    }
}
