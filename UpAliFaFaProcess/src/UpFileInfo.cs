/*
 * Holds two file path strings, SFile and TFile, for one upgrade entry, with no checks on either.
 */
namespace UpAliFaFaProcess {
    /// <summary>
    /// 一个升级文件：源文件（升级目录中）与要覆盖的目标文件
    /// </summary>
    public class UpFileInfo {
        public string SFile { get; set; }
        public string TFile { get; set; }
    }
}
