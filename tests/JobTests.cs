/*
 * Drives Form1 as a shown window and checks the program's jobs against what the day view builds
 * and draws. Each test installs itself as the day view's creation filter and passes every call on
 * to the form's MyCreation, so MyCreation works as it would alone while the test records every
 * element that went through creation in the latest paint. Redraw handles the queued messages and
 * then paints the day view at once, which refills that record, so tests change something, redraw,
 * then read elements. Clicks go through Control's protected mouse handlers by reflection. A timer
 * closes any message box a click opens and reads its text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinSchedule.DayView;
using UltraTimeLineWithCheckBoxes;
using Xunit;

// One form at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The program's jobs, through Form1 as Program starts it. The test stands between the day
    /// view and Form1's MyCreation, to see the elements that MyCreation made.
    /// </summary>
    public sealed class JobTests : IDisposable, IUIElementCreationFilter
    {
        /// <summary>
        /// The two days the form is expected to select at start; Job1 and AssertAllBoxes compare
        /// the day headers with them.
        /// </summary>
        static readonly DateTime Today = DateTime.Today;
        static readonly DateTime Tomorrow = Today.AddDays(1);

        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own Form1, and Dispose
        /// closes it.
        /// </summary>
        readonly Form1 form = new Form1();
        readonly UltraDayView dayView;
        readonly MyCreation myCreation;
        /// <summary>
        /// Elements in the order Create reached them in the latest paint: the root first, then each
        /// subtree depth first, each one added after MyCreation finished with it.
        /// </summary>
        readonly List<UIElement> created = new List<UIElement>();

        public JobTests()
        {
            // Showing the form creates the window handles that painting and the grid's cell
            // rectangles need.
            form.Show();
            dayView = form.Controls.OfType<UltraDayView>().Single();
            // The form's own filter is taken before it is replaced, so calls can still reach it.
            myCreation = (MyCreation)dayView.CreationFilter;
            dayView.CreationFilter = this;
            // Fills the record once before any test reads it.
            Redraw();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        bool IUIElementCreationFilter.BeforeCreateChildElements(UIElement parent)
        {
            // Only the root has no parent, so its arrival marks a new paint and drops the elements
            // of the previous one.
            if (parent.Parent == null)
            {
                created.Clear();
            }
            // Passing MyCreation's answer back keeps the choice of whether default children get
            // built exactly as the form makes it.
            return myCreation.BeforeCreateChildElements(parent);
        }

        void IUIElementCreationFilter.AfterCreateChildElements(UIElement parent)
        {
            myCreation.AfterCreateChildElements(parent);
            // Recorded after MyCreation's own step, so the element already holds any children
            // MyCreation added, such as the check boxes Box looks for.
            created.Add(parent);
        }

        [Fact]
        public void Job1_StartShowsEveryOwnerOnTodayAndTomorrow()
        {
            Assert.Single(form.Controls.OfType<UltraMonthViewMulti>());
            Assert.Equal(11, form.Controls.OfType<UltraGrid>().Single().Rows.Count);
            // Boxes exist only for Owner 0 to Owner 9, although TickCheckedInd also finds a grid
            // row for {unassigned_owner}.
            Assert.Equal(Enumerable.Range(0, 10).Select(i => "Show Owner " + i), Panel().Controls.Cast<Control>().Select(box => box.Text));
            for (int i = 0; i < 10; i++)
            {
                Assert.Equal(new[] { Today, Tomorrow }, DayHeaders("Owner " + i).Select(header => header.Date));
            }
            // Any owner group drawn for the unassigned owner would carry day headers, so an empty
            // result means it is not shown.
            Assert.Empty(DayHeaders("{unassigned_owner}"));
        }

        [Fact]
        public void Job2_ShowOwnerBoxAndOwnerVisibleFollowEachOther()
        {
            // The box is looked up by its Name, which is the owner key, while its Text reads "Show
            // Owner 1".
            var box = (CheckBox)Panel().Controls["Owner 1"];
            Owner owner = dayView.CalendarInfo.Owners["Owner 1"];

            // Clearing the box must hide the owner; Redraw lets the form handle the change before
            // the day view is painted again.
            box.Checked = false;
            Redraw();
            Assert.False(owner.Visible);
            Assert.Empty(DayHeaders("Owner 1"));

            // The other way round: changing the owner directly must tick the box again.
            owner.Visible = true;
            Redraw();
            Assert.True(box.Checked);
            // Two headers again, for today and tomorrow.
            Assert.Equal(2, DayHeaders("Owner 1").Count());
        }

        [Fact]
        public void Job3_HeaderBoxesAreSeededFromInitialDataInATallerHeader()
        {
            foreach (string text in new[] { "Complete", "Draft" })
            {
                Assert.Equal(CheckState.Checked, Box("Owner 0", Today, text).CheckState);
                Assert.Equal(CheckState.Unchecked, Box("Owner 0", Tomorrow, text).CheckState);
                // Each box must lie inside its day header, so MyCreation has to give the header
                // room for both boxes.
                Assert.True(DayHeaders("Owner 0").First().Rect.Contains(Box("Owner 0", Today, text).Rect));
            }
            UIElement headerArea = DayHeaders("Owner 0").First().Parent;
            // After MyCreation reworks the header area, it must still meet the all-day area edge
            // to edge, with no gap and no overlap.
            Assert.Equal(headerArea.Rect.Bottom, headerArea.Parent.ChildElements.OfType<AllDayEventAreaUIElement>().Single().Rect.Top);
        }

        [Fact]
        public void Job4_ClickFlipsThatBoxKeepsItAndTellsTheUser()
        {
            // The message names the owner, the clicked box's day as a short date, and the box's
            // text.
            Assert.Equal("Checkbox for Owner 1 on " + Today.ToShortDateString() + " clicked Complete", ClickAndReadMessage(Box("Owner 1", Today, "Complete")));
            Assert.Equal("Checkbox for Owner 0 on " + Tomorrow.ToShortDateString() + " clicked Draft", ClickAndReadMessage(Box("Owner 0", Tomorrow, "Draft")));
            // Rebuilding the tree proves each new state was kept by the form and not only on the
            // clicked element, which the paint throws away.
            Redraw();

            // Each click flipped only its own box: Complete of Owner 1 today went from checked to
            // unchecked and Draft of Owner 0 tomorrow from unchecked to checked, while the other
            // box on each day kept its state.
            Assert.Equal(CheckState.Unchecked, Box("Owner 1", Today, "Complete").CheckState);
            Assert.Equal(CheckState.Checked, Box("Owner 1", Today, "Draft").CheckState);
            Assert.Equal(CheckState.Checked, Box("Owner 0", Tomorrow, "Draft").CheckState);
            Assert.Equal(CheckState.Unchecked, Box("Owner 0", Tomorrow, "Complete").CheckState);
        }

        [Fact]
        public void Job5_CheckedIndCellSetsBothBoxesOnEveryDrawnDay()
        {
            // The first tick of the grid's Checked_ind cell sets both boxes on both shown days,
            // and the second tick clears them.
            TickCheckedInd("Owner 3");
            AssertAllBoxes("Owner 3", CheckState.Checked);

            TickCheckedInd("Owner 3");
            AssertAllBoxes("Owner 3", CheckState.Unchecked);
        }

        [Fact]
        public void Job5_CheckedIndOfAnOwnerNeverDrawnChangesNothing()
        {
            TickCheckedInd("{unassigned_owner}");

            // An owner that never reached the day view gets no entry in MyCreation's state, and
            // the boxes of drawn owners stay as they were.
            Assert.DoesNotContain(dayView.CalendarInfo.Owners["{unassigned_owner}"], myCreation.OwnerState.Keys);
            Assert.Equal(CheckState.Checked, Box("Owner 0", Today, "Complete").CheckState);
        }

        [Fact]
        public void Job6_PickedDaysReplaceTheShownDays()
        {
            // Picking days in the month view replaces the day view's days, three and four days
            // ahead here.
            form.Controls.OfType<UltraMonthViewMulti>().Single().SetSelectionRange(Today.AddDays(3), Today.AddDays(4));
            Redraw();

            Assert.Equal(new[] { Today.AddDays(3), Today.AddDays(4) }, DayHeaders("Owner 0").Select(header => header.Date));
            // A day shown for the first time starts with its boxes cleared.
            Assert.Equal(CheckState.Unchecked, Box("Owner 0", Today.AddDays(3), "Complete").CheckState);
        }

        Panel Panel()
        {
            // Single throws, and so fails the test, unless the form holds exactly one Panel.
            return form.Controls.OfType<Panel>().Single();
        }

        void Redraw()
        {
            // Handles queued messages first, so the form reacts to earlier changes; Refresh then
            // paints at once instead of waiting for a later paint message.
            Application.DoEvents();
            dayView.Refresh();
        }

        IEnumerable<DayHeaderUIElement> DayHeaders(string owner)
        {
            // Relies on the owner header coming first in the header area, where
            // CreateDefaultChildren puts it before the day headers.
            return created.OfType<DayHeaderUIElement>().Where(header => ((OwnerHeaderUIElement)header.Parent.ChildElements[0]).Owner.Key == owner);
        }

        CheckBoxUIElement Box(string owner, DateTime day, string text)
        {
            // Single fails the test when the day or the box text matches none or more than one
            // element.
            return DayHeaders(owner).Single(header => header.Date == day).ChildElements.OfType<CheckBoxUIElement>().Single(box => box.Text == text);
        }

        void AssertAllBoxes(string owner, CheckState state)
        {
            foreach (DateTime day in new[] { Today, Tomorrow })
            {
                Assert.Equal(state, Box(owner, day, "Complete").CheckState);
                Assert.Equal(state, Box(owner, day, "Draft").CheckState);
            }
        }

        void TickCheckedInd(string owner)
        {
            var grid = form.Controls.OfType<UltraGrid>().Single();
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Owner_name"].Value == owner);
            // Clicks the middle of the owner's Checked_ind cell, which lands on its check box, so
            // the grid raises its cell change as a user's click would.
            Click(grid, grid.GetCellDisplayRectangle(grid.Columns["Checked_ind"].Index, row.Index, false));
            Redraw();
        }

        /// <summary>
        /// Clicks the box and returns the text of the message box shown meanwhile, which it closes.
        /// </summary>
        string ClickAndReadMessage(CheckBoxUIElement box)
        {
            string message = null;
            // A Windows Forms timer ticks on the UI thread inside the message loop that the modal
            // message box runs, so it can close the box while Click is still waiting on it.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    // Any open window other than the test's form is taken to be the message box;
                    // ToList copies the list first because closing a form changes OpenForms.
                    foreach (Form shown in Application.OpenForms.Cast<Form>().Where(shown => shown != form).ToList())
                    {
                        // Mono's message box form keeps its text here.
                        message = (string)shown.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(shown);
                        shown.Close();
                    }
                };
                timer.Start();
                // Returns only once the message box is closed; if no box appears, the message
                // stays null.
                Click(dayView, box.Rect);
            }
            return message;
        }

        /// <summary>A left click in the middle of the rectangle, through the control's own mouse handling.</summary>
        static void Click(Control control, Rectangle rect)
        {
            // Button, one click and the point in the middle of the rectangle, in client
            // coordinates.
            var e = new MouseEventArgs(MouseButtons.Left, 1, rect.X + rect.Width / 2, rect.Y + rect.Height / 2, 0);
            foreach (string handler in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
            {
                // The handlers are protected, so reflection calls them, in the order a real click
                // raises them; no real mouse input is made.
                typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
            }
        }
    }
}
