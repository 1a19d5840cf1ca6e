/*
 * Toolbar and map-control handlers for the map viewer form: the buttons switch the embedded viewer
 * (googleMapViewerWPF1) between mouse modes, capture or print the map panel, reload the map and
 * favorites, and play favorites in a timed sequence. The five mode buttons (spot, select, route,
 * area, distance) stay mutually exclusive because each mode handler flips its own toggle and then
 * calls BtnToggleCancel with the new state. Edit state lives in
 * GMapMessenger.Instance.m_CurrentModifiedType plus the m_strModify... IDs, and leaving route or
 * area mode during an edit can bring up a save dialog. Refreshing turns every mode off before
 * LoadMap rebuilds the viewer and favorite tree, and capture and print share the m_CaptureBitmap
 * field, which is reset after each use.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using System.Windows.Media;
// with extension classes
using System.Threading;
// with this project
using DllGoogleMapViewerMan;

using CommonLib;
using CommonLib.IManager;
using CommonLib.Channels;
using CommonLib.Control;
using CommonMessageForms;
using CommonCustomControlLib;
using SystemInfo = CommonLib.Channels.SystemInfo;
using CommonMenuControlLib;
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Model;

namespace DllGoogleMapViewerMan
{    
    public partial class GoogleMapViewer : DockingCustomForm
    {
        /// <summary>
        /// 저장 경로와 남은 디스크 용량을 확인한다.
        /// </summary>
        /// <param name="strScreenSavePath"></param>
        /// <returns>true : 사용 가능</returns>
        public bool CheckAvailable(string strScreenSavePath)
        {
            try
            {
                // Both branches run the same free-space check; only when CheckAvailabeDisk reports
                // true is the folder also required to exist.
                if (CommonFunction.CheckAvailabeDisk(strScreenSavePath))
                {
                    if (!Directory.Exists(strScreenSavePath))
                    {
                        // A missing folder ends the check with false after a blocking notice,
                        // before any disk query is made.
                        OneBtnForm wrongPathForm = new OneBtnForm(" ", CommonMessageForms.MSG_IMAGE_TYPE.MSG_INFORMATION, Screen.FromControl(this));
                        wrongPathForm.MessageText = CommonLanguage.GetText("IDS_CMS_WRONG_PATH");
                        wrongPathForm.ShowDialog();
                        wrongPathForm.Dispose();
                        wrongPathForm = null;
                        return false;
                    }

                    ulong nFreeBytesAvailable, nTotalBytes, nTotalFreeBytes;
                    // The return value is not read; the decision rests on nTotalFreeBytes, the
                    // total free bytes on the volume.
                    Win32API.GetDiskFreeSpaceEx(strScreenSavePath, out nFreeBytesAvailable, out nTotalBytes, out nTotalFreeBytes);
                    // The threshold is 10,485,760 bytes (10 × 1024 × 1024); anything less shows
                    // the storage warning and returns false.
                    ulong nMinFreeBytes = 10485760;
                    if (nTotalFreeBytes < nMinFreeBytes)
                    {
                        OneBtnForm storageForm = new OneBtnForm(CommonLanguage.GetText("IDS_CMS_WARNING"), CommonMessageForms.MSG_IMAGE_TYPE.MSG_INFORMATION, Screen.FromControl(this));
                        storageForm.MessageText = CommonLanguage.GetText("IDS_CMS_NOTENOUGH_STORAGE");
                        storageForm.ShowDialog();
                        storageForm.Dispose();
                        storageForm = null;
                        return false;
                    }
                }
                else
                {
                    // Same threshold and dialog as the branch above, but without the
                    // folder-existence check.
                    ulong nFreeBytesAvailable, nTotalBytes, nTotalFreeBytes;
                    Win32API.GetDiskFreeSpaceEx(strScreenSavePath, out nFreeBytesAvailable, out nTotalBytes, out nTotalFreeBytes);
                    ulong nMinFreeBytes = 10485760;
                    if (nTotalFreeBytes < nMinFreeBytes)
                    {
                        OneBtnForm storageForm = new OneBtnForm(CommonLanguage.GetText("IDS_CMS_WARNING"), CommonMessageForms.MSG_IMAGE_TYPE.MSG_INFORMATION, Screen.FromControl(this));
                        storageForm.MessageText = CommonLanguage.GetText("IDS_CMS_NOTENOUGH_STORAGE");
                        storageForm.ShowDialog();
                        storageForm.Dispose();
                        storageForm = null;
                        return false;
                    }
                }
            }
            catch (IOException)
            {
                // Only IOException is caught here and treated as unavailable; any other exception
                // type propagates to the caller.
                return false;
            }

            // Reached only when every check on the taken branch passed.
            return true;
        }

        /// <summary>
        /// Returns a new Bitmap that the caller owns, sized to the control. Returns null if the
        /// control has been disposed.
        /// </summary>
        private Bitmap GetScreenShot(Control control) 
        {
            if (!control.IsDisposed)
            {
                // Converts the control's client origin to screen coordinates so CopyFromScreen
                // reads the matching screen area.
                Point TopLeft = control.PointToScreen(Point.Empty);
                Bitmap CaptureBitmap = new Bitmap(control.Width, control.Height);

                // Graphics는 System.IDisposable을 상속받기 때문에 using을 사용하지 않으면 메모리 릭이 발생할 수 있다.
                using (Graphics PrintGraphic = Graphics.FromImage(CaptureBitmap))
                {
                    // Copies whatever pixels are on screen at that spot, so any window covering
                    // the panel appears in the image.
                    PrintGraphic.CopyFromScreen(new Point(TopLeft.X, TopLeft.Y), Point.Empty, control.Size);
                }

                return CaptureBitmap;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 프린트 버튼을 눌렀을 때.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnPrint_Click(object sender, EventArgs e)
        {
            // A bitmap already held in m_CaptureBitmap is reused; otherwise the map panel is
            // captured now.
            if (m_CaptureBitmap == null)
            {
                m_CaptureBitmap = GetScreenShot(m_panelGoogleViewer);
            }

            /// Check parameters
            if (m_CaptureBitmap == null) return;

            // Any earlier print form is closed and disposed first, so the check below always finds
            // null and a fresh form is built.
            if (m_PrintInformationForm != null)
            {
                m_PrintInformationForm.Close();
                m_PrintInformationForm.Dispose();
                m_PrintInformationForm = null;
            }

            if (m_PrintInformationForm == null)
            {
                m_PrintInformationForm = new DisplayInfoForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_SCREENPRINT_INFO"), false, Screen.FromControl(this));
                m_PrintInformationForm.TopMost = true;
            }
            m_PrintInformationForm.bPrintForm = true;
            m_PrintInformationForm.SetBitmapInfo(m_CaptureBitmap, CommonLib.SYSTEM_TIME.Now);
            m_PrintInformationForm.UseCaptureAllScreen(true); 
            // Modal, so the next two lines run only after the print form closes.
            m_PrintInformationForm.ShowDialog();
            m_panelGoogleViewer.Focus();
            // Clears the shared field so the next print or capture takes a new screenshot instead
            // of reusing this one.
            m_CaptureBitmap = null;
            
        }

        /// <summary>
        /// 캡처 버튼을 눌렀을 때. 지도 화면을 이미지 파일로 저장한다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCapture_Click(object sender, EventArgs e)
        {
            // Uses the same shared m_CaptureBitmap as the print handler and resets it the same way
            // at the end.
            if (m_CaptureBitmap == null)
            {
                m_CaptureBitmap = GetScreenShot(m_panelGoogleViewer);
            }

            /// Check parameters
            if (m_CaptureBitmap == null) return;

            // Images go to the current user's Pictures folder, after CheckAvailable confirms the
            // folder and at least 10 MiB of free space.
            string strScreenSavePath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            if (CheckAvailable(strScreenSavePath))
            {
                // The name carries the time down to the second, so two captures in the same second
                // get the same path.
                string strFilePath = Path.Combine(strScreenSavePath, "GoogleMap_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".jpg");
                m_CaptureBitmap.Save(strFilePath, System.Drawing.Imaging.ImageFormat.Jpeg);
            }

            m_panelGoogleViewer.Focus();
            // The field is cleared even when the save was skipped, so the next click always
            // captures again.
            m_CaptureBitmap = null;
        }

        private void ThumbnailListBt_Click(object sender, EventArgs e)
        {
            // Toggled on means the thumbnail panel (Panel1) is shown; toggling off collapses it.
            if(m_ThumbnailListBt.ButtonToggled == true)
            {
                m_ThumbnailListBt.ButtonToggled = false;
                m_EventSplitContainer.Panel1Collapsed = true;
            }
            else
            {
                m_ThumbnailListBt.ButtonToggled = true;
                m_EventSplitContainer.Panel1Collapsed = false;
            }
        }
        
        #region Map Control Implementation
        /// <summary>
        /// 현재 맵, 즐겨찾기(점, 영역, 경로)를 리로드 한다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnRefreshMap_Click(object sender, EventArgs e)
        {
            // 모드 해제
            if (m_btnMeasureDistance.ButtonToggled)
            {
                // Each active mode is turned off by calling its own handler with null arguments,
                // which flips the toggle back; the route and area handlers may show their save
                // prompts at this point.
                BtnMeasureDistance_Click(null, null);
            }

            // 모드 해제
            if (m_btnSelectMode.ButtonToggled)
            {
                BtnSelectMode_Click(null, null);
            }

            if (m_btnSpotMode.ButtonToggled)
            {
                m_btnSpotMode_Click(null, null);
            }

            if (m_btnRouteSearch.ButtonToggled)
            {
                m_btnRouteSearch_Click(null, null);
            }

            if (m_btnAreaMode.ButtonToggled)
            {
                BtnAreaMode_Click(null, null);
            }
            //
            LoadMap();
            // Clears the IDs of the objects being edited, then resets the shared edit type so no
            // edit survives the reload.
            m_strModifyPointID = "";
            m_strModifyRouteID = "";
            m_strCurrentModifiedArea = "";
            GMapMessenger.Instance.m_CurrentModifiedType = GMapMessenger.MODIFY_TYPE.NONE;
        }

        /// <summary>
        /// Loading the map is set to the storage server in the DB, Zooming Level, a set of Tiles represents Downloads.
        /// </summary>
        private void LoadMap()
        {
            // LoadMap touches the viewer and tree controls, so a call from another thread is
            // re-run synchronously on the UI thread through Invoke.
            if (this.InvokeRequired)
            {
                Dele_LoadMap MyDelegate = new Dele_LoadMap(LoadMap);
                this.Invoke(MyDelegate);
                return;
            }

            // Both init flags are raised before the viewer and trees are cleared; this method does
            // not reset m_bObjectInit, and Load_Favorite_MultiSelect resets m_bFavoriteInit when
            // it finishes.
            m_bObjectInit = true;
            m_bFavoriteInit = true;

            // HTML 초기화
            googleMapViewerWPF1.Clear();
            // The object tree and favorite tree are emptied before reloading, so nothing loaded
            // earlier stays alongside the new content.
            CustomGISObjectTreeView.treeView.Nodes.Clear();
            // 즐겨찾기 초기화
            ClearCustomFaforiteTreeView();

            // cab 파일 가져오기
            m_FileManage.ClearDirectory();

            // Builds a file-download request for the console and sends it through Request; the cab
            // is expected at the path checked below once this returns.
            RequestObj request = m_FileManage.Get_ReqFileDownload(GMapApplicationType.Console);
            Request(ref request);

            // 윈도우7 / 8에선 읽기전용 폴더 하위에 쓰지 못하므로 가져온 데이터 폴더는 현재 프로그램이 돌아가는 디렉토리로 한다.
            string strCabFilePath = GMapConstSet.GMapGoogleMapPath + m_FileManage.m_strGoogleCapFileName;
            // The cab file is read from the program's own map folder, and its contents are
            // extracted into the data folder.
            if (File.Exists(strCabFilePath))
            {
                bool bExtractFiles = m_FileManage.ExtractFiles(strCabFilePath, GMapConstSet.GMapDataPath);
                string strXmlFilePath = GMapConstSet.GMapDataPath + m_FileManage.m_strGMapControlXml;
                // The control XML is loaded into the viewer only if extraction left that file in
                // place.
                if (File.Exists(strXmlFilePath))
                {
                    googleMapViewerWPF1.Load(strXmlFilePath);
                }
                // Favorites are loaded on this branch only when ExtractFiles returns false.
                if (bExtractFiles == false)
                {
                    Load_Favorite_MultiSelect();  // load favorites                  
                }
            }
            // 서버에 CAB 파일이 아직 없을 경우 즐겨찾기만 읽어온다.
            else
            {
                // 즐겨찾기 XML 읽어오기
                Load_Favorite_MultiSelect();
            }
        }

        /// <summary>
        /// 커스텀 트리뷰 컨트롤을 Clear하고 최상위 그룹노드들(SPOT, AREA, ROUTE)에 체크박스를 생성한다.
        /// </summary>
        private void ClearCustomFaforiteTreeView()
        {
            // Clearing happens in try, and the three root group nodes are added in finally, so the
            // SPOT, AREA and ROUTE roots exist even if Clear throws.
            try
            {
                CustomFavoriteTreeView.treeView.Nodes.Clear();
            }
            catch (Exception)
            {
                // No Logging
            }
            finally
            {
                // Root nodes use "_PARENT_" as their key and no context menu; favorite nodes added
                // later use the file's full path as their key.
                InsertParentTreeNode(ref CustomFavoriteTreeView, "SPOT", "_PARENT_", GOBJECT_TYPE.SPOT, null);
                InsertParentTreeNode(ref CustomFavoriteTreeView, "AREA", "_PARENT_", GOBJECT_TYPE.AREA, null);
                InsertParentTreeNode(ref CustomFavoriteTreeView, "ROUTE", "_PARENT_", GOBJECT_TYPE.ROUTE, null);
            }
        }

        /// <summary>
        /// Load Favorite Point and Route.
        /// </summary>
        private void Load_Favorite_MultiSelect()  // for MultiSelect ToolTip
        {
            // Set for the whole load and cleared at the end, after the catch, so it is reset even
            // if an exception stops loading partway.
            m_bFavoriteInit = true;
            try
            {
                // Favorites are read from three subfolders of the DB path: FavoritePoint,
                // FavoriteRoute and FavoriteRegion.
                string DBPath = CommonLib.CommUtil.GetDBPath();
                DBPath += "\\Console\\GoogleMap";

                // 1. 점집
                string strFavoritePoint = DBPath + "\\FavoritePoint";

                // 3. 경로
                string strFavoriteRoute = DBPath + "\\FavoriteRoute";

                // 4. 영역
                string strFavoriteRegion = DBPath + "\\FavoriteRegion";

                DirectoryInfo thePointInfo = new DirectoryInfo(strFavoritePoint);
                FileInfo[] thePointFiles = null;

                if (thePointInfo.Exists == true)
                {
                    thePointFiles = thePointInfo.GetFiles();
                    for (int i = 0; i < thePointFiles.Length; i++)
                    {
                        // Only the exact extensions ".xml" and ".XML" pass; mixed case such as
                        // ".Xml" is skipped.
                        if (thePointFiles[i].Extension != ".xml" && thePointFiles[i].Extension != ".XML")
                            continue;

                        if (File.Exists(thePointFiles[i].FullName) == true)
                        {
                            // The file is read twice, once to parse the name for the tree node and
                            // once to hand the raw XML to the viewer.
                            GMapFavoritePoint thePointFile = GMapFavoritePoint.ParseXml(GetInnerXML(thePointFiles[i].FullName));

                            // The tree label is the parsed Name with the file extension removed,
                            // e.g. "Gate.xml" becomes "Gate"; the node key is the full file path.
                            InsertParentTreeNode(ref CustomFavoriteTreeView, thePointFile.Name.Replace(thePointFiles[i].Extension, ""), thePointFiles[i].FullName, GOBJECT_TYPE.SPOT, m_CnTxtSpot);
                            googleMapViewerWPF1.LoadFavoritePoint(GetInnerXML(thePointFiles[i].FullName));
                        }
                    }
                }

                thePointInfo = new DirectoryInfo(strFavoriteRoute);

                if (thePointInfo.Exists == true)
                {
                    thePointFiles = thePointInfo.GetFiles();
                    for (int i = 0; i < thePointFiles.Length; i++)
                    {
                        if (thePointFiles[i].Extension != ".xml" && thePointFiles[i].Extension != ".XML")
                            continue;

                        if (File.Exists(thePointFiles[i].FullName) == true)
                        {
                            // Same pattern as points, but parsed as a route, placed under the
                            // ROUTE root with the route context menu and drawn with LoadRoute.
                            GMapFavoriteRoute thePointFile = GMapFavoriteRoute.ParseXml(GetInnerXML(thePointFiles[i].FullName));

                            InsertParentTreeNode(ref CustomFavoriteTreeView, thePointFile.Name.Replace(thePointFiles[i].Extension, ""), thePointFiles[i].FullName, GOBJECT_TYPE.ROUTE, m_CnTxtRoute);
                            googleMapViewerWPF1.LoadRoute(GetInnerXML(thePointFiles[i].FullName));
                        }
                    }
                }

                thePointInfo = new DirectoryInfo(strFavoriteRegion);

                if (thePointInfo.Exists == true)
                {
                    thePointFiles = thePointInfo.GetFiles();
                    for (int i = 0; i < thePointFiles.Length; i++)
                    {

                        if (thePointFiles[i].Extension != ".xml" && thePointFiles[i].Extension != ".XML")
                            continue;

                        if (File.Exists(thePointFiles[i].FullName) == true)
                        {
                            // Same pattern for regions, placed under the AREA root and drawn with
                            // LoadArea.
                            GMapFavoriteRegion thePointFile = GMapFavoriteRegion.ParseXml(GetInnerXML(thePointFiles[i].FullName));

                            InsertParentTreeNode(ref CustomFavoriteTreeView, thePointFile.Name.Replace(thePointFiles[i].Extension, ""), thePointFiles[i].FullName, GOBJECT_TYPE.AREA, m_CnTxtArea);
                            googleMapViewerWPF1.LoadArea(GetInnerXML(thePointFiles[i].FullName));
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // Runs whether or not loading failed, so no favorite is left selected after a reload.
            googleMapViewerWPF1.UnselectAll();  // All Delect...    
            m_bFavoriteInit = false;
        }        
        #endregion

        private void button1_Click(object sender, EventArgs e)
        {
            // Builds a file-manage request holding a single cab file entry and sends it through
            // Request.
            RequestObj request = new RequestObj(REQ_TYPE.CMD_REQ_FILE_MANAGE);
            FileManageCtrl ctrl = new FileManageCtrl();
            
            FileManageCtrl.FileItem fileItem = new FileManageCtrl.FileItem();
            fileItem.m_strFileName = "GoogleTemp.cab";
            fileItem.m_strFilePath = "C:\\Users\\user01\\Desktop\\xsd";
            ctrl.m_lstFile.Add(fileItem);
            request.m_lstData.Add(ctrl);

            Request(ref request);
        }
        private void RequestFromSampleXScreen(RequestObj ReqObj)
        {         
            // Request takes the object by ref, so a replacement it makes is seen only by this
            // local parameter, not by the caller.
            Request(ref ReqObj);
        }

        #region Toggle button control publics
        // Check the toggled left side 2 button
        private void BtnToggleCancel(object sender, bool Toggled)
        {
            // Turns every mode button off and returns the viewer to panning; only the sender's
            // toggle is then restored.
            m_btnSpotMode.ButtonToggled = false;
            m_btnSelectMode.ButtonToggled = false;
            m_btnRouteSearch.ButtonToggled = false;
            m_btnAreaMode.ButtonToggled = false;
            m_btnMeasureDistance.ButtonToggled = false;

            googleMapViewerWPF1.SetGMapMouseOperation(GMapMouseOperation.MapPanning);

            // With a null sender, all five modes simply stay off.
            if (sender != null)
            {
                ((CustomButtonEx)sender).ButtonToggled = Toggled;
            }
        }
        #endregion
        
        #region Top 버튼 이벤트

        /// <summary>
        /// 스폿 버튼 토글 클릭 시 발생
        /// 맵 위에 스폿을 찍을 수 있어야 한다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_btnSpotMode_Click(object sender, EventArgs e)
        {
            // Flipped first so that BtnToggleCancel, which turns everything off, puts this button
            // back to its new state.
            m_btnSpotMode.ButtonToggled = !m_btnSpotMode.ButtonToggled;

            BtnToggleCancel(m_btnSpotMode, m_btnSpotMode.ButtonToggled);

            if (m_btnSpotMode.ButtonToggled == true)
            {
                // BtnToggleCancel has already set panning, so only the on state needs a different
                // operation here.
                googleMapViewerWPF1.SetGMapMouseOperation(GMapMouseOperation.AddSpot);
            }
            else
            {
                googleMapViewerWPF1.SetGMapMouseOperation(GMapMouseOperation.MapPanning);
            }

            // Passes a fixed menu index to the viewer.
            googleMapViewerWPF1.SetMenuItemIsChecked(4);
        }

        /// <summary>
        /// 선택모드 클릭 시 발생
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSelectMode_Click(object sender, EventArgs e)
        {
            // Same toggle, exclusivity and operation pattern as spot mode, with SelectObject as
            // the active operation.
            m_btnSelectMode.ButtonToggled = !m_btnSelectMode.ButtonToggled;

            BtnToggleCancel(m_btnSelectMode, m_btnSelectMode.ButtonToggled);

            if (m_btnSelectMode.ButtonToggled == true)
            {
                googleMapViewerWPF1.SetGMapMouseOperation(GMapMouseOperation.SelectObject);
            }
            else
            {
                googleMapViewerWPF1.SetGMapMouseOperation(GMapMouseOperation.MapPanning);
            }

            googleMapViewerWPF1.SetMenuItemIsChecked(1);
        }

        /// <summary>
        /// 홈 버튼 클릭 시 발생
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_btnGoHome_Click(object sender, EventArgs e)
        {
            googleMapViewerWPF1.GoHome();
        }

        /// <summary>
        /// 이벤트 초기화 클릭 시 발생
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnEventClear_Click(object sender, EventArgs e)
        {
            // Removes every registered event from the viewer; the alarm-tracking toggle also calls
            // this when it is switched off.
            googleMapViewerWPF1.UnregisterAllEvents();
        }

        /// <summary>
        /// 영역 버튼 토글 클릭 시 발생
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAreaMode_Click(object sender, EventArgs e)
        {
            // The mouse operation stays at the panning value set by BtnToggleCancel; area mode
            // adds a region through the dialog instead.
            m_btnAreaMode.ButtonToggled = !m_btnAreaMode.ButtonToggled;
            BtnToggleCancel(m_btnAreaMode, m_btnAreaMode.ButtonToggled);

            if (m_btnAreaMode.ButtonToggled == true)
            {
                AddAreaForm AddAreaFrm = new AddAreaForm();
                AddAreaFrm.StartPosition = FormStartPosition.Manual;
                // Places the dialog just under the area button, at its bottom-left corner in
                // screen coordinates.
                AddAreaFrm.Location = m_btnAreaMode.PointToScreen(new Point(0, m_btnAreaMode.Height));

                if (AddAreaFrm.ShowDialog() == DialogResult.OK)
                {
                    // The new region gets a fresh GUID and an empty name; PointText goes through
                    // Convert.ToInt32, so text that is not a number throws FormatException.
                    GMapFavoriteRegion NewRegion = new GMapFavoriteRegion(Guid.NewGuid().ToString(), "", Convert.ToInt32(AddAreaFrm.PointText), null);
                    googleMapViewerWPF1.AddRegion(NewRegion);
                }
                else
                {
                    // On cancel only this button is untoggled; the other modes are already off.
                    m_btnAreaMode.ButtonToggled = false;
                }
                AddAreaFrm.Dispose();
            }
            else if (GMapMessenger.Instance.m_CurrentModifiedType == GMapMessenger.MODIFY_TYPE.AREA)
            {
                // 영역 수정중이면..
                ModifiedSomethigDialogForm();
                GMapMessenger.Instance.m_CurrentModifiedType = GMapMessenger.MODIFY_TYPE.NONE;
            }
        }

        #region Seq Play Routine
        /// <summary>
        /// 'Play sequences.'Button click events
        /// Favorite로 등록된 지점, 영역, 경로를 주기를 설정하여 반복 재생.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSequence_Click(object sender, EventArgs e)
        {
            // The sequence button is not part of the mode group, so it does not call
            // BtnToggleCancel.
            m_btnSequence.ButtonToggled = !m_btnSequence.ButtonToggled;

            if (m_btnSequence.ButtonToggled == true)
            {
                // The timer and its Tick handler are created once and reused, so the handler is
                // never attached twice.
                if (m_SeqTimer == null)
                {
                    m_SeqTimer = new System.Windows.Forms.Timer();
                    m_SeqTimer.Tick += new EventHandler(m_SeqTimer_Tick);
                }

                // Each start rebuilds the list from the saved sequence XML and begins again at the
                // first entry.
                m_lstSeqFile.Clear();
                m_nSeqIndex = 0;
                GoogleSequence Read = GoogleMapCommonLib.LoadGoogleSeqXML();
                // With no file list, the method returns before the timer starts and the button
                // stays toggled on.
                if (Read.lstFileList == null) return;
                for (int i = 0; i < Read.lstFileList.Length; i++)
                {
                    m_lstSeqFile.Add(Read.lstFileList[i]);
                }
                // nSeqTime is in seconds and Interval in milliseconds, e.g. 5 becomes 5000.
                m_SeqTimer.Interval = Read.nSeqTime * 1000;
                m_SeqTimer.Start();
            }
            else
            {
                // Stopping keeps m_lstSeqFile and m_nSeqIndex; the next start reloads both.
                m_SeqTimer.Stop();
            }
        }

        /// <summary>
        /// Timer event for playing Favorites sequences.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_SeqTimer_Tick(object sender, EventArgs e)
        {
            // Stopped while loading and restarted only after ApplyFavorite succeeds, so a failure
            // leaves the timer stopped.
            m_SeqTimer.Stop();
            int nTryCount = 0;
            string strFilePath = "";
            // Searches forward from m_nSeqIndex, wrapping to 0, for the first file that still
            // exists, with at most Count + 1 tries. With 3 files where only the first exists and
            // the index is at 1, it tries 1 and 2, wraps to 0, finds it, and leaves the index at
            // 1.
            while (m_lstSeqFile.Count > 0 && nTryCount < m_lstSeqFile.Count + 1)
            {
                if (m_nSeqIndex == m_lstSeqFile.Count)
                {
                    m_nSeqIndex = 0;
                }

                if (File.Exists(m_lstSeqFile[m_nSeqIndex]) == true)
                {
                    strFilePath = m_lstSeqFile[m_nSeqIndex];
                    m_nSeqIndex++;
                    break;
                }

                m_nSeqIndex++;
                nTryCount++;
            }

            // No entries, or every try failing, shows a message and calls the toggle handler,
            // which flips the button off and stops the timer.
            if (m_lstSeqFile.Count == 0 || nTryCount >= m_lstSeqFile.Count + 1)
            {
                MessageBox.Show(CommonLanguage.GetText("IDS_CMS_SEQUENCE_NOT_FOUND"));
                BtnSequence_Click(null, null);
                return;
            }

            StreamReader reader = null;
            FileStream fileStream = null;
            try
            {
                fileStream = File.OpenRead(strFilePath);
                reader = new StreamReader(fileStream);
                // The whole favorite file is read as text and passed to the viewer as one string.
                googleMapViewerWPF1.ApplyFavorite(reader.ReadToEnd());
                m_SeqTimer.Start();
            }
            catch (Exception Ex)
            {
                // A failure shows the message and leaves the timer stopped while the button stays
                // toggled on.
                MessageBox.Show("에러 " + Ex.Message);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                    reader = null;
                }

                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream.Dispose();
                    fileStream = null;
                }
            }
        }
        #endregion  // Sequence

        /// <summary>
        /// 사용 중인 모니터 수를 세어 모니터 선택 창을 버튼 아래에 띄운다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_btnMultiMonitor_Click(object sender, EventArgs e)
        {
            // Counts monitors in the first MAX_LIVE_MONITOR_COUNT entries of SysInfo whose
            // m_nMaxTile is non-zero; a null SysInfo gives a count of 0.
            int nUseMonitorCount = 0;
            SystemInfo sysInfo = m_DataCenter.SysInfo;
            if (sysInfo != null)
            {
                for (int i = 0; i < MAX_LIVE_MONITOR_COUNT; i++)
                {
                    if (sysInfo.m_Monitor[i].m_nMaxTile != 0)
                    {
                        nUseMonitorCount++;
                    }
                }
            }
            // The monitor picker is shown before its count is set and before it is moved.
            SelectMonitorForm.Show();
            SelectMonitorForm.SetUseMontiorCount(nUseMonitorCount);
            SelectMonitorForm.TopMost = true;

            Point BtnLocation = m_btnMultiMonitor.PointToScreen(Point.Empty);
            // Moves the picker to the button's screen position, 28 pixels below the button's top
            // edge.
            Win32API.MoveWindow(SelectMonitorForm.Handle, BtnLocation.X, BtnLocation.Y + 28, SelectMonitorForm.Width, SelectMonitorForm.Height, true);
        }

        private void m_btnAlarmTracking_Click(object sender, EventArgs e)
        {
            m_btnAlarmTracking.ButtonToggled = !m_btnAlarmTracking.ButtonToggled;

            // The tracking flag follows the button's toggle state.
            m_bIsAlamTrackingOn = m_btnAlarmTracking.ButtonToggled;

            if (m_bIsAlamTrackingOn == true)
            {
                // Sets the last move time far in the past so CanMoveEvent's interval check passes
                // on the first event after tracking starts.
                m_dtLastMoveTime = new DateTime(1987, 1, 1, 0, 0, 0);
            }
            else
            {
                // Turning tracking off removes every event from the viewer.
                googleMapViewerWPF1.UnregisterAllEvents();
            }

            // Passes a fixed menu index to the viewer.
            googleMapViewerWPF1.SetMenuItemIsChecked(3);
        }       

        #region 경로 버튼 이벤트        
        private void m_btnRouteSearch_Click(object sender, EventArgs e)
        {
            // Flipped before BtnToggleCancel, like the other mode buttons, so the new state
            // survives the reset.
            m_btnRouteSearch.ButtonToggled = !m_btnRouteSearch.ButtonToggled;
            BtnToggleCancel(m_btnRouteSearch, m_btnRouteSearch.ButtonToggled);

            if (m_btnRouteSearch.ButtonToggled == true)
            {
                // Route mode cannot start while a route is being edited; the button goes back off
                // and the mouse stays in panning.
                if (GMapMessenger.Instance.m_CurrentModifiedType == GMapMessenger.MODIFY_TYPE.ROUTE)
                {
                    m_btnRouteSearch.ButtonToggled = false;
                    return;
                }

                googleMapViewerWPF1.SetGMapMouseOperation(GMapMouseOperation.SetRoute);

                AddRouteForm AddRouteFrm = new AddRouteForm();
                AddRouteFrm.StartPosition = FormStartPosition.Manual;

                // The dialog position comes from the full-screen button's location, offset by -5
                // and +7 pixels, then converted to screen coordinates through the route button.
                Point FrmPos = m_btnFullScreen.Location;
                Point ChangePt = new Point(FrmPos.X - 5, m_btnFullScreen.Location.Y + m_btnFullScreen.Height + 7);
                Point newPt = m_btnRouteSearch.PointToScreen(ChangePt);

                AddRouteFrm.Location = newPt;

                DialogResult Result = AddRouteFrm.ShowDialog();

                if (Result == DialogResult.OK)
                {
                    // The new route is blue; SolidColorBrush.ToString gives the color as an ARGB
                    // hex string.
                    SolidColorBrush Color = new SolidColorBrush();
                    Color.Color = System.Windows.Media.Color.FromRgb(0, 0, 255);
                    GMapFavoriteRoute NewRoute = new GMapFavoriteRoute(Guid.NewGuid().ToString(),
                        "Route", Color.ToString(), AddRouteFrm.TrBarRouteValue, null, 0.7, null);
                    // The route gets a fresh GUID, and its width is taken from the dialog's track
                    // bar.
                    googleMapViewerWPF1.SetRoute(NewRoute);
                }
                else
                {
                    // On cancel the handler calls itself while the button is on, which flips it
                    // off and takes the else branch to clear the route and return to panning.
                    m_btnRouteSearch_Click(null, null);
                }
            }
            else
            {
                // 경로 수정중이면..
                if (GMapMessenger.Instance.m_CurrentModifiedType == GMapMessenger.MODIFY_TYPE.ROUTE)
                {
                    // The edit type is reset before the save prompt, so the route edit ends
                    // whichever way the prompt is answered.
                    GMapMessenger.Instance.m_CurrentModifiedType = GMapMessenger.MODIFY_TYPE.NONE;

                    if (googleMapViewerWPF1.IsModifiedRoute == true)
                    {
                        // With unsaved changes the user is asked; answering no reloads the stored
                        // route, and answering yes saves it.
                        CallRouteSaveForm();
                    }
                    else
                    {
                        // Without changes, the drawn route is discarded and redrawn from its
                        // stored XML, looked up by m_strModifyRouteID.
                        googleMapViewerWPF1.ClearCurrentRoute();

                        string strFilePath = GetXmlLocation(m_strModifyRouteID, GOBJECT_TYPE.ROUTE);
                        googleMapViewerWPF1.LoadRoute(GetInnerXML(strFilePath));
                    }
                }

                // Runs on every exit from route mode, including after the save prompt.
                googleMapViewerWPF1.ClearCurrentRoute();
                googleMapViewerWPF1.SetGMapMouseOperation(GMapMouseOperation.MapPanning);
            }
        }

        /// <summary>
        /// Toggle modify mode route exit, save the process of the route of the current display。
        /// </summary>
        /// <returns>Service whether save confirmation or not.true : saved </returns>
        private bool CallRouteSaveForm()
        {
            // A yes/no prompt; DialogResult.OK is treated as the save answer.
            TwoBtnForm modifyRoute = new TwoBtnForm("", CommonMessageForms.MSG_IMAGE_TYPE.MSG_WARNING, CommonMessageForms.MSG_FORM_TYPE.MSG_YESNO, Screen.FromControl(this));
            modifyRoute.MessageText = CommonLanguage.GetText("IDS_CMS_MODIFIED_ROUTE");
            DialogResult TFResult = modifyRoute.ShowDialog();

            if (TFResult == DialogResult.OK)
            {
                // 수정 사항 저장
                googleMapViewerWPF1.SaveModifiedRoute();
                // Returns true right after saving; the dispose calls below run only on the no
                // path.
                return true;
            }
            else
            {
                // 수정 전으로 되돌림
                googleMapViewerWPF1.LoadRoute(GetInnerXML(GetXmlLocation(m_strModifyRouteID, GOBJECT_TYPE.ROUTE)));

                // 모드만 취소                
                m_btnRouteSearch.ButtonToggled = false;
                googleMapViewerWPF1.SetGMapMouseOperation(GMapMouseOperation.MapPanning);

                GMapMessenger.Instance.m_CurrentModifiedType = GMapMessenger.MODIFY_TYPE.NONE;
            }

            modifyRoute.Dispose();
            modifyRoute = null;

            return false;
        }

        /// <summary>
        ///  toggle modify mode area back, modified area process of storage confirmation service。
        /// </summary>
        /// <returns>Service whether save confirmation or not.true : saved </returns>
        private bool CallAreaSaveForm()
        {
            // Same prompt flow as CallRouteSaveForm with the area message; a no answer hands the
            // rollback to AreaModifyCanceled.
            TwoBtnForm modifyRoute = new TwoBtnForm("", CommonMessageForms.MSG_IMAGE_TYPE.MSG_WARNING, CommonMessageForms.MSG_FORM_TYPE.MSG_YESNO, Screen.FromControl(this));
            modifyRoute.MessageText = CommonLanguage.GetText("IDS_CMS_MODIFIED_AREA");
            DialogResult TFResult = modifyRoute.ShowDialog();

            if (TFResult == DialogResult.OK)
            {
                googleMapViewerWPF1.SaveModifiedArea();
                return true;
            }
            else
            {
                AreaModifyCanceled(null, null);
            }

            modifyRoute.Dispose();
            modifyRoute = null;

            return false;
        }

        /// <summary>
        /// toggle modify mode point back, modified the point of storage confirmation process service。
        /// </summary>
        /// <returns>Service whether save confirmation or not.true : saved </returns>
        private bool CallPointSaveForm()
        {
            // Same prompt flow with the spot message; a no answer hands the rollback to
            // FavoritePointModifyCanceled.
            TwoBtnForm modifyRoute = new TwoBtnForm("", CommonMessageForms.MSG_IMAGE_TYPE.MSG_WARNING, CommonMessageForms.MSG_FORM_TYPE.MSG_YESNO, Screen.FromControl(this));
            modifyRoute.MessageText = CommonLanguage.GetText("IDS_CMS_MODIFIED_SPOT");
            DialogResult TFResult = modifyRoute.ShowDialog();

            if (TFResult == DialogResult.OK)
            {
                googleMapViewerWPF1.SaveModifiedPoint();
                return true;
            }
            else
            {
                FavoritePointModifyCanceled(null, null);
            }

            modifyRoute.Dispose();
            modifyRoute = null;

            return false;
        }
        #endregion

        /// <summary>
        /// Distance measurement mode, determine whether maintained or cancelled
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnMeasureDistance_Click(object sender, EventArgs e)
        {
            // Same toggle and exclusivity pattern as the other mode buttons.
            m_btnMeasureDistance.ButtonToggled = !m_btnMeasureDistance.ButtonToggled;

            BtnToggleCancel(m_btnMeasureDistance, m_btnMeasureDistance.ButtonToggled);
            if (m_btnMeasureDistance.ButtonToggled == true)
            {
                googleMapViewerWPF1.SetGMapMouseOperation(GMapMouseOperation.SetDistance);
                // Each time the mode is turned on, a new measurement object is created with a
                // fresh GUID and opaque red color "#FFFF0000".
                GMapDistance NewDistance = new GMapDistance(Guid.NewGuid().ToString(),
                        "Distance", "#FFFF0000", 2.0, null, 0.7, null);
                googleMapViewerWPF1.SetDistance(NewDistance);
            }
            else
            {
                // Turning off removes the drawn measurement and returns the mouse to panning.
                googleMapViewerWPF1.ClearDistance();
                googleMapViewerWPF1.SetGMapMouseOperation(GMapMouseOperation.MapPanning);
            }

            googleMapViewerWPF1.SetMenuItemIsChecked(2);
        }
        #endregion

        #region Playback related routines

        /// <summary>
        /// Checks whether the current position of the selected camera.
        /// </summary>
        /// <param name="nUID"></param>
        /// <returns></returns>
        private bool CanMoveEvent(uint nUID)
        {
            // The lock keeps the time check and the update of m_dtLastMoveTime and m_nMovedUID
            // together when calls come from more than one thread.
            lock (m_objCanMoveEvent)
            {
                DateTime dtNow = DateTime.Now;
                TimeSpan tsDif = dtNow - m_dtLastMoveTime;
                // The interval setting, in seconds, is reloaded on every call.
                int nOption = (GoogleMapCommonLib.LoadMovingEventInterval()).nIntervalTime;

                // Returns true only when more than nOption seconds have passed since the last move
                // and nUID differs from the last moved UID. With a 5-second interval and the last
                // move 7 seconds ago, a new UID returns true and records it, while the same UID
                // returns false.
                if (tsDif.TotalSeconds > nOption)
                {
                    if (nUID == m_nMovedUID)
                    {
                        return false;
                    }
                    else
                    {
                        m_dtLastMoveTime = DateTime.Now;
                        m_nMovedUID = nUID;
                        return true;
                    }
                }
            }

            // Also reached when the interval has not yet passed.
            return false;
        }
        #endregion

        
        #region Using the thumbnail
        private void ThumbnailList_ThumbnailDoubleClick(object sender, EventArgs e)
        {
            // The sender must be a CustomThumbnail; thumbnails with no event log tag are ignored.
            CustomThumbnail pControl = (CustomThumbnail)sender;
            EventLogTagObj tag1 = pControl.ThumbnailObj.EvtlogTag;

            if (tag1 == null) return;

            CommonLib.Control.EventInfo evtinfo = m_DataCenter.EvtTable.Get(tag1.m_nType);
            // Playback is requested only when the event type's action flag is set and the type
            // code is neither 3002 nor 3004.
            if (evtinfo.m_bEventAction && (int)tag1.m_nType != 3002 && (int)tag1.m_nType != 3004)
            {
                Screen CurrentScreen = Screen.FromControl(this);
                // Passes the bounds of the screen showing this form along with the tag in the
                // request.
                tag1.MonitorRect = CurrentScreen.Bounds;
                RequestObj ReqObj = new RequestObj();
                ReqObj.m_nCommand = REQ_TYPE.CMD_REQ_PLAY_EVENT_LOG;
                ReqObj.m_lstData.Add(tag1);
                // The request carries the tag as its only data item and 1 as its parameter.
                ReqObj.m_nParam = 1;
                Request(ref ReqObj);
            }
        }
        #endregion

        
    }
}
