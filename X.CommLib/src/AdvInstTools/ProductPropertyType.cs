namespace X.CommLib.AdvInstTools
{
    /// <summary>
    ///  InstallShield关联产品属性类型。
    /// 代表安装文件属性对话框->摘要或安装文件属性菜单命令添加/删除程序中显示。
    /// </summary>
    public enum ProductPropertyType
    {
        /// <summary>
        ///  产品名称
        /// </summary>
        ProductName,
        /// <summary>
        ///  制作人
        /// </summary>
        Manufacturer,
        /// <summary>
        ///  关于
        /// </summary>
        ARPURLINFOABOUT,
        /// <summary>
        ///  更新
        /// </summary>
        ARPURLUPDATEINFO,
        /// <summary>
        ///  帮助链接
        /// </summary>
        ARPHELPLINK,
        /// <summary>
        ///  帮助电话
        /// </summary>
        ARPHELPTELEPHONE,
        /// <summary>
        ///  联系人
        /// </summary>
        ARPCONTACT,
        /// <summary>
        ///  注释
        /// </summary>
        ARPCOMMENTS
    }
}
