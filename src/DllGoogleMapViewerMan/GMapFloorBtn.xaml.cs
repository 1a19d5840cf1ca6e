namespace DllGoogleMapViewerMan
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// GMapFloorBtn.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GMapFloorBtn : UserControl
    {
        /// <summary>
        /// All content and behavior come from the XAML markup.
        /// </summary>
        public GMapFloorBtn()
        {
            this.InitializeComponent();
        }
    }
}
