/*
 * Holds enum helpers and two plain data holders for map objects and event-action sensor
 * identifiers.
 */
using System;
using System.Collections.Generic;

using CommonLib;

namespace DllGoogleMapViewerMan.Common
{
    public class EnumUtil
    {
        public static bool EnableParseEnum<T>(string value)
        {
            // Enum.IsDefined with a string matches names case-sensitively, while ParseEnum ignores
            // case. So "normallayer" is rejected here but parses there.
            if (Enum.IsDefined(typeof(T), value)) 
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static T ParseEnum<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }

        public static List<string> GetEnumNames(Type enumType)
        {
            string[] names = Enum.GetNames(enumType);

            List<string> enumNames = new List<string>();

            for (int i = 0; i < names.Length; i++)
            {
                enumNames.Add(names[i]);
            }

            names = null;

            return enumNames;
        }
    }

    public class GMapObjectModify
    {
        public string m_strID = "";
        public string m_strName = "";
        public string m_strDescription = "";
        public GMapObjectType m_nType = GMapObjectType.NormalLayer;
    }

    public class GetEventActionSensor
    {
        public bool m_bReceived = false;
        /// <summary>
        /// Guid.Empty marks an identifier that has not been set. The second constructor fills only
        /// the sensor identifier.
        /// </summary>
        public Guid m_nSensorUID = Guid.Empty;
        public Guid m_nSystemUID = Guid.Empty;
        public Guid m_nCamUID = Guid.Empty;
        public Guid m_nDevUID = Guid.Empty;

        public GetEventActionSensor()
        {

        }

        public GetEventActionSensor(Guid uid)
        {
            this.m_nSensorUID = uid;
        }
    }
}
