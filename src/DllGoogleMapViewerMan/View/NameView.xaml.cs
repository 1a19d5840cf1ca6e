/*
 * Modal name prompt: shows localized labels and, once the dialog closes, gives the typed text
 * through TextName.
 */
using System.Windows;

namespace DllGoogleMapViewerMan.View
{
    /// <summary>
    /// NameView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class NameView : Window
    {
        public string TextName
        {
            get { return xTextBoxName.Text; }
        }

        public NameView()
        {
            InitializeComponent();

            CommonLib.Language commonLanguage = CommonLib.Language.GetInstance();
            xTextBlockName.Text = commonLanguage.GetText("IDS_CMS_NAME").ToString();
            xButtonOK.Content = commonLanguage.GetText("IDS_CMS_CONFIRM");
            xButtonCancel.Content = commonLanguage.GetText("IDS_CMS_CANCEL");
        }

        public void SetTitle(string title)
        {
            this.Title = title;
        }

        private void xButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // When the window was opened with ShowDialog, setting DialogResult to true closes it
            // and makes ShowDialog return true.
            this.DialogResult = true;
        }
    }
}
