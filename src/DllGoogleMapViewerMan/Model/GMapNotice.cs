/*
 * Holds a notice's text, font size and WPF brush. The field defaults are empty text, size 12 and
 * black, and the constructor replaces all three.
 */
using System.Windows.Media;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Linq;

namespace DllGoogleMapViewerMan.Model
{
    public class GMapNotice
    {
        public string Text = string.Empty;
        public double TextSize = 12;
        public Brush TextColor = Brushes.Black;

        /// <summary>
        /// Every argument is stored as given, including a null text or brush.
        /// </summary>
        public GMapNotice(string text, double textSize, Brush textColor)
        {
            this.Text = text;
            this.TextSize = textSize;
            this.TextColor = textColor;
        }

        #region Read/Write

        // Xml Document로 변환
        public static XDocument MakeXml()
        {
            return new XDocument();
        }

        // Xml text로 변환된 데이터를 GMapNotice 데이터로 변환
        public static GMapNotice ParseXml(string xmlData)
        {
            return new GMapNotice(string.Empty, 12, Brushes.Black);

        }

        #endregion
    }
}
