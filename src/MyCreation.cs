using System;
using System.Collections.Generic;
using System.Linq;


using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinSchedule.DayView;

namespace UltraTimeLineWithCheckBoxes
{
    /// <summary>
    /// Adds two checkboxes for each owner on each day to the day header of the day view,
    /// using an IUIElementCreationFilter to resize the header area and create the checkbox elements.
    /// </summary>

    public class MyCreation : IUIElementCreationFilter
    {
        Dictionary<Owner, Dictionary<DateTime, bool>> initialData;
        /// <summary>
        /// The header area is 60 high and the day headers 40. The check boxes sit at y offset 20
        /// and are 15 high, so they end at 35, inside the day header.
        /// </summary>
        const int DayHeaderAreaHeight = 60;
        const int DayHeaderHeight = 40;
        const string DraftCheckBoxText = "Draft";
        const string CompleteCheckBoxText = "Complete";

        /// <summary>
        /// Filled lazily, one entry per owner and day when its header is first created. Later
        /// creation passes reuse the entry, so clicks survive redraws.
        /// </summary>
        Dictionary<Owner, Dictionary<DateTime, OwnerState>> ownerState = new  Dictionary<Owner, Dictionary<DateTime, OwnerState>>();


        public delegate void OnDayHeaderCheck(object sender, DayHeaderCheckBoxArg e);
        /// <summary>
        /// raised when a checkbox on a day header is clicked
        /// </summary>
        public event OnDayHeaderCheck DayHeaderCheck;

        bool dayHeaderArea;

        public bool DayHeaderArea
        {
            get { return dayHeaderArea; }
            set { dayHeaderArea = value; }
        }

        // constructor
        public MyCreation(Dictionary<Owner, Dictionary<DateTime, bool>> initialData)
        {
            this.initialData = initialData;
        }

        public Dictionary<Owner, Dictionary<DateTime, OwnerState>> OwnerState
        {
            get { return ownerState; }
            set { ownerState = value; }
        }


        /// <summary>
        ///  this method adjusts the check boxes for size, locations, checked states and
        ///  of course builds the checkbox elements
        /// </summary>
        /// <param name="parent"></param>
        public void AfterCreateChildElements(UIElement parent)
        {

            // resize the day header area and move the all day area below it
            // so there is space for the checkboxes.
            if (parent is DayHeaderAreaUIElement)
            {
                // Nothing is resized unless the all-day area is a sibling of the header area.
                var all_day = parent.Parent.ChildElements.FirstOrDefault(el => el is AllDayEventAreaUIElement) as AllDayEventAreaUIElement;

                if (all_day != null)
                {
                    parent.Rect = new Rectangle(parent.Rect.Location, new Size(parent.Rect.Width, DayHeaderAreaHeight));

                    foreach (DayHeaderUIElement child in parent.ChildElements.OfType<DayHeaderUIElement>())
                    {
                        child.Rect = new Rectangle(child.Rect.Location, new Size(child.Rect.Width, DayHeaderHeight));

                        parent.Parent.ChildElements.Remove(all_day);
                        Point loc = parent.Rect.Location;
                        loc.Offset(0, parent.Rect.Height);
                        // For example, a header area at y 0 under a parent 500 high puts the
                        // all-day area at y 60 with height 440.
                        Size sz = new Size(all_day.Rect.Width, all_day.Parent.Rect.Height - DayHeaderAreaHeight);
                        all_day.Rect = new Rectangle(loc, sz);

                        // The all-day area is re-inserted as the first child.
                        parent.Parent.ChildElements.Insert(0, all_day);
                    }
                }
            }




            // this section puts the checkboxes on the header for the day
            if (parent is DayHeaderUIElement)
            {
                // The owner is taken from the first child of this header's parent. If that is not
                // an OwnerHeaderUIElement, the lookups below throw NullReferenceException.
                var dayHeader = parent as DayHeaderUIElement;

                // adjust the height of the day header
                dayHeader.Rect = new Rectangle(dayHeader.Rect.Location, new Size(dayHeader.Rect.Width, parent.Rect.Height - (dayHeader.Rect.Y - parent.Rect.Y)));

                // the owner header is the first child of the day header's parent
                var ownerHeader = parent.Parent.ChildElements[0] as OwnerHeaderUIElement;

                // add the held data to the dictionaries for a new owner or date
                if (!ownerState.ContainsKey(ownerHeader.Owner))
                {
                    ownerState.Add(ownerHeader.Owner, new Dictionary<DateTime, OwnerState>());
                }
                if (!ownerState[ownerHeader.Owner].ContainsKey(dayHeader.Date))
                {
                    // An owner absent from initialData gets no state for the day, and the check
                    // box reads below then throw KeyNotFoundException. Every visible owner needs
                    // an initialData entry.
                    if (initialData.ContainsKey(ownerHeader.Owner))
                    {
                        if (initialData[ownerHeader.Owner].ContainsKey(dayHeader.Date))
                        {
                            bool isChecked = initialData[ownerHeader.Owner][dayHeader.Date];
                            // One stored value seeds both Draft and Complete.
                            ownerState[ownerHeader.Owner].Add(dayHeader.Date, new OwnerState(isChecked, isChecked));

                        }
                        else
                        {
                            // no initial value for this date, default to unchecked
                            ownerState[ownerHeader.Owner].Add(dayHeader.Date, new OwnerState(false, false));
                        }

                    }
                }


                // add checkboxes for the date
                var checkBoxCompleted = new CheckBoxUIElement(dayHeader);
                // Complete spans x 20 to 100 and Draft spans 110 to 190 from the header's left
                // edge. Headers narrower than that clip or overlap them.
                Point loc = dayHeader.Rect.Location;
                loc.Offset(20, 20);
                checkBoxCompleted.Rect = new Rectangle(loc, new Size(80, 15));
                checkBoxCompleted.Text = CompleteCheckBoxText;
                checkBoxCompleted.CheckState = ownerState[ownerHeader.Owner][dayHeader.Date].Complete ? CheckState.Checked : CheckState.Unchecked;
                // Fresh elements are built on each creation pass, so the handler is attached to
                // each new element.
                checkBoxCompleted.ElementClick += CheckBox_ElementClick;

                var checkBoxDrafted = new CheckBoxUIElement(dayHeader);
                loc = dayHeader.Rect.Location;
                loc.Offset(110, 20);
                checkBoxDrafted.Rect = new Rectangle(loc, new Size(80, 15));
                checkBoxDrafted.Text = DraftCheckBoxText;
                checkBoxDrafted.CheckState = ownerState[ownerHeader.Owner][dayHeader.Date].Draft ? CheckState.Checked : CheckState.Unchecked;
                checkBoxDrafted.ElementClick += CheckBox_ElementClick;

                // this adds the checkboxes to the header
                ((System.Collections.ArrayList)dayHeader.ChildElements).AddRange(
                    new object[] 
                    {
                        checkBoxDrafted, 
                        checkBoxCompleted 
                    });
            }

        }
        /// <summary>
        /// If we want to add elements we can do it here, 
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        public bool BeforeCreateChildElements(UIElement parent)
        {

            // Returning false lets the control create its default children before
            // AfterCreateChildElements adds to them.
            return false;
        }

        /// <summary>
        /// event handler for checkbox click on calendar day,
        /// we update our state, the display of the checkbox and tell the caller about the click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_ElementClick(object sender, UIElementEventArgs e)
        {
            var checkBox = (CheckBoxUIElement)e.Element;

            // this checks the elements above it to determine everything it needs
            var ownerHeader = checkBox.Parent.Parent.ChildElements[0] as OwnerHeaderUIElement;
            var dayHeader = checkBox.Parent as DayHeaderUIElement;

            // The two boxes are told apart only by their text, so the two text constants must stay
            // distinct.
            if (checkBox.Text == CompleteCheckBoxText)
            {
                // The display and the stored state are flipped together from the stored value,
                // keeping them in step without a redraw.
                checkBox.CheckState = ownerState[ownerHeader.Owner][dayHeader.Date].Complete ? CheckState.Unchecked : CheckState.Checked;

                ownerState[ownerHeader.Owner][dayHeader.Date].Complete = !ownerState[ownerHeader.Owner][dayHeader.Date].Complete;

            }
            else if (checkBox.Text == DraftCheckBoxText)
            {
                checkBox.CheckState = ownerState[ownerHeader.Owner][dayHeader.Date].Draft ? CheckState.Unchecked : CheckState.Checked;

                ownerState[ownerHeader.Owner][dayHeader.Date].Draft = !ownerState[ownerHeader.Owner][dayHeader.Date].Draft;
            }


            if (DayHeaderCheck != null)
            {
                // The element click's sender is forwarded unchanged.
                DayHeaderCheck(sender, new DayHeaderCheckBoxArg(ownerHeader.Owner, dayHeader.Date));
            }
        }
    }
}
