/*
 * Detects a text file's encoding by feeding the file stream to the Ude charset detector and
 * mapping the detected name to an Encoding, or to Encoding.Default when nothing is detected.
 */
using System.IO;
using System.Text;
using Ude;

namespace X.CommLib.Office
{
    /// <summary>
    /// 检测文本文件的编码
    /// </summary>
    public class FileCharsetDetector
    {
        /// <summary>
        /// 检测文件编码，无法判断时返回系统默认编码
        /// </summary>
        public Encoding GetFileCharset(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                var detector = new CharsetDetector();
                detector.Feed(stream);
                detector.DataEnd();
                return detector.Charset == null ? Encoding.Default : Encoding.GetEncoding(detector.Charset);
            }
        }
    }
}
