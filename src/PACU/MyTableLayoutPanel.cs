/*
 * A table layout panel that can draw black lines between its cells and a black frame inside its
 * client area, each switched on by its own property.
 */
using System.Windows.Forms;
using System.Drawing;

namespace PACU
{
	public class MyTableLayoutPanel : TableLayoutPanel
	{
		public bool ShowInnerBorder { get; set; }
		public bool ShowOuterBorder { get; set; }

		protected override void OnCellPaint(TableLayoutCellPaintEventArgs e)
		{
			if (this.ShowInnerBorder)
			{
				// Each cell draws its bottom and right edges one pixel inside its bounds, and the
				// last row and column skip them, so lines fall only between cells.
				if (e.Row != this.RowCount - 1)
					e.Graphics.DrawLine(Pens.Black, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right, e.CellBounds.Bottom - 1);

				if (e.Column != this.ColumnCount - 1)
					e.Graphics.DrawLine(Pens.Black, e.CellBounds.Right - 1, e.CellBounds.Top, e.CellBounds.Right - 1, e.CellBounds.Bottom);
			}

			base.OnCellPaint(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (this.ShowOuterBorder)
			{
				Rectangle bounds = this.ClientRectangle;
				// Shrinking by one pixel keeps all four frame edges inside the client area.
				bounds.Inflate(-1, -1);
				e.Graphics.DrawRectangle(Pens.Black, bounds);
			}
		}
	}
}
