namespace DllGoogleMapViewerMan
{
    public partial class GoogleMapViewer : CommonCustomControlLib.DockingCustomForm
    {
        /// <summary>
        /// Builds the controls and the layout of the form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GoogleMapViewer));
            this.m_panelUpperBackGround = new System.Windows.Forms.Panel();
            this.commonUpperViewMenu1 = new CommonMenuControlLib.CommonUpperViewMenu();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.m_panelGroupPane = new System.Windows.Forms.Panel();
            this.m_GoogleMapSplitContainer = new System.Windows.Forms.SplitContainer();
            this.m_panelGoogleMap = new System.Windows.Forms.Panel();
            this.m_btnSpotMode = new CommonCustomControlLib.CustomButtonEx();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_btnGoHome = new CommonCustomControlLib.CustomButtonEx();
            this.m_btnEventClear = new CommonCustomControlLib.CustomButtonEx();
            this.m_btnAreaMode = new CommonCustomControlLib.CustomButtonEx();
            this.m_btnMultiMonitor = new CommonCustomControlLib.CustomButtonEx();
            this.m_panelGoogleViewer = new System.Windows.Forms.Panel();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.m_btnPrint = new CommonCustomControlLib.CustomButtonEx();
            this.m_btnCapture = new CommonCustomControlLib.CustomButtonEx();
            this.m_btnRefreshMap = new CommonCustomControlLib.CustomButtonEx();
            this.m_btnAlarmTracking = new CommonCustomControlLib.CustomButtonEx();
            this.m_btnSequence = new CommonCustomControlLib.CustomButtonEx();
            this.m_btnRouteSearch = new CommonCustomControlLib.CustomButtonEx();
            this.m_btnMeasureDistance = new CommonCustomControlLib.CustomButtonEx();
            this.m_btnSelectMode = new CommonCustomControlLib.CustomButtonEx();
            this.m_btnFullScreen = new CommonCustomControlLib.CustomButtonEx();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.m_panelEvtScrollTree = new System.Windows.Forms.Panel();
            this.RealTimeEvtScrollTree = new CommonCustomControlLib.CustomScrollTree();
            this.m_panelEventListView = new System.Windows.Forms.Panel();
            this.m_EventSplitContainer = new System.Windows.Forms.SplitContainer();
            this.LiveEventListView = new CommonCustomControlLib.DataListViewEx();
            this.m_ThumbnailListBt = new CommonCustomControlLib.CustomButtonEx();
            this.m_btnScrollLock = new CommonCustomControlLib.CustomButtonEx();
            this.m_btnDeleteEvent = new CommonCustomControlLib.CustomButtonEx();
            this.FormHeader.SuspendLayout();
            this.FormBody.SuspendLayout();
            this.m_panelUpperBackGround.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_GoogleMapSplitContainer)).BeginInit();
            this.m_GoogleMapSplitContainer.Panel1.SuspendLayout();
            this.m_GoogleMapSplitContainer.SuspendLayout();
            this.m_panelGoogleMap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.m_panelGoogleViewer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.m_panelEvtScrollTree.SuspendLayout();
            this.m_panelEventListView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_EventSplitContainer)).BeginInit();
            this.m_EventSplitContainer.Panel2.SuspendLayout();
            this.m_EventSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // FormHeader
            // 
            this.FormHeader.BackColor = System.Drawing.Color.Transparent;
            this.FormHeader.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("FormHeader.BackgroundImage")));
            this.FormHeader.Location = new System.Drawing.Point(0, 0);
            this.FormHeader.Size = new System.Drawing.Size(1152, 29);
            // 
            // FormBody
            // 
            this.FormBody.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(59)))), ((int)(((byte)(59)))));
            this.FormBody.Controls.Add(this.splitContainer1);
            this.FormBody.Controls.Add(this.m_panelUpperBackGround);
            this.FormBody.Location = new System.Drawing.Point(0, 29);
            this.FormBody.Size = new System.Drawing.Size(1152, 835);
            // 
            // CloseButton
            // 
            this.CloseButton.Location = new System.Drawing.Point(1125, 5);
            // 
            // MaximizeButton
            // 
            this.MaximizeButton.Location = new System.Drawing.Point(1104, 5);
            // 
            // RestoreButton
            // 
            this.RestoreButton.Location = new System.Drawing.Point(1104, 5);
            this.RestoreButton.Size = new System.Drawing.Size(17, 17);
            // 
            // MinimizeButton
            // 
            this.MinimizeButton.Location = new System.Drawing.Point(1083, 5);
            // 
            // m_panelUpperBackGround
            // 
            this.m_panelUpperBackGround.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panelUpperBackGround.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_panelUpperBackGround.BackgroundImage")));
            this.m_panelUpperBackGround.Controls.Add(this.commonUpperViewMenu1);
            this.m_panelUpperBackGround.Location = new System.Drawing.Point(0, 0);
            this.m_panelUpperBackGround.Name = "m_panelUpperBackGround";
            this.m_panelUpperBackGround.Size = new System.Drawing.Size(1152, 38);
            this.m_panelUpperBackGround.TabIndex = 0;
            // 
            // commonUpperViewMenu1
            // 
            this.commonUpperViewMenu1.BackColor = System.Drawing.Color.Transparent;
            this.commonUpperViewMenu1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.commonUpperViewMenu1.bBroadCastRunning = false;
            this.commonUpperViewMenu1.bVMMRunning = false;
            this.commonUpperViewMenu1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.commonUpperViewMenu1.Location = new System.Drawing.Point(0, 0);
            this.commonUpperViewMenu1.Name = "commonUpperViewMenu1";
            this.commonUpperViewMenu1.Size = new System.Drawing.Size(1152, 38);
            this.commonUpperViewMenu1.TabIndex = 1;
            this.commonUpperViewMenu1.VdmProcess = null;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(8, 42);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel1MinSize = 400;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer1.Panel2MinSize = 170;
            this.splitContainer1.Size = new System.Drawing.Size(1130, 781);
            this.splitContainer1.SplitterDistance = 600;
            this.splitContainer1.TabIndex = 1;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.splitContainer2.Panel1.Controls.Add(this.m_panelGroupPane);
            this.splitContainer2.Panel1MinSize = 250;
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(59)))), ((int)(((byte)(59)))));
            this.splitContainer2.Panel2.Controls.Add(this.m_GoogleMapSplitContainer);
            this.splitContainer2.Panel2MinSize = 400;
            this.splitContainer2.Size = new System.Drawing.Size(1130, 600);
            this.splitContainer2.SplitterDistance = 250;
            this.splitContainer2.TabIndex = 0;
            // 
            // m_panelGroupPane
            // 
            this.m_panelGroupPane.BackColor = System.Drawing.Color.Plum;
            this.m_panelGroupPane.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelGroupPane.Location = new System.Drawing.Point(0, 0);
            this.m_panelGroupPane.Name = "m_panelGroupPane";
            this.m_panelGroupPane.Size = new System.Drawing.Size(250, 600);
            this.m_panelGroupPane.TabIndex = 0;
            // 
            // m_GoogleMapSplitContainer
            // 
            this.m_GoogleMapSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_GoogleMapSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.m_GoogleMapSplitContainer.Margin = new System.Windows.Forms.Padding(0);
            this.m_GoogleMapSplitContainer.Name = "m_GoogleMapSplitContainer";
            this.m_GoogleMapSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // m_GoogleMapSplitContainer.Panel1
            // 
            this.m_GoogleMapSplitContainer.Panel1.Controls.Add(this.m_panelGoogleMap);
            this.m_GoogleMapSplitContainer.Panel1MinSize = 50;
            this.m_GoogleMapSplitContainer.Panel2MinSize = 120;
            this.m_GoogleMapSplitContainer.Size = new System.Drawing.Size(876, 600);
            this.m_GoogleMapSplitContainer.SplitterDistance = 473;
            this.m_GoogleMapSplitContainer.TabIndex = 51;
            // 
            // m_panelGoogleMap
            // 
            this.m_panelGoogleMap.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.m_panelGoogleMap.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_panelGoogleMap.Controls.Add(this.m_btnSpotMode);
            this.m_panelGoogleMap.Controls.Add(this.pictureBox3);
            this.m_panelGoogleMap.Controls.Add(this.pictureBox2);
            this.m_panelGoogleMap.Controls.Add(this.pictureBox1);
            this.m_panelGoogleMap.Controls.Add(this.m_btnGoHome);
            this.m_panelGoogleMap.Controls.Add(this.m_btnEventClear);
            this.m_panelGoogleMap.Controls.Add(this.m_btnAreaMode);
            this.m_panelGoogleMap.Controls.Add(this.m_btnMultiMonitor);
            this.m_panelGoogleMap.Controls.Add(this.m_panelGoogleViewer);
            this.m_panelGoogleMap.Controls.Add(this.m_btnPrint);
            this.m_panelGoogleMap.Controls.Add(this.m_btnCapture);
            this.m_panelGoogleMap.Controls.Add(this.m_btnRefreshMap);
            this.m_panelGoogleMap.Controls.Add(this.m_btnAlarmTracking);
            this.m_panelGoogleMap.Controls.Add(this.m_btnSequence);
            this.m_panelGoogleMap.Controls.Add(this.m_btnRouteSearch);
            this.m_panelGoogleMap.Controls.Add(this.m_btnMeasureDistance);
            this.m_panelGoogleMap.Controls.Add(this.m_btnSelectMode);
            this.m_panelGoogleMap.Controls.Add(this.m_btnFullScreen);
            this.m_panelGoogleMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelGoogleMap.Location = new System.Drawing.Point(0, 0);
            this.m_panelGoogleMap.Name = "m_panelGoogleMap";
            this.m_panelGoogleMap.Size = new System.Drawing.Size(876, 473);
            this.m_panelGoogleMap.TabIndex = 0;
            // 
            // m_btnSpotMode
            // 
            this.m_btnSpotMode.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        global::DllGoogleMapViewerMan.Properties.Resources.spotMenuIcon};
            this.m_btnSpotMode.BtnSelected = false;
            this.m_btnSpotMode.ButtonState = 0;
            this.m_btnSpotMode.ButtonToggled = false;
            this.m_btnSpotMode.ISToggle = false;
            this.m_btnSpotMode.Location = new System.Drawing.Point(565, 7);
            this.m_btnSpotMode.ManualStateChange = false;
            this.m_btnSpotMode.Name = "m_btnSpotMode";
            this.m_btnSpotMode.Size = new System.Drawing.Size(30, 30);
            this.m_btnSpotMode.Style = 0;
            this.m_btnSpotMode.TabIndex = 22;
            this.m_btnSpotMode.Text = "customButtonEx2";
            this.m_btnSpotMode.ToggleON = false;
            this.m_btnSpotMode.ToolTipText = "다중 선택";
            this.m_btnSpotMode.UseVisualStyleBackColor = true;
            this.m_btnSpotMode.Click += new System.EventHandler(this.m_btnSpotMode_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(549, 11);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(10, 22);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox3.TabIndex = 21;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(230, 11);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(10, 22);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox2.TabIndex = 20;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(79, 11);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(10, 22);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 19;
            this.pictureBox1.TabStop = false;
            // 
            // m_btnGoHome
            // 
            this.m_btnGoHome.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(resources.GetObject("m_btnGoHome.BackgroundImageSet")))};
            this.m_btnGoHome.BtnSelected = false;
            this.m_btnGoHome.ButtonState = 0;
            this.m_btnGoHome.ButtonToggled = false;
            this.m_btnGoHome.ISToggle = false;
            this.m_btnGoHome.Location = new System.Drawing.Point(347, 6);
            this.m_btnGoHome.ManualStateChange = false;
            this.m_btnGoHome.Name = "m_btnGoHome";
            this.m_btnGoHome.Size = new System.Drawing.Size(36, 26);
            this.m_btnGoHome.Style = 0;
            this.m_btnGoHome.TabIndex = 18;
            this.m_btnGoHome.Text = "customButtonEx6";
            this.m_btnGoHome.ToggleON = false;
            this.m_btnGoHome.ToolTipText = "홈 이동";
            this.m_btnGoHome.UseVisualStyleBackColor = true;
            this.m_btnGoHome.Click += new System.EventHandler(this.m_btnGoHome_Click);
            // 
            // m_btnEventClear
            // 
            this.m_btnEventClear.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(resources.GetObject("m_btnEventClear.BackgroundImageSet")))};
            this.m_btnEventClear.BtnSelected = false;
            this.m_btnEventClear.ButtonState = 0;
            this.m_btnEventClear.ButtonToggled = false;
            this.m_btnEventClear.ISToggle = false;
            this.m_btnEventClear.Location = new System.Drawing.Point(193, 5);
            this.m_btnEventClear.ManualStateChange = false;
            this.m_btnEventClear.Name = "m_btnEventClear";
            this.m_btnEventClear.Size = new System.Drawing.Size(30, 30);
            this.m_btnEventClear.Style = 0;
            this.m_btnEventClear.TabIndex = 17;
            this.m_btnEventClear.Text = "customButtonEx6";
            this.m_btnEventClear.ToggleON = false;
            this.m_btnEventClear.ToolTipText = "이벤트 해제";
            this.m_btnEventClear.UseVisualStyleBackColor = true;
            this.m_btnEventClear.Click += new System.EventHandler(this.BtnEventClear_Click);
            // 
            // m_btnAreaMode
            // 
            this.m_btnAreaMode.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(resources.GetObject("m_btnAreaMode.BackgroundImageSet")))};
            this.m_btnAreaMode.BtnSelected = false;
            this.m_btnAreaMode.ButtonState = 0;
            this.m_btnAreaMode.ButtonToggled = false;
            this.m_btnAreaMode.ISToggle = false;
            this.m_btnAreaMode.Location = new System.Drawing.Point(640, 5);
            this.m_btnAreaMode.ManualStateChange = false;
            this.m_btnAreaMode.Name = "m_btnAreaMode";
            this.m_btnAreaMode.Size = new System.Drawing.Size(35, 30);
            this.m_btnAreaMode.Style = 0;
            this.m_btnAreaMode.TabIndex = 16;
            this.m_btnAreaMode.Text = "customButtonEx3";
            this.m_btnAreaMode.ToggleON = false;
            this.m_btnAreaMode.ToolTipText = "영역 검색";
            this.m_btnAreaMode.UseVisualStyleBackColor = true;
            this.m_btnAreaMode.Click += new System.EventHandler(this.BtnAreaMode_Click);
            // 
            // m_btnMultiMonitor
            // 
            this.m_btnMultiMonitor.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(resources.GetObject("m_btnMultiMonitor.BackgroundImageSet")))};
            this.m_btnMultiMonitor.BtnSelected = false;
            this.m_btnMultiMonitor.ButtonState = 0;
            this.m_btnMultiMonitor.ButtonToggled = false;
            this.m_btnMultiMonitor.ISToggle = false;
            this.m_btnMultiMonitor.Location = new System.Drawing.Point(41, 7);
            this.m_btnMultiMonitor.ManualStateChange = false;
            this.m_btnMultiMonitor.Name = "m_btnMultiMonitor";
            this.m_btnMultiMonitor.Size = new System.Drawing.Size(34, 30);
            this.m_btnMultiMonitor.Style = 0;
            this.m_btnMultiMonitor.TabIndex = 14;
            this.m_btnMultiMonitor.Text = "customButtonEx1";
            this.m_btnMultiMonitor.ToggleON = false;
            this.m_btnMultiMonitor.ToolTipText = "멀티 모니터";
            this.m_btnMultiMonitor.UseVisualStyleBackColor = true;
            this.m_btnMultiMonitor.Click += new System.EventHandler(this.m_btnMultiMonitor_Click);
            // 
            // m_panelGoogleViewer
            // 
            this.m_panelGoogleViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panelGoogleViewer.Controls.Add(this.elementHost1);
            this.m_panelGoogleViewer.Location = new System.Drawing.Point(6, 41);
            this.m_panelGoogleViewer.Name = "m_panelGoogleViewer";
            this.m_panelGoogleViewer.Size = new System.Drawing.Size(862, 427);
            this.m_panelGoogleViewer.TabIndex = 11;
            // 
            // elementHost1
            // 
            this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(862, 427);
            this.elementHost1.TabIndex = 10;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = null;
            // 
            // m_btnPrint
            // 
            this.m_btnPrint.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(resources.GetObject("m_btnPrint.BackgroundImageSet")))};
            this.m_btnPrint.BtnSelected = false;
            this.m_btnPrint.ButtonState = 0;
            this.m_btnPrint.ButtonToggled = false;
            this.m_btnPrint.ISToggle = false;
            this.m_btnPrint.Location = new System.Drawing.Point(313, 4);
            this.m_btnPrint.ManualStateChange = false;
            this.m_btnPrint.Name = "m_btnPrint";
            this.m_btnPrint.Size = new System.Drawing.Size(35, 32);
            this.m_btnPrint.Style = 0;
            this.m_btnPrint.TabIndex = 9;
            this.m_btnPrint.Text = "customButtonEx9";
            this.m_btnPrint.ToggleON = false;
            this.m_btnPrint.ToolTipText = "화면 인쇄";
            this.m_btnPrint.UseVisualStyleBackColor = true;
            this.m_btnPrint.Click += new System.EventHandler(this.BtnPrint_Click);
            // 
            // m_btnCapture
            // 
            this.m_btnCapture.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(resources.GetObject("m_btnCapture.BackgroundImageSet")))};
            this.m_btnCapture.BtnSelected = false;
            this.m_btnCapture.ButtonState = 0;
            this.m_btnCapture.ButtonToggled = false;
            this.m_btnCapture.ISToggle = false;
            this.m_btnCapture.Location = new System.Drawing.Point(273, 6);
            this.m_btnCapture.ManualStateChange = false;
            this.m_btnCapture.Name = "m_btnCapture";
            this.m_btnCapture.Size = new System.Drawing.Size(34, 29);
            this.m_btnCapture.Style = 0;
            this.m_btnCapture.TabIndex = 8;
            this.m_btnCapture.Text = "customButtonEx8";
            this.m_btnCapture.ToggleON = false;
            this.m_btnCapture.ToolTipText = "화면 캡쳐";
            this.m_btnCapture.UseVisualStyleBackColor = true;
            this.m_btnCapture.Click += new System.EventHandler(this.BtnCapture_Click);
            // 
            // m_btnRefreshMap
            // 
            this.m_btnRefreshMap.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(resources.GetObject("m_btnRefreshMap.BackgroundImageSet")))};
            this.m_btnRefreshMap.BtnSelected = false;
            this.m_btnRefreshMap.ButtonState = 0;
            this.m_btnRefreshMap.ButtonToggled = false;
            this.m_btnRefreshMap.ISToggle = false;
            this.m_btnRefreshMap.Location = new System.Drawing.Point(239, 5);
            this.m_btnRefreshMap.ManualStateChange = false;
            this.m_btnRefreshMap.Name = "m_btnRefreshMap";
            this.m_btnRefreshMap.Size = new System.Drawing.Size(32, 32);
            this.m_btnRefreshMap.Style = 0;
            this.m_btnRefreshMap.TabIndex = 7;
            this.m_btnRefreshMap.Text = "customButtonEx7";
            this.m_btnRefreshMap.ToggleON = false;
            this.m_btnRefreshMap.ToolTipText = "새로 고침";
            this.m_btnRefreshMap.UseVisualStyleBackColor = true;
            this.m_btnRefreshMap.Click += new System.EventHandler(this.BtnRefreshMap_Click);
            // 
            // m_btnAlarmTracking
            // 
            this.m_btnAlarmTracking.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(resources.GetObject("m_btnAlarmTracking.BackgroundImageSet")))};
            this.m_btnAlarmTracking.BtnSelected = false;
            this.m_btnAlarmTracking.ButtonState = 0;
            this.m_btnAlarmTracking.ButtonToggled = false;
            this.m_btnAlarmTracking.ISToggle = false;
            this.m_btnAlarmTracking.Location = new System.Drawing.Point(163, 5);
            this.m_btnAlarmTracking.ManualStateChange = false;
            this.m_btnAlarmTracking.Name = "m_btnAlarmTracking";
            this.m_btnAlarmTracking.Size = new System.Drawing.Size(34, 30);
            this.m_btnAlarmTracking.Style = 0;
            this.m_btnAlarmTracking.TabIndex = 6;
            this.m_btnAlarmTracking.Text = "customButtonEx6";
            this.m_btnAlarmTracking.ToggleON = false;
            this.m_btnAlarmTracking.ToolTipText = "이벤트 연동";
            this.m_btnAlarmTracking.UseVisualStyleBackColor = true;
            this.m_btnAlarmTracking.Click += new System.EventHandler(this.m_btnAlarmTracking_Click);
            // 
            // m_btnSequence
            // 
            this.m_btnSequence.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(resources.GetObject("m_btnSequence.BackgroundImageSet")))};
            this.m_btnSequence.BtnSelected = false;
            this.m_btnSequence.ButtonState = 0;
            this.m_btnSequence.ButtonToggled = false;
            this.m_btnSequence.ISToggle = false;
            this.m_btnSequence.Location = new System.Drawing.Point(681, 6);
            this.m_btnSequence.ManualStateChange = false;
            this.m_btnSequence.Name = "m_btnSequence";
            this.m_btnSequence.Size = new System.Drawing.Size(37, 29);
            this.m_btnSequence.Style = 0;
            this.m_btnSequence.TabIndex = 5;
            this.m_btnSequence.Text = "customButtonEx5";
            this.m_btnSequence.ToggleON = false;
            this.m_btnSequence.ToolTipText = "스팟 시퀀스";
            this.m_btnSequence.UseVisualStyleBackColor = true;
            // 
            // m_btnRouteSearch
            // 
            this.m_btnRouteSearch.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(resources.GetObject("m_btnRouteSearch.BackgroundImageSet")))};
            this.m_btnRouteSearch.BtnSelected = false;
            this.m_btnRouteSearch.ButtonState = 0;
            this.m_btnRouteSearch.ButtonToggled = false;
            this.m_btnRouteSearch.ISToggle = false;
            this.m_btnRouteSearch.Location = new System.Drawing.Point(601, 4);
            this.m_btnRouteSearch.ManualStateChange = false;
            this.m_btnRouteSearch.Name = "m_btnRouteSearch";
            this.m_btnRouteSearch.Size = new System.Drawing.Size(33, 30);
            this.m_btnRouteSearch.Style = 0;
            this.m_btnRouteSearch.TabIndex = 4;
            this.m_btnRouteSearch.Text = "customButtonEx4";
            this.m_btnRouteSearch.ToggleON = false;
            this.m_btnRouteSearch.ToolTipText = "루트 검색";
            this.m_btnRouteSearch.UseVisualStyleBackColor = true;
            this.m_btnRouteSearch.Click += new System.EventHandler(this.m_btnRouteSearch_Click);
            // 
            // m_btnMeasureDistance
            // 
            this.m_btnMeasureDistance.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(resources.GetObject("m_btnMeasureDistance.BackgroundImageSet")))};
            this.m_btnMeasureDistance.BtnSelected = false;
            this.m_btnMeasureDistance.ButtonState = 0;
            this.m_btnMeasureDistance.ButtonToggled = false;
            this.m_btnMeasureDistance.ISToggle = false;
            this.m_btnMeasureDistance.Location = new System.Drawing.Point(128, 5);
            this.m_btnMeasureDistance.ManualStateChange = false;
            this.m_btnMeasureDistance.Name = "m_btnMeasureDistance";
            this.m_btnMeasureDistance.Size = new System.Drawing.Size(35, 30);
            this.m_btnMeasureDistance.Style = 0;
            this.m_btnMeasureDistance.TabIndex = 3;
            this.m_btnMeasureDistance.Text = "customButtonEx3";
            this.m_btnMeasureDistance.ToggleON = false;
            this.m_btnMeasureDistance.ToolTipText = "거리 측정";
            this.m_btnMeasureDistance.UseVisualStyleBackColor = true;
            this.m_btnMeasureDistance.Click += new System.EventHandler(this.BtnMeasureDistance_Click);
            // 
            // m_btnSelectMode
            // 
            this.m_btnSelectMode.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(resources.GetObject("m_btnSelectMode.BackgroundImageSet")))};
            this.m_btnSelectMode.BtnSelected = false;
            this.m_btnSelectMode.ButtonState = 0;
            this.m_btnSelectMode.ButtonToggled = false;
            this.m_btnSelectMode.ISToggle = false;
            this.m_btnSelectMode.Location = new System.Drawing.Point(94, 7);
            this.m_btnSelectMode.ManualStateChange = false;
            this.m_btnSelectMode.Name = "m_btnSelectMode";
            this.m_btnSelectMode.Size = new System.Drawing.Size(30, 30);
            this.m_btnSelectMode.Style = 0;
            this.m_btnSelectMode.TabIndex = 2;
            this.m_btnSelectMode.Text = "customButtonEx2";
            this.m_btnSelectMode.ToggleON = false;
            this.m_btnSelectMode.ToolTipText = "다중 선택";
            this.m_btnSelectMode.UseVisualStyleBackColor = true;
            this.m_btnSelectMode.Click += new System.EventHandler(this.BtnSelectMode_Click);
            // 
            // m_btnFullScreen
            // 
            this.m_btnFullScreen.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(resources.GetObject("m_btnFullScreen.BackgroundImageSet")))};
            this.m_btnFullScreen.BtnSelected = false;
            this.m_btnFullScreen.ButtonState = 0;
            this.m_btnFullScreen.ButtonToggled = false;
            this.m_btnFullScreen.ISToggle = false;
            this.m_btnFullScreen.Location = new System.Drawing.Point(6, 5);
            this.m_btnFullScreen.ManualStateChange = false;
            this.m_btnFullScreen.Name = "m_btnFullScreen";
            this.m_btnFullScreen.Size = new System.Drawing.Size(34, 30);
            this.m_btnFullScreen.Style = 0;
            this.m_btnFullScreen.TabIndex = 1;
            this.m_btnFullScreen.Text = "customButtonEx1";
            this.m_btnFullScreen.ToggleON = false;
            this.m_btnFullScreen.ToolTipText = "전체 화면";
            this.m_btnFullScreen.UseVisualStyleBackColor = true;
            this.m_btnFullScreen.Click += new System.EventHandler(this.BtnFullScreen_Click);
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.splitContainer3.Panel1.Controls.Add(this.m_panelEvtScrollTree);
            this.splitContainer3.Panel1MinSize = 250;
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.splitContainer3.Panel2.Controls.Add(this.m_panelEventListView);
            this.splitContainer3.Size = new System.Drawing.Size(1130, 177);
            this.splitContainer3.SplitterDistance = 250;
            this.splitContainer3.TabIndex = 0;
            // 
            // m_panelEvtScrollTree
            // 
            this.m_panelEvtScrollTree.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(59)))), ((int)(((byte)(59)))));
            this.m_panelEvtScrollTree.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_panelEvtScrollTree.Controls.Add(this.RealTimeEvtScrollTree);
            this.m_panelEvtScrollTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelEvtScrollTree.Location = new System.Drawing.Point(0, 0);
            this.m_panelEvtScrollTree.Name = "m_panelEvtScrollTree";
            this.m_panelEvtScrollTree.Size = new System.Drawing.Size(250, 177);
            this.m_panelEvtScrollTree.TabIndex = 0;
            // 
            // RealTimeEvtScrollTree
            // 
            this.RealTimeEvtScrollTree.BackColor = System.Drawing.SystemColors.ControlDark;
            this.RealTimeEvtScrollTree.bUseHscroll = true;
            this.RealTimeEvtScrollTree.CheckedBoxNode = CommonCustomControlLib.CustomTreeView.NODETYPE.NONE;
            this.RealTimeEvtScrollTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RealTimeEvtScrollTree.Location = new System.Drawing.Point(0, 0);
            this.RealTimeEvtScrollTree.Name = "RealTimeEvtScrollTree";
            this.RealTimeEvtScrollTree.RadioBtnNode = CommonCustomControlLib.CustomTreeView.NODETYPE.NONE;
            this.RealTimeEvtScrollTree.SetStyle = 3;
            this.RealTimeEvtScrollTree.Size = new System.Drawing.Size(248, 175);
            this.RealTimeEvtScrollTree.TabIndex = 0;
            this.RealTimeEvtScrollTree.UseUnCheck = true;
            // 
            // m_panelEventListView
            // 
            this.m_panelEventListView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.m_panelEventListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_panelEventListView.Controls.Add(this.m_EventSplitContainer);
            this.m_panelEventListView.Controls.Add(this.m_ThumbnailListBt);
            this.m_panelEventListView.Controls.Add(this.m_btnScrollLock);
            this.m_panelEventListView.Controls.Add(this.m_btnDeleteEvent);
            this.m_panelEventListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelEventListView.Location = new System.Drawing.Point(0, 0);
            this.m_panelEventListView.Name = "m_panelEventListView";
            this.m_panelEventListView.Size = new System.Drawing.Size(876, 177);
            this.m_panelEventListView.TabIndex = 0;
            // 
            // m_EventSplitContainer
            // 
            this.m_EventSplitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_EventSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.m_EventSplitContainer.IsSplitterFixed = true;
            this.m_EventSplitContainer.Location = new System.Drawing.Point(3, 3);
            this.m_EventSplitContainer.Name = "m_EventSplitContainer";
            this.m_EventSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_EventSplitContainer.Panel1Collapsed = true;
            this.m_EventSplitContainer.Panel1MinSize = 100;
            // 
            // m_EventSplitContainer.Panel2
            // 
            this.m_EventSplitContainer.Panel2.Controls.Add(this.LiveEventListView);
            this.m_EventSplitContainer.Panel2MinSize = 0;
            this.m_EventSplitContainer.Size = new System.Drawing.Size(839, 170);
            this.m_EventSplitContainer.SplitterDistance = 100;
            this.m_EventSplitContainer.SplitterWidth = 1;
            this.m_EventSplitContainer.TabIndex = 4;
            // 
            // LiveEventListView
            // 
            this.LiveEventListView.AbleSelectEmptyCell = false;
            this.LiveEventListView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(49)))), ((int)(((byte)(49)))));
            this.LiveEventListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LiveEventListView.DateFormatType = CommonLib.DATE_FORMAT_TYPE.YYYY_MM_DD;
            this.LiveEventListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LiveEventListView.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.LiveEventListView.FontSize = 8F;
            this.LiveEventListView.IsAbleChoiceSelect = false;
            this.LiveEventListView.IsAbleSelect = true;
            this.LiveEventListView.Location = new System.Drawing.Point(0, 0);
            this.LiveEventListView.Name = "LiveEventListView";
            this.LiveEventListView.Size = new System.Drawing.Size(839, 170);
            this.LiveEventListView.TabIndex = 0;
            this.LiveEventListView.TimeFormatType = CommonLib.TIME_FORMAT_TYPE.HOUR_24;
            // 
            // m_ThumbnailListBt
            // 
            this.m_ThumbnailListBt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ThumbnailListBt.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        global::DllGoogleMapViewerMan.Properties.Resources.Thumbnail};
            this.m_ThumbnailListBt.BtnSelected = false;
            this.m_ThumbnailListBt.ButtonState = 0;
            this.m_ThumbnailListBt.ButtonToggled = false;
            this.m_ThumbnailListBt.ISToggle = false;
            this.m_ThumbnailListBt.Location = new System.Drawing.Point(845, 3);
            this.m_ThumbnailListBt.ManualStateChange = false;
            this.m_ThumbnailListBt.MaximumSize = new System.Drawing.Size(27, 23);
            this.m_ThumbnailListBt.MinimumSize = new System.Drawing.Size(27, 23);
            this.m_ThumbnailListBt.Name = "m_ThumbnailListBt";
            this.m_ThumbnailListBt.Size = new System.Drawing.Size(27, 23);
            this.m_ThumbnailListBt.Style = 0;
            this.m_ThumbnailListBt.TabIndex = 3;
            this.m_ThumbnailListBt.Text = "customButtonEx1";
            this.m_ThumbnailListBt.ToggleON = false;
            this.m_ThumbnailListBt.ToolTipText = "";
            this.m_ThumbnailListBt.UseVisualStyleBackColor = true;
            this.m_ThumbnailListBt.Click += new System.EventHandler(this.ThumbnailListBt_Click);
            // 
            // m_btnScrollLock
            // 
            this.m_btnScrollLock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnScrollLock.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(resources.GetObject("m_btnScrollLock.BackgroundImageSet")))};
            this.m_btnScrollLock.BtnSelected = false;
            this.m_btnScrollLock.ButtonState = 0;
            this.m_btnScrollLock.ButtonToggled = false;
            this.m_btnScrollLock.ISToggle = false;
            this.m_btnScrollLock.Location = new System.Drawing.Point(845, 26);
            this.m_btnScrollLock.ManualStateChange = false;
            this.m_btnScrollLock.Name = "m_btnScrollLock";
            this.m_btnScrollLock.Size = new System.Drawing.Size(25, 23);
            this.m_btnScrollLock.Style = 0;
            this.m_btnScrollLock.TabIndex = 2;
            this.m_btnScrollLock.Text = "customButtonEx1";
            this.m_btnScrollLock.ToggleON = false;
            this.m_btnScrollLock.ToolTipText = "";
            this.m_btnScrollLock.UseVisualStyleBackColor = true;
            this.m_btnScrollLock.Click += new System.EventHandler(this.ScrollLock_Click);
            // 
            // m_btnDeleteEvent
            // 
            this.m_btnDeleteEvent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnDeleteEvent.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(resources.GetObject("m_btnDeleteEvent.BackgroundImageSet")))};
            this.m_btnDeleteEvent.BtnSelected = false;
            this.m_btnDeleteEvent.ButtonState = 0;
            this.m_btnDeleteEvent.ButtonToggled = false;
            this.m_btnDeleteEvent.ISToggle = false;
            this.m_btnDeleteEvent.Location = new System.Drawing.Point(845, 49);
            this.m_btnDeleteEvent.ManualStateChange = false;
            this.m_btnDeleteEvent.Name = "m_btnDeleteEvent";
            this.m_btnDeleteEvent.Size = new System.Drawing.Size(27, 23);
            this.m_btnDeleteEvent.Style = 0;
            this.m_btnDeleteEvent.TabIndex = 1;
            this.m_btnDeleteEvent.Text = "customButtonEx1";
            this.m_btnDeleteEvent.ToggleON = false;
            this.m_btnDeleteEvent.ToolTipText = "";
            this.m_btnDeleteEvent.UseVisualStyleBackColor = true;
            this.m_btnDeleteEvent.Click += new System.EventHandler(this.btnDeleteEvent_Click);
            // 
            // GoogleMapViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1152, 864);
            this.CloseButtonImageSet = ((System.Drawing.Image)(resources.GetObject("$this.CloseButtonImageSet")));
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.Icon = global::DllGoogleMapViewerMan.Properties.Resources.dalbeRex;
            this.MaximizeButtonImageSet = ((System.Drawing.Image)(resources.GetObject("$this.MaximizeButtonImageSet")));
            this.MinimizeButtonImageSet = ((System.Drawing.Image)(resources.GetObject("$this.MinimizeButtonImageSet")));
            this.MinimumSize = new System.Drawing.Size(1024, 768);
            this.Name = "GoogleMapViewer";
            this.RestoreButtonImageSet = ((System.Drawing.Image)(resources.GetObject("$this.RestoreButtonImageSet")));
            this.SizeChangeMode = true;
            this.Text = "GoogleMapViewer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GoogleMapViewer_FormClosing);
            this.FormHeader.ResumeLayout(false);
            this.FormBody.ResumeLayout(false);
            this.m_panelUpperBackGround.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.m_GoogleMapSplitContainer.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_GoogleMapSplitContainer)).EndInit();
            this.m_GoogleMapSplitContainer.ResumeLayout(false);
            this.m_panelGoogleMap.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.m_panelGoogleViewer.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.m_panelEvtScrollTree.ResumeLayout(false);
            this.m_panelEventListView.ResumeLayout(false);
            this.m_EventSplitContainer.Panel1.ResumeLayout(false);
            this.m_EventSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_EventSplitContainer)).EndInit();
            this.m_EventSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
