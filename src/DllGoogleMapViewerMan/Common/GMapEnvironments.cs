/*
 * Exposes map viewer feature switches as static properties that are recomputed from
 * GMapConstSet.GMapApplicationType on each read, so they follow the current application type
 * without caching anything. The static constructor subscribes to GMapConstSet's application-type
 * change event. It re-raises that event as eGMapEnvironmentChanged with
 * GMapEnvironmentType.ApplicationType, which tells listeners to read the switches again. Release
 * detaches that handler. For the Console type, creating, deleting and selecting favorites are on,
 * while object deletion, object moves, polygon and icon selection, the camera angle of view and
 * hiding the XScreen when out of bounds are off; other types flip those.
 */
using System;
using DllGoogleMapViewerMan.EventArguments;

namespace DllGoogleMapViewerMan.Common
{
    public class GMapEnvironment
    {
        /// <summary>
        /// Raised with a null sender because there is no instance. Listeners learn only which
        /// environment aspect changed and must read the properties again.
        /// </summary>
        public static event EventHandler<GMapEnvironmentChangedEventArgs> eGMapEnvironmentChanged;

        static GMapEnvironment()
        {
            GMapConstSet.eGMapApplicationTypeChanged += new EventHandler<GMapApplicationTypeChangedEventArgs>(GMapConstSet_eGMapApplicationTypeChanged);
        }

        static void GMapConstSet_eGMapApplicationTypeChanged(object sender, GMapApplicationTypeChangedEventArgs e)
        {
            // The delegate is copied to a local before the null check, so a handler removed
            // between the check and the call cannot leave a null delegate to invoke.
            EventHandler<GMapEnvironmentChangedEventArgs> eGMapEnvironmentChanged = GMapEnvironment.eGMapEnvironmentChanged;
            if (eGMapEnvironmentChanged != null)
            {
                eGMapEnvironmentChanged(null, new GMapEnvironmentChangedEventArgs(GMapEnvironmentType.ApplicationType));
            }
        }

        public static void Release()
        {
            // Removal with a new delegate instance still matches the one added in the static
            // constructor, because delegates compare equal when their method and target match, and
            // this method is static.
            GMapConstSet.eGMapApplicationTypeChanged -= new EventHandler<GMapApplicationTypeChangedEventArgs>(GMapConstSet_eGMapApplicationTypeChanged);
        }

        public static bool EnableCreateFavorite
        {
            get
            {
                if (GMapConstSet.GMapApplicationType == GMapApplicationType.Console)
                {
                    return true;
                }
                return false;
            }
        }

        public static bool EnableDeleteFavorite
        {
            get
            {
                if (GMapConstSet.GMapApplicationType == GMapApplicationType.Console)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Deletion is the inverse of favorite creation and deletion: it is off in Console and on
        /// for every other application type.
        /// </summary>
        public static bool EnableDeleteGMapObject
        {
            get
            {
                if (GMapConstSet.GMapApplicationType == GMapApplicationType.Console)
                {
                    return false;
                }
                return true;
            }
        }

        public static bool EnableSelectPolygon
        {
            get
            {
                if (GMapConstSet.GMapApplicationType == GMapApplicationType.Console)
                {
                    return false;
                }
                return true;
            }
        }

        public static bool EnableSelectIcon
        {
            get
            {
                if (GMapConstSet.GMapApplicationType == GMapApplicationType.Console)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Both branches return true, so building selection is enabled for every application type.
        /// </summary>
        public static bool EnableSelectBuilding
        {
            get
            {
                if (GMapConstSet.GMapApplicationType == GMapApplicationType.Console)
                {
                    return true;
                }
                return true;
            }
        }

        /// <summary>
        /// Both branches return true, so region selection is enabled for every application type.
        /// </summary>
        public static bool EnableSelectRegion
        {
            get
            {
                if (GMapConstSet.GMapApplicationType == GMapApplicationType.Console)
                {
                    return true;
                }

                return true;
            }
        }

        public static bool EnableSelectFavoritePoint
        {
            get
            {
                if (GMapConstSet.GMapApplicationType == GMapApplicationType.Console)
                {
                    return true;
                }
                return false;
            }
        }

        public static bool EnableCameraAngleOfView
        {
            get
            {
                if (GMapConstSet.GMapApplicationType == GMapApplicationType.Console)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// In Console this is false, so the XScreen stays shown when it leaves the bounds; other
        /// types hide it.
        /// </summary>
        public static bool HideXScreenWhenOutOfBounds
        {
            get
            {
                if (GMapConstSet.GMapApplicationType == GMapApplicationType.Console)
                {
                    return false;
                }
                return true;
            }
        }

        public static bool EnableGMapObjectMove
        {
            get
            {
                if (GMapConstSet.GMapApplicationType == GMapApplicationType.Console)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Both branches return true, so camera view moves are allowed for every application type.
        /// </summary>
        public static bool EnableGMapCameraViewMove
        {
            get
            {
                if (GMapConstSet.GMapApplicationType == GMapApplicationType.Console)
                {
                    return true;
                }
                return true;
            }
        }

        /// <summary>
        /// Resizing does not depend on the application type and is always allowed.
        /// </summary>
        public static bool EnableGMapObjectResize
        {
            get
            {
                return true;
            }
        }

    }
}
