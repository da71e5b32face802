/*
 * Copies every file under the updater's own base directory into a target directory, then
 * relaunches AliFaFa.exe from it. The target directory is the only command-line argument. Loading
 * the form starts the BackgroundWorker, whose DoWork handler does the work in order: it stops the
 * matching AliFaFa and AliFaFaUpgrader processes, builds the file list recursively, then copies
 * each file while reporting percent progress. The completion handler closes the form on success or
 * shows the error. Status text reaches the label through SetMessage, which can be called from the
 * worker thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using X.AliFaFa.Funcs.Zip;

namespace UpAliFaFaProcess {
    public partial class FormMain : Form {
        public FormMain() {
            InitializeComponent();
        }

        private delegate void SetMessageHandle(string msg);
        /// <summary>
        /// Called from the worker thread, so it re-posts itself to the UI thread with BeginInvoke.
        /// BeginInvoke does not wait, so the worker keeps copying while the messages are applied in
        /// queue order.
        /// </summary>
        private void SetMessage(string msg) {
            if (this.InvokeRequired) {
                SetMessageHandle handle = new SetMessageHandle(SetMessage);
                this.BeginInvoke(handle, msg);
            } else {
                this.upMessage.Text = msg;
            }
        }

        public static string GetRelativePathEx(string baseDir, string path) {
            return FileZiper.GetRelativePathEx(baseDir, path);
        }

        private static void CloseAliFaFa(string dir) {
            CloseProcess("AliFaFa", dir);
        }

        private static void CloseUpgrader(string dir) {
            CloseProcess("AliFaFaUpgrader", dir);
        }

        /// <summary>
        /// A process is killed only when the relative path from dir to its executable's folder is
        /// empty; a non-empty result leaves it running. If a killed process has not exited within 5
        /// seconds, the thrown exception ends DoWork and upWorker_RunWorkerCompleted shows it.
        /// </summary>
        private static void CloseProcess(string name, string dir) {
            var ps = Process.GetProcessesByName(name);
            foreach (var p in ps) {
                if (p.MainModule != null) {
                    var processDir = Path.GetDirectoryName(p.MainModule.FileName);
                    var relativePath = GetRelativePathEx(dir, processDir);//如果返回空，则表示同一个进程
                    if (String.IsNullOrEmpty(relativePath)) {
                        p.Kill();
                        if (!p.WaitForExit(5000)) {
                            throw new ApplicationException("未能停止阿里发发里，请手工停止");
                        }
                    }
                }
            }
        }

        private void upWorker_DoWork(object sender, DoWorkEventArgs e) {
            //准备
            //参数是可执行目录 和要升级的目标目录
            SetMessage("分析升级参数");
            string sRoot = AppDomain.CurrentDomain.BaseDirectory;
            var args = Environment.GetCommandLineArgs();
            // args[0] is the program path, so exactly one user argument is required. Otherwise
            // every received argument is listed in the error, quoted, one per line.
            if (args.Length != 2) {
                StringBuilder msg = new StringBuilder();
                foreach (var t in args) {
                    msg.AppendFormat("\"{0}\"\r\n", t);
                }
                throw new ApplicationException("升级参数不完整，参数如下：\r\n" + msg);
            }
            string tRoot = args[1];

            {
                // Spaces and double quotes around the argument are stripped before it is used as
                // the target directory.
                string targetDir = tRoot.Trim(' ', '"');
                if (String.IsNullOrEmpty(sRoot) || String.IsNullOrEmpty(targetDir)) {
                    throw new ApplicationException("没有指定升级文件路径");
                }

                //关闭正在运行的AliFaFa等进程
                CloseAliFaFa(targetDir);
                CloseUpgrader(targetDir);


                SetMessage("开始统计升级文件");
                var upFileInfos = GetUpFileInfos(sRoot, targetDir);
                var progress = 0;
                SetMessage("共有" + upFileInfos.Count + "个文件需要升级");
                foreach (var upFileInfo in upFileInfos) {
                    progress++;
                    // Integer percentage of files processed, counted before the copy: with 3 files
                    // it reports 33, 66 and 100. An empty list never enters the loop, so the
                    // division never sees zero.
                    upWorker.ReportProgress(progress * 100 / upFileInfos.Count);
                    var name = Path.GetFileNameWithoutExtension(upFileInfo.SFile);
                    SetMessage("开始升级" + name);
                    // Skipped files still advance the progress bar but are not copied.
                    if (!NeedSkipFile(upFileInfo.SFile)) {
                        var dir = Path.GetDirectoryName(upFileInfo.TFile);
                        if (!Directory.Exists(dir)) {
                            Directory.CreateDirectory(dir);
                        }
                        // Existing target files are overwritten.
                        System.IO.File.Copy(upFileInfo.SFile, upFileInfo.TFile, true);
                        SetMessage(name + "升级完成");
                    }
                }
                SetMessage("恭喜阿里发发升级完成，正在准备重启阿里发发");
                // Runs only after every copy has finished. The working directory is set to the
                // target, so relative paths in the restarted program resolve against the updated
                // folder.
                var exePath = Path.Combine(targetDir, "AliFaFa.exe");
                ProcessStartInfo pInfo = new ProcessStartInfo(exePath);
                pInfo.WorkingDirectory = targetDir;
                Process.Start(pInfo);
            }
        }

        /// <summary>
        /// Only the file name is compared, case-insensitively, so these names are skipped in every
        /// subdirectory. A path with no file name is skipped as well.
        /// </summary>
        private bool NeedSkipFile(string filePath) {
            string name = Path.GetFileName(filePath);
            if (String.IsNullOrEmpty(name)) {
                return true;
            }
            var uncopyFile = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase) {
                {"ComUtilities.dll", null},
                {"sync.ffs_db", null }
            };
            return uncopyFile.ContainsKey(name);
        }

        /// <summary>
        /// Takes sDir's own files first, then recurses into each subdirectory with the matching
        /// target subdirectory. So sDir/a/b.txt maps to tDir/a/b.txt, and each directory's files
        /// come before those of its subtrees.
        /// </summary>
        private static List<UpFileInfo> GetUpFileInfos(string sDir, string tDir) {
            List<UpFileInfo> result = new List<UpFileInfo>(3);
            {
                var files = Directory.GetFiles(sDir);
                foreach (var f in files) {
                    var info = new UpFileInfo {
                        SFile = f,
                        TFile = Path.Combine(tDir, Path.GetFileName(f))
                    };
                    result.Add(info);
                }
            }
            {
                var dirs = Directory.GetDirectories(sDir);
                foreach (var d in dirs) {
                    var destDir = Path.Combine(tDir, Path.GetFileName(d));
                    result.AddRange(GetUpFileInfos(d, destDir));
                }
                return result;
            }
        }

        private void upWorker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            // Runs on the UI thread, and the reported values stay within the bar's default 0 to
            // 100 range.
            this.upProgressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// On error the form stays open showing the message, and AliFaFa is not restarted because
        /// DoWork stopped before that step.
        /// </summary>
        private void upWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            if (e.Error == null) {
                this.Close();
            } else {
                SetMessage("更新时出现了错误：" + e.Error.Message);
                var msg = String.Format("更新时出现了错误:\r\n{0}", e.Error.Message);
                MessageBox.Show(msg, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void FormMain_Load(object sender, EventArgs e) {
            this.upWorker.RunWorkerAsync();
        }
    }
}
