/*
 * Represents a map text object that can be pinned at a fixed size, 200 wide by 30 high unless
 * given.
 */
using DllGoogleMapViewerMan.Common;

namespace DllGoogleMapViewerMan.Model
{
    public class GMapText : GMapUIObject
    {
        #region Constructor
        public GMapText(string id, string name, bool isVisible = true, bool isLocked = true, string parentID = null, bool isPinned = true, double pinnedWidth = 200, double pinnedHeight = 30)
            : base(id, name, GMapObjectType.Text, "", parentID, isVisible, isLocked, true, 36, 36, 20, 30, 36, 36)
        {
            this.IsPinned = isPinned;
            this.PinnedWidth = pinnedWidth;
            this.PinnedHeight = pinnedHeight;
        }
        #endregion

        #region Public method
        public override GMapObject Clone()
        {
            // Rebuilds from identity, visibility, lock, parent and pin settings.
            return new GMapText(this.ID, this.Name, this.IsVisible, this.IsLocked, this.ParentID, this.IsPinned, this.PinnedWidth, this.PinnedHeight);
        }
        #endregion
    }
}
