/*
 * Map control that draws a GMapIcon as a resizable image, with an optional caption placed around
 * it. Every property reads and writes through GMapObject cast to GMapIcon. When that cast fails,
 * getters return fixed defaults and setters do nothing. Each text-related setter, and each size
 * change of the canvas or caption, reruns RefreshText so the caption's canvas position stays in
 * step with its content and the icon size. Modify copies an edited icon's settings onto this
 * control and keeps its current pixel size around the new centre.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Util;
using DllGoogleMapViewerMan.Common;
using CommonLib;

using LogLib;

namespace DllGoogleMapViewerMan.Controls
{
    public partial class IconControl : GMapObjectControl
    {
        /// <summary>
        /// The image file is looked up as iconDirPath plus this value.
        /// </summary>
        public string FileNameExtOnly
        {
            get
            {
                 GMapIcon icon = GMapObject as GMapIcon;
                 if (icon == null)
                 {
                     return "";
                 }
                 return icon.FileNameExtOnly;
            }
            set
            {
                GMapIcon icon = GMapObject as GMapIcon;
                if (icon == null)
                {
                    return;
                }

                string fullPath = iconDirPath + value;
                // If the file is missing, a message box is shown and both the model and the
                // displayed image keep their previous values.
                if(System.IO.File.Exists(fullPath) == false)
                {
                    MessageBox.Show("File not found !!");
                    return;
                }

                icon.FileNameExtOnly = value;
                xImageIcon.Source = GMapImageUtil.CreateBitmapFromUri(new Uri(fullPath));
            }
        }

        public string Text
        {
            get
            {
                GMapIcon icon = GMapObject as GMapIcon;
                if (icon == null)
                {
                    return "";
                }
                return icon.Text;
            }
            set
            {
                GMapIcon icon = GMapObject as GMapIcon;
                if (icon == null)
                {
                    return;
                }
                icon.Text = value;
                RefreshText();
            }
        }

        public bool IsVisibleText
        {
            get
            {
                GMapIcon icon = GMapObject as GMapIcon;
                if (icon == null)
                {
                    return true;
                }
                return icon.IsVisibleText;
            }
            set
            {
                GMapIcon icon = GMapObject as GMapIcon;
                if (icon == null)
                {
                    return;
                }
                icon.IsVisibleText = value;
                RefreshText();
            }
        }


        public GMapTextPosition TextAlign
        {
            get
            {
                GMapIcon icon = GMapObject as GMapIcon;
                if (icon == null)
                {
                    return GMapTextPosition.Bottom;
                }
                return icon.TextAlign;
            }
            set
            {
                GMapIcon icon = GMapObject as GMapIcon;
                if (icon == null)
                {
                    return;
                }
                icon.TextAlign = value;
                RefreshText();
            }
        }

        /// <summary>
        /// Colour is stored on the model as a string. The getter parses it with BrushConverter, and
        /// the setter stores the brush's ToString form, such as "#FFFF0000".
        /// </summary>
        public SolidColorBrush TextColor
        {
            get
            {
                GMapIcon icon = GMapObject as GMapIcon;
                if (icon == null)
                {
                    return new SolidColorBrush();
                }

                return new BrushConverter().ConvertFromString(icon.TextColor) as SolidColorBrush;
            }
            set
            {
                GMapIcon icon = GMapObject as GMapIcon;
                if (icon == null)
                {
                    return;
                }

                icon.TextColor = value.ToString();
                RefreshText();
            }
        }

        public double TextSize
        {
            get
            {
                GMapIcon icon = GMapObject as GMapIcon;
                if (icon == null)
                {
                    return 0;
                }

                return icon.TextSize;
            }
            set
            {
                GMapIcon icon = GMapObject as GMapIcon;
                if (icon == null)
                {
                    return;
                }
                icon.TextSize = value;
                RefreshText();
            }
        }

        /// <summary>
        /// The caption sits outside the canvas with a 2-pixel gap, or at its centre, depending on
        /// TextAlign. With a 40x40 canvas and a 60x16 caption, Bottom gives left (40-60)/2 = -10
        /// and top 42. Left gives left -62 and top 20-8 = 12.
        /// </summary>
        private void RefreshText()
        {
            if (IsVisibleText)
            {
                xTextBlockText.Visibility = Visibility.Visible;
                xTextBlockText.Text = Text;
                xTextBlockText.Foreground = TextColor;
                xTextBlockText.FontSize = TextSize;

                // Before the first layout the caption has zero size, so positioning is skipped.
                // The caption's SizeChanged handler calls back here once it has been measured.
                if (xTextBlockText.ActualHeight > 0 && xTextBlockText.ActualWidth > 0)
                {
                    double left = 0;
                    double top = 0;
                    if (TextAlign == GMapTextPosition.Left)
                    {
                        left = 0 - xTextBlockText.ActualWidth - 2;
                        top = xCanvasMain.ActualHeight / 2 - xTextBlockText.ActualHeight / 2;
                    }
                    else if (TextAlign == GMapTextPosition.Right)
                    {
                        left = xCanvasMain.ActualWidth + 2;
                        top = xCanvasMain.ActualHeight / 2 - xTextBlockText.ActualHeight / 2;
                    }
                    else if (TextAlign == GMapTextPosition.Top)
                    {
                        left = (xCanvasMain.ActualWidth - xTextBlockText.ActualWidth) / 2;
                        top = 0 - xTextBlockText.ActualHeight - 2;
                    }
                    else if (TextAlign == GMapTextPosition.Bottom)
                    {
                        left = (xCanvasMain.ActualWidth - xTextBlockText.ActualWidth) / 2;
                        top = xCanvasMain.ActualHeight + 2;
                    }
                    else if (TextAlign == GMapTextPosition.Center)
                    {
                        left = (xCanvasMain.ActualWidth - xTextBlockText.ActualWidth) / 2;
                        top = xCanvasMain.ActualHeight / 2 - xTextBlockText.ActualHeight / 2;
                    }
                    Canvas.SetLeft(xTextBlockText, left);
                    Canvas.SetTop(xTextBlockText, top);
                }
            }
            else
            {
                xTextBlockText.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Does nothing unless both the current and the edited object are GMapIcons.
        /// </summary>
        public override void Modify(GMapObject gmapObject)
        {
            GMapIcon gmapIcon = GMapObject as GMapIcon;
            GMapIcon modifiedGMapObject = gmapObject as GMapIcon;
            if (gmapIcon == null || modifiedGMapObject == null)
            {
                return;
            }
            // The current pixel size is taken as twice the distance from centre to bound point.
            // For centre (100,100) and bound (120,110), that gives width 40 and height 20.
            Point centerPoint = gmapControl.FromLatLngToLocal(this.CenterLatLng);
            Point boundPoint = gmapControl.FromLatLngToLocal(this.BoundLatLng);
            double width = Math.Abs(boundPoint.X - centerPoint.X) * 2;
            double height = Math.Abs(boundPoint.Y - centerPoint.Y) * 2;
            
            gmapIcon.Name = modifiedGMapObject.Name;
            this.Text = modifiedGMapObject.Text;
            // The colour string becomes a brush here, and the TextColor setter turns it back into
            // a string.
            this.TextColor = GMapColorUtil.ConvertFromString(modifiedGMapObject.TextColor);
            this.TextSize = modifiedGMapObject.TextSize;
            this.IsVisibleText = modifiedGMapObject.IsVisibleText;
            this.TextAlign = modifiedGMapObject.TextAlign;
            // This runs after the text settings, so if the image file is missing, the name and
            // text changes have already been applied.
            this.FileNameExtOnly = modifiedGMapObject.FileNameExtOnly;

            // The edited object's top-left is placed so the same size is centred on its new
            // position. A new centre of (200,150) with a 40x20 size gives ObjectX 180 and ObjectY
            // 140.
            Point xy = gmapControl.FromLatLngToLocal(modifiedGMapObject.CenterLatLng);
            modifiedGMapObject.ObjectX = xy.X - width/2;
            modifiedGMapObject.ObjectY = xy.Y - height/2;

            base.Modify(gmapObject);
            
            UpdateGMapObjectRect();
        }


        /// <summary>
        /// The base constructor stores the map control and model before the properties below read
        /// GMapObject.
        /// </summary>
        public IconControl(GoogleMapControl gmapControl, GMapObject gmapObject)
            : base(gmapControl, gmapObject)
        {
            InitializeComponent();

            GMapObjectType = GMapObjectType.Icon;

            GMapIcon gmapIcon = gmapObject as GMapIcon;
            if (gmapIcon != null)
            {
                // Reassigning the model's own file name runs the setter, which checks the file
                // exists and loads the image.
                FileNameExtOnly = gmapIcon.FileNameExtOnly;
            }

            RefreshText();
            // RefreshText runs before the resize handles are attached and the size handlers are
            // subscribed. Later size changes are caught by the handlers.
            AttachResizeUI(xCanvasMain);

            xCanvasMain.SizeChanged += new SizeChangedEventHandler(xCanvasMain_SizeChanged);
            xTextBlockText.SizeChanged += new SizeChangedEventHandler(xTextBlockText_SizeChanged);
        }


        public override void Release()
        {
            base.Release();
            // Removing a fresh delegate for the same method and instance detaches the handler
            // added in the constructor, because delegates compare by target and method.
            xCanvasMain.SizeChanged -= new SizeChangedEventHandler(xCanvasMain_SizeChanged);
            xTextBlockText.SizeChanged -= new SizeChangedEventHandler(xTextBlockText_SizeChanged);
            ResizeRelease();

            // The image source is cleared so the control no longer references the loaded bitmap.
            xImageIcon.Source = null;
        }

        /// <summary>
        /// The image viewbox and the selection border are kept the same size as the canvas. The
        /// resize handles and caption are then repositioned for the new size.
        /// </summary>
        void xCanvasMain_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            xViewbox.Width = xCanvasMain.ActualWidth;
            xViewbox.Height = xCanvasMain.ActualHeight;

            xBorderSelect.Width = xCanvasMain.ActualWidth;
            xBorderSelect.Height = xCanvasMain.ActualHeight;

            RefreshResizeUIPosition(xCanvasMain);
            RefreshText();
        }

        void xTextBlockText_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            RefreshText();
        }

        /// <summary>
        /// Selection is refused when icon selection is disabled, and in building-edit mode unless
        /// the icon sits under a floor layer control.
        /// </summary>
        public override void Select()
        {
            if (GMapEnvironment.EnableSelectIcon == false)
            {
                return;
            }
            if(GMapConstSet.GMapEditMode == GMapEditMode.EditBuilding && GMapLayerUtil.ParentIsFloorLayerControl(this) == false)
            {
                return;
            }

            base.Select();

            IsSelected = true;
            xBorderSelect.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The base selection state is cleared first, then the selection border is hidden again.
        /// </summary>
        public override void Unselect()
        {
            base.Unselect();

            IsSelected = false;
            xBorderSelect.Visibility = Visibility.Collapsed;
        }

        public override void UpdateGMapObjectRect()
        {
            base.UpdateGMapObjectRect();
        }
    }
}
