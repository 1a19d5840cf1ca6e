/*
 * Provides static helpers for the map viewer. It builds display titles for units, tests whether a
 * point lies in a polygon by summing angles, checks digit-only strings, and checks whether a unit
 * belongs to the current user group's site table. CurrentUserGroup is shared state that callers
 * assign. It must be set before IsUnitAssigned runs on the Console path.
 */
using System;
using System.Drawing;
using System.Windows;

using CommonLib.Channels;
using CommonLib;

namespace DllGoogleMapViewerMan.Common
{
    public class GMapCommonUtil
    {
        static DataCenter m_DataCenter = DataCenter.GetInstance();

        public static UserGroup CurrentUserGroup;

        public static string GetUnitTitle(BaseUnit unit)
        {
            // This test is false only for null, which yields an empty string.
            if (unit is BaseUnit)
            {
                if ((unit).ChannelType == CHANNEL_EVENT_TYPE.NX || (unit).ChannelType == CHANNEL_EVENT_TYPE.LIVE || (unit).ChannelType == CHANNEL_EVENT_TYPE.PLAY || (unit).ChannelType == CHANNEL_EVENT_TYPE.MEDIA)
                {
                    string strTitle = string.Empty;

                    if (m_DataCenter.SysInfo.m_bViewCamName2 == false)
                    {
                        strTitle = unit.Name;
                    }
                    else
                    {
                        strTitle = unit.Name2;
                    }

                    // For example, a unit named "Gate" gives "Gate (" followed by its peer address
                    // and ")". Name2 replaces Name when the view-camera-name-2 setting is on.
                    return strTitle + " (" + unit.PeerAddress + ")";
                }
                else
                {
                    return unit.Name;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// A null polygon counts every point as inside. Otherwise the signed angles that each edge
        /// subtends at (X, Y) are summed. The sum is about ±2π inside and about 0 outside. For the
        /// square (0,0),(1,0),(1,1),(0,1), the point (0.5,0.5) gets four angles of π/2 and returns
        /// true, while (2,0.5) sums to about 0 and returns false.
        /// </summary>
        public static bool PointInPolygon(double X, double Y, System.Windows.Point[] Points)
        {
            if (Points == null)
            {
                return true;
            }
            System.Windows.Point P1;
            System.Windows.Point P2;
            double nTotal = 0.0;
            // The closing edge, from the last vertex to the first, is added first. At least one
            // vertex is required.
            int nCount = Points.Length - 1;
            P1 = Points[nCount];
            nTotal = GetAngle(P1.X, P1.Y, X, Y, Points[0].X, Points[0].Y);
            for (int i = 0; i < nCount; i++)
            {
                P2 = Points[i];
                P1 = Points[i + 1];
                nTotal += GetAngle(P2.X, P2.Y, X, Y, P1.X, P1.Y);
            }
            return (Math.Abs(nTotal) > 0.000001);
        }


        /// <summary>
        /// 백터 내적 공식
        /// </summary>
        private static double DotProduct(double Ax, double Ay, double Bx, double By, double Cx, double Cy)
        {
            double BAx = Ax - Bx;
            double BAy = Ay - By;
            double BCx = Cx - Bx;
            double BCy = Cy - By;
            return (BAx * BCx + BAy * BCy);
        }


        /// <summary>
        /// 백터내적과 외적을 사용하여 계산
        /// </summary>
        public static double GetAngle(double Ax, double Ay, double Bx, double By, double Cx, double Cy)
        {
            double dotProduct = DotProduct(Ax, Ay, Bx, By, Cx, Cy);
            double crossProduct = CrossProductLength(Ax, Ay, Bx, By, Cx, Cy);
            return Math.Atan2(crossProduct, dotProduct);
        }

        /// <summary>
        /// 백터 외적의 크기를 계산
        /// </summary>
        public static double CrossProductLength(double Ax, double Ay, double Bx, double By, double Cx, double Cy)
        {
            double BAx = Ax - Bx;
            double BAy = Ay - By;
            double BCx = Cx - Bx;
            double BCy = Cy - By;
            // The result is the signed z component of BA × BC. Its sign gives the turn direction,
            // which lets Atan2 in GetAngle return angles from -π to π.
            return (BAx * BCy - BAy * BCx);
        }


        /// <summary>
        /// 숫자로 이루어진 문자열인지 판단하는 함수
        /// </summary>
        /// <param name="value">숫자관련여부를 판단할 문자열</param>
        /// <returns>숫자만으로 이루어진 경우 true, 아니면 false</returns>
        public static bool IsNumeric(string value)
        {
            // Null is not accepted. Char.IsNumber also accepts Unicode numeric characters beyond
            // '0' to '9'.
            if (value == "")
                return false;
            foreach (char c in value)
            {
                if (!Char.IsNumber(c))
                    return false;
            }
            return true;
        }

        public static bool IsUnitAssigned(Guid nUID)
        {
            UserGroup Group = null;
            // The Console type looks the group up again in DataCenter by its Uuid. Other types use
            // CurrentUserGroup as it is.
            if (GMapConstSet.GMapApplicationType == GMapApplicationType.Console)
            {
                Group = m_DataCenter.GetConfig(GMapCommonUtil.CurrentUserGroup.Uuid) as UserGroup;
            }
            else
            {
                Group = GMapCommonUtil.CurrentUserGroup;
            }
            if (Group == null)
                return false;

            SiteTable SiteTable = m_DataCenter.GetSiteTable(Group.Uuid);

            if (SiteTable.GetNode(nUID) == null)
                return false;

            return true;
        }
    }
}
