// Stand-in for the third-party controls library (namespace Infragistics.Win.UltraWinGrid): a small
// working replacement written from the calls in src/ alone, on Windows Forms' DataGridView.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGrid : DataGridView
    {
        /// <summary>Raised as soon as the user changes a cell, before the row is committed.</summary>
        public event CellEventHandler CellChange;

        protected override void OnCurrentCellDirtyStateChanged(EventArgs e)
        {
            base.OnCurrentCellDirtyStateChanged(e);
            if (IsCurrentCellDirty && CellChange != null)
            {
                CellChange(this, new CellEventArgs(new UltraGridCell(CurrentCell)));
            }
        }
    }

    public delegate void CellEventHandler(object sender, CellEventArgs e);

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(UltraGridCell cell)
        {
            Cell = cell;
        }

        public UltraGridCell Cell { get; }
    }

    public class UltraGridCell
    {
        readonly DataGridViewCell cell;

        internal UltraGridCell(DataGridViewCell cell)
        {
            this.cell = cell;
        }

        public UltraGridColumn Column
        {
            get { return new UltraGridColumn(cell.OwningColumn.HeaderText); }
        }

        /// <summary>The value as shown, or as being edited.</summary>
        public string Text
        {
            get { return Convert.ToString(cell.EditedFormattedValue); }
        }

        public UltraGridRow Row
        {
            get { return new UltraGridRow(cell.OwningRow); }
        }
    }

    public class UltraGridColumn
    {
        internal UltraGridColumn(string caption)
        {
            Header = new ColumnHeader(caption);
        }

        public ColumnHeader Header { get; }
    }

    public class ColumnHeader
    {
        internal ColumnHeader(string caption)
        {
            Caption = caption;
        }

        public string Caption { get; }
    }

    public class UltraGridRow
    {
        internal UltraGridRow(DataGridViewRow row)
        {
            Cells = row.Cells.Cast<DataGridViewCell>().ToDictionary(cell => cell.OwningColumn.Name, cell => new UltraGridCell(cell));
        }

        /// <summary>The row's cells by column name.</summary>
        public Dictionary<string, UltraGridCell> Cells { get; }
    }
}
