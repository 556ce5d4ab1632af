/*
 * Extends a details-view ListView with three features: a header checkbox that checks or unchecks
 * every row, an optional trailing column whose cells draw a blue underlined Remove link, and
 * click-to-sort columns. Owner drawing is on, so the control paints its own headers, while rows
 * use default drawing except when the Remove column is shown. Removals go through a custom item
 * collection that raises ItemRemoved, which the control uses to reset the header checkbox once the
 * list is empty. Sorting installs a ListViewItemComparer for the current column and order, which
 * compares dot-separated numeric parts before falling back to plain text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Linq;
using VisualStyles = System.Windows.Forms.VisualStyles;

namespace Common
{
    /// <summary>
    /// Column 0 is reserved for the checkboxes: its width is locked, and clicking its header
    /// toggles all rows instead of sorting.
    /// </summary>
    public class CheckListView : ListView
    {
        /// <summary>
        /// Created once in the constructor and added to or removed from Columns by UseRemoveColumn;
        /// its Index is the column that is hit-tested and drawn as the Remove link.
        /// </summary>
        private ColumnHeader RemoveColumn;
        /// <summary>
        /// Backing value of UseRemoveColumn; it also decides whether rows use default drawing.
        /// </summary>
        private bool bShowRemoveColumn;
        /// <summary>
        /// Column the comparer sorts by; the constructor sets it to 1, so the first sort skips the
        /// checkbox column.
        /// </summary>
        private int nCurrentSortColumn = -1;

        private string strRemoveMessage = "";
        private string strRemoveCaption = "";

        /// <summary>
        /// Header checkbox state; CheckedPressed lasts only during a check-all click, after which
        /// it settles at CheckedNormal.
        /// </summary>
        private VisualStyles.CheckBoxState headerCheckboxState;
        /// <summary>
        /// Returned by the hiding Items property so that removals made through it raise
        /// ItemRemoved.
        /// </summary>
        private CheckListViewItemCollection items;

        /// <summary>
        /// True only while a header click is setting Checked on every row, so ItemChecked handlers
        /// can read it to tell bulk changes from single clicks.
        /// </summary>
        public bool SelectAll = false;
        public CheckListView()
        {
            // The collection must exist before Items.ItemRemoved is subscribed below.
            items = new CheckListViewItemCollection(this);
            nCurrentSortColumn = 1;
            AllowManualSorting = true;
            InitializeComponent();

            RemoveColumn = new ColumnHeader();
            RemoveColumn.Text = "";

            this.View = System.Windows.Forms.View.Details;
            // With OwnerDraw on, the Draw handlers subscribed below are responsible for painting
            // headers, rows and cells.
            this.OwnerDraw = true;
            headerCheckboxState = VisualStyles.CheckBoxState.UncheckedNormal;
            this.HeaderStyle = ColumnHeaderStyle.Clickable;
            this.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(CheckListView_DrawColumnHeader);
            this.DrawItem += new DrawListViewItemEventHandler(CheckListView_DrawItem);
            this.DrawSubItem += new DrawListViewSubItemEventHandler(CheckListView_DrawSubItem);
            this.ColumnClick += new ColumnClickEventHandler(CheckListView_ColumnClick);
            this.ColumnWidthChanging += new ColumnWidthChangingEventHandler(CheckListView_ColumnWidthChanging);

            Items.ItemRemoved += new EventHandler(Items_ItemRemoved);
            this.LostFocus += new EventHandler(CheckListView_LostFocus);
            this.MouseUp += new MouseEventHandler(CheckListView_MouseUp);
            this.MouseMove += new MouseEventHandler(CheckListView_MouseMove);
        }

        /// <summary>
        /// Shows a hand cursor while the pointer is over a Remove cell and the default cursor
        /// elsewhere; does nothing while the Remove column is off.
        /// </summary>
        void CheckListView_MouseMove(object sender, MouseEventArgs e)
        {
            if (UseRemoveColumn)
            {
                bool bOverRemove = false;
                ListViewItem item = GetItemAt(e.X, e.Y);
                if (item != null)
                {
                    var SubItem = item.GetSubItemAt(e.X, e.Y);
                    // SubItem is null for points that fall in no cell.
                    if (SubItem != null && item.SubItems.IndexOf(SubItem) == RemoveColumn.Index)
                    {
                        bOverRemove = true;
                    }
                }
                if (bOverRemove)
                    this.Cursor = Cursors.Hand;
                else
                    this.Cursor = Cursors.Default;
            }
        }

        public bool AllowManualSorting { get; set; }


        /// <summary>
        /// Hides the base Sorting so that every change of order also installs a comparer for the
        /// current column and re-sorts at once.
        /// </summary>
        public new SortOrder Sorting
        {
            get
            {
                return base.Sorting;
            }
            set
            {
                base.Sorting = value;
                base.ListViewItemSorter = new ListViewItemComparer(nCurrentSortColumn, Sorting);
                this.Sort();
            }
        }

        void CheckListView_MouseUp(object sender, MouseEventArgs e)
        {
            if (UseRemoveColumn)
            {
                ListViewHitTestInfo info = HitTest(e.Location);
                if (info.Item != null && info.Item.SubItems.IndexOf(info.SubItem) == RemoveColumn.Index)
                {
                    // RemoveMessage is a format string whose {0} receives the text of the row's
                    // second column; for example "Remove {0}?" on a row whose second cell reads
                    // "Build" asks "Remove Build?". Only a Yes answer removes the row.
                    if (MessageBox.Show(string.Format(RemoveMessage, info.Item.SubItems[1].Text), RemoveCaption, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Removing through the custom collection raises ItemRemoved, which resets
                        // the header when this was the last row.
                        items.RemoveAt(info.Item.Index);
                    }
                }
            }
        }

        /// <summary>
        /// Repaints the whole control whenever focus leaves it.
        /// </summary>
        void CheckListView_LostFocus(object sender, EventArgs e)
        {
            this.Refresh();
        }

        /// <summary>
        /// With no rows left, the header checkbox would keep showing a checked state, so it is
        /// reset to unchecked and repainted.
        /// </summary>
        void Items_ItemRemoved(object sender, EventArgs e)
        {
            if (Items.Count == 0)
            {
                headerCheckboxState = VisualStyles.CheckBoxState.UncheckedNormal;
                this.Refresh();
            }
        }

        /// <summary>
        /// Hides ListView.Items; code that holds the control as a plain ListView reaches the base
        /// collection instead, and removals made there raise no ItemRemoved.
        /// </summary>
        public CheckListViewItemCollection Items
        {
            get
            {
                return items;
            }
        }

        /// <summary>
        /// Each checked row is removed through Items.Remove, so ItemRemoved fires once for each
        /// removed row.
        /// </summary>
        public void RemoveCheckedItems()
        {
            foreach (ListViewItem Item in Items)
            {
                if (Item.Checked)
                {
                    Items.Remove(Item);
                }
            }
        }

        /// <summary>
        /// Cancels any resize of column 0, keeping the checkbox column at its current width.
        /// </summary>
        void CheckListView_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                e.NewWidth = this.Columns[e.ColumnIndex].Width;
                e.Cancel = true;
            }
        }
        /// <summary>
        /// A click on column 0 acts as the header checkbox; a click on any other column sorts only
        /// when AllowManualSorting is on.
        /// </summary>
        void CheckListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == 0)
            {
                // With no rows the click changes nothing, and the Items[0] toggles below would
                // have no row to use.
                if (Items.Count > 0)
                {
                    SelectAll = true;
                    // Starting from CheckedNormal, the click unchecks all rows; from any other
                    // state, it checks all of them and ends at CheckedNormal.
                    if (headerCheckboxState == VisualStyles.CheckBoxState.CheckedNormal)
                    {
                        headerCheckboxState = VisualStyles.CheckBoxState.UncheckedNormal;
                    }
                    else
                    {
                        // CheckedPressed marks a pending check-all; the loop below checks a row
                        // only when the state is exactly this value.
                        headerCheckboxState = VisualStyles.CheckBoxState.CheckedPressed;
                    }
                    foreach (ListViewItem Item in Items)
                    {
                        Item.Checked = (headerCheckboxState == VisualStyles.CheckBoxState.CheckedPressed);
                    }
                    this.Invalidate();
                    SelectAll = false;
                    // perform a fake check so that ItemChecked handlers are invoked
                    if (headerCheckboxState == VisualStyles.CheckBoxState.CheckedPressed)
                    {
                        Items[0].Checked = false;
                        Items[0].Checked = true;
                    }
                    else if (headerCheckboxState == VisualStyles.CheckBoxState.UncheckedNormal)
                    {
                        Items[0].Checked = true;
                        Items[0].Checked = false;
                    }

                    if (headerCheckboxState == VisualStyles.CheckBoxState.CheckedPressed)
                    {
                        headerCheckboxState = VisualStyles.CheckBoxState.CheckedNormal;
                    }
                }
            }
            else if (AllowManualSorting == true)
            {
                // A newly clicked column starts ascending, and clicking the same column again
                // flips the order; for example, two clicks on column 2 sort it ascending and then
                // descending.
                if (e.Column != nCurrentSortColumn)
                {
                    nCurrentSortColumn = e.Column;
                    Sorting = SortOrder.Ascending;
                }
                else
                {
                    if (Sorting == SortOrder.Ascending)
                    {
                        Sorting = SortOrder.Descending;
                    }
                    else
                    {
                        Sorting = SortOrder.Ascending;
                    }
                }

                this.ListViewItemSorter = new ListViewItemComparer(e.Column, Sorting);
                this.Sort();
            }
        }
        /// <summary>
        /// Column 0 and ordinary columns use default drawing; only the Remove column is painted
        /// here.
        /// </summary>
        void CheckListView_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                e.DrawDefault = true;
            }
            else if (e.ColumnIndex == RemoveColumn.Index)
            {
                // The Remove cell is drawn over a window-colored background, and the item's back
                // color is changed to match when it differs.
                if (e.Item.BackColor != System.Drawing.SystemColors.Window)
                    e.Item.BackColor = System.Drawing.SystemColors.Window;
                e.DrawBackground();
                Rectangle rt = e.SubItem.Bounds;
                // A temporary underlined copy of the control font, disposed after drawing.
                Font f = new Font(this.Font, FontStyle.Underline);
                SizeF strSize = e.Graphics.MeasureString("Remove", f);
                // Centers the text in the cell: for a cell at X 200 that is 80 wide, with text 50
                // wide, the text starts at 200 + 40 - 25 = 215.
                int xOffsetRemove = rt.X + rt.Width / 2 - (int)(strSize.Width / 2);
                int yOffsetRemove = rt.Y + rt.Height / 2 - (int)(strSize.Height / 2);
                e.Graphics.DrawString("Remove", f, System.Drawing.Brushes.Blue, xOffsetRemove, yOffsetRemove);
                f.Dispose();
            }
            else
            {
                e.DrawDefault = true;
            }
        }
        void CheckListView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // While the Remove column is shown, rows skip default drawing and each cell is painted
            // by the sub-item handler instead.
            e.DrawDefault = !bShowRemoveColumn;
        }
        /// <summary>
        /// Paints every header caption with the column's alignment; when checkboxes are on, it also
        /// paints the header checkbox in its current state at x = 4, vertically centered.
        /// </summary>
        void CheckListView_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            StringFormat stringFormat = new StringFormat();
            stringFormat.LineAlignment = StringAlignment.Center;
            // Alignment mapping: Center becomes Center, Right becomes Far, and Left or anything
            // else becomes Near.
            switch (e.Header.TextAlign)
            {
                case HorizontalAlignment.Center:
                    stringFormat.Alignment = StringAlignment.Center;
                    break;
                case HorizontalAlignment.Right:
                    stringFormat.Alignment = StringAlignment.Far;
                    break;
                case HorizontalAlignment.Left:
                    stringFormat.Alignment = StringAlignment.Near;
                    break;
                default:
                    stringFormat.Alignment = StringAlignment.Near;
                    break;
            }

            e.DrawBackground();
            e.Graphics.DrawString(e.Header.Text, e.Font, Brushes.Black, e.Bounds, stringFormat);
            stringFormat.Dispose();

            if (CheckBoxes)
            {
                Size checkBoxSize = CheckBoxRenderer.GetGlyphSize(e.Graphics, headerCheckboxState);
                // For a header 24 high and a glyph 13 high, the box is drawn at y = (24 - 13) / 2
                // = 5.
                int yOffsetCheckBox = (e.Bounds.Height - checkBoxSize.Height) / 2;
                CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(4, yOffsetCheckBox), headerCheckboxState);
            }
        }


        /// <summary>
        /// Turning it on appends the Remove column once and gives every existing row an empty cell
        /// for it; turning it off drops each row's last cell and then the column.
        /// </summary>
        public bool UseRemoveColumn
        {
            get
            {
                return bShowRemoveColumn;
            }
            set
            {
                if (value == true)
                {
                    if (!Columns.Contains(RemoveColumn))
                    {
                        Columns.Add(RemoveColumn);
                        // Rows need a cell at the new index so that hit tests and drawing find a
                        // sub-item there.
                        foreach (ListViewItem item in Items)
                        {
                            item.SubItems.Add("");
                        }
                    }
                }
                else
                {
                    if (Columns.Contains(RemoveColumn))
                    {
                        foreach (ListViewItem item in Items)
                        {
                            // Relies on the Remove cell being each row's last one, as the on
                            // branch appended it.
                            item.SubItems.RemoveAt(item.SubItems.Count - 1);
                        }
                    }
                    Columns.Remove(RemoveColumn);
                }

                bShowRemoveColumn = value;
            }
        }
        /// <summary>
        /// Sets the state without repainting; the new state shows on the next header paint.
        /// </summary>
        public VisualStyles.CheckBoxState HeaderCheckbox
        {
            get
            {
                return headerCheckboxState;
            }
            set
            {
                headerCheckboxState = value;
            }
        }

        /// <summary>
        /// Gets or sets the column the comparer sorts by, using the current Sorting order.
        /// </summary>
        public int SortColumn
        {
            get
            {
                return nCurrentSortColumn;
            }
            set
            {
                // A new comparer takes the new column before the list is sorted.
                nCurrentSortColumn = value;
                this.ListViewItemSorter = new ListViewItemComparer(nCurrentSortColumn, Sorting);
                this.Sort();
            }
        }

        /// <summary>
        /// Format string for the Remove confirmation box; {0} is the text of the row's second
        /// column.
        /// </summary>
        public string RemoveMessage
        {
            get
            {
                return strRemoveMessage;
            }
            set
            {
                strRemoveMessage = value;
            }
        }

        /// <summary>
        /// Caption of the Remove confirmation box.
        /// </summary>
        public string RemoveCaption
        {
            get
            {
                return strRemoveCaption;
            }
            set
            {
                strRemoveCaption = value;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
        private IContainer components;
    }



    // Custom collection for the ListView's items which raises an event when an item is removed.
    // Reads and changes go to the owner's own rows, so this collection and ListView.Items are the
    // same list on every runtime.
    public class CheckListViewItemCollection : System.Windows.Forms.ListView.ListViewItemCollection, IEnumerable
    {
        /// <summary>
        /// The control whose base Items collection every member forwards to.
        /// </summary>
        private readonly System.Windows.Forms.ListView m_owner;

        /// <summary>
        /// Initializes a new instance of the CheckListViewItemCollection.
        /// </summary>
        /// <param name="owner">The ListView that defines the base class.</param>
        public CheckListViewItemCollection(System.Windows.Forms.ListView owner)
            : base(owner)
        {
            m_owner = owner;
        }

        /// <summary>
        /// m_owner is typed as ListView, so this reaches the base ListView.Items rather than the
        /// hiding property.
        /// </summary>
        private System.Windows.Forms.ListView.ListViewItemCollection Rows { get { return m_owner.Items; } }

        public new int Count { get { return Rows.Count; } }
        public override ListViewItem this[int index] { get { return Rows[index]; } set { Rows[index] = value; } }
        public override ListViewItem this[string key] { get { return Rows[key]; } }
        public override ListViewItem Add(ListViewItem value) { return Rows.Add(value); }
        /// <summary>
        /// Clear raises ItemRemoved once, however many rows it removed.
        /// </summary>
        public override void Clear() { Rows.Clear(); OnItemRemoved(EventArgs.Empty); }
        public override void RemoveByKey(string key) { Rows.RemoveByKey(key); }
        public new int IndexOf(ListViewItem item) { return Rows.IndexOf(item); }
        /// <summary>
        /// Enumerates the owner's rows, so foreach over this collection visits the same items the
        /// control shows.
        /// </summary>
        public new IEnumerator GetEnumerator() { return Rows.GetEnumerator(); }

        public event EventHandler ItemRemoved;

        public override void RemoveAt(int index)
        {
            Rows.RemoveAt(index);
            OnItemRemoved(EventArgs.Empty);
        }
        public override void Remove(ListViewItem item)
        {
            Rows.Remove(item);
            OnItemRemoved(EventArgs.Empty);
        }
        /// <summary>
        ///  Raises the ItemRemoved event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected virtual void OnItemRemoved(EventArgs e)
        {
            // The event is raised only when a handler is attached.
            if (ItemRemoved != null)
                ItemRemoved(this, e);
        }
    }
    /// <summary>
    /// Orders rows by the text of one column, comparing dot-separated parts as decimal numbers
    /// where it can.
    /// </summary>
    class ListViewItemComparer : IComparer
    {
        private int col;
        private System.Windows.Forms.SortOrder order;
        /// <summary>
        /// Defaults to column 0, ascending.
        /// </summary>
        public ListViewItemComparer()
        {
            col = 0;
            order = System.Windows.Forms.SortOrder.Ascending;
        }
        public ListViewItemComparer(int column, System.Windows.Forms.SortOrder order)
        {
            col = column;
            this.order = order;
        }
        public int Compare(object x, object y)
        {
            int returnVal = 0;
            ListViewItem i1 = (ListViewItem)x;
            ListViewItem i2 = (ListViewItem)y;
            decimal d1 = -1;
            decimal d2 = -1;
            // Example: "1.10" and "1.9" split into [1, 10] and [1, 9]; the first parts tie and 10
            // > 9, so "1.10" sorts after "1.9", the reverse of a plain string comparison.
            string[] numbers1 = i1.SubItems[col].Text.Split('.');
            string[] numbers2 = i2.SubItems[col].Text.Split('.');

            for (int i = 0; i < Math.Max(numbers1.Length, numbers2.Length); i++)
            {
                // If either value has fewer parts or either part is not a number, the whole
                // texts are compared as strings instead.
                if (i < numbers1.Length && i < numbers2.Length && decimal.TryParse(numbers1[i], out d1) && decimal.TryParse(numbers2[i], out d2))
                {
                    returnVal = decimal.Compare(d1, d2);
                }
                else
                {
                    // The whole-text fallback uses string.Compare, which compares by the current
                    // culture.
                    returnVal = string.Compare(i1.SubItems[col].Text, i2.SubItems[col].Text);
                }

                if (returnVal != 0)
                    break;
            }

            // Descending order simply negates the ascending result.
            if (order == System.Windows.Forms.SortOrder.Descending)
                returnVal *= -1;

            return returnVal;
        }
    }

}
