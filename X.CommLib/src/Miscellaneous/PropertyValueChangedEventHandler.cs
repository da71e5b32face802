namespace X.CommLib.Miscellaneous
{
    /// <summary>
    ///  当某个属性发生改变时发生的事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void PropertyValueChangedEventHandler(object sender, PropertyValueChangedEventArgs e);
}
