/*
 * Geometry helpers for the map: the surface distance between two latitude/longitude points, the
 * screen-space direction from one point to another, and evenly spaced points on a circle. Angles
 * go in and come out in degrees, and the trigonometry works in radians through ToRadian.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace DllGoogleMapViewerMan.Util
{
    public static class GMapMath
    {
        public enum MeasureUnits
        {
            Kilometers,
        }

        private const double EarthRadiusKilometers = 6371.0;

        // 두 위경도 사이의 지표면 거리 (Haversine)
        public static double GetDistance(double lat1, double lng1, double lat2, double lng2, MeasureUnits units)
        {
            double dLat = ToRadian(lat2 - lat1);
            double dLng = ToRadian(lng2 - lng1);

            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                       Math.Cos(ToRadian(lat1)) * Math.Cos(ToRadian(lat2)) *
                       Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
            double c = 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));

            // The result is always in kilometers, since the radius is in kilometers. Example: two
            // points one degree of latitude apart on one meridian give c ≈ 0.017453, or about
            // 111.2 km.
            return EarthRadiusKilometers * c;
        }

        // (x1, y1)에서 (x2, y2)를 향하는 화면 좌표 각도 (도). 위쪽이 0, 시계 방향으로 0 ~ 360
        public static double CalcAngle(double x1, double y1, double x2, double y2)
        {
            // The arguments are swapped and y is negated because screen y grows downward. From (0,
            // 0), the point (10, 0) gives 90, (0, -10) gives 0, and (-10, 0) gives -90, which is
            // shifted to 270.
            double angle = Math.Atan2(x2 - x1, y1 - y2) * 180.0 / Math.PI;
            if (angle < 0)
            {
                angle += 360.0;
            }
            return angle;
        }

        // center를 중심으로 반지름 radius인 원 위에 같은 간격으로 count개의 점 (위쪽부터 시계 방향)
        public static List<Point> CalcEllipsePointList(Point center, double radius, int count)
        {
            List<Point> list = new List<Point>();

            for (int i = 0; i < count; i++)
            {
                // For count 4, radius 10 and center (0, 0), the points are (0, -10), (10, 0), (0,
                // 10), (-10, 0). A count of zero or less gives an empty list.
                double radian = 2 * Math.PI * i / count;
                list.Add(new Point(center.X + radius * Math.Sin(radian), center.Y - radius * Math.Cos(radian)));
            }

            return list;
        }

        private static double ToRadian(double degree)
        {
            return degree * Math.PI / 180.0;
        }
    }
}
