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
        public UltraGrid()
        {
            // Rows come from the data source alone.
            AllowUserToAddRows = false;
        }

        /// <summary>
        /// Raised as soon as the user ticks or clears a cell, before the row is committed (Mono's
        /// grid commits the cell only at the next mouse press).
        /// </summary>
        public event CellEventHandler CellChange;

        protected override void OnCellContentClick(DataGridViewCellEventArgs e)
        {
            base.OnCellContentClick(e);
            if (e.RowIndex >= 0 && this[e.ColumnIndex, e.RowIndex] is DataGridViewCheckBoxCell && CellChange != null)
            {
                CellChange(this, new CellEventArgs(new UltraGridCell(this[e.ColumnIndex, e.RowIndex])));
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
