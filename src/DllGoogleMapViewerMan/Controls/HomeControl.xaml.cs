/*
 * Code-behind for the home-position marker's context menu. It offers commands to modify or remove
 * the home position, each forwarded to the shared GMapMessenger instance. The application type
 * decides whether those commands are wired up and whether the menu is shown at all.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Util;
using CommonLib;

using LogLib;

namespace DllGoogleMapViewerMan.Controls
{ 
    public partial class HomeControl : UserControl
    {
        public HomeControl()
        {
            InitializeComponent();

            // Click handlers are attached only in ConfigurationManager mode, so in any other mode
            // the menu items do nothing when clicked.
            if (GMapConstSet.GMapApplicationType == GMapApplicationType.ConfigurationManager)
            {
                xMenuItemModifyHome.Click += new RoutedEventHandler(xMenuItemModifyHome_Click);
                xMenuItemRemoveHomePosition.Click += new RoutedEventHandler(xMenuItemRemoveHomePosition_Click);
            }
        }

        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            // In Console mode the menu collapses itself as it opens; the header text below is
            // still assigned.
            if(GMapConstSet.GMapApplicationType == GMapApplicationType.Console)
            {
                xContextMenu.Visibility = Visibility.Collapsed;
            }

            // Headers are looked up each time the menu opens rather than once, so they follow the
            // current language text.
            xMenuItemModifyHome.Header = CommonLib.Language.GetInstance().GetText("IDS_CMS_MODIFY_HOME_POSITION");
            xMenuItemRemoveHomePosition.Header = CommonLib.Language.GetInstance().GetText("IDS_CMS_DELETE_HOME_POSITION");
        }

        private void xMenuItemModifyHome_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.CommandModifyHomePosition();
        }

        private void xMenuItemRemoveHomePosition_Click(object sender, RoutedEventArgs e)
        {
            GMapMessenger.Instance.CommandRemoveHomePosition();
        }
    }
}
