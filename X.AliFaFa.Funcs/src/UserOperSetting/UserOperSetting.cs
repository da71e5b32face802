namespace X.AliFaFa.Funcs.UserOperSetting
{
    // 用户操作设置的命名空间(SettingsManager 引用)，当前没有成员
}
