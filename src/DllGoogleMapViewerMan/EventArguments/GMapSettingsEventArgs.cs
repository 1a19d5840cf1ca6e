/*
 * Groups several small settings event payloads: one wraps a GMapBuilding, one a GMapBuildingLayer,
 * one a license key string, and one names a building-layer control action. Each stores its
 * constructor argument in a public field that handlers can overwrite.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DllGoogleMapViewerMan.Model;
using DllGoogleMapViewerMan.Model.Layers;

namespace DllGoogleMapViewerMan.EventArguments
{
    public class GMapBuildingEventArgs : EventArgs
    {
        public GMapBuilding GMapBuilding;

        public GMapBuildingEventArgs(GMapBuilding gmapBuilding)
        {
            this.GMapBuilding = gmapBuilding;
        }
    }
    public class GMapBuildingLayerEventArgs : EventArgs
    {
        public GMapBuildingLayer GMapBuildingLayer;

        public GMapBuildingLayerEventArgs(GMapBuildingLayer gmapBuildingLayer)
        {
            this.GMapBuildingLayer = gmapBuildingLayer;
        }
    }

    public class GMapLicenseKeyChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The constructor replaces this empty-string initialiser, so a null key argument ends up
        /// stored as null.
        /// </summary>
        public string LicenseKey = string.Empty;

        public GMapLicenseKeyChangedEventArgs(string licenseKey)
        {
            this.LicenseKey = licenseKey;
        }
    }

    // 건물 회전, 이동, 리사이즈 등의 UI 이벤트 처리를 위해 전달되는 이벤트 아규먼트
    // 건물 배치 설정(기획안 - 건물 배치 컨트롤바)
    public class GMapBuildingLayerControlStatusChangeEventArgs : EventArgs
    {
        // 처리 이벤트 타입
        public enum STATUS_CHANGE_TYPE
        {
            /// <summary>
            /// NONE is the value of m_nType only until the constructor assigns the requested
            /// action.
            /// </summary>
            NONE,

            // 회전
            ROTATE,
            // 이동 종료
            END_MOVE,
            // 리사이즈(강제)
            FORCE_RESIZE,
        };

        // 처리 이벤트 타입
        public STATUS_CHANGE_TYPE m_nType = STATUS_CHANGE_TYPE.NONE;

        // 생성자.
        public GMapBuildingLayerControlStatusChangeEventArgs(STATUS_CHANGE_TYPE nType)
        {
            this.m_nType = nType;
        }
    }
}
