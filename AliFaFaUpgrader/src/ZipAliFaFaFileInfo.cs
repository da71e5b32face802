/*
 * Holds one restore point: its creation time, the path of its archive and a memo.
 */
using System;

namespace AliFaFaUpgrader
{
    /// <summary>
    /// 一个还原点：创建时间、压缩文件路径与备忘录
    /// </summary>
    public class ZipAliFaFaFileInfo
    {
        public DateTime CreateDate { get; set; }
        public string FilePath { get; set; }
        public string Memo { get; set; }
    }
}
