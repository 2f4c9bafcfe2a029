// Stand-in for the third-party controls library (namespaces Infragistics.Win.UltraWinSchedule and
// its DayView): a small working replacement written from the calls in src/ alone, on Windows
// Forms' own controls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSchedule.DayView;

namespace Infragistics.Win.UltraWinSchedule
{
    public class Owner
    {
        bool visible = true;

        internal Owner(string key)
        {
            Key = key;
        }

        public string Key { get; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible != value)
                {
                    visible = value;
                    VisibleChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler VisibleChanged;
    }

    public class OwnersCollection : IEnumerable
    {
        readonly List<Owner> owners = new List<Owner>();
        readonly UltraCalendarInfo calendarInfo;

        internal OwnersCollection(UltraCalendarInfo calendarInfo)
        {
            this.calendarInfo = calendarInfo;
            Add("{unassigned_owner}");
        }

        public Owner this[string key]
        {
            get { return owners.Find(owner => owner.Key == key); }
        }

        public Owner Add(string key)
        {
            var owner = new Owner(key);
            owner.VisibleChanged += (sender, e) => calendarInfo.OnChanged();
            owners.Add(owner);
            calendarInfo.OnChanged();
            return owner;
        }

        public IEnumerator GetEnumerator()
        {
            return owners.GetEnumerator();
        }
    }

    /// <summary>
    /// The selected days, each without its time part, in order.
    /// </summary>
    public class SelectedDateRangesCollection
    {
        internal readonly List<DateTime> Days = new List<DateTime>();
        readonly UltraCalendarInfo calendarInfo;

        internal SelectedDateRangesCollection(UltraCalendarInfo calendarInfo)
        {
            this.calendarInfo = calendarInfo;
        }

        public void Add(DateTime from, DateTime to)
        {
            for (DateTime day = from.Date; day <= to.Date; day = day.AddDays(1))
            {
                if (!Days.Contains(day))
                {
                    Days.Add(day);
                }
            }
            Days.Sort();
            calendarInfo.OnChanged();
        }
    }

    public class CalendarInfoDataBindings
    {
        /// <summary>
        /// This stub only stores the control and never binds any data, whereas the library uses the
        /// binding context of this control when it binds the appointments or owners data source.
        /// </summary>
        public Control BindingContextControl { get; set; }
    }

    public class UltraCalendarInfo : Component
    {
        public UltraCalendarInfo(IContainer container)
        {
            container.Add(this);
            Owners = new OwnersCollection(this);
            SelectedDateRanges = new SelectedDateRangesCollection(this);
        }

        public bool AllowAllDayEvents { get; set; }

        public OwnersCollection Owners { get; }

        public SelectedDateRangesCollection SelectedDateRanges { get; }

        public CalendarInfoDataBindings DataBindingsForAppointments { get; } = new CalendarInfoDataBindings();

        public CalendarInfoDataBindings DataBindingsForOwners { get; } = new CalendarInfoDataBindings();

        /// <summary>Raised when the owners, their visibility or the selected days change.</summary>
        internal event EventHandler Changed;

        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public enum ViewStyle
    {
        OutlookXP,
    }

    public class UltraCalendarLook : Component
    {
        public UltraCalendarLook(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// This stub stores the style but nothing reads it, so drawing looks the same whatever is
        /// set; in the library the look's view style changes how the calendar controls are drawn.
        /// </summary>
        public ViewStyle ViewStyle { get; set; }
    }

    public class UltraMonthViewMulti : MonthCalendar, ISupportInitialize
    {
        public UltraMonthViewMulti()
        {
            // A month in this font fits the 142 by 124 that Form1 gives the month view, and Mono
            // draws its days (at 7pt it leaves them out).
            Font = new Font(Font.FontFamily, 6f);
        }

        public UltraCalendarInfo CalendarInfo { get; set; }

        public UltraCalendarLook CalendarLook { get; set; }

        public void BeginInit() { }

        public void EndInit() { }

        /// <summary>The days the user picks replace the selected ones.</summary>
        protected override void OnDateChanged(DateRangeEventArgs drevent)
        {
            base.OnDateChanged(drevent);
            if (CalendarInfo != null)
            {
                CalendarInfo.SelectedDateRanges.Days.Clear();
                CalendarInfo.SelectedDateRanges.Add(drevent.Start, drevent.End);
            }
        }
    }

    public enum DayViewGroupingStyle
    {
        SideBySide,
    }

    /// <summary>
    /// Shows each visible owner's selected days side by side, as a tree of elements built anew on
    /// each paint through the creation filter and drawn through the draw filter.
    /// </summary>
    public class UltraDayView : Control, ISupportInitialize
    {
        const int HeaderRowHeight = 20;

        readonly HScrollBar scrollBar = new HScrollBar { Dock = DockStyle.Bottom };
        UltraCalendarInfo calendarInfo;
        int preferredInViewColumnCount = 1;
        int columnWidth;
        UIElement root;

        public UltraDayView()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            scrollBar.ValueChanged += (sender, e) => Invalidate();
            Controls.Add(scrollBar);
        }

        public UltraCalendarInfo CalendarInfo
        {
            get { return calendarInfo; }
            set
            {
                calendarInfo = value;
                calendarInfo.Changed += (sender, e) => Invalidate();
            }
        }

        public UltraCalendarLook CalendarLook { get; set; }

        public DayViewGroupingStyle GroupingStyle { get; set; }

        public IUIElementCreationFilter CreationFilter { get; set; }

        public IUIElementDrawFilter DrawFilter { get; set; }

        public int PreferredInViewColumnCount
        {
            get { return preferredInViewColumnCount; }
            set
            {
                preferredInViewColumnCount = value;
                Invalidate();
            }
        }

        public void BeginInit() { }

        public void EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            columnWidth = ClientSize.Width / preferredInViewColumnCount;
            int owners = calendarInfo.Owners.Cast<Owner>().Count(owner => owner.Visible);
            scrollBar.Maximum = Math.Max(0, owners * calendarInfo.SelectedDateRanges.Days.Count * columnWidth - 1);
            scrollBar.LargeChange = Math.Max(1, ClientSize.Width);

            root = new UIElement(null) { Rect = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height - scrollBar.Height) };
            root.Create(CreationFilter, CreateDefaultChildren);
            root.Draw(e.Graphics, DrawFilter);
        }

        /// <summary>
        /// Builds only owner groups, their two header rows and an empty all-day area, with no time
        /// bar, time slots or appointments, whereas the library's day view also lays out times of
        /// day and the appointments in them.
        /// </summary>
        void CreateDefaultChildren(UIElement parent)
        {
            Rectangle rect = parent.Rect;
            List<DateTime> days = calendarInfo.SelectedDateRanges.Days;
            if (parent == root)
            {
                int x = rect.X - scrollBar.Value;
                foreach (Owner owner in calendarInfo.Owners)
                {
                    if (owner.Visible)
                    {
                        parent.ChildElements.Add(new OwnerGroupUIElement(parent, owner) { Rect = new Rectangle(x, rect.Y, days.Count * columnWidth, rect.Height) });
                        x += days.Count * columnWidth;
                    }
                }
            }
            else if (parent is OwnerGroupUIElement)
            {
                parent.ChildElements.Add(new DayHeaderAreaUIElement(parent) { Rect = new Rectangle(rect.X, rect.Y, rect.Width, 2 * HeaderRowHeight) });
                parent.ChildElements.Add(new AllDayEventAreaUIElement(parent) { Rect = new Rectangle(rect.X, rect.Y + 2 * HeaderRowHeight, rect.Width, rect.Height - 2 * HeaderRowHeight) });
            }
            else if (parent is DayHeaderAreaUIElement)
            {
                parent.ChildElements.Add(new OwnerHeaderUIElement(parent, ((OwnerGroupUIElement)parent.Parent).Owner) { Rect = new Rectangle(rect.X, rect.Y, rect.Width, HeaderRowHeight) });
                for (int i = 0; i < days.Count; i++)
                {
                    parent.ChildElements.Add(new DayHeaderUIElement(parent, days[i]) { Rect = new Rectangle(rect.X + i * columnWidth, rect.Y + HeaderRowHeight, columnWidth, HeaderRowHeight) });
                }
            }
        }

        /// <summary>A click goes to the innermost element under the mouse.</summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            UIElement element = root == null ? null : root.ElementAt(e.Location);
            if (element != null)
            {
                element.OnElementClick();
                Invalidate();
            }
        }
    }
}

namespace Infragistics.Win.UltraWinSchedule.DayView
{
    /// <summary>One owner's headers and days.</summary>
    class OwnerGroupUIElement : UIElement
    {
        internal readonly Owner Owner;

        internal OwnerGroupUIElement(UIElement parent, Owner owner) : base(parent)
        {
            Owner = owner;
        }
    }

    public class DayHeaderAreaUIElement : UIElement
    {
        internal DayHeaderAreaUIElement(UIElement parent) : base(parent) { }
    }

    public class AllDayEventAreaUIElement : UIElement
    {
        internal AllDayEventAreaUIElement(UIElement parent) : base(parent)
        {
            BackColor = SystemColors.Window;
        }
    }

    public class OwnerHeaderUIElement : UIElement
    {
        internal OwnerHeaderUIElement(UIElement parent, Owner owner) : base(parent)
        {
            Owner = owner;
            Caption = owner.Key;
        }

        public Owner Owner { get; }
    }

    public class DayHeaderUIElement : UIElement
    {
        internal DayHeaderUIElement(UIElement parent, DateTime date) : base(parent)
        {
            Date = date;
            Caption = date.ToShortDateString();
        }

        public DateTime Date { get; }
    }
}
