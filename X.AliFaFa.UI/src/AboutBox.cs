/*
 * "关于": the program's name, version, copyright and description, read from the attributes of
 * the running program's assembly (this library's when there is no entry assembly).
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace X.AliFaFa.UI
{
    /// <summary>
    /// 关于
    /// </summary>
    public partial class AboutBox : Form
    {
        public AboutBox()
        {
            InitializeComponent();
            var assembly = Assembly.GetEntryAssembly() ?? typeof(AboutBox).Assembly;
            var product = Attribute<AssemblyProductAttribute>(assembly)?.Product ?? assembly.GetName().Name;
            Text = "关于 " + product;
            productNameLabelX.Text = product;
            versionLabelX.Text = "版本 " + assembly.GetName().Version;
            copyrightLabelX.Text = Attribute<AssemblyCopyrightAttribute>(assembly)?.Copyright;
            descriptionTextBox.Text = Attribute<AssemblyDescriptionAttribute>(assembly)?.Description;
        }

        private static T Attribute<T>(Assembly assembly) where T : Attribute
        {
            return (T) System.Attribute.GetCustomAttribute(assembly, typeof(T));
        }
    }
}
