using System.Windows.Forms;
using Xunit;

namespace DllGoogleMapViewerMan.Tests
{
    public class DialogTests
    {
        // Adding an area: the dialog hands on a point count from 3 to 20; anything else is refused with a
        // message, the box is emptied and the dialog stays open.
        [Theory]
        [InlineData("3", true)]
        [InlineData("20", true)]
        [InlineData("2", false)]
        [InlineData("21", false)]
        [InlineData("1a", false)]
        [InlineData("", false)]
        public void AreaDialogAcceptsOnlyThreeToTwentyPoints(string typed, bool accepted)
        {
            using (AddAreaForm form = new AddAreaForm())
            {
                int messages = -1;
                DialogResult result = Ui.ShowDialog(form, shownMessages =>
                {
                    Ui.Field<Control>(form, "m_txtBoxPoint").Text = typed;
                    Ui.Click(Ui.Field<Control>(form, "m_btkAreaModeOK"));
                    // Queued messages get a turn before the number of closed message boxes is
                    // read.
                    Application.DoEvents();
                    messages = shownMessages();
                });

                // A refused count leaves the dialog open, and Ui.ShowDialog's own close then gives
                // Cancel.
                Assert.Equal(accepted ? DialogResult.OK : DialogResult.Cancel, result);
                Assert.Equal(accepted ? typed : "", form.PointText);
                Assert.Equal(accepted ? 0 : 1, messages);
            }
        }

        // Adding a route: the width starts at 20 m and moves in 20 m steps; "-" below the first step stops at 1 m.
        [Fact]
        public void RouteDialogGivesTheWidthChosenWithMinusAndPlus()
        {
            using (AddRouteForm form = new AddRouteForm())
            {
                DialogResult result = Ui.ShowDialog(form, _ =>
                {
                    Assert.Equal(20, form.TrBarRouteValue);
                    Ui.Click(Ui.Field<Control>(form, "lblRouteMinus"));
                    // One 20 m step down from 20 would be 0, so the width stops at the 1 m floor.
                    Assert.Equal(1, form.TrBarRouteValue);
                    Ui.Click(Ui.Field<Control>(form, "lblRoutePlus"));
                    Ui.Click(Ui.Field<Control>(form, "lblRoutePlus"));
                    Ui.Click(Ui.Field<Control>(form, "btnRouteOK"));
                });

                Assert.Equal(DialogResult.OK, result);
                // From 1, the first "+" goes to 20 and the second to 40.
                Assert.Equal(40, form.TrBarRouteValue);
            }
        }

        // Dragging the bar snaps to the nearest 20 m step, within 1..2000 m; "+" at the top stays at 2000.
        [Theory]
        [InlineData(29, 0, 20)]
        [InlineData(31, 0, 40)]
        [InlineData(5, 0, 1)]
        [InlineData(1999, 0, 2000)]
        [InlineData(1999, 1, 2000)]
        public void RouteWidthSnapsToSteps(int dragged, int plusClicks, int expected)
        {
            using (AddRouteForm form = new AddRouteForm())
            {
                // Setting Value stands in for a drag. The expected values show 29 snapping to 20,
                // 31 to 40, 5 to 1 and 1999 to 2000.
                Ui.Field<TrackBar>(form, "trbarRoute").Value = dragged;
                for (int i = 0; i < plusClicks; i++)
                {
                    Ui.Click(Ui.Field<Control>(form, "lblRoutePlus"));
                }

                Assert.Equal(expected, form.TrBarRouteValue);
            }
        }
    }
}
