/*
 * Writes a map view's state to XML files and can also delete one of them. The main map file holds
 * the viewport, the normal layers and the building layers with their floors and objects. A
 * separate notice file holds the notice text block's content and style, and a home file holds a
 * center and a zoom. Start must run first because it captures the container control and its map
 * control, which the save methods read. Save builds the main document through Save_Internal, which
 * writes the root viewport attributes and has Save_Layers and Save_Buildings append the layer
 * trees, and then writes the notice file. Exceptions raised while building or writing a document
 * are caught, shown in a message box and reported as a false result.
 */
namespace DllGoogleMapViewerMan.Handler
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml;
    using DllGoogleMapViewerMan.Common;
    using DllGoogleMapViewerMan.Controls;
    using DllGoogleMapViewerMan.Controls.LayerControls;
    using DllGoogleMapViewerMan.Model;
    using DllGoogleMapViewerMan.Model.Layers;

    /// <summary>
    /// Holds no file paths of its own: the main map file path comes from callers, while the notice
    /// and home files go to fixed paths taken from GMapConstSet.
    /// </summary>
    public class GMapSaveHandler
    {
        /// <summary>
        /// Set by Start. It is the source of the notice text block, the normal and building layer
        /// lists, and the lookups by ID used while serializing.
        /// </summary>
        private GMapContainerControl gmapContainerControl;
        /// <summary>
        /// Set by Start from the container's xGMapControl. Save_Internal reads the current center,
        /// zoom and zoom limits from it.
        /// </summary>
        private GoogleMapControl gmapControl;

        /// <summary>
        /// Leaves both fields unset. Start must be called before any save method, because each one
        /// reads the fields.
        /// </summary>
        public GMapSaveHandler()
        {
        }

        /// <summary>
        /// Only stores references; nothing is copied. Later saves therefore see the live state of
        /// the container at the moment they run, not its state when Start was called.
        /// </summary>
        public void Start(GMapContainerControl containerControl)
        {
            this.gmapContainerControl = containerControl;
            this.gmapControl = containerControl.xGMapControl;
        }

        /// <summary>
        /// Returns only the result of the main map file write. The notice file is written
        /// afterwards in every case, and its own result is discarded.
        /// </summary>
        public bool Save(string filePath)
        {
            // On failure, Save_Internal has already shown the exception in a message box. Because
            // the document is written only after it is fully built, no partially built tree is
            // saved.
            bool result = this.Save_Internal(filePath);
            // Runs even when the main save failed, so the notice file can be updated while the map
            // file is not.
            this.Save_Notice();
            return result;
        }

        /// <summary>
        /// Writes a map file containing only the root element with default viewport values and no
        /// layers. It does not touch the notice file.
        /// </summary>
        public bool SaveEmpty(string filePath)
        {
            return this.SaveEmpty_Internal(filePath);
        }

        /// <summary>
        /// Produces a document whose only element is GMapNotice, with attributes for the notice
        /// text, its font size and its foreground brush. Calling it twice overwrites the previous
        /// notice file.
        /// </summary>
        public bool Save_Notice()
        {
            XmlDocument xmlDoc;
            XmlDeclaration declaration;
            XmlElement rootNode;
            try
            {
                xmlDoc = new XmlDocument();

                declaration = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
                rootNode = xmlDoc.CreateElement("GMapNotice");

                // XmlDeclaration는 꼭 DocumentElement 앞에 추가해야한다.
                xmlDoc.InsertBefore(declaration, xmlDoc.DocumentElement);

                // An empty notice text is written as an empty attribute value. It is not left out.
                rootNode.SetAttribute("Text", this.gmapContainerControl.xTextBlockNotice.Text);
                // FontSize is a double, formatted with the current culture, so a value such as
                // 12.5 may appear with a comma as the decimal separator under some cultures.
                rootNode.SetAttribute("TextSize", gmapContainerControl.xTextBlockNotice.FontSize.ToString());
                // For a SolidColorBrush, Brush.ToString yields the color as a #AARRGGBB string,
                // for example #FF000000 for opaque black.
                rootNode.SetAttribute("TextColor", gmapContainerControl.xTextBlockNotice.Foreground.ToString());

                //Object 저장
                xmlDoc.AppendChild(rootNode);
                // The target path is fixed and ignores any path given to Save, so every map file
                // shares one notice file.
                xmlDoc.Save(GMapConstSet.GMapNoticeFullPath);
                xmlDoc = null;
            }
            catch (Exception ex)
            {
                // Shows the full exception text, including the stack trace, and then reports
                // failure by returning false instead of rethrowing.
                MessageBox.Show(ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Captures the map's current center and zoom at the moment of the call and records them as
        /// home through the overload below.
        /// </summary>
        public bool SetHome()
        {
            PointLatLng pos = gmapContainerControl.xGMapControl.Position;
            int zoom = gmapContainerControl.xGMapControl.Zoom;

            return SetHome(pos, zoom);
        }

        /// <summary>
        /// Writes a GMapHome element with Zoom, MapCenterLat and MapCenterLng to the fixed home
        /// path. It then tells the container the new home center; the zoom is kept only in the
        /// file.
        /// </summary>
        public bool SetHome(PointLatLng centerLatLng, int zoomLevel)
        {
            XmlDocument xmlDoc;
            XmlDeclaration declaration;
            XmlElement rootNode;
            try
            {
                xmlDoc = new XmlDocument();

                declaration = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
                rootNode = xmlDoc.CreateElement("GMapHome");

                // XmlDeclaration는 꼭 DocumentElement 앞에 추가해야한다.
                xmlDoc.InsertBefore(declaration, xmlDoc.DocumentElement);

                // The zoom is written as an integer string, for example 15. The coordinates follow
                // as culture-formatted doubles.
                rootNode.SetAttribute("Zoom", zoomLevel.ToString());
                rootNode.SetAttribute("MapCenterLat", centerLatLng.Lat.ToString());
                rootNode.SetAttribute("MapCenterLng", centerLatLng.Lng.ToString());

                //Object 저장
                xmlDoc.AppendChild(rootNode);
                // Overwrites any existing home file, so only the most recent home survives.
                xmlDoc.Save(GMapConstSet.GMapHomeFullPath);

                // Runs only after the file write succeeded. If the save throws, the container's
                // remembered home is left unchanged and stays consistent with the file.
                gmapContainerControl.RememberHomePosition(centerLatLng);

                xmlDoc = null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Deletes the home file if it exists. A missing file counts as success and returns true,
        /// so calling this twice is harmless.
        /// </summary>
        public bool RemoveHome()
        {
            try
            {
                if (File.Exists(GMapConstSet.GMapHomeFullPath))
                {
                    // Guarded by the existence check, so the catch below only sees real deletion
                    // errors such as access or sharing failures.
                    File.Delete(GMapConstSet.GMapHomeFullPath);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Appends one GMapNormalLayer element under the root for each normal layer and nests a
        /// GMapObject element under it for each child object. Each object carries common
        /// attributes, UI attributes when it is a GMapUIObject, and at most one element specific to
        /// its type. No path in this method returns false; failures surface as exceptions, which
        /// are caught in Save_Internal.
        /// </summary>
        private bool Save_Layers(XmlDocument xmlDoc, XmlElement rootNode)
        {
            List<NormalLayerControl> normalLayerControlList = this.gmapContainerControl.NormalLayerControlList;
            // Walks the layers in list order, so the layer order in the file matches the
            // container's list.
            for (int i = 0; i < normalLayerControlList.Count; i++)
            {
                NormalLayerControl normalLayerControl = normalLayerControlList[i];
                // Null entries in the layer list are skipped without leaving a trace in the file.
                if (normalLayerControl != null)
                {
                    // A layer whose model is not a GMapUIObject is skipped entirely, together with
                    // all of its child objects, because its visibility can only be read from the
                    // UI object.
                    GMapUIObject gMapUIObject = normalLayerControl.GMapObject as GMapUIObject;
                    if (gMapUIObject != null)
                    {
                        XmlElement xmlElement = xmlDoc.CreateElement("GMapNormalLayer");
                        xmlElement.SetAttribute("ID", normalLayerControl.GMapObject.ID);
                        xmlElement.SetAttribute("Name", normalLayerControl.GMapObject.Name);
                        xmlElement.SetAttribute("ParentID", normalLayerControl.GMapObject.ParentID);
                        xmlElement.SetAttribute("ObjectType", normalLayerControl.GMapObject.ObjectType.ToString());
                        xmlElement.SetAttribute("IsVisible", gMapUIObject.IsVisible.ToString());
                        xmlElement.SetAttribute("Description", normalLayerControl.Description);
                        // The layer element is attached before its children are added, so its
                        // attributes come first and the object elements follow as its children.
                        rootNode.AppendChild(xmlElement);

                        // The children come from the layer itself, but each one is resolved again
                        // by ID below, so the control that gets serialized is whichever one the
                        // container returns for that ID.
                        List<GMapObjectControl> allChildGMapObjectControl = normalLayerControl.GetAllChildGMapObjectControl();
                        for (int j = 0; j < allChildGMapObjectControl.Count; j++)
                        {
                            // Looks up the control by ID across all normal layers, not only this
                            // layer, so an ID shared by objects in two layers resolves to
                            // whichever control the container finds.
                            GMapObjectControl gMapObjectControl = this.gmapContainerControl.GetGMapObjectControlFromNormalLayers(allChildGMapObjectControl[j].ID);
                            GMapObject gmapObject = gMapObjectControl.GMapObject;
                            if (gmapObject != null &&
                                gMapObjectControl != null)
                            {
                                XmlElement xmlElement2 = xmlDoc.CreateElement("GMapObject");
                                xmlElement2.SetAttribute("ID", gmapObject.ID);
                                xmlElement2.SetAttribute("Name", gmapObject.Name);
                                xmlElement2.SetAttribute("ParentID", gmapObject.ParentID);
                                xmlElement2.SetAttribute("ObjectType", gmapObject.ObjectType.ToString());
                                // Center and bound are taken from the control rather than the
                                // model. Together they give two corner or extent points, each
                                // written as culture-formatted doubles.
                                xmlElement2.SetAttribute("CenterLat", gMapObjectControl.CenterLatLng.Lat.ToString());
                                xmlElement2.SetAttribute("CenterLng", gMapObjectControl.CenterLatLng.Lng.ToString());
                                xmlElement2.SetAttribute("BoundLat", gMapObjectControl.BoundLatLng.Lat.ToString());
                                xmlElement2.SetAttribute("BoundLng", gMapObjectControl.BoundLatLng.Lng.ToString());
                                xmlElement2.SetAttribute("IsSelected", gMapObjectControl.IsSelected.ToString());
                                xmlElement2.SetAttribute("Description", gMapObjectControl.Description);

                                // Non-UI objects get only the common attributes above. UI objects
                                // also record visibility, pinning and on-screen geometry.
                                if (gMapObjectControl.GMapObject is GMapUIObject)
                                {
                                    GMapUIObject gMapUIObject2 = gMapObjectControl.GMapObject as GMapUIObject;
                                    // IsLocked is written as the literal True for every UI object,
                                    // whatever state the object has.
                                    xmlElement2.SetAttribute("IsLocked", true.ToString());
                                    xmlElement2.SetAttribute("IsVisible", gMapUIObject2.IsVisible.ToString());
                                    xmlElement2.SetAttribute("IsPinned", gMapUIObject2.IsPinned.ToString());
                                    xmlElement2.SetAttribute("PinnedWidth", gMapUIObject2.PinnedWidth.ToString());
                                    xmlElement2.SetAttribute("PinnedHeight", gMapUIObject2.PinnedHeight.ToString());
                                    xmlElement2.SetAttribute("ObjectX", gMapUIObject2.ObjectX.ToString());
                                    xmlElement2.SetAttribute("ObjectY", gMapUIObject2.ObjectY.ToString());
                                    xmlElement2.SetAttribute("ObjectWidth", gMapUIObject2.ObjectWidth.ToString());
                                    xmlElement2.SetAttribute("ObjectHeight", gMapUIObject2.ObjectHeight.ToString());
                                }

                                // The type check picks at most one nested element per object. A
                                // type not covered by these branches, or a control whose cast
                                // fails, gets no type-specific element.
                                if (gMapObjectControl.GMapObjectType == GMapObjectType.Camera)
                                {
                                    CameraIconControl cameraIconControl = gMapObjectControl as CameraIconControl;
                                    if (cameraIconControl != null)
                                    {
                                        XmlElement xmlElement3 = xmlDoc.CreateElement("GMapCamera");
                                        // These read the ellipse's attached Canvas.Left and
                                        // Canvas.Top; when neither was ever set, WPF returns NaN,
                                        // which is written as the text NaN.
                                        double num = Canvas.GetLeft(cameraIconControl.xEllipseAngle);
                                        double num2 = Canvas.GetTop(cameraIconControl.xEllipseAngle);

                                        // IsSetAngleOfView and IsVisibleCameraView come from the
                                        // icon's own GMapCamera model, while the two distances
                                        // below come from the model of the linked camera view
                                        // control.
                                        xmlElement3.SetAttribute("IsSetAngleOfView", (cameraIconControl.GMapObject as GMapCamera).IsSetAngleOfView.ToString());
                                        xmlElement3.SetAttribute("AngleEllipseLeft", num.ToString());
                                        xmlElement3.SetAttribute("AngleEllipseTop", num2.ToString());
                                        xmlElement3.SetAttribute("AngleOfView", cameraIconControl.AngleOfView.ToString());
                                        // The offsets are read from the separate camera view
                                        // control's model. They record where that view sits
                                        // relative to the icon, not properties of the icon itself.
                                        xmlElement3.SetAttribute("DistanceXFromIcon", (cameraIconControl.CameraViewControl.GMapObject as GMapCamera).DistanceXFromIcon.ToString());
                                        xmlElement3.SetAttribute("DistanceYFromIcon", (cameraIconControl.CameraViewControl.GMapObject as GMapCamera).DistanceYFromIcon.ToString());
                                        xmlElement3.SetAttribute("IsVisibleCameraView", (cameraIconControl.GMapObject as GMapCamera).IsVisibleCameraView.ToString());
                                        xmlElement2.AppendChild(xmlElement3);
                                    }
                                }
                                else if (gMapObjectControl.GMapObjectType == GMapObjectType.Icon)
                                {
                                    IconControl iconControl = gMapObjectControl as IconControl;
                                    if (iconControl != null)
                                    {
                                        XmlElement xmlElement4 = xmlDoc.CreateElement("GMapIcon");
                                        // Only the icon's file name with extension is stored, not
                                        // a full path. A loader has to rebuild the location from
                                        // that name.
                                        xmlElement4.SetAttribute("FileNameExt", iconControl.FileNameExtOnly);
                                        xmlElement4.SetAttribute("Text", iconControl.Text);
                                        xmlElement4.SetAttribute("TextSize", iconControl.TextSize.ToString());
                                        // TextColor is written with its ToString form, so the
                                        // exact text depends on the property's type.
                                        xmlElement4.SetAttribute("TextColor", iconControl.TextColor.ToString());
                                        xmlElement4.SetAttribute("IsVisibleText", iconControl.IsVisibleText.ToString());
                                        xmlElement4.SetAttribute("TextAlign", iconControl.TextAlign.ToString());
                                        xmlElement2.AppendChild(xmlElement4);
                                    }
                                }
                                else if (gMapObjectControl.GMapObjectType == GMapObjectType.Polygon)
                                {
                                    PolygonControl polygonControl = gMapObjectControl as PolygonControl;
                                    if (polygonControl != null)
                                    {
                                        XmlElement xmlElement5 = xmlDoc.CreateElement("GMapPolygon");
                                        xmlElement5.SetAttribute("LineThicknessMiter", polygonControl.LineThicknessMiter.ToString());
                                        xmlElement5.SetAttribute("LineColor", polygonControl.LineColor.ToString());

                                        // Writes one Point element per vertex in list order. A
                                        // polygon with 4 vertices yields 4 Point children in the
                                        // same order, and an empty vertex list yields a
                                        // GMapPolygon element with no Point children.
                                        for (int k = 0; k < (polygonControl.GMapObject as GMapPolygon).PointLatLngList.Count; k++)
                                        {
                                            XmlElement xmlElement6 = xmlDoc.CreateElement("Point");
                                            // Each vertex's latitude and longitude are formatted
                                            // separately with the current culture.
                                            xmlElement6.SetAttribute("Lat", (polygonControl.GMapObject as GMapPolygon).PointLatLngList[k].Lat.ToString());
                                            xmlElement6.SetAttribute("Lng", (polygonControl.GMapObject as GMapPolygon).PointLatLngList[k].Lng.ToString());
                                            xmlElement5.AppendChild(xmlElement6);
                                        }

                                        xmlElement2.AppendChild(xmlElement5);
                                    }
                                }
                                else if (gMapObjectControl.GMapObjectType == GMapObjectType.Building)
                                {
                                    BuildingControl buildingControl = gMapObjectControl as BuildingControl;
                                    // The building's rotation is not stored on the building
                                    // itself. It is read from its linked building layer, which is
                                    // found through LinkedBuildingLayerControlID.
                                    BuildingLayerControl buildingLayerControl = this.gmapContainerControl.GetBuildingLayerControl((buildingControl.GMapObject as GMapBuilding).LinkedBuildingLayerControlID);
                                    if (buildingControl != null)
                                    {
                                        XmlElement xmlElement5 = xmlDoc.CreateElement("GMapBuilding");
                                        // Stores the link ID so that the building and its building
                                        // layer can be joined again by ID. The layer in turn
                                        // stores LinkedBuildingControlID in Save_Buildings.
                                        xmlElement5.SetAttribute("LinkedBuildingLayerControlID", (buildingControl.GMapObject as GMapBuilding).LinkedBuildingLayerControlID);
                                        xmlElement5.SetAttribute("RotateAngle", (buildingLayerControl.GMapObject as GMapBuildingLayer).RotateAngle.ToString());
                                        xmlElement5.SetAttribute("FileNameExt", (buildingControl.GMapObject as GMapBuilding).FileNameExtOnly);
                                        // Both the custom icon name and the predefined icon name
                                        // are written, with IsUsePredefinedIconFile recording
                                        // which one applies.
                                        xmlElement5.SetAttribute("PredefinedIconFileNameExtOnly", (buildingControl.GMapObject as GMapBuilding).PredefinedIconFileNameExtOnly);
                                        xmlElement5.SetAttribute("IsUsePredefinedIconFile", (buildingControl.GMapObject as GMapBuilding).IsUsePredefinedIconFile.ToString());
                                        xmlElement5.SetAttribute("TextSize", (buildingControl.GMapObject as GMapBuilding).TextSize.ToString());
                                        xmlElement5.SetAttribute("TextColor", (buildingControl.GMapObject as GMapBuilding).TextColor.ToString());
                                        xmlElement5.SetAttribute("IsVisibleText", (buildingControl.GMapObject as GMapBuilding).IsVisibleText.ToString());
                                        xmlElement5.SetAttribute("TextAlign", (buildingControl.GMapObject as GMapBuilding).TextAlign.ToString());
                                        xmlElement2.AppendChild(xmlElement5);
                                    }
                                }

                                else if (gMapObjectControl.GMapObjectType == GMapObjectType.FavoritePoint)
                                {
                                    // Favorite points store only their label text and its style.
                                    // Their position is already covered by the common center and
                                    // bound attributes.
                                    FavoritePointControl favoritePointControl = gMapObjectControl as FavoritePointControl;
                                    if (favoritePointControl != null)
                                    {
                                        XmlElement xmlElement6 = xmlDoc.CreateElement("GMapFavoritePoint");

                                        xmlElement6.SetAttribute("Text", favoritePointControl.Text);
                                        xmlElement6.SetAttribute("TextSize", favoritePointControl.TextSize.ToString());
                                        xmlElement6.SetAttribute("TextColor", favoritePointControl.TextColor.ToString());
                                        xmlElement6.SetAttribute("IsVisibleText", favoritePointControl.IsVisibleText.ToString());
                                        xmlElement2.AppendChild(xmlElement6);
                                    }
                                }

                                // Appended after the type-specific child, which gives the nesting
                                // GMapControl, then GMapNormalLayer, then GMapObject, then the
                                // type element.
                                xmlElement.AppendChild(xmlElement2);
                            }
                        }
                    }
                }
            }

            // Reached after every layer has been processed, so the caller's false branch is never
            // taken from this method.
            return true;
        }

        /// <summary>
        /// Appends one GMapBuildingLayer element under the root per building layer. Each has a
        /// GMapFloorLayer child per floor, and each floor has GMapObject children built the same
        /// way as for normal layers. These elements follow all GMapNormalLayer elements because
        /// Save_Internal calls this helper second.
        /// </summary>
        private bool Save_Buildings(XmlDocument xmlDoc, XmlElement rootNode)
        {
            List<BuildingLayerControl> buildingLayerControlList = this.gmapContainerControl.BuildingLayerControlList;
            for (int i = 0; i < buildingLayerControlList.Count; i++)
            {
                BuildingLayerControl buildingLayerControl = buildingLayerControlList[i];
                // Null entries and layers whose model is not a GMapBuildingLayer are skipped
                // together with their floors.
                if (buildingLayerControl != null)
                {
                    GMapBuildingLayer gmapBuildingLayer = buildingLayerControl.GMapObject as GMapBuildingLayer;
                    if (gmapBuildingLayer != null)
                    {
                        XmlElement xmlElement = xmlDoc.CreateElement("GMapBuildingLayer");
                        xmlElement.SetAttribute("ID", buildingLayerControl.GMapObject.ID);
                        xmlElement.SetAttribute("Name", buildingLayerControl.GMapObject.Name);
                        xmlElement.SetAttribute("ParentID", buildingLayerControl.GMapObject.ParentID);
                        xmlElement.SetAttribute("ObjectType", buildingLayerControl.GMapObject.ObjectType.ToString());
                        xmlElement.SetAttribute("IsVisible", gmapBuildingLayer.IsVisible.ToString());
                        // The building layer's center and bound come from the control, while the
                        // floors below read theirs from the floor model.
                        xmlElement.SetAttribute("CenterLat", buildingLayerControl.CenterLatLng.Lat.ToString());
                        xmlElement.SetAttribute("CenterLng", buildingLayerControl.CenterLatLng.Lng.ToString());
                        xmlElement.SetAttribute("BoundLat", buildingLayerControl.BoundLatLng.Lat.ToString());
                        xmlElement.SetAttribute("BoundLng", buildingLayerControl.BoundLatLng.Lng.ToString());
                        // Written together with the building's LinkedBuildingLayerControlID in
                        // Save_Layers so that both sides of the link can be matched by ID.
                        xmlElement.SetAttribute("LinkedBuildingControlID", gmapBuildingLayer.LinkedBuildingControlID);
                        // This is the same RotateAngle that Save_Layers copies onto each linked
                        // building object, so the value appears in both places.
                        xmlElement.SetAttribute("RotateAngle", gmapBuildingLayer.RotateAngle.ToString());
                        xmlElement.SetAttribute("Description", buildingLayerControl.Description);
                        rootNode.AppendChild(xmlElement);

                        // Floors are written in the order returned by the building layer control.
                        List<FloorLayerControl> floorControlList = buildingLayerControl.GetFloorControlList();
                        for (int j = 0; j < floorControlList.Count; j++)
                        {
                            FloorLayerControl floorLayerControl = floorControlList[j];
                            if (floorLayerControl != null)
                            {
                                GMapFloorLayer gmapFloorLayer = floorLayerControl.GMapObject as GMapFloorLayer;
                                if (gmapFloorLayer != null)
                                {
                                    XmlElement xmlElement2 = xmlDoc.CreateElement("GMapFloorLayer");
                                    xmlElement2.SetAttribute("ID", floorLayerControl.GMapObject.ID);
                                    xmlElement2.SetAttribute("Name", floorLayerControl.GMapObject.Name);
                                    xmlElement2.SetAttribute("ParentID", floorLayerControl.GMapObject.ParentID);
                                    xmlElement2.SetAttribute("ObjectType", floorLayerControl.GMapObject.ObjectType.ToString());
                                    xmlElement2.SetAttribute("IsVisible", gmapFloorLayer.IsVisible.ToString());
                                    // Floor center and bound are read from the GMapFloorLayer
                                    // model rather than from the floor control.
                                    xmlElement2.SetAttribute("CenterLat", gmapFloorLayer.CenterLatLng.Lat.ToString());
                                    xmlElement2.SetAttribute("CenterLng", gmapFloorLayer.CenterLatLng.Lng.ToString());
                                    xmlElement2.SetAttribute("BoundLat", gmapFloorLayer.BoundLatLng.Lat.ToString());
                                    xmlElement2.SetAttribute("BoundLng", gmapFloorLayer.BoundLatLng.Lng.ToString());
                                    // Only the background image's file name with extension is
                                    // stored, plus its own rotation, separate from the building
                                    // layer's RotateAngle.
                                    xmlElement2.SetAttribute("BackImageFileNameExtOnly", gmapFloorLayer.BackImageFileNameExtOnly);
                                    xmlElement2.SetAttribute("BackImageRotateAngle", gmapFloorLayer.BackImageRotateAngle.ToString());
                                    xmlElement2.SetAttribute("Description", floorLayerControl.Description);
                                    // Exactly one True is expected per building only if the floor
                                    // controls keep that rule; this method just copies each
                                    // floor's flag.
                                    xmlElement2.SetAttribute("IsDefaultFloor", floorLayerControl.m_bIsDefaultFloor.ToString());
                                    xmlElement.AppendChild(xmlElement2);

                                    // Unlike Save_Layers, objects on a floor are serialized
                                    // straight from the floor's list, with no second lookup by ID.
                                    List<GMapObjectControl> allChildGMapObjectControl = floorLayerControl.GetAllChildGMapObjectControl();
                                    for (int k = 0; k < allChildGMapObjectControl.Count; k++)
                                    {
                                        GMapObjectControl gMapObjectControl = allChildGMapObjectControl[k];
                                        GMapObject gmapObject = gMapObjectControl.GMapObject;
                                        if (gmapObject != null &&
                                            gMapObjectControl != null)
                                        {
                                            // The common attributes match the normal layer case,
                                            // so one loader can read GMapObject elements from both
                                            // places.
                                            XmlElement xmlElement3 = xmlDoc.CreateElement("GMapObject");
                                            xmlElement3.SetAttribute("ID", gmapObject.ID);
                                            xmlElement3.SetAttribute("Name", gmapObject.Name);
                                            xmlElement3.SetAttribute("ParentID", gmapObject.ParentID);
                                            xmlElement3.SetAttribute("ObjectType", gmapObject.ObjectType.ToString());
                                            xmlElement3.SetAttribute("CenterLat", gMapObjectControl.CenterLatLng.Lat.ToString());
                                            xmlElement3.SetAttribute("CenterLng", gMapObjectControl.CenterLatLng.Lng.ToString());
                                            xmlElement3.SetAttribute("BoundLat", gMapObjectControl.BoundLatLng.Lat.ToString());
                                            xmlElement3.SetAttribute("BoundLng", gMapObjectControl.BoundLatLng.Lng.ToString());
                                            xmlElement3.SetAttribute("IsSelected", gMapObjectControl.IsSelected.ToString());
                                            xmlElement3.SetAttribute("Description", gMapObjectControl.Description);

                                            if (gMapObjectControl.GMapObject is GMapUIObject)
                                            {
                                                GMapUIObject gMapUIObject = gMapObjectControl.GMapObject as GMapUIObject;
                                                // As with normal layers, IsLocked is written as the
                                                // literal True for every UI object.
                                                xmlElement3.SetAttribute("IsLocked", true.ToString());
                                                xmlElement3.SetAttribute("IsVisible", gMapUIObject.IsVisible.ToString());
                                                xmlElement3.SetAttribute("IsPinned", gMapUIObject.IsPinned.ToString());
                                                xmlElement3.SetAttribute("PinnedWidth", gMapUIObject.PinnedWidth.ToString());
                                                xmlElement3.SetAttribute("PinnedHeight", gMapUIObject.PinnedHeight.ToString());
                                                xmlElement3.SetAttribute("ObjectX", gMapUIObject.ObjectX.ToString());
                                                xmlElement3.SetAttribute("ObjectY", gMapUIObject.ObjectY.ToString());
                                                xmlElement3.SetAttribute("ObjectWidth", gMapUIObject.ObjectWidth.ToString());
                                                xmlElement3.SetAttribute("ObjectHeight", gMapUIObject.ObjectHeight.ToString());
                                            }

                                            // This chain has no Building branch, so an object of
                                            // type Building on a floor receives only the common
                                            // and UI attributes.
                                            if (gMapObjectControl.GMapObjectType == GMapObjectType.Camera)
                                            {
                                                CameraIconControl cameraIconControl = gMapObjectControl as CameraIconControl;
                                                if (cameraIconControl != null)
                                                {
                                                    XmlElement xmlElement4 = xmlDoc.CreateElement("GMapCamera");
                                                    // Unset attached Canvas positions come back as NaN
                                                    // and are stored as the text NaN.
                                                    double num = Canvas.GetLeft(cameraIconControl.xEllipseAngle);
                                                    double num2 = Canvas.GetTop(cameraIconControl.xEllipseAngle);

                                                    xmlElement4.SetAttribute("IsSetAngleOfView", (cameraIconControl.GMapObject as GMapCamera).IsSetAngleOfView.ToString());
                                                    xmlElement4.SetAttribute("AngleEllipseLeft", num.ToString());
                                                    xmlElement4.SetAttribute("AngleEllipseTop", num2.ToString());
                                                    xmlElement4.SetAttribute("AngleOfView", cameraIconControl.AngleOfView.ToString());
                                                    // As with normal layers, the offsets come from the
                                                    // linked camera view control's model, not from the
                                                    // icon's model.
                                                    xmlElement4.SetAttribute("DistanceXFromIcon", (cameraIconControl.CameraViewControl.GMapObject as GMapCamera).DistanceXFromIcon.ToString());
                                                    xmlElement4.SetAttribute("DistanceYFromIcon", (cameraIconControl.CameraViewControl.GMapObject as GMapCamera).DistanceYFromIcon.ToString());
                                                    xmlElement4.SetAttribute("IsVisibleCameraView", (cameraIconControl.GMapObject as GMapCamera).IsVisibleCameraView.ToString());
                                                    xmlElement3.AppendChild(xmlElement4);
                                                }
                                            }
                                            else if (gMapObjectControl.GMapObjectType == GMapObjectType.Icon)
                                            {
                                                IconControl iconControl = gMapObjectControl as IconControl;
                                                if (iconControl != null)
                                                {
                                                    XmlElement xmlElement4 = xmlDoc.CreateElement("GMapIcon");
                                                    // Stores only the icon file's name with its
                                                    // extension.
                                                    xmlElement4.SetAttribute("FileNameExt", iconControl.FileNameExtOnly);
                                                    xmlElement4.SetAttribute("Text", iconControl.Text);
                                                    xmlElement4.SetAttribute("TextSize", iconControl.TextSize.ToString());
                                                    xmlElement4.SetAttribute("TextColor", iconControl.TextColor.ToString());
                                                    xmlElement4.SetAttribute("IsVisibleText", iconControl.IsVisibleText.ToString());
                                                    xmlElement4.SetAttribute("TextAlign", iconControl.TextAlign.ToString());
                                                    xmlElement3.AppendChild(xmlElement4);
                                                }
                                            }
                                            else if (gMapObjectControl.GMapObjectType == GMapObjectType.Polygon)
                                            {
                                                PolygonControl polygonControl = gMapObjectControl as PolygonControl;
                                                if (polygonControl != null)
                                                {
                                                    XmlElement xmlElement5 = xmlDoc.CreateElement("GMapPolygon");
                                                    xmlElement5.SetAttribute("LineThicknessMiter", polygonControl.LineThicknessMiter.ToString());
                                                    xmlElement5.SetAttribute("LineColor", polygonControl.LineColor.ToString());

                                                    // Vertices are written in list order, one Point per
                                                    // vertex. For example, a triangle yields three Point
                                                    // children.
                                                    for (int l = 0; l < (polygonControl.GMapObject as GMapPolygon).PointLatLngList.Count; l++)
                                                    {
                                                        XmlElement xmlElement6 = xmlDoc.CreateElement("Point");
                                                        xmlElement6.SetAttribute("Lat", (polygonControl.GMapObject as GMapPolygon).PointLatLngList[l].Lat.ToString());
                                                        xmlElement6.SetAttribute("Lng", (polygonControl.GMapObject as GMapPolygon).PointLatLngList[l].Lng.ToString());
                                                        xmlElement5.AppendChild(xmlElement6);
                                                    }

                                                    xmlElement3.AppendChild(xmlElement5);
                                                }
                                            }

                                            else if (gMapObjectControl.GMapObjectType == GMapObjectType.FavoritePoint)
                                            {
                                                FavoritePointControl favoritePointControl = gMapObjectControl as FavoritePointControl;
                                                if (favoritePointControl != null)
                                                {
                                                    // Only the label and its style are stored here. The
                                                    // position is already covered by the common
                                                    // attributes.
                                                    XmlElement xmlElement4 = xmlDoc.CreateElement("GMapFavoritePoint");

                                                    xmlElement4.SetAttribute("Text", favoritePointControl.Text);
                                                    xmlElement4.SetAttribute("TextSize", favoritePointControl.TextSize.ToString());
                                                    xmlElement4.SetAttribute("TextColor", favoritePointControl.TextColor.ToString());
                                                    xmlElement4.SetAttribute("IsVisibleText", favoritePointControl.IsVisibleText.ToString());
                                                    xmlElement3.AppendChild(xmlElement4);
                                                }
                                            }

                                            // Appending the object under its floor gives the
                                            // nesting GMapControl, then GMapBuildingLayer, then
                                            // GMapFloorLayer, then GMapObject.
                                            xmlElement2.AppendChild(xmlElement3);
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }

            // As in Save_Layers, the only way this method signals failure is by throwing.
            return true;
        }

        /// <summary>
        /// Builds the whole map document in memory and writes it to filePath only once both helpers
        /// have finished. An exception at any point therefore leaves an existing file at that path
        /// untouched.
        /// </summary>
        private bool Save_Internal(string filePath)
        {
            XmlDocument xmlDoc;
            XmlDeclaration declaration;
            XmlElement rootNode;
            try
            {
                xmlDoc = new XmlDocument();

                declaration = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
                rootNode = xmlDoc.CreateElement("GMapControl");

                // XmlDeclaration는 꼭 DocumentElement 앞에 추가해야한다.
                xmlDoc.InsertBefore(declaration, xmlDoc.DocumentElement);

                // Records the live viewport, meaning the center, the current zoom and the allowed
                // zoom range, so a reload can restore what the user was looking at.
                rootNode.SetAttribute("GMapCenterLat", gmapControl.Position.Lat.ToString());
                rootNode.SetAttribute("GMapCenterLng", gmapControl.Position.Lng.ToString());
                rootNode.SetAttribute("MaxZoom", gmapControl.MaxZoom.ToString());
                rootNode.SetAttribute("MinZoom", gmapControl.MinZoom.ToString());
                rootNode.SetAttribute("Zoom", gmapControl.Zoom.ToString());

                // The root is attached before the helpers run. The helpers append to it in order,
                // so normal layers come before building layers in the file.
                xmlDoc.AppendChild(rootNode);

                // Each helper's exceptions fall into the catch below. In that case the file is
                // never written, and the method returns false after showing the message.
                if (!Save_Layers(xmlDoc, rootNode))
                {
                    return false;
                }

                if (!Save_Buildings(xmlDoc, rootNode))
                {
                    return false;
                }

                //Object 저장
                xmlDoc.Save(filePath);
                // Only drops the local reference; the document has already been saved to disk.
                xmlDoc = null;
            }
            catch (Exception ex)
            {
                // Shows the exception text, then reports failure to Save, which still goes on to
                // write the notice file.
                MessageBox.Show(ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same document shape as Save_Internal, but the viewport comes from the GMapConstSet
        /// defaults and no layers are added, giving a blank map file a loader can still read.
        /// </summary>
        private bool SaveEmpty_Internal(string filePath)
        {
            XmlDocument xmlDoc;
            XmlDeclaration declaration;
            XmlElement rootNode;
            try
            {
                xmlDoc = new XmlDocument();

                declaration = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
                rootNode = xmlDoc.CreateElement("GMapControl");

                // XmlDeclaration는 꼭 DocumentElement 앞에 추가해야한다.
                xmlDoc.InsertBefore(declaration, xmlDoc.DocumentElement);

                // Default coordinates and zoom values are formatted with ToString, the same way
                // Save_Internal formats the live values, so both kinds of file share one format.
                rootNode.SetAttribute("GMapCenterLat", GMapConstSet.DefaultCenterLat.ToString());
                rootNode.SetAttribute("GMapCenterLng", GMapConstSet.DefaultCenterLng.ToString());
                rootNode.SetAttribute("MaxZoom", GMapConstSet.DefaultMaxZoom.ToString());
                rootNode.SetAttribute("MinZoom", GMapConstSet.DefaultMinZoom.ToString());
                rootNode.SetAttribute("Zoom", GMapConstSet.DefaultZoom.ToString());

                //Object 저장
                xmlDoc.AppendChild(rootNode);
                // XmlDocument.Save creates the file or overwrites it, so pointing this at an
                // existing map file replaces all its layers with an empty map.
                xmlDoc.Save(filePath);
                xmlDoc = null;
            }
            catch (Exception ex)
            {
                // Failures such as an invalid path or an access error are shown to the user and
                // reported as false instead of being thrown.
                MessageBox.Show(ex.ToString());
                return false;
            }

            return true;
        }
    }
}
