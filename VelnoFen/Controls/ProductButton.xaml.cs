/*
 * A product tile that shows an image path, a title and a price through three string dependency
 * properties, with the control as its own DataContext. Clicks on the inner button are re-raised as
 * a bubbling routed Click owned by ProductButton, so parent panels can handle any tile. The static
 * GetImage loads an image file fully into memory and returns a frozen bitmap. modelitems is a
 * public field that this class never reads or sets.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using VelnoFen.Model;
using System.IO;
namespace VelnoFen.Controls
{
    /// <summary>
    /// ProductButton.xaml 的交互逻辑
    /// </summary>
    public partial class ProductButton : UserControl
    {
        /// <summary>
        /// The registered names ImgPath, TextTitle and TextPrice match the CLR wrappers below, and
        /// each defaults to an empty string.
        /// </summary>
        public static DependencyProperty imgPathProperty =
        DependencyProperty.Register("ImgPath",typeof(string), typeof(ProductButton),
        new FrameworkPropertyMetadata(String.Empty));
        public static DependencyProperty textTitleProperty =
        DependencyProperty.Register("TextTitle", typeof(string), typeof(ProductButton),
        new FrameworkPropertyMetadata(String.Empty));
        public static DependencyProperty textPriceProperty =
        DependencyProperty.Register("TextPrice", typeof(string), typeof(ProductButton), new FrameworkPropertyMetadata(String.Empty));
        public Model.Items modelitems;

        public ProductButton()
        {
            InitializeComponent();
            // Bindings with no explicit source resolve against this control's own properties.
            this.DataContext = this;
        }
        public string ImgPath
        {
            get
            {
                return (string)GetValue(imgPathProperty);
            }
            set
            {
                SetValue(imgPathProperty, value);
            }
        }
        public string TextTitle
        {
            get
            {
                return (string)GetValue(textTitleProperty);
            }
            set
            {
                SetValue(textTitleProperty, value);
            }
        }
        public string TextPrice
        {
            get
            {
                return (string)GetValue(textPriceProperty);
            }
            set
            {
                SetValue(textPriceProperty, value);
            }
        }

        /// <summary>
        /// When the file does not exist, it returns a new, uninitialised BitmapImage, never null.
        /// OnLoad decodes everything at EndInit, so the file is not held open and the stream can be
        /// disposed.
        /// </summary>
        public static BitmapImage GetImage(string imagePath)
        {
            BitmapImage logo = new BitmapImage();
            if (System.IO.File.Exists(imagePath))
            {
                logo.BeginInit();
                logo.CacheOption = BitmapCacheOption.OnLoad;
                using (Stream imgStream = new System.IO.MemoryStream(System.IO.File.ReadAllBytes(imagePath)))
                {
                    logo.StreamSource = imgStream;
                    logo.EndInit();
                    //!!如果不执行Freeze，则imgStream关闭时，会报错提示内存关闭  
                    logo.Freeze();
                }
            }
            return logo;
        }

        public void SetImage(string s_url)
        {
            try
            {
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region 自定义点击事件
        /// <summary>
        /// Bubbling lets ancestors handle ProductButton.Click from any tile inside them.
        /// </summary>
        public static readonly RoutedEvent ClickEvent =
        EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble,
       typeof(RoutedEventHandler), typeof(ProductButton));
        // 自定义Click事件。 
        public event RoutedEventHandler Click
        {
            add { this.AddHandler(ClickEvent, value); }
            remove { this.RemoveHandler(ClickEvent, value); }
        }

        // 处理Button控件的内置Click事件， 触发给自定义事件ClickEvent事件发消息。 
        void Button_Click(object sender, RoutedEventArgs e)
        {
            // Because the control raises it, handlers see this ProductButton as the source instead
            // of the inner Button.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(ClickEvent);
            this.RaiseEvent(newEventArgs);
        }
        #endregion
    }
}
