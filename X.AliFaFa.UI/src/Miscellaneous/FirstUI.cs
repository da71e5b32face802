using System;
using System.Configuration;
using System.Windows.Forms;
using log4net;
using X.AliFaFa.Funcs;
using X.CommLib.Logs;

namespace X.AliFaFa.UI.Miscellaneous
{
    /// <summary>
    ///     启动阿里发发的第一个界面：配置日志与工作室模式，显示片刻启动画面。
    /// </summary>
    public partial class FirstUI : Form
    {
        public FirstUI()
        {
            InitializeComponent();
        }

        /// <summary>
        ///     日志按 AliFaFa.exe.config 的 log4net 节写到 AliFaFaPath.LogPath；
        ///     "workshop" 设置（true/false）决定 AliFaFaManager.IsWorkshop。
        /// </summary>
        public static void InitUI()
        {
            LogHelper.SetLogPath(AliFaFaPath.LogPath);
            ILog log = LogManager.GetLogger(typeof(FirstUI));
            // Program.Main 在此之前写的几行日志还没有去处，这里再记一次版本
            log.Info("程序启动，版本：" + Application.ProductVersion);
            LogHelper.RecodeSystemInfo(log);

            bool workshop;
            bool.TryParse(ConfigurationManager.AppSettings["workshop"], out workshop);
            AliFaFaManager.IsWorkshop = workshop;
            if (workshop)
            {
                log.Info("工作室模式");
            }

            using (var form = new FirstUI())
            {
                form.ShowDialog();
            }
        }

        private void FirstUI_Load(object sender, EventArgs e)
        {
            editionLab.Text = (AliFaFaManager.InternationalEdition ? "国际版" : "国内版") +
                              (AliFaFaManager.IsWorkshop ? " 工作室" : "");
            versionLab.Text = "版本 " + Application.ProductVersion;
            loadingCircle.Active = true;
            closeTimer.Start();
        }

        private void closeTimer_Tick(object sender, EventArgs e)
        {
            closeTimer.Stop();
            loadingCircle.Active = false;
            Close();
        }
    }
}
