using System;

namespace X.CommLib.AliBaBa.AliBaBaCn.AliBaBaBaManagent.ClubPosteLite
{
    /// <summary>
    /// 商人论坛中的一个帖子
    /// </summary>
    public class ClubPost
    {
        /// <summary>
        /// 帖子编号
        /// </summary>
        public string Id { get; set; }
    }

    /// <summary>
    /// 回帖结果
    /// </summary>
    public class PostNoteResphones
    {
        /// <summary>
        /// 回复的帖子编号
        /// </summary>
        public string ThreadId { get; set; }

        /// <summary>
        /// 回复时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 回复编号
        /// </summary>
        public string NoteId { get; set; }

        /// <summary>
        /// 回复标题
        /// </summary>
        public string Subject { get; set; }

        /// <summary>
        /// 回复内容
        /// </summary>
        public string Note { get; set; }
    }
}
