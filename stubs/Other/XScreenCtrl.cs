// Stand-in for the console library XScreenCtrl: the video screen of a monitor (its tiles). Written from the
// module's callers; not the console's own code. No video is decoded here: a tile holds the media request it shows.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonLib;

namespace XScreenCtrl
{
    public class TileEventArgs : EventArgs
    {
        public int nScreenID, nTileIndex;
        public TileEventArgs(int screenID, int tileIndex) { nScreenID = screenID; nTileIndex = tileIndex; }
    }
    public delegate void NotifySelectedTile(object sender, TileEventArgs args);

    /// <summary>A screen of nMaxTile tiles; a click on a tile selects it (OnNotifySelectedTileStatus).</summary>
    public class XScreen : UserControl
    {
        public int nScreenID;
        public bool bSelectedScreen, EnablePTZ;
        public MediaReq[] m_Tiles;
        public event NotifySelectedTile OnNotifySelectedTileStatus;

        public XScreen(int screenID, int nMaxTile) { nScreenID = screenID; m_Tiles = new MediaReq[nMaxTile]; }

        /// <summary>Puts each request in the next empty tile; the requests that found no tile stay in the list.</summary>
        public void MediaOpen_FromEmptyTile(ref List<MediaReq> lstReq, bool bPlayback, bool bReplace)
        {
            for (int i = 0; i < m_Tiles.Length && lstReq.Count > 0; i++)
            {
                if (m_Tiles[i] != null && !bReplace) continue;
                m_Tiles[i] = lstReq[0];
                m_Tiles[i].m_nScreenID = nScreenID;
                lstReq.RemoveAt(0);
            }
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int nCols = Math.Max(1, (int)Math.Ceiling(Math.Sqrt(m_Tiles.Length)));
            int nIndex = e.Y * nCols / Math.Max(1, Height) * nCols + e.X * nCols / Math.Max(1, Width);
            OnNotifySelectedTileStatus?.Invoke(this, new TileEventArgs(nScreenID, nIndex));
        }
    }
}
