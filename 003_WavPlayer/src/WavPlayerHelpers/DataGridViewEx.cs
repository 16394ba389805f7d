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
			SizeF stringS = e.Graphics.MeasureString(sRowNumber, this.Font);
			// The header only grows, to fit the text plus 20 pixels.
			RowHeadersWidth = (int)Math.Max(RowHeadersWidth, stringS.Width+20);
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
			e.Graphics.DrawString(sRowNumber, this.Font, pBrush, e.RowBounds.Location.X + nPos, e.RowBounds.Location.Y + (e.RowBounds.Height-stringS.Height) / 2);
			base.OnRowPostPaint (e);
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
