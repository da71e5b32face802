/*
 * Carries one account's authorization record in serializable form, with equality over all five
 * stored fields and an expiry test against the local clock.
 */
using System;

namespace X.AliFaFa.Data.AliFaFaProduct
{
    /// <summary>
    /// 阿里发发授权信息
    /// </summary>
    [Serializable]
    public class AliFaFaBuyerMsg
    {
        /// <summary>
        /// 阿里巴巴帐号
        /// </summary>
        public string AliName { get; set; }

        /// <summary>
        /// 阿里发发注册号
        /// </summary>
        public string AliFaFaPass { get; set; }

        /// <summary>
        /// 授权令牌
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// 每日最多重发次数
        /// </summary>
        public int MaxPosterCount { get; set; }

        /// <summary>
        /// 过期时间
        /// </summary>
        public DateTime OverTime { get; set; }

        /// <summary>
        /// 是否已过期
        /// </summary>
        public bool IsExpire
        {
            // Uses local time, so an OverTime equal to now is not yet expired, and the result
            // turns true with no field changed once the clock passes OverTime.
            get { return OverTime < DateTime.Now; }
        }

        /// <summary>
        /// 各项信息都相同时相等
        /// </summary>
        public override bool Equals(object obj)
        {
            // Null or an object of another type gives false; the string comparisons are ordinal
            // and case-sensitive.
            var other = obj as AliFaFaBuyerMsg;
            return other != null
                   && AliName == other.AliName
                   && AliFaFaPass == other.AliFaFaPass
                   && Token == other.Token
                   && MaxPosterCount == other.MaxPosterCount
                   && OverTime == other.OverTime;
        }

        public override int GetHashCode()
        {
            // Hashes a subset of the fields that Equals compares, so equal objects still hash
            // alike; a null name or token hashes as an empty string.
            return (AliName ?? string.Empty).GetHashCode() ^ (Token ?? string.Empty).GetHashCode() ^ MaxPosterCount ^ OverTime.GetHashCode();
        }
    }
}
