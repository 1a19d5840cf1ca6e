/*
 * A vertical strip of floor buttons for one building that supports drag-to-scroll, a selection
 * border and blinking floors. RefreshFloorList rebuilds the buttons from a BuildingLayerControl,
 * stacks them bottom-up, keeps the scroll offset when the same building is shown again, and
 * restores the selection. Pressing a button captures the mouse: a vertical move of more than 3
 * pixels turns the gesture into a scroll of xCanvasFloor, and otherwise the release counts as a
 * click, which sends a floor-change command and notification through GMapMessenger. Buttons carry
 * their floor ID in Tag, and IDs are compared case-insensitively. A one-second DispatcherTimer
 * flips the text colour of the floors in the blink list.
 */
namespace DllGoogleMapViewerMan.Controls
{
    using DllGoogleMapViewerMan.Common;
    using DllGoogleMapViewerMan.Controls.LayerControls;
    using DllGoogleMapViewerMan.EventArguments;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;

    public partial class GMapFloorListControl : UserControl
    {
        /// <summary>
        /// Its interval is set to one second in the constructor. It runs while the blink list has
        /// entries.
        /// </summary>
        DispatcherTimer blinkTimer = new DispatcherTimer();
        /// <summary>
        /// Sent with every floor-change command. RefreshFloorList compares it with the new building
        /// to decide whether to keep the scroll offset.
        /// </summary>
        string selectedBuildingID = string.Empty;
        /// <summary>
        /// Caps the visible height at this many buttons: 10 × 26 gives at most 260 pixels.
        /// </summary>
        int floorListMaxButtonCount = 10;
        /// <summary>
        /// How many pixels a drag may pull the floor canvas beyond either end of the list.
        /// </summary>
        double dragMarginLimit = 20;
        double buttonDefaultWidth = 26;
        double buttonDefaultHeight = 26;

        /// <summary>
        /// Drag state for one press-move-release gesture. All of it is reset in the button-up
        /// handler.
        /// </summary>
        bool isMouseDown = false;
        bool isScroll = false;
        Point mouseDownPoint = new Point();
        double mouseDownCanvasFloorTop = 0;
        Button selectedButton = null;

        /// <summary>
        /// IDs whose buttons the timer toggles. BlinkFloor keeps out exact duplicates.
        /// </summary>
        List<string> blinkFloorLayerIDList = new List<string>();

        public GMapFloorListControl()
        {
            this.InitializeComponent();

            this.blinkTimer.Interval = TimeSpan.FromSeconds(1);
            this.blinkTimer.Tick += new EventHandler(blinkTimer_Tick);

            // Buttons declared in markup get the same press, move and release handlers that
            // AddFloor attaches. Children that are not Buttons are skipped.
            for (int i = 0; i < this.xCanvasFloor.Children.Count; i++)
            {
                Button btn = this.xCanvasFloor.Children[i] as Button;
                if (btn != null)
                {
                    btn.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(floorButton_PreviewMouseLeftButtonDown);
                    btn.PreviewMouseMove += new MouseEventHandler(floorButton_PreviewMouseMove);
                    btn.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(floorButton_PreviewMouseLeftButtonUp);
                }
            }

            this.RefreshFloorListHeight();
            this.RefreshButtonPosition();

            // The singleton holds a reference to this control until Release removes the handler.
            GMapMessenger.Instance.eCommandUpdateGMapFloorListSelection += new EventHandler<GMapStringEventArgs>(Instance_eCommandUpdateGMapFloorListSelection);
        }
        
        public void Release()
        {
            GMapMessenger.Instance.eCommandUpdateGMapFloorListSelection -= new EventHandler<GMapStringEventArgs>(Instance_eCommandUpdateGMapFloorListSelection);

            for (int i = 0; i < this.xCanvasFloor.Children.Count; i++)
            {
                Button btn = this.xCanvasFloor.Children[i] as Button;
                if (btn != null)
                {
                    btn.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(floorButton_PreviewMouseLeftButtonDown);
                    btn.PreviewMouseMove -= new MouseEventHandler(floorButton_PreviewMouseMove);
                    btn.PreviewMouseLeftButtonUp -= new MouseButtonEventHandler(floorButton_PreviewMouseLeftButtonUp);
                }
            }
        }

        /// <summary>
        /// Unlike a click, this only moves the selection border and sends no command or
        /// notification. An unknown or blank ID is ignored, and the previous selection stays.
        /// </summary>
        private void Instance_eCommandUpdateGMapFloorListSelection(object sender, GMapStringEventArgs e)
        {
            //USER Interface 상에서 선택해 주기 위해 버튼의 위치를 기억...
            string floorID = e.StringValue;
            Button btn = this.FindButton(floorID);
            if (btn == null)
                return;

            //선택된 버튼에 대한 보더 표시.
            this.selectedButton = btn;

            this.RefreshSelectionUIPosition();
        }

        private void AddFloor(string floorID, string floorName)
        {
            // A floor whose ID already exists, in any letter case, is not added a second time.
            if (this.IsExistFloorButton(floorID) == true)
                return;

            Button btn     = new Button();
            btn.Width      = this.buttonDefaultWidth;
            btn.Height     = this.buttonDefaultHeight;
            btn.Content    = floorName;
            btn.ToolTip    = floorName;
            btn.Tag        = floorID;
            this.xCanvasFloor.Children.Add(btn);
            btn.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(floorButton_PreviewMouseLeftButtonDown);
            btn.PreviewMouseMove += new MouseEventHandler(floorButton_PreviewMouseMove);
            btn.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(floorButton_PreviewMouseLeftButtonUp);

            // Layout is recomputed after every added button, and RefreshFloorList recomputes it
            // once more after its loop.
            this.RefreshFloorListHeight();
            this.RefreshButtonPosition();
        }

        #region Scroll...
        
        void floorButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //마우스의 Down 상태 Flag.
            this.isMouseDown = true;
            // The position is taken relative to xCanvasMain, not the floor canvas that moves, so
            // offsets stay consistent while the list scrolls.
            this.mouseDownPoint = e.GetPosition(this.xCanvasMain);
            this.mouseDownCanvasFloorTop = Canvas.GetTop(this.xCanvasFloor);
            // Capturing the mouse keeps move and release events on this button even after the
            // pointer leaves it.
            Mouse.Capture(sender as Button);
        }

        void floorButton_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (this.isMouseDown == false)
                return;

            Point movingPosition = e.GetPosition(this.xCanvasMain);
            double moveOffsetY = movingPosition.Y - this.mouseDownPoint.Y;
            // Below a 3-pixel vertical move, the release counts as a click. Once the move goes
            // past that, the gesture stays a scroll until release.
            if (this.isScroll == false && Math.Abs(moveOffsetY) > 3)
            {
                this.isScroll = true;
            }
            if (this.isScroll == true)
            {
                // New top = top at press + drag distance. With 15 floors the canvas is 260 pixels
                // and the buttons need 390, so top is clamped to the range -20 to 390 − 260 + 20 =
                // 150. With 4 floors both heights are 104, so the range is -20 to 20. The upper
                // clamp runs last, so it wins if the two bounds conflict.
                double top = this.mouseDownCanvasFloorTop + moveOffsetY;
                int floorButtonCount = this.GetFloorButtonCount();
                double totalButtonHeight = floorButtonCount * this.buttonDefaultHeight;
                double canvasHeight = this.xCanvasMain.Height;
                if (top < -this.dragMarginLimit)
                {
                    top = -this.dragMarginLimit;
                }
                if (canvasHeight > totalButtonHeight)
                {
                    if (top > 0)
                        top = 0;
                }
                else
                {
                    if (top > totalButtonHeight - canvasHeight + this.dragMarginLimit)
                        top = totalButtonHeight - canvasHeight + this.dragMarginLimit;
                }
                Canvas.SetTop(this.xCanvasFloor, top);
            }
        }

        void floorButton_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.isMouseDown == false)
                return;

            if (this.isScroll == true)
            {
                // Marks the release as handled so a drag is not also treated as a button release.
                e.Handled = true;
            }
            else
            {
                //Click
                floorButton_Click(sender, null);
            }
            //마우스의 Down 상태 Flag.
            Mouse.Capture(null);
            // Clears the gesture state so the next press starts a new scroll-or-click decision.
            this.isMouseDown = false;
            this.isScroll = false;
            this.mouseDownPoint = new Point();
            this.mouseDownCanvasFloorTop = 0.0;
        }

        private void floorButton_Click(object sender, RoutedEventArgs e)
        {
            this.FloorSelectionChanged(sender as Button);
        }

        /// <summary>
        /// Height is the button count times 26, capped at 10 buttons: 4 floors give 104 and 15
        /// floors give 260. With no floors the height is 0 and the frame is hidden. The frame is 2
        /// pixels taller and moved up 1 pixel to surround the list. The scroll offset is reset to
        /// 0.
        /// </summary>
        private void RefreshFloorListHeight()
        {
            int floorButtonCount = this.GetFloorButtonCount();
            double canvasHeight = floorButtonCount * this.buttonDefaultHeight;
            if (canvasHeight > this.floorListMaxButtonCount * this.buttonDefaultHeight)
            {
                canvasHeight = this.floorListMaxButtonCount * this.buttonDefaultHeight;
            }
            if (floorButtonCount < 1)
            {
                this.xBorder.Visibility = Visibility.Hidden;
            }
            else 
            {
                this.xBorder.Visibility = Visibility.Visible;
            }
            this.Height = canvasHeight;
            this.xCanvasMain.Height = canvasHeight; 
            this.xBorder.Height = canvasHeight + 2;
            Canvas.SetTop(this.xBorder, -1);
            this.xCanvasClip.Height = canvasHeight;
            Canvas.SetTop(this.xCanvasFloor, 0.0);
        }

        private void RefreshButtonPosition()
        {
            // Stacks buttons from the bottom up: the first child sits at Height − 26 and each next
            // one 26 pixels higher. With more than 10 floors the later buttons get negative tops
            // and can only be reached by dragging. The selection border is refreshed last because
            // it copies the selected button's coordinates.
            double top = this.Height;
            for (int i = 0; i < this.xCanvasFloor.Children.Count; i++)
            {
                Button floorButton = this.xCanvasFloor.Children[i] as Button;
                if (floorButton != null)
                {
                    top -= this.buttonDefaultHeight;
                    Canvas.SetLeft(floorButton, 0);
                    Canvas.SetTop(floorButton, top);
                }
            }
            this.RefreshSelectionUIPosition();
        }
        #endregion

        #region IsSelected Management...
        
        /// <summary>
        /// Returns the first button whose Tag matches the ID in any letter case. Returns null for a
        /// blank ID, for no match, and skips buttons with a blank Tag.
        /// </summary>
        private Button FindButton(string floorID)
        {
            if (string.IsNullOrWhiteSpace(floorID))
                return null;

            for (int i = 0; i < this.xCanvasFloor.Children.Count; i++)
            {
                Button floorButton = this.xCanvasFloor.Children[i] as Button;
                if (floorButton != null)
                {
                    string id = floorButton.Tag as string;
                    if (string.IsNullOrWhiteSpace(id) == false && id.ToUpper() == floorID.ToUpper())
                    {
                        return floorButton;
                    }
                }
            }
            return null;
        }

        private void RefreshSelectionUIPosition()
        {
            if (this.selectedButton != null)
            {                
                this.xBorderSelectedFloor.Visibility = Visibility.Visible;
                double thickness = 1;
                // Insets the border 1 pixel inside the button: a 26 × 26 button at (0, 78) gives a
                // 24 × 24 border at (1, 79).
                Canvas.SetLeft(this.xBorderSelectedFloor, Canvas.GetLeft(this.selectedButton) + thickness);
                Canvas.SetTop(this.xBorderSelectedFloor, Canvas.GetTop(this.selectedButton) + thickness);
                this.xBorderSelectedFloor.Width = this.selectedButton.Width - thickness * 2;
                this.xBorderSelectedFloor.Height = this.selectedButton.Height - thickness * 2;
            }
            else
            {
                this.xBorderSelectedFloor.Visibility = Visibility.Hidden;
            }
        }
        
        private int GetFloorButtonCount()
        {
            int count = 0;
            for (int i = 0; i < this.xCanvasFloor.Children.Count; i++)
            {
                Button floorButton = this.xCanvasFloor.Children[i] as Button;
                if (floorButton != null)
                {
                    count++;
                }
            }
            return count;
        }
        
        private bool IsExistFloorButton(string floorID)
        {
            for (int i = 0; i < this.xCanvasFloor.Children.Count; i++)
            {
                Button floorButton = this.xCanvasFloor.Children[i] as Button;
                if (floorButton != null)
                {
                    string id = floorButton.Tag as string;
                    if (id.ToUpper() == floorID.ToUpper())
                        return true;
                }
            }
            return false;
        }

        #endregion
        
        /// <summary>
        /// Sends the change command with the current building ID first, then the floor-changed
        /// notification, then moves the selection border locally.
        /// </summary>
        private void FloorSelectionChanged(Button floorButton)
        {
            if (floorButton == null)
                return;

            string floorLayerID = floorButton.Tag as string;
            GMapMessenger.Instance.CommandChangeFloorLayer(this.selectedBuildingID, floorLayerID);
            GMapMessenger.Instance.NotifyGMapFloorLayerChanged(floorLayerID);

            this.selectedButton = floorButton;
            this.RefreshSelectionUIPosition();
        }

        #region Floor Blink...
        private void blinkTimer_Tick(object sender, EventArgs e)
        {
            // Every button is checked against every blink ID. Each matching button flips between
            // red and black on every tick, so blinking floors change colour once per second.
            for (int i = 0; i < this.xCanvasFloor.Children.Count; i++)
            {
                Button floorButton = this.xCanvasFloor.Children[i] as Button;
                if (floorButton != null)
                {
                    for (int j = 0; j < this.blinkFloorLayerIDList.Count; j++)
                    {
                        string floorID = this.blinkFloorLayerIDList[j];
                        if (floorButton.Tag.ToString().ToUpper() == floorID.ToUpper())
                        {
                            if (floorButton.Foreground == Brushes.Red)
                            {
                                floorButton.Foreground = Brushes.Black;
                            }
                            else
                            {
                                floorButton.Foreground = Brushes.Red;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stops the timer, empties the list and sets every floor button back to black.
        /// </summary>
        public void ClearBlink()
        {
            this.blinkTimer.Stop();

            this.blinkFloorLayerIDList.Clear();
            for (int i = 0; i < this.xCanvasFloor.Children.Count; i++)
            {
                Button floorButton = this.xCanvasFloor.Children[i] as Button;
                if (floorButton != null)
                {
                    floorButton.Foreground = Brushes.Black;
                }
            }
        }

        public void BlinkFloor(string floorLayerID)
        {
            if (this.blinkFloorLayerIDList.Contains(floorLayerID) == false)
            {
                this.blinkFloorLayerIDList.Add(floorLayerID);
            }
            // After the add the list is never empty, so the timer is started on every call.
            if (this.blinkFloorLayerIDList.Count > 0)
            {
                this.blinkTimer.Start();
            }
        }

        public void StopBlinkFloor(string floorLayerID)
        {
            if (this.blinkFloorLayerIDList.Contains(floorLayerID) == true)
            {
                this.blinkFloorLayerIDList.Remove(floorLayerID);
            }
            // When the last blinking floor is removed, ClearBlink also resets every button's
            // colour.
            if (this.blinkFloorLayerIDList.Count < 1)
            {
                this.blinkTimer.Stop();
                this.ClearBlink();
            }
        }
        #endregion

        public void RefreshFloorList(BuildingLayerControl buildingLayerControl, FloorLayerControl selectedFloorLayerControl)
        {
            //Floor를 Clear한 후 다시 입력해 준다.
            if (this.blinkFloorLayerIDList.Count > 0)
            {
                this.blinkTimer.Start();
            }
            else
            {
                this.blinkTimer.Stop();
            }
            this.Visibility = System.Windows.Visibility.Visible;
            string oldSelectedBuildingID = this.selectedBuildingID;
            double oldCanvasFloorTop = Canvas.GetTop(this.xCanvasFloor);
            
            this.selectedBuildingID = buildingLayerControl.ID;

            // Walks backwards so RemoveAt does not skip the child after each removed one. Only
            // Button children are removed.
            for (int i = this.xCanvasFloor.Children.Count - 1; i >= 0; i--)
            {
                if (this.xCanvasFloor.Children[i] is Button)
                {
                    this.xCanvasFloor.Children.RemoveAt(i);
                }
            }
            List<FloorLayerControl> floorControlList = buildingLayerControl.GetFloorControlList();
            for (int i = 0; i < floorControlList.Count; i++)
            {
                this.AddFloor(floorControlList[i].ID, floorControlList[i].NameExt);
            }
            this.RefreshFloorListHeight();
            this.RefreshButtonPosition();

            // RefreshFloorListHeight reset the scroll offset to 0. The old offset is put back only
            // when the same building, in any letter case, is shown again.
            if (oldSelectedBuildingID.ToUpper() == buildingLayerControl.ID.ToUpper())
            {
                Canvas.SetTop(this.xCanvasFloor, oldCanvasFloorTop);
            }

            //Floor Selection.
            if (selectedFloorLayerControl == null)
            {
                this.selectedButton = null;
            }
            else
            {
                // If the selected floor has no button, the selection becomes null and the border
                // is hidden.
                this.selectedButton = this.FindButton(selectedFloorLayerControl.ID);
            }
            this.RefreshSelectionUIPosition();
        }
    }
}
