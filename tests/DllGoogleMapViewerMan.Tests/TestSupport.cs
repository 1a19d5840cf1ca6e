using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

// The module's files live under CommUtil.GetDBPath(), which under Mono is relative to the working directory
// (CommonDocuments is ""), and the WinForms dialogs run modal loops: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DllGoogleMapViewerMan.Tests
{
    /// <summary>Runs a test in a fresh working directory of its own, removed afterwards.</summary>
    public sealed class ScratchFolder : IDisposable
    {
        private readonly string previous = Environment.CurrentDirectory;
        public readonly string Root = Path.Combine(Path.GetTempPath(), "gmapviewer-tests-" + Guid.NewGuid().ToString("N"));

        public ScratchFolder()
        {
            // A rooted data path would make the module write outside Root, into a real folder.
            Assert.False(Path.IsPathRooted(CommonLib.CommUtil.GetDBPath()), "the module's files would land outside the scratch folder");
            Directory.CreateDirectory(Root);
            Environment.CurrentDirectory = Root;
        }

        /// <summary>
        /// FileStream takes the code's "\" as plain characters on Linux, but XmlDocument.Load(path) reads the path
        /// as a URI, in which Mono turns them into "/": links that second view of the path to the file the code writes.
        /// </summary>
        public static void LinkUriView(string codePath)
        {
            string written = Path.GetFullPath(codePath);
            string read = new System.Xml.XmlUrlResolver().ResolveUri(null, codePath).LocalPath;
            // On Windows, or where both views of the path agree, no link is needed.
            if (Path.DirectorySeparatorChar != '/' || read == written) return;
            Directory.CreateDirectory(Path.GetDirectoryName(read));
            // libc's symlink returns 0 on success and -1 on failure.
            Assert.Equal(0, symlink(written, read));
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int symlink(string target, string linkPath);

        public void Dispose()
        {
            Environment.CurrentDirectory = previous;
            Directory.Delete(Root, true);
        }
    }

    internal static class Ui
    {
        public static T Field<T>(object owner, string name)
        {
            // This reaches the form's private controls by field name. A misspelt name gives null
            // from GetField and then a NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(owner);
        }

        /// <summary>Clicks a control through its Click event, as the user does.</summary>
        public static void Click(Control control)
        {
            // OnClick is protected; invoking it raises Click, so the handlers run without a mouse.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Shows the dialog modally, as the module does, runs the user's part once it is shown, and closes it
        /// if the user's part left it open. Message boxes opened meanwhile are closed and counted.
        /// </summary>
        public static DialogResult ShowDialog(Form dialog, Action<Func<int>> user)
        {
            Exception failure = null;
            int messages = 0;
            // A WinForms timer ticks on the UI thread, including inside a message box's modal
            // loop, so it can close the box.
            Timer closer = new Timer { Interval = 50 };
            closer.Tick += (s, e) =>
            {
                // ToList takes a snapshot because closing forms changes OpenForms while it is
                // being enumerated.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != dialog).ToList())
                {
                    messages++;
                    f.Close();
                }
            };
            dialog.Shown += (s, e) =>
            {
                closer.Start();
                // An assertion failing here would be thrown inside the message loop, so it is kept
                // and rethrown after ShowDialog returns.
                try { user(() => messages); }
                catch (Exception ex) { failure = ex; }
                closer.Stop();
                // A dialog that the user part left open is closed here, which gives
                // DialogResult.Cancel.
                if (dialog.Visible) dialog.Close();
            };
            DialogResult result = dialog.ShowDialog();
            closer.Dispose();
            // The assertion's exception is kept as the inner exception.
            if (failure != null) throw new Exception("inside the dialog", failure);
            return result;
        }
    }
}
