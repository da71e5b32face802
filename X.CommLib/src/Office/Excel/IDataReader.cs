using System.Collections.Generic;

namespace X.CommLib.Office.Excel
{
    /// <summary>
    /// 数据读取接口
    /// </summary>
    public interface IDataReader : IEnumerator<object[]>
    {
        /// <summary>
        /// 字段数
        /// </summary>
        int ColumnLen { get; }

        /// <summary>
        /// 标题……
        /// </summary>
        object[] ColumnHead { get; }

        /// <summary>
        /// 格式
        /// </summary>
        string[] ColumnFormats { get; }
    }
}
