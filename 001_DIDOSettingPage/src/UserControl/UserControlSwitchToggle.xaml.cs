/*
 * A clickable two-state switch. Its state lives in the IsChecked dependency property. Every
 * change, whether from a left-button release, from code or from a binding, passes through the
 * static callback to the instance handler. That handler moves the slide border, raises the Checked
 * or UnChecked handlers, and updates the button's H/L label and colour. The constructor sets the
 * same visuals once, because the callback does not run for the default value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DIDOSettingPage.UserControl
{
    /// <summary>
    /// 自定义拉式开关
    /// </summary>
    public partial class UserControlSwitchToggle : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// These delegates back the custom add/remove accessors of Checked and UnChecked. They are
        /// plain delegates, not routed events, so only handlers subscribed directly on this control
        /// receive them.
        /// </summary>
        private RoutedEventHandler _checkedHandlers;
        private RoutedEventHandler _uncheckedHandlers;

        /// <summary>
        /// 依赖属性：指示当前开关是否处于打开状态
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool), typeof(UserControlSwitchToggle), new PropertyMetadata(false, new PropertyChangedCallback(OnIsCheckedChanged)));

        /// <summary>
        /// 构造函数：通过初始化InitializeComponent方法初始化自定义拉式开关
        /// </summary>
        public UserControlSwitchToggle()
        {
            // InitializeComponent must run first so that HiLoBtn and slideBorder exist. IsChecked
            // still has its default of false here, which gives "L", light green and the slider on
            // the right.
            InitializeComponent();

            // 初始化拉式开关HiLoBtn按钮上的内容
            HiLoBtn.Content = IsChecked == false ? "L" : "H";

            // 初始化拉式开关HiLoBtn按钮上的背景色
            HiLoBtn.Background = IsChecked == false ? new SolidColorBrush(Colors.LightGreen) : new SolidColorBrush(Colors.Yellow);

            // 初始化拉式开关中划块的位置
        slideBorder.HorizontalAlignment = IsChecked == false ? System.Windows.HorizontalAlignment.Right : System.Windows.HorizontalAlignment.Left;
        }

        /// <summary>
        /// Checked事件
        /// </summary>
        public event RoutedEventHandler Checked
        {
            add { _checkedHandlers += value; }
            remove { _checkedHandlers -= value; }
        }

        /// <summary>
        /// UnChecked事件
        /// </summary>
        public event RoutedEventHandler UnChecked
        {
            add { _uncheckedHandlers += value; }
            remove { _uncheckedHandlers -= value; }
        }

        /// <summary>
        /// IsChecked属性的访问器，用于获取或设置当前开关的状态
        /// </summary>
        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        /// <summary>
        /// IsChecked属性值改变时的回调方法
        /// </summary>
        /// <param name="obj">发出事件消息的DependencyObject依赖属性对象</param>
        /// <param name="args">PropertyChanged事件的事件数据</param>
        private static void OnIsCheckedChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // The static callback can receive any DependencyObject, so it forwards to the instance
            // method only when the cast succeeds.
            UserControlSwitchToggle switchToggle = obj as UserControlSwitchToggle;
            if (switchToggle != null)
                switchToggle.OnIsCheckedChanged(args);
        }

        /// <summary>
        /// 用于激发事件的方法,拉式开关的IsChecked属性值改变时调用该方法
        /// </summary>
        /// <param name="args">PropertyChanged事件的事件数据</param>
        private void OnIsCheckedChanged(DependencyPropertyChangedEventArgs args)
        {
            // 设置划块所在的位置
            slideBorder.HorizontalAlignment = IsChecked == false ? System.Windows.HorizontalAlignment.Right : System.Windows.HorizontalAlignment.Left;

            // 处理Checked状态
            if (IsChecked && _checkedHandlers != null)
                _checkedHandlers(this, new RoutedEventArgs());

            // 处理UnChecked状态
            if (!IsChecked && _uncheckedHandlers != null)
                _uncheckedHandlers(this, new RoutedEventArgs());

            // 拉式开关的按钮变色、按钮内容变换
            HiLoBtn.Background = IsChecked == false ? new SolidColorBrush(Colors.LightGreen) : new SolidColorBrush(Colors.Yellow);
            // These button updates run after the Checked or UnChecked handlers, so a handler that
            // reads HiLoBtn still sees the previous label and colour.
            HiLoBtn.Content = IsChecked == false ? "L" : "H";
        }

        /// <summary>
        /// 鼠标左键抬起时调用该方法，切换开关状态
        /// </summary>
        /// <param name="args">MouseLeftButtonUp路由事件的事件数据</param>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs args)
        {
            // Marking the event handled stops it from bubbling on to parent elements.
            args.Handled = true;
            // Setting the property runs the change callback, so a click takes the same path as a
            // change made from code.
            IsChecked = !IsChecked;
            base.OnMouseLeftButtonUp(args);
        }
    }
}
