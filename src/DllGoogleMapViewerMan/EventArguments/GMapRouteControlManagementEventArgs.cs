/*
 * Event payload telling handlers what to do with a RouteControl: a RouteControlType action, the
 * control itself, and a success flag that defaults to true. The enum matches PointControlType
 * member for member, so NONE is 0 and NAME_CHANGE is 5.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Controls;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapRouteControlManagementEventArgs : EventArgs
    {
        public RouteControlType nType;

        public enum RouteControlType
        {
            NONE = 0,
            MODIFY_CANCEL,  // 경로 수정 취소
            DELETE,
            FINISH_MODIFY, // 수정 종료
            MODIFY_ROUTE, // 경로 수정
            NAME_CHANGE
        }

        public bool IsSuccess { get; private set; }

        public RouteControl GMapFavorite { get; private set; }

        public GMapRouteControlManagementEventArgs(RouteControl gmapFavoriteRoute, RouteControlType nType, bool isSuccess = true)
        {
            this.GMapFavorite = gmapFavoriteRoute;
            this.IsSuccess = isSuccess;
            this.nType = nType;
        }
    }
}
