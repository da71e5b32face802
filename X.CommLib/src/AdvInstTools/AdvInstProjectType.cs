namespace X.CommLib.AdvInstTools
{
    /// <summary>
    ///  InstallShield项目类别
    /// </summary>
    public enum AdvInstProjectType
    {
        /// <summary>
        ///  简易版
        /// </summary>
        Simple,
        /// <summary>
        ///  专业版
        /// </summary>
        Professional,
        /// <summary>
        ///  企业版
        /// </summary>
        Enterprise
    }
}
