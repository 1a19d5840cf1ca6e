/*
 * Builds file-transfer requests for the map data archive and packs and unpacks it.
 * Get_ReqFileDownload builds a download request into a per-application folder. OnResponse stores
 * the file index from the reply in the static GoogleMapFileIndex. Get_ReqFileUpload compresses the
 * ConfigurationManager data folder into the archive and tags it with that index, so a response
 * must arrive before the upload for the index to be anything but 0. Compression and extraction
 * share one static key.
 */
using System;
using System.IO;
using DllGoogleMapViewerMan.Common;
using CommonLib;
using CommonLib.Control;
using System.Windows.Forms;

namespace DllGoogleMapViewerMan
{
    /// <summary>
    /// Static indices shared by every instance; m_nGoogleCapIndex stays 0 until OnResponse stores
    /// the first index it receives.
    /// </summary>
    public static class GoogleMapFileIndex
    {
        public static uint m_nGoogleCapIndex = 0; // cab
        public static int m_nXmlKeyDocIndex = 0;   // xml key doc
    }

    public class GoogleMapFileManagemenet
    {
        public readonly string m_strGoogleCapFileName = "GoogleMapData.cab";
        public readonly string m_strXmlKeyDocFileName = "GoogleKeyDoc.xml"; 

        private static string m_strCabKey = "CAB_ENCRYPTION_KEY_PLACEHOLDER";
        
        public string m_strGMapControlXml = "GMapControl.xml";

        public string m_strKeyVersion = ""; // GMAP Keyfile 버전 정보

        /// <summary>
        /// Builds a REQ_FILE_DOWNLOAD request for GoogleMapData.cab, creating the target folder and
        /// deleting any old local copy first. Only Console and ConfigurationManager set a folder
        /// under the DB path.
        /// </summary>
        public RequestObj Get_ReqFileDownload(GMapApplicationType type)
        {
            RequestObj reqFileMng = new RequestObj(REQ_TYPE.REQ_FILE_DOWNLOAD);

            string strDownLoadLocation = "";

            if (type == GMapApplicationType.Console)
            {
                strDownLoadLocation = CommUtil.GetDBPath() + @"\Console\GoogleMap";
            }
            else if (type == GMapApplicationType.ConfigurationManager)
            {
                strDownLoadLocation = CommUtil.GetDBPath() + @"\ConfigurationManager\GoogleMap";
            }

            if (!Directory.Exists(strDownLoadLocation))
            {
                Directory.CreateDirectory(strDownLoadLocation);
            }
            
            if (File.Exists(strDownLoadLocation + "\\" + m_strGoogleCapFileName))
            {
                File.Delete(strDownLoadLocation + "\\" + m_strGoogleCapFileName);
            }

            CommonLib.Control.FileManageCtrl.FileItem item = new CommonLib.Control.FileManageCtrl.FileItem();
            item.m_strFilePath = strDownLoadLocation;
            item.m_strFileName = m_strGoogleCapFileName;

            CommonLib.Control.FileManageCtrl fileObj = new CommonLib.Control.FileManageCtrl();
            fileObj.m_lstFile.Add(item);

            reqFileMng.m_lstData.Add(fileObj);

            return reqFileMng;
        }

        /// <summary>
        /// Takes the first data entry as a FileManageCtrl and stores the index of its first file.
        /// It does so only while the stored uint index is still 0, so later responses do not change
        /// it. An entry of any other type is ignored.
        /// </summary>
        public void OnResponse(RequestObj ResObj)
        {
            FileManageCtrl stFileManagement = ResObj.m_lstData[0] as FileManageCtrl;
            if (stFileManagement == null)
            {
                return;
            }

            if (GoogleMapFileIndex.m_nGoogleCapIndex <= 0)
            {
                GoogleMapFileIndex.m_nGoogleCapIndex = stFileManagement.m_lstFile[0].m_nIndex;
            }
        }

        /// <summary>
        /// Deletes any previous archive, packs the data subfolder into GoogleMapData.cab, and
        /// returns a REQ_FILE_UPLOAD request for it. It returns null when compression fails, so
        /// callers must check the result.
        /// </summary>
        public RequestObj Get_ReqFileUpload()
        {
            RequestObj reqFileMng = new RequestObj(REQ_TYPE.REQ_FILE_UPLOAD);

            string strUploadLocation = CommUtil.GetDBPath() + @"\ConfigurationManager\GoogleMap";

            if (File.Exists(strUploadLocation + "\\" + m_strGoogleCapFileName))
            {
                File.Delete(strUploadLocation + "\\" + m_strGoogleCapFileName);
            }

            if (false == CompressFiles(strUploadLocation + @"\data", strUploadLocation + "\\" + m_strGoogleCapFileName))
            {
                return null;
            }

            CommonLib.Control.FileManageCtrl.FileItem item = new CommonLib.Control.FileManageCtrl.FileItem();
            item.m_strFilePath = strUploadLocation;
            item.m_strFileName = m_strGoogleCapFileName;

            // Console에서 받은 고유 ID값 넣어줌
            item.m_nIndex = GoogleMapFileIndex.m_nGoogleCapIndex;

            CommonLib.Control.FileManageCtrl fileObj = new CommonLib.Control.FileManageCtrl();
            fileObj.m_lstFile.Add(item);

            reqFileMng.m_lstData.Add(fileObj);

            return reqFileMng;
        }
        
        /// <summary>
        /// Deletes the GMapConstSet.GMapDataPath folder recursively and ignores every error,
        /// including a missing folder.
        /// </summary>
        public void ClearDirectory()
        {
            string strLocation = GMapConstSet.GMapDataPath;
            
            try
            {
                Directory.Delete(strLocation, true);
            }
            catch { }
        }
        
        public bool IsSameVersion()
        {
            return false;
        }

        /// <summary>
        /// Sets the shared encryption key, deletes any existing target, and packs strLocation into
        /// strTargetFileName. Any exception, including one from a missing source folder, returns
        /// false.
        /// </summary>
        public bool CompressFiles(string strLocation, string strTargetFileName)
        {
            CabLib.Compress cabCompress = new CabLib.Compress();

            try
            {
                cabCompress.SetEncryptionKey(m_strCabKey);
                File.Delete(strTargetFileName);
                cabCompress.CompressFolder(strLocation, strTargetFileName, "", true, int.MaxValue);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Unpacks strSourceFile into strTargetLocation with the same key CompressFiles uses; any
        /// exception returns false.
        /// </summary>
        public bool ExtractFiles(String strSourceFile, String strTargetLocation)
        {
            try
            {
                CabLib.Extract cabExtract = new CabLib.Extract();
                cabExtract.SetDecryptionKey(m_strCabKey);
                cabExtract.ExtractFile(strSourceFile, strTargetLocation);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
