/*
 * Event payload telling handlers what to do with a FavoritePointControl. It holds the control and
 * a PointControlType action: delete, rename, or start, finish or cancel a route edit, with NONE as
 * 0.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Controls;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapFavoritePointManagementEventArgs : EventArgs
    {
        public PointControlType nType;
        public enum PointControlType
        {
            NONE = 0,
            MODIFY_CANCEL,  // 경로 수정 취소
            DELETE,
            FINISH_MODIFY, // 수정 종료
            MODIFY_ROUTE, // 경로 수정
            NAME_CHANGE
        }

        public FavoritePointControl GMapFavorite { get; private set; }

        public GMapFavoritePointManagementEventArgs(FavoritePointControl gmapFavortePoint, PointControlType nType)
        {
            this.GMapFavorite = gmapFavortePoint;
            this.nType = nType;
        }
    }
}
