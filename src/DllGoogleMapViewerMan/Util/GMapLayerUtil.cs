/*
 * Finds layer and map-object controls among a panel's children, and walks up the element tree to
 * find the floor layer that holds a control. The child lookups see only the panel's direct
 * children, filtered by type, not deeper descendants. Each returns a new list, so the caller may
 * change the panel's Children while iterating the result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DllGoogleMapViewerMan.Controls;
using DllGoogleMapViewerMan.Controls.LayerControls;

namespace DllGoogleMapViewerMan.Util
{
    public static class GMapLayerUtil
    {
        public static List<NormalLayerControl> GetAllChildNormalLayerControl(Panel panel)
        {
            return panel.Children.OfType<NormalLayerControl>().ToList();
        }

        public static List<BuildingLayerControl> GetAllChildBuildingLayerControl(Panel panel)
        {
            return panel.Children.OfType<BuildingLayerControl>().ToList();
        }

        public static List<FloorLayerControl> GetAllChildFloorLayerControl(Panel panel)
        {
            return panel.Children.OfType<FloorLayerControl>().ToList();
        }

        public static List<GMapObjectControl> GetAllChildGMapObjectControl(Panel panel)
        {
            return panel.Children.OfType<GMapObjectControl>().ToList();
        }

        public static List<Canvas> GetAllChildCanvas(Panel panel)
        {
            return panel.Children.OfType<Canvas>().ToList();
        }

        // 컨트롤을 담고 있는 층(FloorLayerControl)을 찾는다. 없으면 null
        public static FloorLayerControl GetParentFollorLayerControl(FrameworkElement element)
        {
            // The search starts at the parent, not at the element itself, so passing a
            // FloorLayerControl returns the floor around it, or null.
            DependencyObject parent = GetParent(element);
            while (parent != null)
            {
                FloorLayerControl floorLayerControl = parent as FloorLayerControl;
                if (floorLayerControl != null)
                {
                    return floorLayerControl;
                }
                parent = GetParent(parent);
            }
            return null;
        }

        public static bool ParentIsFloorLayerControl(FrameworkElement element)
        {
            return GetParentFollorLayerControl(element) != null;
        }

        /// <summary>
        /// The logical Parent is preferred, and the visual parent is used when there is none.
        /// Anything that is neither a FrameworkElement with a parent nor a Visual ends the walk
        /// with null.
        /// </summary>
        private static DependencyObject GetParent(DependencyObject child)
        {
            FrameworkElement element = child as FrameworkElement;
            if (element != null && element.Parent != null)
            {
                return element.Parent;
            }
            if (child is Visual)
            {
                return VisualTreeHelper.GetParent(child);
            }
            return null;
        }
    }
}
