/*
 * Holds process-wide map viewer settings and fixed defaults as static members, and builds the
 * folder and file paths where map data is stored. The folder tree depends on GMapApplicationType,
 * which is read fresh on every path lookup. Changing it sends all later lookups to the other tree
 * and raises eGMapApplicationTypeChanged. Every path getter creates its directory when missing, so
 * reading one touches the file system and can throw the usual Directory.CreateDirectory
 * exceptions. Mutable statics such as LicenseKey, LanguageType and the mouse operation are shared
 * by every viewer in the process, with no locking.
 */
#region using

using System;
using System.IO;
using CommonLib;
using DllGoogleMapViewerMan.EventArguments;

using Color = System.Drawing.Color;
using Point = System.Windows.Point;

#endregion using

namespace DllGoogleMapViewerMan.Common
{
    /// <summary>
    /// GMap 상수들의 모임입니다.
    /// </summary>
    public static class GMapConstSet
    {
        /// <summary>
        /// Because this event is static, each subscriber stays referenced for the life of the
        /// process until it unsubscribes. Only the GMapApplicationType setter raises it, always
        /// with a null sender.
        /// </summary>
        public static event EventHandler<GMapApplicationTypeChangedEventArgs> eGMapApplicationTypeChanged;

        /// <summary>
        /// The wrapper view reads this to splice the key into the map page's script URL and to
        /// check the license. A null or whitespace value fails that check, and no map browser is
        /// created.
        /// </summary>
        public static string LicenseKey = "";
        public static readonly string DefaultLicenseKey = "";
        /// <summary>
        /// DEFAULT adds no language parameter to the map page. For any other member, its name is
        /// appended as the language value, so renaming members changes what is sent.
        /// </summary>
        public static GMapLanguageType LanguageType = GMapLanguageType.DEFAULT;
        public static bool UseDeviceName = false;

        public static GMapEditMode GMapEditMode = GMapEditMode.EditNormal;

        /// <summary>
        /// These are the fallback zoom bounds and start view. DefaultZoom (16) lies inside the
        /// DefaultMinZoom..DefaultMaxZoom range of 0 to 21.
        /// </summary>
        public static readonly int DefaultMinZoom = 0;
        public static readonly int DefaultMaxZoom = 21;
        public static readonly int DefaultZoom = 16;
        public static readonly double DefaultCenterLat = 37.402893206783;
        public static readonly double DefaultCenterLng = 127.110493269836;
        public static readonly double DefaultPanDistancePixel = 100;

        /// <summary>
        /// The current mouse mode, shared by every map view in the process; it starts as panning.
        /// </summary>
        public static GMapMouseOperation m_gMapMouseOp = GMapMouseOperation.MapPanning;
        public static bool IsLayerTreeCheckProcessing = false;

        /// <summary>
        /// Default size of a camera view box, and its default X and Y offset from the icon it
        /// belongs to.
        /// </summary>
        public static readonly double CameraViewDefaultWidth = 187;
        public static readonly double CameraViewDefaultHeight = 110;
        public static readonly double CameraViewDefaultDistanceXFromIcon = 150;
        public static readonly double CameraViewDefaultDistanceYFromIcon = -150;

        /// <summary>
        /// Sizes of the small handles drawn on polygon, route, building and region points. Polygon
        /// handles are 10 wide; the other three are 13.
        /// </summary>
        public static readonly double PolygonControlEllipseWidth = 10;
        public static readonly double PolygonControlEllipseHeight = 10;
        public static readonly double RoutePointControlEllipseWidth = 13;
        public static readonly double RoutePointControlEllipseHeight = 13;
        public static readonly double BuildingControlEllipseWidth = 13;
        public static readonly double BuildingControlEllipseHeight = 13;
        public static readonly double RegionControlEllipseWidth = 13;
        public static readonly double RegionControlEllipseHeight = 13;

        /// <summary>
        /// Default square size for icon objects. The wrapper view's MapUpdated uses its own
        /// 55-pixel icon size instead of this value.
        /// </summary>
        public static readonly double IconObjectDefaultWidth = 36;
        public static readonly double IconObjectDefaultHeight = 36;

        public static readonly double ResizeRectWidth = 6;
        public static readonly double ResizeRectHeight = 6;

        public static readonly double RouteDefaultOpacity = 0.7;
        public static readonly double RouteDefaultLineThicknessMiter = 50;
        /// <summary>
        /// Holds the LightPink brush in its text form, as a color string rather than a brush
        /// object, so it can be stored as plain text.
        /// </summary>
        public static readonly String RouteDefaultLineColor = System.Windows.Media.Brushes.LightPink.ToString();

        public static readonly double AreaEllipseDefaultRadius = 80;

        public static readonly double BuildingControlDefaultWidth = 160;
        public static readonly double BuildingControlDefaultHeight = 160;

        /// <summary>
        /// Both fonts are created once, at type initialization, and shared. Disposing either one
        /// would break every later user of the field.
        /// </summary>
        public static readonly System.Drawing.Font CameraFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9, System.Drawing.FontStyle.Regular);
        public static readonly System.Drawing.Font CameraGulimFont = new System.Drawing.Font("굴림", 9, System.Drawing.FontStyle.Regular);

        public static readonly int FormDefaultWidth = 1500;
        public static readonly int FormDefaultHeight = 950;

        /// <summary>
        /// Backing fields. The application type starts as Console, so the Console folder tree is
        /// used until the property is set.
        /// </summary>
        private static GMapApplicationType gmapApplicationType = GMapApplicationType.Console;
        private static GMapViewerType gmapViewerType = GMapViewerType.NEVER_MIND;

        /// <summary>
        /// The common documents folder is resolved once, at type initialization. The four paths
        /// below are built from it with backslash separators and a trailing backslash, so callers
        /// append file or folder names directly.
        /// </summary>
        private static readonly string localDocumentPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
        private static readonly string gmapManagerDataPath = localDocumentPath + "\\Quavilor\\SSM\\ConfigurationManager\\GoogleMap\\data\\";
        private static readonly string gmapConsoleDataPath = localDocumentPath + "\\Quavilor\\SSM\\Console\\GoogleMap\\data\\";
        private static readonly string gmapManagerGoogleMapPath = localDocumentPath + "\\Quavilor\\SSM\\ConfigurationManager\\GoogleMap\\";
        private static readonly string gmapConsoleGoogleMapPath = localDocumentPath + "\\Quavilor\\SSM\\Console\\GoogleMap\\";

        /// <summary>
        /// The setter stores the value before raising the event, so handlers that read this
        /// property or any path property already see the new value. The event fires even when the
        /// value is unchanged. Copying the event to a local first means an unsubscribe between the
        /// null check and the call cannot cause a null call.
        /// </summary>
        public static GMapApplicationType GMapApplicationType
        {
            get { return gmapApplicationType; }
            set
            {
                gmapApplicationType = value;
                EventHandler<GMapApplicationTypeChangedEventArgs> e = eGMapApplicationTypeChanged;
                if (e != null)
                {
                    e(null, new GMapApplicationTypeChangedEventArgs(value));
                }
            }
        }
        /// <summary>
        /// A plain stored value; unlike GMapApplicationType, setting it raises no event.
        /// </summary>
        public static GMapViewerType GMapViewerType
        {
            get { return gmapViewerType; }
            set { gmapViewerType = value; }
        }

        /// <summary>
        /// Creates the common documents folder if it is missing, then returns it.
        /// </summary>
        public static string LocalDocumentPath
        {
            get
            {
                if (Directory.Exists(localDocumentPath) == false)
                {
                    Directory.CreateDirectory(localDocumentPath);
                }
                return localDocumentPath;
            }
        }

        #region GMap 언어 관련

        /// <summary>
        /// Maps the shared language enum to a map language code by checking each known value in
        /// turn. Any value not listed falls back to en, so the result is never DEFAULT. For
        /// example, FALANGUAGE_TYPE_NORWAY gives nb, and an unlisted value gives en.
        /// </summary>
        public static GMapLanguageType ConvLanguage(LANGUAGE_TYPE nType)
        {
            GMapLanguageType retLanguage = GMapLanguageType.en;
            if (nType == LANGUAGE_TYPE.FALANGUAGE_TYPE_KOREAN)
            {
                retLanguage = GMapLanguageType.ko;
            }
            else if (nType == LANGUAGE_TYPE.FALANGUAGE_TYPE_ENGLISH)
            {
                retLanguage = GMapLanguageType.en;
            }
            else if (nType == LANGUAGE_TYPE.FALANGUAGE_TYPE_JAPANESE)
            {
                retLanguage = GMapLanguageType.ja;
            }
            else if (nType == LANGUAGE_TYPE.FALANGUAGE_TYPE_FRENCH)
            {
                retLanguage = GMapLanguageType.fr;
            }
            else if (nType == LANGUAGE_TYPE.FALANGUAGE_TYPE_GERMIN)
            {
                retLanguage = GMapLanguageType.de;
            }
            else if (nType == LANGUAGE_TYPE.FALANGUAGE_TYPE_CHINESE)
            {
                retLanguage = GMapLanguageType.zh;
            }
            else if (nType == LANGUAGE_TYPE.FALANGUAGE_TYPE_BULGARIAN)
            {
                retLanguage = GMapLanguageType.bg;
            }
            else if (nType == LANGUAGE_TYPE.FALANGUAGE_TYPE_CROATIAN)
            {
                retLanguage = GMapLanguageType.hr;
            }
            else if (nType == LANGUAGE_TYPE.FALANGUAGE_TYPE_CZECH)
            {
                retLanguage = GMapLanguageType.cs;
            }
            else if (nType == LANGUAGE_TYPE.FALANGUAGE_TYPE_DANISH)
            {
                retLanguage = GMapLanguageType.da;
            }
            else if (nType == LANGUAGE_TYPE.FALANGUAGE_TYPE_DUTCH)
            {
                retLanguage = GMapLanguageType.nl;
            }
            else if (nType == LANGUAGE_TYPE.FALANGUAGE_TYPE_FINNISH)
            {
                retLanguage = GMapLanguageType.fi;
            }
            else if (nType == LANGUAGE_TYPE.FALANGUAGE_TYPE_GREEK)
            {
                retLanguage = GMapLanguageType.el;
            }
            else if (nType == LANGUAGE_TYPE.FALANGUAGE_TYPE_HUNGARIAN)
            {
                retLanguage = GMapLanguageType.hu;
            }
            else if (nType == LANGUAGE_TYPE.FALANGUAGE_TYPE_ITALIAN)
            {
                retLanguage = GMapLanguageType.it;
            }
            else if (nType == LANGUAGE_TYPE.FALANGUAGE_TYPE_NORWAY)
            {
                retLanguage = GMapLanguageType.nb;
            }
            else if (nType == LANGUAGE_TYPE.FALANGUAGE_TYPE_POLISH)
            {
                retLanguage = GMapLanguageType.pl;
            }
            else if (nType == LANGUAGE_TYPE.FALANGUAGE_TYPE_PORTUGAL)
            {
                retLanguage = GMapLanguageType.pt;
            }
            else if (nType == LANGUAGE_TYPE.FALANGUAGE_TYPE_ROMANIA)
            {
                retLanguage = GMapLanguageType.ro;
            }
            else if (nType == LANGUAGE_TYPE.FALANGUAGE_TYPE_RUSSIAN)
            {
                retLanguage = GMapLanguageType.ru;
            }
            else if (nType == LANGUAGE_TYPE.FALANGUAGE_TYPE_SERBIAN)
            {
                retLanguage = GMapLanguageType.sr;
            }
            else if (nType == LANGUAGE_TYPE.FALANGUAGE_TYPE_SPAIN)
            {
                retLanguage = GMapLanguageType.es;
            }
            else if (nType == LANGUAGE_TYPE.FALANGUAGE_TYPE_SWEDISH)
            {
                retLanguage = GMapLanguageType.sv;
            }
            else if (nType == LANGUAGE_TYPE.FALANGUAGE_TYPE_TURKISH)
            {
                retLanguage = GMapLanguageType.tr;
            }

            return retLanguage;
        }

        #endregion GMap 언어 관련


        #region GMap 폴더 및

        /// <summary>
        /// Uses the ConfigurationManager tree only when the application type is
        /// ConfigurationManager; Console and any other value get the Console tree. The chosen
        /// folder is created before it is returned.
        /// </summary>
        public static string GMapGoogleMapPath
        {
            get
            {
                string googleMapPath = gmapConsoleGoogleMapPath;
                if (GMapApplicationType == GMapApplicationType.ConfigurationManager)
                {
                    googleMapPath = gmapManagerGoogleMapPath;
                }

                if (Directory.Exists(googleMapPath) == false)
                {
                    Directory.CreateDirectory(googleMapPath);
                }

                return googleMapPath;
            }
        }

        /// <summary>
        /// Makes the same Console or ConfigurationManager choice as GMapGoogleMapPath, but returns
        /// the data subfolder that sits under the chosen GoogleMap folder.
        /// </summary>
        public static string GMapDataPath
        {
            get
            {
                string dataPath = gmapConsoleDataPath;
                if (GMapApplicationType == GMapApplicationType.ConfigurationManager)
                {
                    dataPath = gmapManagerDataPath;
                }

                if (Directory.Exists(dataPath) == false)
                {
                    Directory.CreateDirectory(dataPath);
                }

                return dataPath;
            }
        }

        /// <summary>
        /// All four favorite folders hang off GMapGoogleMapPath, not the data folder, so they also
        /// follow the application type. Each is created the first time it is read.
        /// </summary>
        public static string GMapFavoritePointPath
        {
            get
            {
                string path = GMapGoogleMapPath + "FavoritePoint\\";
                if (Directory.Exists(path) == false)
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        public static string GMapFavoriteObjectsPath
        {
            get
            {
                string path = GMapGoogleMapPath + "FavoriteObjects\\";
                if (Directory.Exists(path) == false)
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        public static string GMapFavoriteRoutePath
        {
            get
            {
                string path = GMapGoogleMapPath + "FavoriteRoute\\";
                if (Directory.Exists(path) == false)
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        public static string GMapFavoriteRegionPath
        {
            get
            {
                string path = GMapGoogleMapPath + "FavoriteRegion\\";
                if (Directory.Exists(path) == false)
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        /// <summary>
        /// Resources and images sit under GMapDataPath, so reading either one also creates the data
        /// folder along the way.
        /// </summary>
        public static string GMapResourcePath
        {
            get
            {
                string path = GMapDataPath + "Resources\\";
                if (Directory.Exists(path) == false)
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        public static string GMapImagePath
        {
            get
            {
                string path = GMapDataPath + "Resources\\Image\\";
                if (Directory.Exists(path) == false)
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        /// <summary>
        /// Returns only a file path. The folder is made to exist, but the XML file itself is
        /// neither checked nor created.
        /// </summary>
        public static string GMapNoticeFullPath
        {
            get
            {
                string path = GMapDataPath;
                if (Directory.Exists(path) == false)
                {
                    Directory.CreateDirectory(path);
                }
                return path + "GMapNotice.xml";
            }
        }

        /// <summary>
        /// Like GMapNoticeFullPath, this returns a path inside the data folder. The file may not
        /// exist yet.
        /// </summary>
        public static string GMapHomeFullPath
        {
            get
            {
                string path = GMapDataPath;
                if (Directory.Exists(path) == false)
                {
                    Directory.CreateDirectory(path);
                }
                return path + "GMapHome.xml";
            }
        }

        /// <summary>
        /// Returns the data-folder path for the control XML file; the file itself is not created.
        /// </summary>
        public static string GMapControlFullPath
        {
            get
            {
                string path = GMapDataPath;
                if (Directory.Exists(path) == false)
                {
                    Directory.CreateDirectory(path);
                }
                return path + "GMapControl.xml";
            }
        }

        /// <summary>
        /// Builds an image path that no file occupies at the moment of the check, adding a counter
        /// before the extension on a collision. fileExtOnly must include its dot. Nothing is
        /// created on disk, and the loop runs until it finds a free name.
        /// </summary>
        public static string GetUniqueImageFilePath(string fileNameOnly, string fileExtOnly)
        {
            string fileName = GMapImagePath + fileNameOnly + fileExtOnly;

            if (!File.Exists(fileName))
            {
                return fileName;
            }

            // i is incremented before its first use, so the first suffix tried is (2). For "map"
            // and ".png": if map.png exists, it tries map(2).png, then map(3).png, and so on.
            int i = 1;
            while (true)
            {
                i++;
                fileName = GMapImagePath + fileNameOnly + "(" + i.ToString() + ")" + fileExtOnly;
                if (!File.Exists(fileName))
                {
                    break;
                }
            }

            return fileName;
        }
        #endregion GMap 폴더 및
    }
}
