/*
 * Declares the enumerations shared across the map viewer: application and viewer kind, device
 * status, edit and mouse modes, map language, object kinds, text placement, building kinds and map
 * display types. Several member names are sent to the map page as text through ToString, so for
 * those the name itself is part of the contract with the page script.
 */
using DllGoogleMapViewerMan.Util.Localization;

namespace DllGoogleMapViewerMan.Common
{
    /// <summary>
    /// Selects which folder tree the GMapConstSet paths use; only ConfigurationManager moves away
    /// from the Console tree.
    /// </summary>
    public enum GMapApplicationType
    {
        Console = 1,
        ConfigurationManager = 2
    }
    public enum GMapDeviceStatus
    {
        Connected = 1,
        Disconnected = 2,
        NotAssigned = 3,
        Removed = 4
    }
    public enum GMapEditMode
    {
        EditNormal = 0,
        EditBuilding
    }
    /// <summary>
    /// The lower-case names are the exact codes sent as the page's language value. ConvLanguage
    /// maps the shared language enum onto them, and DEFAULT means no language is sent.
    /// </summary>
    public enum GMapLanguageType
    {
        DEFAULT = 0,

        ko,    //Korean
        en,    //English
        ja,    //Japanese
        fr,    //French
        de,    //German
        zh,    //Chinese
        bg,    //Bulgarian
        hr,    //Croatian
        cs,    //Czech
        da,    //Danish
        nl,    //Dutch
        fi,    //Finnish
        el,    //Greek
        hu,    //Hungarian
        it,    //Italian
        nb,    //Norwegian
        pl,    //Polish
        pt,    //Portuguese
        ro,    //Romanian
        ru,    //Russian
        sr,    //Serbian
        es,    //Spanish
        sv,    //Swedish
        tr,    //Turkish
    }
    public enum GMapMouseOperation
    {
        SelectObject = 1,
        ModifyObject = 2,
        MapPanning = 3,
        AddCamera = 4,
        AddMovie = 5,
        AddPolygon = 6,
        AddIcon = 7,
        SetRoute = 8,
        SetDistance = 9,
        AddSpot = 10
    }
    public enum GMapObjectType
    {
        NormalLayer            = 1,
        BuildingLayer          = 2,
        FloorLayer             = 3,

        Camera                 = 4,
        CameraView             = 5,
        Sensor                 = 6,
        Alarm                  = 7,
        Point                  = 8,
        RoutePoint             = 9,
        Polygon                = 10,
        PolygonPoint           = 11,
        Icon                   = 12,
        Text                   = 13,
        Movie                  = 14,
        Favorite               = 15,
        FavoritePoint          = 16,
        FavoriteObjects        = 17,
        FavoriteRoute          = 18,
        FavoriteRegion         = 19,
        Distance               = 20,
        Building               = 21,
        Home                   = 22
    }
    public enum GMapTextPosition
    {
        Left = 0,
        Top,
        Right,
        Bottom,
        Center,
    }
    public enum GMapViewerType
    {
        NEVER_MIND = 1,
        EVENT_VIEWER = 2
    }

    public enum GoogleMapBuildingType
    {
        Apartment = 1,
        Building = 2,
        Hospital = 3,
        Plant = 4,
    }

    /// <summary>
    /// ChangeGoogleMapType passes the member name, such as Satellite, to the page script, so
    /// renaming a member changes the string the script receives.
    /// </summary>
    public enum GoogleMapType
    {
        RoadMap = 1,
        Satellite = 2,
        Terrain = 3,
        Hybrid = 4,
    }
}
