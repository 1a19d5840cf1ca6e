using System.IO;
using CommonLib;
using Xunit;

namespace DllGoogleMapViewerMan.Tests
{
    public class SettingsTests
    {
        // The code's own folder string (its "\" are plain file-name characters on Linux).
        private static string Folder { get { return CommUtil.GetDBPath() + @"\Console\GoogleMap\"; } }

        private static ScratchFolder Scratch()
        {
            ScratchFolder scratch = new ScratchFolder();
            // Both files are read through XmlDocument.Load, so each gets a link from its URI view
            // to the file FileStream writes.
            ScratchFolder.LinkUriView(Folder + "\\GoogleSeq.xml");
            ScratchFolder.LinkUriView(Folder + "\\GoogleInterval.xml");
            return scratch;
        }

        // The sequence tour (BtnSequence_Click) reads the favourites' files and the period that were saved.
        [Fact]
        public void SequenceSettingsReadBackWhatWasSaved()
        {
            using (Scratch())
            {
                GoogleMapCommonLib.SaveGoogleSeqXml(new GoogleSequence { lstFileList = new[] { "a.xml", "b.xml" }, nSeqTime = 7 });

                GoogleSequence read = GoogleMapCommonLib.LoadGoogleSeqXML();

                Assert.Equal(new[] { "a.xml", "b.xml" }, read.lstFileList);
                Assert.Equal(7, read.nSeqTime);
            }
        }

        // No file saved yet: an empty sequence, no exception.
        [Fact]
        public void SequenceWithoutAFileIsEmpty()
        {
            using (Scratch())
            {
                // The folder exists but holds no file, so the load meets a missing file and not a
                // missing folder.
                Directory.CreateDirectory(Folder);

                GoogleSequence read = GoogleMapCommonLib.LoadGoogleSeqXML();

                Assert.Null(read.lstFileList);
                Assert.Equal(0, read.nSeqTime);
            }
        }

        // The moving-event interval reads back what was saved.
        [Fact]
        public void EventIntervalReadsBackWhatWasSaved()
        {
            using (Scratch())
            {
                GoogleMapCommonLib.SaveMovingEventInterval(12);

                Assert.Equal(12, GoogleMapCommonLib.LoadMovingEventInterval().nIntervalTime);
            }
        }

        // A missing or unreadable interval file gives 5 seconds, and 5 is written for the next time.
        [Theory]
        [InlineData(null)]
        [InlineData("<GoogleMoveEventInterval><nIntervalTime>")]
        public void EventIntervalFallsBackToFiveAndRewritesTheFile(string content)
        {
            using (Scratch())
            {
                Directory.CreateDirectory(Folder);
                string file = Folder + "\\GoogleInterval.xml";
                // null leaves no file at all; the other case is XML cut off inside an element.
                if (content != null) File.WriteAllText(file, content);

                Assert.Equal(5, GoogleMapCommonLib.LoadMovingEventInterval().nIntervalTime);
                // The fallback of 5 is written back, so the next load reads it from the file.
                Assert.Contains("<nIntervalTime>5</nIntervalTime>", File.ReadAllText(file));
            }
        }
    }
}
