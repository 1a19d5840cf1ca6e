/*
 * Holds a map icon's position, caption text settings and image file name on top of the shared
 * UI-object fields, and can copy itself. The constructor passes identity, description, parent,
 * visibility, lock, pin and placement values to the base as GMapObjectType.Icon, and Clone
 * rebuilds an icon from the current values.
 */
using DllGoogleMapViewerMan.Common;

namespace DllGoogleMapViewerMan.Model
{
    public class GMapIcon : GMapUIObject
    {
        #region Member property
        public string Text { get; set; }
        public double TextSize { get; set; }
        public string TextColor { get; set; }
        public bool IsVisibleText { get; set; }
        /// <summary>
        /// TextAlign is a public field with a default of Bottom, but the constructor always
        /// overwrites it with textAlign.
        /// </summary>
        public GMapTextPosition TextAlign = GMapTextPosition.Bottom;
        public string FileNameExtOnly { get; set; }

        public PointLatLng CenterLatLng { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// When left out, the pinned and object sizes are 36x36, the object sits at (20,30), the
        /// icon is visible, locked and pinned, and parentID is an empty string.
        /// </summary>
        public GMapIcon(string id, string name, PointLatLng centerLatLng, string text, double textSize, string textColor, bool isVisibleText, GMapTextPosition textAlign, string fileNameExtOnly, string strDescription, bool isVisible = true, bool isLocked = true, bool isPinned = true, double pinnedWidth = 36, double pinnedHeight = 36, double objectX = 20, double objectY = 30, double objectWidth = 36, double objectHeight = 36, string parentID = "")
            : base(id, name, GMapObjectType.Icon, strDescription, parentID, isVisible, isLocked, isPinned, pinnedWidth, pinnedHeight, objectX, objectY, objectWidth, objectHeight)
        {
            this.Text = text;
            this.TextSize = textSize;
            this.TextColor = textColor;
            this.IsVisibleText = isVisibleText;
            this.TextAlign = textAlign;
            this.FileNameExtOnly = fileNameExtOnly;
            this.CenterLatLng = centerLatLng;
        }
        #endregion

        #region Public method
        public override GMapObject Clone()
        {
            // The copy keeps the same ID and ParentID, so code that looks objects up by ID will
            // find both the original and the copy.
            return new GMapIcon(ID, Name, this.CenterLatLng, this.Text, this.TextSize, this.TextColor, this.IsVisibleText, this.TextAlign, this.FileNameExtOnly, this.Description, this.IsVisible, this.IsLocked, this.IsPinned, this.PinnedWidth, this.PinnedHeight, this.ObjectX, this.ObjectY, this.ObjectWidth, this.ObjectHeight, this.ParentID);
        }

        #endregion
    }
}
