/*
 * Runs the application's start-up path against TestSite and checks how far it gets: login stops
 * either on an empty field or after a request to the licence service. The constructor starts
 * TestSite and the forms context before each test. LoginError drives the login form in-process.
 * ProgramAsksLicence instead starts AliFaFa.exe as a separate process and watches TestSite's count
 * of licence-service requests. One test also loads forms' resources to check their icons and image
 * lists.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Xunit;
using X.AliFaFa.Data.User;
using X.AliFaFa.Funcs;
using X.AliFaFa.Funcs.Account;
using X.AliFaFa.UI.Login;
using X.AliFaFa.UI.Miscellaneous;
using X.CommLib.Logs;

namespace X.AliFaFa.UI.Tests
{
    /// <summary>The start as Program.Main runs it, up to the licence check, which must refuse.</summary>
    [Collection("Start")]
    public class StartTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts TestSite and the forms
        /// context again.
        /// </summary>
        public StartTests()
        {
            TestSite.Start();
            Ui.UseFormsContext();
        }

        /// <summary>Fills the login form, clicks login and returns the error it shows.</summary>
        private static string LoginError(LoginForm form, string name, string pass, string regNo)
        {
            Ui.Find<ComboBoxEx>(form, "aliNameBoxEx").Text = name;
            Ui.Find<TextBoxX>(form, "aliPassTextX").Text = pass;
            Ui.Find<TextBoxX>(form, "aliFaFaPassTextX").Text = regNo;
            var message = Ui.Find<LabelX>(form, "messageLab");
            // Reset to ControlText, so turning red afterwards can only come from this click's
            // answer.
            message.ForeColor = SystemColors.ControlText;
            Ui.Find<ButtonX>(form, "loginButX").PerformClick();
            // Waits up to 60 seconds for the red error colour; on timeout the assert shows
            // whatever text the label holds.
            Assert.True(Ui.Pump(() => message.ForeColor == Color.Red, 60), "no answer: " + message.Text);
            return message.Text;
        }

        [Fact]
        public void StartShowsFirstScreenThenLoginRefusedByLicenceCheck()
        {
            FirstUI.InitUI();
            // Once InitUI has run, the log file lands in AliFaFaPath.LogPath.
            Assert.Equal(Path.Combine(AliFaFaPath.LogPath, "AliFaFa.log"), LogHelper.GetRollingFileAppenderFilePath());
            // A saved account must show up in the name box of a new login form.
            LocalAccountManager.SaveAccount(new LoginUserInfo { AliName = "ningbohw", AliPass = "nb888", AliFaFaPass = "1111" });
            using (var form = new LoginForm())
            {
                form.Show();
                Assert.Contains("[ 国内版 ]", form.Text);
                Assert.Contains(Application.ProductVersion, form.Text);
                Assert.Contains(Ui.Find<ComboBoxEx>(form, "aliNameBoxEx").Items.Cast<object>(), i => i.ToString().Contains("ningbohw"));
                // The request count is taken before login, so the check below proves the login
                // reached the licence service before being refused.
                int soap = TestSite.CountRequests("mytProductDeploy.asmx");
                Assert.Equal("诚信通帐号或阿里发发注册号错误", LoginError(form, "hztools", "hz2024", "12345678"));
                Assert.True(TestSite.CountRequests("mytProductDeploy.asmx") > soap);
                // A refused login leaves the form's DialogResult other than OK.
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
            }
        }

        [Theory]
        [InlineData(typeof(MainForm), "ListimageList.ImageStream", 6)]
        [InlineData(typeof(Messenger.MessengerForm), "imageList1.ImageStream", 1)]
        public void FormResourcesHoldTheirPlaceholders(Type form, string imageList, int images)
        {
            // Reads the form type's resources and checks its icon and the number of images in its
            // image list.
            var resources = new ComponentResourceManager(form);
            Assert.IsType<Icon>(resources.GetObject("$this.Icon"));
            var list = new ImageList { ImageStream = (ImageListStreamer)resources.GetObject(imageList) };
            Assert.Equal(images, list.Images.Count);
            // Three more forms must carry an icon as well.
            foreach (var other in new[] { typeof(Reporst.ReporstGuideForm), typeof(Reporst.ReporstEndTimeForm), typeof(Export.ExportForm) })
                Assert.IsType<Icon>(new ComponentResourceManager(other).GetObject("$this.Icon"));
        }

        [Theory]
        [InlineData("", "hz2024", "1", "诚信通帐号不能为空")]
        [InlineData("hztools", "", "1", "诚信通密码不能为空")]
        [InlineData("hztools", "hz2024", "", "阿里发发注册号不能为空")]
        public void EmptyFieldGivesItsMessage(string name, string pass, string regNo, string expected)
        {
            using (var form = new LoginForm())
            {
                form.Show();
                Assert.Equal(expected, LoginError(form, name, pass, regNo));
            }
        }

        /// <summary>Starts AliFaFa.exe with the arguments and tells whether it asks the licence service.</summary>
        private static bool ProgramAsksLicence(string arguments, int seconds)
        {
            int soap = TestSite.CountRequests("mytProductDeploy.asmx");
            // Runs the exe under mono in the test's base directory.
            var info = new ProcessStartInfo("mono", "AliFaFa.exe " + arguments)
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false
            };
            // The proxy routes the program's requests through TestSite, so they are counted there.
            info.EnvironmentVariables["http_proxy"] = TestSite.Proxy;
            using (var program = Process.Start(info))
            {
                try
                {
                    return Ui.Pump(() => TestSite.CountRequests("mytProductDeploy.asmx") > soap, seconds);
                }
                finally
                {
                    // The program is killed whether or not the request arrived.
                    program.Kill();
                }
            }
        }

        /// <summary>
        ///     The crash restart starts AliFaFa.exe with "-u:NAME -autoStart": the login form picks
        ///     that saved account and logs in by itself (up to the licence service). hztools is saved
        ///     without its password, so picking it ends at the empty-password check.
        /// </summary>
        [Fact]
        public void RestartArgumentsPickTheAccountAndLogInByThemselves()
        {
            LocalAccountManager.SaveAccount(new LoginUserInfo { AliName = "ningbohw", AliPass = "nb888", AliFaFaPass = "1111" });
            LocalAccountManager.SaveAccount(new LoginUserInfo { AliName = "hztools", AliPass = "", AliFaFaPass = "2222" });
            // ningbohw reaches the licence service within 60 seconds; hztools is given 8 seconds
            // and must not reach it.
            Assert.True(ProgramAsksLicence("-u:ningbohw -autoStart", 60));
            Assert.False(ProgramAsksLicence("-u:hztools -autoStart", 8));
        }
    }
}
