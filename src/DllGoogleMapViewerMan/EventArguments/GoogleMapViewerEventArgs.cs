/*
 * Declares enums carried by map events: environment change kinds, resize handle positions, pan
 * directions and zoom directions. The wrapper view sends pan names to the page prefixed with Pan
 * and ignores Center.
 */
namespace DllGoogleMapViewerMan.EventArguments
{
    public enum GMapEnvironmentType
    {
        ApplicationType = 1,
        CreateFavorite = 2,
        DeleteFavorite = 3
    }
    public enum GMapResizeType
    {
        None = 0,
        LT,
        T,
        RT,
        L,
        R,
        LB,
        B,
        RB
    }
    public enum GoogleMapPanType
    {
        Left = 1,
        Top = 2,
        Right = 3,
        Bottom = 4,
        LeftUp = 5,
        LeftDown = 6,
        RightUp = 7,
        RightDown = 8,
        Center = 9,
    }
    public enum GoogleMapZoomType
    {
        ZoomIn = 1,
        ZoomOut = 2,
    }
}
