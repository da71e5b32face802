using System.Reflection;
using System.Windows.Forms;

namespace X.CommLib.Miscellaneous
{
    /// <summary>
    /// 当前运行程序的程序集信息
    /// </summary>
    public class ProductAppInfo
    {
        /// <summary>
        /// GetEntryAssembly returns null when the process has no managed entry point, and the
        /// fallback covers that case.
        /// </summary>
        private readonly Assembly _assembly = Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly();

        private T GetAttribute<T>() where T : class
        {
            var attrs = _assembly.GetCustomAttributes(typeof(T), false);
            // Only the first matching attribute is used.
            return attrs.Length == 0 ? null : (T)attrs[0];
        }

        public string AssemblyTitle
        {
            get { var a = GetAttribute<AssemblyTitleAttribute>(); return a == null ? _assembly.GetName().Name : a.Title; }
        }

        public string ProductVersion
        {
            get { return Application.ProductVersion; }
        }

        public string AssemblyCompany
        {
            get { var a = GetAttribute<AssemblyCompanyAttribute>(); return a == null ? string.Empty : a.Company; }
        }

        public string AssemblyCopyright
        {
            get { var a = GetAttribute<AssemblyCopyrightAttribute>(); return a == null ? string.Empty : a.Copyright; }
        }

        public string AssemblyDescription
        {
            get { var a = GetAttribute<AssemblyDescriptionAttribute>(); return a == null ? string.Empty : a.Description; }
        }
    }
}
