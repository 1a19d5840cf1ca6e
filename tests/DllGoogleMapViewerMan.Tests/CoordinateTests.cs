using System.Globalization;
using System.Windows.Forms;
using Xunit;

namespace DllGoogleMapViewerMan.Tests
{
    public class CoordinateTests
    {
        // Adding a spot by position (FavoriteAdd): the form shows the map centre in degrees-minutes-seconds with
        // the hemispheres, the user edits it, and the caller reads decimal degrees back.
        [Fact]
        public void SpotPositionEditedInDmsComesBackInDecimalDegrees()
        {
            using (GoogleModifyForm form = new GoogleModifyForm(null))
            {
                form.SetStyle(GoogleModifyForm.GoogleModifyFormStyle.LATLNG);
                form.SetName("");
                // -37.5 is 37° 30' 0" south and 122.25 is 122° 15' 0" east, which the next
                // assertions expect to see in the boxes.
                form.SetLatLng(-37.5, 122.25);

                // The lambda runs while the dialog is shown; the checks on the result run only
                // after it has closed.
                DialogResult result = Ui.ShowDialog(form, _ =>
                {
                    Assert.Equal(new[] { "37", "30", "0", "122", "15", "0" }, new[]
                    {
                        Text(form, "m_txtBoxDMSLat1"), Text(form, "m_txtBoxDMSLat2"), Text(form, "m_txtBoxDMSLat3"),
                        Text(form, "m_txtBoxDMSLong1"), Text(form, "m_txtBoxDMSLong2"), Text(form, "m_txtBoxDMSLong3"),
                    });
                    Assert.Equal(1, Ui.Field<ComboBox>(form, "m_ComboBoxLat").SelectedIndex);   // south
                    Assert.Equal(0, Ui.Field<ComboBox>(form, "m_comboBoxLong").SelectedIndex);  // east

                    Ui.Field<Control>(form, "m_txtBoxName").Text = "Gate";
                    // 37° 30' 36" is 37 + 30/60 + 36/3600 = 37.51 degrees, and south makes it
                    // -37.51.
                    Ui.Field<Control>(form, "m_txtBoxDMSLat3").Text = "36";
                    Ui.Field<ComboBox>(form, "m_comboBoxLong").SelectedIndex = 1;            // west
                    Ui.Click(Ui.Field<Control>(form, "m_btnOK"));
                });

                Assert.Equal(DialogResult.OK, result);
                Assert.Equal("Gate", form.GetName());
                // GetLat gives text, so it is parsed here and compared to 6 decimal places.
                Assert.Equal(-37.51, double.Parse(form.GetLat(), CultureInfo.CurrentCulture), 6);
                Assert.Equal(-122.25, double.Parse(form.GetLong(), CultureInfo.CurrentCulture), 6);
            }
        }

        // Within a degree south or west of the equator the whole degrees are 0, so the hemisphere can't ride on
        // their sign; seconds that round to 60 carry into the minutes and the degrees; an empty field counts as 0.
        [Fact]
        public void PositionNearTheEquatorKeepsItsHemisphereAndCarriesRoundedSeconds()
        {
            using (GoogleModifyForm form = new GoogleModifyForm(null))
            {
                form.SetStyle(GoogleModifyForm.GoogleModifyFormStyle.LATLNG);
                form.SetName("Pier");
                // 0.99999° is 0° 59' 59.964"; those seconds round to 60, which carries to 1° 0'
                // 0". Latitude -0.5 is 0° 30' 0".
                form.SetLatLng(-0.5, -0.99999);

                Ui.ShowDialog(form, _ =>
                {
                    Assert.Equal(new[] { "0", "30", "0", "1", "0", "0" }, new[]
                    {
                        Text(form, "m_txtBoxDMSLat1"), Text(form, "m_txtBoxDMSLat2"), Text(form, "m_txtBoxDMSLat3"),
                        Text(form, "m_txtBoxDMSLong1"), Text(form, "m_txtBoxDMSLong2"), Text(form, "m_txtBoxDMSLong3"),
                    });
                    Assert.Equal(1, Ui.Field<ComboBox>(form, "m_ComboBoxLat").SelectedIndex);   // south
                    Assert.Equal(1, Ui.Field<ComboBox>(form, "m_comboBoxLong").SelectedIndex);  // west

                    // Here the seconds box is emptied rather than edited, so 0° 30' plus no
                    // seconds stays -0.5.
                    Ui.Field<Control>(form, "m_txtBoxDMSLat3").Text = "";                      // left empty: no seconds
                    Ui.Click(Ui.Field<Control>(form, "m_btnOK"));
                });

                Assert.Equal(-0.5, double.Parse(form.GetLat(), CultureInfo.CurrentCulture), 6);
                Assert.Equal(-1.0, double.Parse(form.GetLong(), CultureInfo.CurrentCulture), 6);
            }
        }

        private static string Text(Form form, string name)
        {
            return Ui.Field<Control>(form, name).Text;
        }
    }
}
