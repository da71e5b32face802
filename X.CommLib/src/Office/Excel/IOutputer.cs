using System;

namespace X.CommLib.Office.Excel
{
    /// <summary>
    /// 输出器
    /// </summary>
    /// <example>
    /// <code>
    /// using (XcelAccessOutputer outputer = new XcelAccessOutputer())
    /// {
    ///     outputer.Open();
    ///     using (XcelAccessSheetDragWriter writer = new XcelAccessSheetDragWriter(outputer))
    ///     {
    ///         writer.AddDataReader(@"D:\filename.xls", "Sheet1", dataReader);
    ///         writer.Start();
    ///     }
    /// }
    /// </code>
    /// </example>
    public interface IOutputer : IDisposable
    {
        /// <summary>
        /// 开启
        /// </summary>
        void Open();

        /// <summary>
        /// 关闭
        /// </summary>
        void Close();

        /// <summary>
        /// 默认扩展名
        /// </summary>
        string DefaultExtension { get; }

        /// <summary>
        /// 输出文件
        /// </summary>
        /// <param name="dataReader">数据读取器</param>
        /// <param name="filePath">输出文件路径</param>
        /// <param name="sheetName">Sheet名称</param>
        void OutputFile(IDataReader dataReader, string filePath, string sheetName);
    }
}
