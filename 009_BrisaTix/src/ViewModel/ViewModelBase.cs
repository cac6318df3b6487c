using System.ComponentModel;

namespace BrisaTix.ViewModel
{
    /// <summary>
    /// ViewModel基类
    /// </summary>
    /// <remarks>
    /// 应用实现此类，Binding属性数据
    /// </remarks>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        ///  Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 属性值更改时发送消息
        /// </summary>
        /// <param name="propertyName">属性名称</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied first so a subscriber removed after the null check cannot
            // cause a null reference on the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

}
