/*
 * Address search window for the map. The Search button sends the typed text to
 * GoogleMapControl.CodeAddress, and the results come back through GMapMessenger's geocoder event
 * and fill the list. Double-clicking a result moves the map to its point. Release has to be called
 * when the window is finished, since the messenger singleton holds the handler and keeps this
 * window reachable.
 */
using System.Windows;
using System.Windows.Input;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Controls;
using DllGoogleMapViewerMan.EventArguments;

namespace DllGoogleMapViewerMan.View
{
    /// <summary>
    /// GMapSearchView.xaml에 대한 상호 작용 논리
    /// 주소를 지오코딩하여 결과 목록을 보이고, 고른 결과로 지도를 옮긴다.
    /// </summary>
    public partial class GMapSearchView : Window
    {
        private GoogleMapControl gmapControl;

        public GMapSearchView(GoogleMapControl gmapControl)
        {
            InitializeComponent();

            this.gmapControl = gmapControl;

            CommonLib.Language commonLanguage = CommonLib.Language.GetInstance();
            this.Title = commonLanguage.GetText("IDS_CMS_SEARCH").ToString();
            xButtonSearch.Content = commonLanguage.GetText("IDS_CMS_SEARCH");

            // Any geocoder result raised through the messenger fills this list, whoever asked for
            // it.
            GMapMessenger.Instance.eGMapGeocoderResultReceived += Instance_eGMapGeocoderResultReceived;
        }

        public void Release()
        {
            GMapMessenger.Instance.eGMapGeocoderResultReceived -= Instance_eGMapGeocoderResultReceived;
            gmapControl = null;
        }

        private void xButtonSearch_Click(object sender, RoutedEventArgs e)
        {
            gmapControl.CodeAddress(xTextBoxAddress.Text);
        }

        private void Instance_eGMapGeocoderResultReceived(object sender, GMapGeocoderResultReceivedEventArgs e)
        {
            xListBoxResult.ItemsSource = e.Result;
        }

        private void xListBoxResult_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            GMapGeocoderResultItem item = xListBoxResult.SelectedItem as GMapGeocoderResultItem;
            // A double-click with no selection, or with a selection that is not a geocoder result,
            // does nothing.
            if (item == null)
            {
                return;
            }

            gmapControl.Position = item.PointLatLng;
        }
    }
}
