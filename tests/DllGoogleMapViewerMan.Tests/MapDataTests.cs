using System.IO;
using CommonLib;
using CommonLib.Control;
using DllGoogleMapViewerMan.Common;
using Xunit;

namespace DllGoogleMapViewerMan.Tests
{
    public class MapDataTests
    {
        // LoadMap asks the host for the map's CAB: one file item naming the application's GoogleMap folder, which
        // is made ready and rid of the old CAB, so that a CAB found there afterwards is the one just received.
        [Theory]
        [InlineData(GMapApplicationType.Console, @"\Console\GoogleMap")]
        [InlineData(GMapApplicationType.ConfigurationManager, @"\ConfigurationManager\GoogleMap")]
        public void DownloadRequestNamesTheCabAndRemovesTheOldOne(GMapApplicationType type, string folder)
        {
            // GetDBPath is relative, so the module's files land in this throwaway directory.
            using (new ScratchFolder())
            {
                string location = CommUtil.GetDBPath() + folder;
                Directory.CreateDirectory(location);
                // An old CAB is planted first, so the last assertion proves that building the
                // request deletes it.
                File.WriteAllText(location + "\\GoogleMapData.cab", "old");

                RequestObj request = new GoogleMapFileManagemenet().Get_ReqFileDownload(type);

                Assert.Equal(REQ_TYPE.REQ_FILE_DOWNLOAD, request.m_nCommand);
                // The request must hold exactly one FileManageCtrl with exactly one file item.
                FileManageCtrl.FileItem item = Assert.Single(Assert.IsType<FileManageCtrl>(Assert.Single(request.m_lstData)).m_lstFile);
                Assert.Equal(location, item.m_strFilePath);
                Assert.Equal("GoogleMapData.cab", item.m_strFileName);
                Assert.False(File.Exists(location + "\\GoogleMapData.cab"));
            }
        }

        // Saving the map (ConfigurationManager) packs its data folder into the CAB and asks to upload it under the
        // index the host gave; the console unpacks that CAB into its data folder.
        [Fact]
        public void UploadPacksTheDataFolderAndUnpackingRestoresIt()
        {
            using (new ScratchFolder())
            {
                string location = CommUtil.GetDBPath() + @"\ConfigurationManager\GoogleMap";
                string data = Path.Combine(location + @"\data", "Resources");
                Directory.CreateDirectory(data);
                File.WriteAllText(Path.Combine(location + @"\data", "GMapControl.xml"), "<GMapControl Zoom=\"16\"/>");
                File.WriteAllText(Path.Combine(data, "floor.png"), "png");

                GoogleMapFileManagemenet files = new GoogleMapFileManagemenet();
                // m_nGoogleCapIndex is static, so it is reset before and after; otherwise 42 would
                // leak into other tests.
                GoogleMapFileIndex.m_nGoogleCapIndex = 0;
                RequestObj answer = new RequestObj(REQ_TYPE.REQ_FILE_DOWNLOAD);
                answer.m_lstData.Add(new FileManageCtrl { m_lstFile = { new FileManageCtrl.FileItem { m_nIndex = 42 } } });
                // The host's answer to the download carries index 42, which the upload must reuse.
                files.OnResponse(answer);

                RequestObj request = files.Get_ReqFileUpload();

                Assert.Equal(REQ_TYPE.REQ_FILE_UPLOAD, request.m_nCommand);
                FileManageCtrl.FileItem item = Assert.Single(Assert.IsType<FileManageCtrl>(Assert.Single(request.m_lstData)).m_lstFile);
                // m_nIndex is unsigned, hence 42u.
                Assert.Equal(42u, item.m_nIndex);
                string cab = item.m_strFilePath + "\\" + item.m_strFileName;
                Assert.True(File.Exists(cab));

                // The CAB must bring back the folder layout, including the Resources subfolder,
                // under the relative "extracted" folder.
                Assert.True(files.ExtractFiles(cab, "extracted"));
                Assert.Equal("<GMapControl Zoom=\"16\"/>", File.ReadAllText(Path.Combine("extracted", "GMapControl.xml")));
                Assert.Equal("png", File.ReadAllText(Path.Combine("extracted", "Resources", "floor.png")));
                GoogleMapFileIndex.m_nGoogleCapIndex = 0;
            }
        }

        // Nothing to pack gives no request; a damaged CAB is reported, so LoadMap falls back to the favourites.
        [Fact]
        public void MissingDataOrDamagedCabIsReported()
        {
            using (new ScratchFolder())
            {
                Directory.CreateDirectory(CommUtil.GetDBPath() + @"\ConfigurationManager\GoogleMap");
                GoogleMapFileManagemenet files = new GoogleMapFileManagemenet();
                // The GoogleMap folder exists but has no data folder, so there is nothing to pack
                // and the result is null.
                Assert.Null(files.Get_ReqFileUpload());

                // This is plain text, not a CAB; ExtractFiles reports false rather than throwing.
                File.WriteAllText("damaged.cab", "not a cab");
                Assert.False(files.ExtractFiles("damaged.cab", "extracted"));
            }
        }
    }
}
