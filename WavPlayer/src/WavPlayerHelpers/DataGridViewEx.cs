using System;
using System.Windows.Forms;
using System.Drawing;

namespace WavPlayerHelpers
{
	/// <summary>
	/// Summary description for DataGridViewEx.
	/// </summary>
	internal class DataGridViewEx : System.Windows.Forms.DataGridView
	{
		public DataGridViewEx()
		{
		}

		/// <summary>
		/// Draws a 1-based row number in the row header, zero-padded to the digit count of
		/// RowCount, so with 250 rows row 5 shows "005".
		/// </summary>
		protected override void OnRowPostPaint(System.Windows.Forms.DataGridViewRowPostPaintEventArgs e)
		{
			string sRowNumber = (e.RowIndex+1).ToString().PadLeft(RowCount.ToString().Length, '0');
			SizeF szRowNumber = e.Graphics.MeasureString(sRowNumber, this.Font);
			// The header only grows, to fit the text plus 20 pixels.
			RowHeadersWidth = (int)Math.Max(RowHeadersWidth, szRowNumber.Width+20);
			Brush pBrush = SystemBrushes.ControlText;
			// The left offset shrinks as numbers get longer: 15 pixels up to three digits, 10 for
			// four, 2 for five or more.
			int nPos = 15;
			if (RowCount.ToString().Length == 4)
			{
				nPos = 10;
			}
			else if (RowCount.ToString().Length >= 5)
			{
				nPos = 2;
			}
			e.Graphics.DrawString(sRowNumber, this.Font, pBrush, e.RowBounds.Location.X + nPos, e.RowBounds.Location.Y + (e.RowBounds.Height-szRowNumber.Height) / 2);
			base.OnRowPostPaint (e);
		}

		/// <summary>
		/// Mono's grid sorts a column by its text and raises no SortCompare, so the rows are then
		/// put in the order the SortCompare handlers give (a stable insertion sort). A column
		/// without a handler keeps the text order.
		/// </summary>
		public override void Sort(DataGridViewColumn Column, System.ComponentModel.ListSortDirection Direction)
		{
			base.Sort(Column, Direction);
			int nSign = Direction == System.ComponentModel.ListSortDirection.Ascending ? 1 : -1;
			for (int i = 1; i < Rows.Count; i++)
			{
				int j = i;
				while (j > 0 && nSign * CompareCells(Column, Rows[j - 1], Rows[i]) > 0)
				{
					j--;
				}
				if (j < i)
				{
					DataGridViewRow grRow = Rows[i];
					Rows.RemoveAt(i);
					Rows.Insert(j, grRow);
				}
			}
		}

		/// <summary>
		/// Mono's grid raises no CellEndEdit when Escape cancels an edit, as the .NET grid does, so
		/// it is raised here; the handlers then put back what they changed on CellBeginEdit.
		/// </summary>
		protected override bool ProcessDialogKey(Keys KeyData)
		{
			DataGridViewCell dcEdited = KeyData == Keys.Escape && IsCurrentCellInEditMode ? CurrentCell : null;
			bool bResult = base.ProcessDialogKey(KeyData);
			if (dcEdited != null && !IsCurrentCellInEditMode)
			{
				OnCellEndEdit(new DataGridViewCellEventArgs(dcEdited.ColumnIndex, dcEdited.RowIndex));
			}
			return bResult;
		}

		/// <summary>
		/// Mono's grid deletes the selected rows on Delete without raising UserDeletingRow, as the
		/// .NET grid does, so it is raised here first for each; a cancelled one keeps them all.
		/// </summary>
		protected override bool ProcessDataGridViewKey(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete && AllowUserToDeleteRows)
			{
				foreach (DataGridViewRow grRow in SelectedRows)
				{
					if (grRow.IsNewRow)
					{
						continue;
					}
					DataGridViewRowCancelEventArgs eDeleting = new DataGridViewRowCancelEventArgs(grRow);
					OnUserDeletingRow(eDeleting);
					if (eDeleting.Cancel)
					{
						return true;
					}
				}
			}
			return base.ProcessDataGridViewKey(e);
		}

		/// <summary>
		/// Mono's grid raises CellEndEdit for a cell of the new row while that row still reads as
		/// empty; it becomes a real row, holding the value, just after, so the event waits for that.
		/// </summary>
		protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
		{
			if (e.RowIndex >= 0 && e.RowIndex == NewRowIndex && IsHandleCreated)
			{
				BeginInvoke(new Action<DataGridViewCellEventArgs>(base.OnCellEndEdit), e);
				return;
			}
			base.OnCellEndEdit(e);
		}

		private int CompareCells(DataGridViewColumn Column, DataGridViewRow Row1, DataGridViewRow Row2)
		{
			DataGridViewSortCompareEventArgs e = new DataGridViewSortCompareEventArgs(Column, Row1.Cells[Column.Index].Value, Row2.Cells[Column.Index].Value, Row1.Index, Row2.Index);
			OnSortCompare(e);
			return e.Handled ? e.SortResult : 0;
		}

		/// <summary>
		/// A right click on a selected row keeps the selection, as the grid does on Windows, so
		/// the context menu acts on every selected row; Mono's grid would select that row alone.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			int nRow = HitTest(e.X, e.Y).RowIndex;
			if (e.Button == MouseButtons.Right && nRow >= 0 && Rows[nRow].Selected)
			{
				return;
			}
			base.OnMouseDown(e);
		}

		/// <summary>
		/// Returns the first row whose cell in the named column, as text, equals SearchString
		/// exactly; null cells are skipped, and null is returned when no row matches.
		/// </summary>
		public DataGridViewRow FindRow(string SearchString, string CellName)
		{
			for (int i=0; i<this.Rows.Count; i++)
			{
				if (this.Rows[i].Cells[CellName].Value != null && this.Rows[i].Cells[CellName].Value.ToString() == SearchString)
				{
					return this.Rows[i];
				}
			}
			return null;
		}
	}
}
