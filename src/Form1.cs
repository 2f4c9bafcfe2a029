/*
 * Sets up a form whose day view shows owners side by side, with a panel of "Show" checkboxes, a
 * small month view and a grid. On load it adds ten owners and binds each checkbox to its owner's
 * Visible property. It also gives each owner a map that sets today to true and hands that shared
 * map to MyCreation, which builds Draft and Complete checkboxes in each day header. Clicks on
 * those checkboxes come back as DayHeaderCheck events. Editing the grid's Checked_ind column
 * overwrites both flags for every date already stored for that owner, then redraws the day view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;

using System.Windows.Forms;

namespace UltraTimeLineWithCheckBoxes
{
    /// <summary>
    /// Carries the owner and date of a clicked day-header checkbox, as raised by
    /// MyCreation.DayHeaderCheck.
    /// </summary>
    public class DayHeaderCheckBoxArg :EventArgs
    {
        Infragistics.Win.UltraWinSchedule.Owner owner;

        public Infragistics.Win.UltraWinSchedule.Owner Owner
        {
            get
            {
                return owner;
            }
        }
        DateTime date;

        public DateTime Date
        {
            get
            {
                return date;
            }
        }

        public DayHeaderCheckBoxArg( Infragistics.Win.UltraWinSchedule.Owner owner, DateTime date)
        {
            this.owner = owner;
            this.date = date;
        }
    }

    public class Form1 : Form
    {
        MyCreation myCreation;


        /// <summary>
        /// Maps each owner to a map of date to initial checked value. MyCreation holds this same
        /// instance, so entries added later in Form1_Load are still seen when headers are built.
        /// </summary>
        Dictionary<Infragistics.Win.UltraWinSchedule.Owner,Dictionary<DateTime,bool>> initialData 
            = new Dictionary<Infragistics.Win.UltraWinSchedule.Owner,Dictionary<DateTime,bool>>();
        
        /// <summary>
        /// Number of owners, and of "Show" checkboxes, created on load.
        /// </summary>
        int ownersCount = 10;

        private IContainer components = null;

        private Infragistics.Win.UltraWinSchedule.UltraCalendarInfo ultraCalendarInfo1;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarLook ultraCalendarLook1;
        private Panel panel1;
        private Infragistics.Win.UltraWinSchedule.UltraMonthViewMulti ultraMonthViewMulti1;
        private Infragistics.Win.UltraWinSchedule.UltraDayView ultraDayView1;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;

        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            ultraCalendarInfo1.AllowAllDayEvents = false;
            ultraCalendarInfo1.SelectedDateRanges.Add(DateTime.Now, DateTime.Now.AddDays(1));
            myCreation = new MyCreation(initialData);
            ultraDayView1.CreationFilter = myCreation;

            // populate the owner check boxes
            //
            Point loc = new Point(5,2);
            for (int i = 0; i < ownersCount; i++)
            {
                // Keys run "Owner 0" to "Owner 9"; the key is reused as the checkbox name and the
                // grid row value.
                Infragistics.Win.UltraWinSchedule.Owner owner = ultraCalendarInfo1.Owners.Add(string.Format("Owner {0}",i));
                CheckBox showCheckBox = new CheckBox();
                showCheckBox.Name = owner.Key;
                showCheckBox.Text = string.Format("Show {0}",owner.Key);
                showCheckBox.Location = loc;
                // Each checkbox sits 23 pixels below the previous one: y = 2, 25, 48 and so on.
                loc.Offset(0,23);
                panel1.Controls.Add(showCheckBox);

                // data bind the "visible" of the owner and the checked of the checkbox
                //
                Binding bind = showCheckBox.DataBindings.Add("Checked",owner,"Visible");
                // Updating on property change in both directions means ticking a box hides or
                // shows that owner's column at once.
                bind.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
                bind.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;

                Dictionary<DateTime,bool> day = new Dictionary<DateTime, bool>();
                // Only today is seeded as checked; MyCreation treats any other date for the owner
                // as unchecked.
                day[DateTime.Today] = true;

                // store the initial checked value
                //
                initialData.Add(owner,day);
            }

            ultraDayView1.PreferredInViewColumnCount = 3;

            // hide the unassigned owner
            //
            ultraCalendarInfo1.Owners["{unassigned_owner}"].Visible = false;

            // Subscribed after myCreation exists; the handler receives the clicked
            // CheckBoxUIElement as sender.
            myCreation.DayHeaderCheck += Form1_DayHeaderCheck;

            // we need a draw filter in order to remove the backcolor behind the checkboxes
            ultraDayView1.DrawFilter = new MyDraw();

            // Built after the owners are added, so the grid also gets a row for the hidden
            // unassigned owner.
            ultraGrid1.DataSource = GetGridData();

        }

        DataTable GetGridData()
        {
            DataTable grid_data = new DataTable();
            grid_data.Columns.Add("Owner_name", typeof(string));
            grid_data.Columns.Add("Checked_ind", typeof(bool));

            foreach (Infragistics.Win.UltraWinSchedule.Owner owner in ultraCalendarInfo1.Owners)
            {
                // Every row starts unchecked, whatever initialData holds.
                grid_data.Rows.Add(new object[] { owner.Key, false });
            }

            return grid_data;
        }



        // any click on a checkbox in the day views gets sent here
        void Form1_DayHeaderCheck(object sender, DayHeaderCheckBoxArg e)
        {
            // The sender is the clicked header check box element; any other sender is ignored
            // without a message.
            var cb = sender as Infragistics.Win.CheckBoxUIElement;
            if( cb != null )
            {
                MessageBox.Show( string.Format("Checkbox for {0} on {1} clicked {2}", e.Owner.Key, e.Date.ToShortDateString(), cb.Text ));
            }
        }

        private void ultraGrid1_CellChange(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            // Only edits in the Checked_ind column act; other cells are ignored.
            if( e.Cell.Column.Header.Caption == "Checked_ind")
            {
                bool isChecked = bool.Parse( e.Cell.Text );
                string ownerKey = e.Cell.Row.Cells["Owner_name"].Text;

                Infragistics.Win.UltraWinSchedule.Owner owner = ultraCalendarInfo1.Owners[ownerKey];
                // OwnerState only gains entries for owners and dates whose headers have been
                // created. Owners not yet shown are skipped, and dates created later still take
                // their initial value.
                if (myCreation.OwnerState.ContainsKey(owner))
                {
                    foreach( var kv in myCreation.OwnerState[owner])
                    {
                        kv.Value.Complete = isChecked;
                        kv.Value.Draft = isChecked;
                    }
                }

                // Repaints the day view so the headers can reflect the changed flags.
                ultraDayView1.Invalidate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ultraCalendarInfo1 = new Infragistics.Win.UltraWinSchedule.UltraCalendarInfo(this.components);
            this.ultraCalendarLook1 = new Infragistics.Win.UltraWinSchedule.UltraCalendarLook(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.ultraMonthViewMulti1 = new Infragistics.Win.UltraWinSchedule.UltraMonthViewMulti();
            this.ultraDayView1 = new Infragistics.Win.UltraWinSchedule.UltraDayView();
            this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.ultraMonthViewMulti1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDayView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraCalendarInfo1.DataBindingsForAppointments
            // 
            this.ultraCalendarInfo1.DataBindingsForAppointments.BindingContextControl = this;
            // 
            // ultraCalendarInfo1.DataBindingsForOwners
            // 
            this.ultraCalendarInfo1.DataBindingsForOwners.BindingContextControl = this;
            // 
            // ultraCalendarLook1
            // 
            this.ultraCalendarLook1.ViewStyle = Infragistics.Win.UltraWinSchedule.ViewStyle.OutlookXP;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Location = new System.Drawing.Point(827, 143);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(153, 575);
            this.panel1.TabIndex = 1;
            // 
            // ultraMonthViewMulti1
            // 
            this.ultraMonthViewMulti1.BackColor = System.Drawing.SystemColors.Window;
            this.ultraMonthViewMulti1.CalendarInfo = this.ultraCalendarInfo1;
            this.ultraMonthViewMulti1.CalendarLook = this.ultraCalendarLook1;
            this.ultraMonthViewMulti1.Location = new System.Drawing.Point(12, 12);
            this.ultraMonthViewMulti1.Name = "ultraMonthViewMulti1";
            this.ultraMonthViewMulti1.Size = new System.Drawing.Size(142, 124);
            this.ultraMonthViewMulti1.TabIndex = 2;
            // 
            // ultraDayView1
            // 
            this.ultraDayView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraDayView1.CalendarInfo = this.ultraCalendarInfo1;
            this.ultraDayView1.CalendarLook = this.ultraCalendarLook1;
            this.ultraDayView1.GroupingStyle = Infragistics.Win.UltraWinSchedule.DayViewGroupingStyle.SideBySide;
            this.ultraDayView1.Location = new System.Drawing.Point(12, 143);
            this.ultraDayView1.Name = "ultraDayView1";
            this.ultraDayView1.Size = new System.Drawing.Size(809, 575);
            this.ultraDayView1.TabIndex = 1;
            this.ultraDayView1.Text = "ultraDayView1";
            // 
            // ultraGrid1
            // 
            this.ultraGrid1.Location = new System.Drawing.Point(160, 12);
            this.ultraGrid1.Name = "ultraGrid1";
            this.ultraGrid1.Size = new System.Drawing.Size(306, 124);
            this.ultraGrid1.TabIndex = 3;
            this.ultraGrid1.Text = "ultraGrid1";
            this.ultraGrid1.CellChange += ultraGrid1_CellChange;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(992, 730);
            this.Controls.Add(this.ultraGrid1);
            this.Controls.Add(this.ultraDayView1);
            this.Controls.Add(this.ultraMonthViewMulti1);
            this.Controls.Add(this.panel1);
            this.Name = "Form1";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraMonthViewMulti1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDayView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
            this.ResumeLayout(false);

        }

    }
}
