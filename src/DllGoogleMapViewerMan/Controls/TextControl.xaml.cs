/*
 * Places a text label on the map whose content and colour are forwarded to the inner text block.
 * It swallows its own mouse input and is skipped by tracker-rectangle selection, so Select and
 * Unselect only toggle IsSelected.
 */
using DllGoogleMapViewerMan.Common;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Util;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace DllGoogleMapViewerMan.Controls
{
    public partial class TextControl : GMapObjectControl
    {
        public string Text
        {
            get { return this.xTextBlock.Text; }
            set { this.xTextBlock.Text = value; }
        }
        /// <summary>
        /// Returns null when the foreground is not a SolidColorBrush, because of the as cast.
        /// </summary>
        public SolidColorBrush TextColor
        {
            get { return this.xTextBlock.Foreground as SolidColorBrush; }
            set { this.xTextBlock.Foreground = value; }
        }

        public TextControl(GoogleMapControl gmapControl, GMapObject gmapObject) : base(gmapControl, gmapObject)
        {
            InitializeComponent();

            GMapObjectType = GMapObjectType.Text;         
        }

        /// <summary>
        /// Marks the press as handled without calling base, so the base handling does not run and
        /// the routed event stops bubbling to parent elements. The move and release overrides do
        /// the same.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            e.Handled = true;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        public override void AutoSelect(Rect trackerRect)
        {
            
        }

        public override void Select()
        {
            // In building edit mode, selection is allowed only inside a floor layer control.
            if (GMapConstSet.GMapEditMode == GMapEditMode.EditBuilding && GMapLayerUtil.ParentIsFloorLayerControl(this)==false)
            {
                return;
            }

            base.Select();
            IsSelected = true;         
        }

        public override void Unselect()
        {
            base.Unselect();
            IsSelected = false;
        }

        public override void UpdateGMapObjectRect()
        {
            base.UpdateGMapObjectRect();
        }
    }
}
