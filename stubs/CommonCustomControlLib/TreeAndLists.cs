// Stand-in for the console library CommonCustomControlLib (and CommonCustomControlLib.Class): the tree, the scroll
// tree, the event list, the thumbnails, and the find and thumbnail forms. Written from the module's callers; not
// the console's own code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonLib;
using CommonLib.Control;

namespace CommonCustomControlLib
{
    /// <summary>A tree whose nodes carry a NodeInfo in their Tag; m_SelectedNode is the node under the mouse when a button
    /// last went down (its check box included, so it is set before the check changes), or the node selected by key.</summary>
    public class CustomTreeView : TreeView
    {
        public enum NODETYPE { NONE = 0, CAMERA, PTZCAMERA, SENSOR, ALARM, ICON, SPOT, AREA, ROUTE, POLYGON, LAYER, BUILDING, FLOOR }
        public enum NODESUBTYPE
        {
            UNKNOWN = 0, DVR_NORMALCAM, DVR_PTZCAM, NVR_NORMALCAM, NVR_PTZCAM, UCC_NORMALCAM, UCC_PTZCAM, UCC_MIXERDECODER, FILECAM,
            ALARM_SUPERNOVA8, ALARM_SUPERSTAR, ALARM_VMS2, RELAY_LIRAS200, RELAY_SUPERNOVA8, RELAY_SUPERSTAR, RELAY_VMS
        }
        public enum NODESTATUS { NOT_CONNECT = 0, CONNECT, DISABLE }
        public enum NODE_CONTROL_TYPE { CHILD = 0, BUILDING }

        public class NodeInfo
        {
            public string UID = string.Empty, NodePID = string.Empty;
            public NODETYPE NodeType;
            public NODESUBTYPE NodeSubType;
            public NODESTATUS NodeStatus;
            public NODE_CONTROL_TYPE NodeCtrlType;
            public uint CameraLevel;
            public bool NodeOvered, NowAlarmON, NowRecording;
        }

        public TreeNode m_SelectedNode;

        protected override void OnMouseDown(MouseEventArgs e) { m_SelectedNode = HitTest(e.Location).Node ?? m_SelectedNode; base.OnMouseDown(e); }
        protected override void OnAfterSelect(TreeViewEventArgs e) { m_SelectedNode = e.Node; base.OnAfterSelect(e); }
    }

    /// <summary>A CustomTreeView with check boxes in a panel. The callers set RadioBtnNode/CheckedBoxNode to NONE only,
    /// so no node type gets a rule of its own here.</summary>
    public class CustomScrollTree : UserControl
    {
        public CustomTreeView treeView = new CustomTreeView { Dock = DockStyle.Fill, Name = "treeView", CheckBoxes = true };
        public CustomTreeView.NODETYPE CheckedBoxNode, RadioBtnNode;
        public bool UseUnCheck;
        public new int SetStyle;

        public CustomScrollTree() { Controls.Add(treeView); }

        public bool bUseHscroll { get { return treeView.Scrollable; } set { treeView.Scrollable = value; } }
        public void ChangeTreeSize() { treeView.Size = ClientSize; }
    }

    /// <summary>The live event list, a grid: one row per EventLogTagObj (the row's Tag).</summary>
    public class DataListViewEx : DataGridView
    {
        public const string EMPTY_CELLS = "Empty_Cells";
        public bool AbleSelectEmptyCell, IsAbleChoiceSelect, IsAbleSelect, ScrollLock;
        public DATE_FORMAT_TYPE DateFormatType;
        public TIME_FORMAT_TYPE TimeFormatType;
        public float FontSize;

        public DataListViewEx()
        {
            AllowUserToAddRows = AllowUserToDeleteRows = false;
            ReadOnly = true;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            RowHeadersVisible = false;
        }

        /// <summary>The tag of the selected row, or "Empty_Cells" when no row is selected.</summary>
        public object SelectedTag { get { return SelectedRows.Count > 0 && SelectedRows[0].Tag != null ? SelectedRows[0].Tag : EMPTY_CELLS; } }
        public void SetFederationConfiguration(bool bFederation) { }
        public void Update_Language(string[] columns)
        {
            for (int i = 0; i < columns.Length; i++)
            {
                if (i < Columns.Count) Columns[i].HeaderText = columns[i]; else Columns.Add("col" + i, columns[i]);
            }
        }

        /// <summary>Puts the event in its row (a new row at the top when it has none) and counts its confirmations:
        /// the first "Confirmed" update of an event has nConfirmCount 1.</summary>
        public bool Update(EventLogTagObj tag)
        {
            if (Columns.Count == 0) return false;
            DataGridViewRow row = Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.Tag is EventLogTagObj t && t.Uuid == tag.Uuid);
            EventLogTagObj old = row == null ? null : (EventLogTagObj)row.Tag;
            if (row == null) { Rows.Insert(0, 1); row = Rows[0]; }
            if (tag.m_strStatus == "Confirmed") tag.nConfirmCount = (old == null ? 0 : old.nConfirmCount) + 1;
            row.Tag = tag;
            string strTimeFormat = (DateFormatType == DATE_FORMAT_TYPE.YYYY_MM_DD ? "yyyy-MM-dd " : "") + (TimeFormatType == TIME_FORMAT_TYPE.HOUR_24 ? "HH:mm:ss" : "hh:mm:ss tt");
            object[] values = { Rows.Count - row.Index, tag.m_nType, tag.m_strStatusText ?? tag.m_strStatus, tag.m_nType, "", tag.m_nDevUID, tag.m_strUser,
                tag.DtOccurrenceDeviceTime.ToString(strTimeFormat), tag.DtOccurrenceDeviceTime.ToString(strTimeFormat), tag.DtConfirmTime.ToString(strTimeFormat),
                tag.m_strKeyword, "", tag.m_strConFirmDescription };
            for (int i = 0; i < Columns.Count && i < values.Length; i++) row.Cells[i].Value = values[i];
            if (!ScrollLock) FirstDisplayedScrollingRowIndex = row.Index;
            return true;
        }
    }

    public class ThumbnailObj { public EventLogTagObj EvtlogTag; public Image Image; }

    /// <summary>One event picture of the thumbnail list.</summary>
    public class CustomThumbnail : UserControl
    {
        public ThumbnailObj ThumbnailObj;
        public CustomThumbnail(ThumbnailObj obj)
        {
            ThumbnailObj = obj;
            Size = new Size(120, 90);
            BackgroundImageLayout = ImageLayout.Zoom;
            BackgroundImage = obj.Image;
        }
    }

    /// <summary>The row of event thumbnails: an event carrying a Log adds one; a response carrying an Image for a
    /// log's Uuid (m_nNodeUuid) gives it its picture.</summary>
    public class CustomThumbnailList : UserControl
    {
        readonly FlowLayoutPanel m_Panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, WrapContents = false };
        public bool IsFixScroll;
        public event EventHandler ThumbnailDoubleClick;

        public CustomThumbnailList() { Controls.Add(m_Panel); }

        public void OnEvent(EventObj EvtObj)
        {
            foreach (Log log in EvtObj.m_lstData.OfType<Log>())
            {
                CustomThumbnail thumb = new CustomThumbnail(new ThumbnailObj { EvtlogTag = EventLogTagObj.FromLog(log) });
                thumb.DoubleClick += (s, e) => ThumbnailDoubleClick?.Invoke(s, e);
                m_Panel.Controls.Add(thumb);
                m_Panel.Controls.SetChildIndex(thumb, 0);
                if (!IsFixScroll) m_Panel.ScrollControlIntoView(thumb);
            }
        }
        public void OnResponse(RequestObj ResObj)
        {
            Image image = ResObj.m_lstData.OfType<Image>().FirstOrDefault();
            if (image == null) return;
            foreach (CustomThumbnail thumb in m_Panel.Controls.OfType<CustomThumbnail>())
                if (thumb.ThumbnailObj.EvtlogTag.Uuid == ResObj.m_nNodeUuid) thumb.BackgroundImage = thumb.ThumbnailObj.Image = image;
        }
        public void DeleteAllThumbnail()
        {
            foreach (Control c in m_Panel.Controls.Cast<Control>().ToList()) c.Dispose();
            m_Panel.Controls.Clear();
        }
    }

    public delegate void FindNodeHandler(bool IsDown, string text);
    public delegate void CloseFormHandler();

    /// <summary>The find box of a tree: FindNode(down?, text) on each search; CloseForm when it closes.</summary>
    public class FindForm : Form
    {
        readonly TextBox m_txtFind = new TextBox { Dock = DockStyle.Top };
        public event FindNodeHandler FindNode;
        public event CloseFormHandler CloseForm;

        public FindForm(Screen screen)
        {
            Text = "Find";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            Bounds = new Rectangle(screen.WorkingArea.X + (screen.WorkingArea.Width - 300) / 2, screen.WorkingArea.Y + (screen.WorkingArea.Height - 110) / 2, 300, 110);
            Button btnUp = new Button { Text = "▲", Dock = DockStyle.Left }, btnDown = new Button { Text = "▼", Dock = DockStyle.Right };
            btnUp.Click += (s, e) => FindNode?.Invoke(false, m_txtFind.Text);
            btnDown.Click += (s, e) => FindNode?.Invoke(true, m_txtFind.Text);
            m_txtFind.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) FindNode?.Invoke(true, m_txtFind.Text); };
            Controls.AddRange(new Control[] { btnUp, btnDown, m_txtFind });
        }
        protected override void OnFormClosed(FormClosedEventArgs e) { CloseForm?.Invoke(); base.OnFormClosed(e); }
    }

    /// <summary>Shows one event picture large (the module only declares one).</summary>
    public class ThumbnailViewForm : Form { }
}

namespace CommonCustomControlLib.Class
{
    /// <summary>Keeps which nodes of a tree are checked, in a file per key under the console's data folder.</summary>
    public static class EventType
    {
        static string GetPath(string strKey) { return Path.Combine(CommUtil.GetDBPath(), "Console", "NodeCheck_" + strKey + ".txt"); }

        static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes) { yield return n; foreach (TreeNode c in AllNodes(n.Nodes)) yield return c; }
        }

        public static void SaveNodeCheckStatus(ref CustomScrollTree tree, string strKey)
        {
            string path = GetPath(strKey);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, AllNodes(tree.treeView.Nodes).Where(n => n.Checked).Select(n => n.FullPath));
        }
        public static void LoadNodeCheckStatus(ref CustomScrollTree tree, string strKey)
        {
            string path = GetPath(strKey);
            if (!File.Exists(path)) return;
            HashSet<string> checkedPaths = new HashSet<string>(File.ReadAllLines(path));
            foreach (TreeNode n in AllNodes(tree.treeView.Nodes).ToList())
                if (n.Checked != checkedPaths.Contains(n.FullPath)) n.Checked = !n.Checked;
        }
    }
}
