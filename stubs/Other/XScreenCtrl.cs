// Stand-in for the console library XScreenCtrl: the video screen of a monitor (its tiles). Written from the
// module's callers; not the console's own code. A plain stand-in: no video, no tiles (the host makes the screens).
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonLib;

namespace XScreenCtrl
{
    public class TileEventArgs : EventArgs
    {
        public int nScreenID;
        public TileEventArgs(int screenID) { nScreenID = screenID; }
    }
    public delegate void NotifySelectedTile(object sender, TileEventArgs args);

    /// <summary>A monitor's screen; a click on it selects it (OnNotifySelectedTileStatus).</summary>
    public class XScreen : UserControl
    {
        public int nScreenID;
        public bool bSelectedScreen, EnablePTZ;
        public event NotifySelectedTile OnNotifySelectedTileStatus;

        /// <summary>Opens the requests in empty tiles; this screen has none, so every request stays in the list.</summary>
        public void MediaOpen_FromEmptyTile(ref List<MediaReq> lstReq, bool bPlayback, bool bReplace) { }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            OnNotifySelectedTileStatus?.Invoke(this, new TileEventArgs(nScreenID));
        }
    }
}
