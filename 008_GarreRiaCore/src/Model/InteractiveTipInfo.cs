namespace GarreRia.Core.Model
{
    /// <summary>
    /// 交互提示按钮的点击回调。
    /// </summary>
    public delegate void OnInteractiveTipBtnClick();
}
