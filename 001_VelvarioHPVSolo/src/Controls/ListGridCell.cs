/*
 * ListCell is a UserControl that paints one grid cell or column header. It also turns mouse
 * actions near its right edge into column-width changes. It expects its Parent to be a ListGrid.
 * Key presses, clicks, double-clicks and column resizing all go to that parent through a cast,
 * using this cell's index in the parent's Columns list. Text width is measured with a shared
 * off-screen Graphics and cached until SetText clears it. An optional child control is placed
 * according to Alignment, and the text area is shifted past it when it is left-aligned.
 * CellComparer is an IComparer base whose Compare returns 0 unless a subclass overrides it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Velvario.HPV_Solo.Controls
{
    public class ListCell : UserControl
    {
        #region Atributes

        /// <summary>
        /// Shared by every cell: the 1x1 bitmap exists only so its Graphics can measure strings in
        /// TextWidth outside any paint event.
        /// </summary>
        public static Bitmap BitmapForGraphics = new Bitmap(1, 1);
        public static Graphics GraphicsForMeasurement = Graphics.FromImage(BitmapForGraphics);

        /// <summary>
        /// When true, OnPaint draws the raised header look, and OnMouseMove tracks resize drags and
        /// changes the cursor.
        /// </summary>
        public bool IsHeader = false;
        public bool Selectable = false;
        /// <summary>
        /// Holds cells added through AddSubitem; each of them gets this cell in its Tag.
        /// </summary>
        public ArrayList SubItems;

        public string Text = "";
        public Control[] HiddenControls;
        public bool HasAction = false;
        public CellComparer Comparer;

        /// <summary>
        /// -1 marks the cached width as stale; SetText sets it back to -1, and the next TextWidth
        /// read measures again.
        /// </summary>
        int _TextWidth = -1;

        bool mSelected = false;
        /// <summary>
        /// The setter repaints only when the value actually changes, so setting the same value
        /// again costs no repaint.
        /// </summary>
        public bool Selected
        {
            get
            {
                return mSelected;
            }
            set
            {
                if (mSelected != value)
                {
                    mSelected = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Alignment places the child control in SetControlPosition and decides whether OnPaint
        /// moves the text past it; text alignment itself is set through TextAlignment.
        /// </summary>
        public HorizontalAlignment Alignment = HorizontalAlignment.Left;
        /// <summary>
        /// Writes straight into StringFormat, which ConstructorInit creates, so it can be used once
        /// any constructor has run.
        /// </summary>
        public StringAlignment TextAlignment
        {
            get
            {
                return StringFormat.Alignment;
            }
            set
            {
                StringFormat.Alignment = value;
            }
        }
        StringFormat StringFormat;

        /// <summary>
        /// With a child control and empty Text the width is 8 plus that control's width. Otherwise
        /// it is 4 plus the measured text width, plus 1 for a bold font. Example: bold text
        /// measuring 50.7 px gives 4 + 50 + 1 = 55, since the cast drops the fraction.
        /// </summary>
        public int TextWidth
        {
            get
            {
                if (this._TextWidth == -1 || this.Text == null)
                {
                    if (this.Controls.Count > 0 && this.Text == "")
                    {
                        this._TextWidth = 8 + this.Controls[0].Width;
                    }
                    else
                    {
                        this._TextWidth = 4 + (int)GraphicsForMeasurement.MeasureString(this.Text, this.Font).Width;
                        if (this.Font.Bold == true) this._TextWidth++;
                    }
                }
                return this._TextWidth;
            }
        }

        bool bHover;
        bool bResize;
        bool bClicked;

        private System.ComponentModel.Container components = null;

        #endregion Atributes

        #region Public Methods (17)

        /// <summary>
        /// GetColumnAction only ever returns Out or Resize.
        /// </summary>
        public enum ColumnAction
        {
            Down,
            Cross,
            Resize,
            Move,
            Show,
            Out
        }

        public ListCell()
        {
            this.ConstructorInit();
            this.SetText("");
        }

        public ListCell(string _Text)
        {
            this.ConstructorInit();
            this.SetText(_Text);
        }

        public ListCell(string _Text,
                         Color _ForeColor,
                         Color _BackColor,
                          Font _Font)
        {
            this.ConstructorInit();
            this.SetText(_Text);
            this.ForeColor = _ForeColor;
            this.BackColor = _BackColor;
            if (this.Font != null)
                this.Font = _Font;
        }

        /// <summary>
        /// Every constructor runs this before SetText, so SubItems and StringFormat exist before
        /// any text or alignment is set. The format keeps text on one line, centers it vertically
        /// and ends overflow with an ellipsis.
        /// </summary>
        private void ConstructorInit()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            this.SubItems = new ArrayList();
            this.BackColor = Color.White;

            this.StringFormat = new StringFormat();
            this.StringFormat.Trimming = StringTrimming.EllipsisCharacter;
            this.StringFormat.LineAlignment = StringAlignment.Center;
            this.StringFormat.FormatFlags = StringFormatFlags.NoWrap;

            this.bHover = false;
        }

        /// <summary>
        /// Positions the control before adding it. OnResize, TextWidth and OnPaint look only at
        /// Controls[0], so only the first added control is repositioned and accounted for.
        /// </summary>
        public void AddControl(Control _Control)
        {
            this.SetControlPosition(_Control);
            this.Controls.Add(_Control);
        }

        /// <summary>
        /// Setting Tag to this cell lets a sub cell reach the cell that owns it.
        /// </summary>
        public void AddSubitem(ListCell mCell)
        {
            this.SubItems.Add(mCell);
            mCell.Tag = this;
        }

        /// <summary>
        /// Only clears the width cache; it does not call Invalidate, so the new text shows on the
        /// next repaint.
        /// </summary>
        public void SetText(string sText)
        {
            this.Text = sText;
            this._TextWidth = -1;
        }

        #endregion Public Methods

        #region Private Methods (16)

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            // 
            // Cell
            // 
            this.Name = "Cell";
            this.Size = new System.Drawing.Size(96, 20);
            this.Click += new System.EventHandler(Cell_Click);
            this.DoubleClick += new System.EventHandler(Cell_DoubleClick);
        }
        #endregion

        /// <summary>
        /// Headers clear to the system control color, draw a raised border and draw the text over
        /// the whole client area. Other cells clear to dark blue with white text when selected, and
        /// otherwise use BackColor and ForeColor. With a left-aligned child control at x = 1 and 16
        /// px wide, the text rectangle starts at 1 + 16 + 2 = 19.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.IsHeader)
            {
                e.Graphics.Clear(SystemColors.Control);
                ControlPaint.DrawBorder3D(e.Graphics, this.ClientRectangle, Border3DStyle.RaisedInner);
                e.Graphics.DrawString(this.Text, this.Font,
                    new SolidBrush(this.ForeColor), this.ClientRectangle, StringFormat);
            }
            else
            {
                int xPos = 0;
                Rectangle rec = this.ClientRectangle;

                if (this.Controls.Count > 0 && Alignment == HorizontalAlignment.Left)
                {
                    xPos += this.Controls[0].Location.X + this.Controls[0].Width + 2;
                    rec.X += xPos;
                    rec.Width -= xPos;
                }

                if (this.Selected == true)
                {
                    e.Graphics.Clear(Color.DarkBlue);
                    e.Graphics.DrawString(this.Text, this.Font, new SolidBrush(Color.White), rec, StringFormat);
                }
                else
                {
                    e.Graphics.Clear(this.BackColor);
                    e.Graphics.DrawString(this.Text, this.Font, new SolidBrush(this.ForeColor), rec, StringFormat);
                }
            }
        }

        /// <summary>
        /// OnPaint clears the whole surface itself, so the base background erase is suppressed
        /// here.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (this.Controls.Count > 0)
            {
                this.SetControlPosition(this.Controls[0]);
            }
        }

        /// <summary>
        /// Every dialog key goes to the parent ListGrid. Returning false marks the key as
        /// unhandled, so normal key processing continues. A parent of another type makes the cast
        /// throw.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            ListGrid lv = (ListGrid)this.Parent;
            lv.ProcessKey(keyData);
            return false;
        }

        /// <summary>
        /// The control is centered vertically, then moved 1 px down. Example in a 96x20 cell with a
        /// 16x16 control: y = (20 - 16) / 2 + 1 = 3, and x = 1 for Left, (96 - 16) / 2 = 40 for
        /// Center, 96 - 16 - 2 = 78 for Right.
        /// </summary>
        private void SetControlPosition(Control _Control)
        {
            int xPos = 0;
            int yPos = 0;
            yPos = (this.Height - _Control.Height) / 2 + 1;
            switch (this.Alignment)
            {
                case HorizontalAlignment.Left:
                    xPos = 1; break;
                case HorizontalAlignment.Center:
                    xPos = (this.Width - _Control.Width) / 2; break;
                case HorizontalAlignment.Right:
                    xPos = this.Width - _Control.Width - 2; break;
            }
            _Control.Location = new System.Drawing.Point(xPos, yPos);
        }

        #region Subclass event methods

        /// <summary>
        /// Only the last 3 pixels count as the resize edge: x from w - 3 to w - 1, which is 93 to
        /// 95 for a 96 px cell. Even there the result is Resize only if this cell is in the
        /// parent's Columns and is not the last column; everything else is Out.
        /// </summary>
        private ColumnAction GetColumnAction(int x)
        {
            ColumnAction result = ColumnAction.Out;

            int w = this.Width;

            if (x < w - 3)
            {
                result = ColumnAction.Out;
            }
            else if (x < w)
            {
                ListGrid lv = (ListGrid)this.Parent;
                int idx = lv.Columns.IndexOf(this);
                if (idx >= 0 && idx < lv.Columns.Count - 1)
                {
                    result = ColumnAction.Resize;
                }
            }

            return result;
        }

        #region Resize

        /// <summary>
        /// iPos = -1 means no guide line is on screen yet, and iStart = 0 measures the new width
        /// from the cell's left edge.
        /// </summary>
        private void CStartResize(int x)
        {
            bResize = true;
            iPos = -1;
            iStart = 0;
            iEnd = this.Width;
        }

        int iPos;
        int iStart;
        int iEnd;

        /// <summary>
        /// The guide line is drawn in screen coordinates with reversible (XOR) drawing. Drawing
        /// again at the old position erases it before the line is drawn at the new x.
        /// </summary>
        private void CResize(int x)
        {
            ListGrid lv = (ListGrid)this.Parent;

            // Keeps the column at least 3 px wide and the guide line no further right than the
            // parent's width.
            if (x < iStart + 3) x = iStart + 3;
            if (x > lv.Width) x = lv.Width;

            if (iPos != x)
            {
                if (iPos != -1)
                {
                    ControlPaint.DrawReversibleLine(
                        this.PointToScreen(new Point(iPos, 0)),
                        this.PointToScreen(new Point(iPos, this.Height)),
                        SystemColors.Window);
                }

                ControlPaint.DrawReversibleLine(
                    this.PointToScreen(new Point(x, 0)),
                    this.PointToScreen(new Point(x, this.Height)),
                    SystemColors.Window);

                iPos = x;
            }
        }

        /// <summary>
        /// Redrawing the last guide line erases it. The new width is iPos - iStart, which equals
        /// iPos since iStart is 0. Nothing changes unless CResize drew a line, which only header
        /// mouse moves do.
        /// </summary>
        private void CEndResize()
        {
            bResize = false;

            if (iPos != -1)
            {
                ControlPaint.DrawReversibleLine(
                    this.PointToScreen(new Point(iPos, 0)),
                    this.PointToScreen(new Point(iPos, this.Height)),
                    SystemColors.Window);

                ListGrid lv = (ListGrid)this.Parent;
                int idx = lv.Columns.IndexOf(this);
                if (idx >= 0 && idx < lv.Columns.Count - 1)
                {
                    lv.SetColumnWidth(idx, iPos - iStart);
                    lv.Invalidate(true);
                }
            }
        }

        #endregion

        /// <summary>
        /// Time of the last left-button release on the resize edge. It starts at construction time,
        /// so a first release within 500 ms of creation also counts as a quick second click.
        /// </summary>
        private DateTime dtDblClick = DateTime.Now;

        /// <summary>
        /// Both handlers set the parent's ActiveCell before raising the parent event, so the
        /// parent's handlers can see which cell was used.
        /// </summary>
        private void Cell_DoubleClick(object sender, EventArgs e)
        {
            ListGrid parent = (ListGrid)this.Parent;
            parent.ActiveCell = this;
            parent.RaiseDoubleClick(e);
        }

        private void Cell_Click(object sender, EventArgs e)
        {
            ListGrid parent = (ListGrid)this.Parent;
            parent.ActiveCell = this;
            parent.RaiseClick(e);
        }

        /// <summary>
        /// Over the body the press sets bClicked (cleared again in OnMouseUp). On the resize edge
        /// it starts a resize.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ColumnAction action = GetColumnAction(e.X);

                switch (action)
                {
                    case ColumnAction.Out:
                        bClicked = true;
                        this.Invalidate();
                        break;
                    case ColumnAction.Resize:
                        CStartResize(e.X);
                        break;
                }
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ColumnAction action = GetColumnAction(e.X);

                switch (action)
                {
                    case ColumnAction.Resize:
                        DateTime dtNow = DateTime.Now;

                        // Two releases on the edge less than 500 ms apart set the column to the
                        // parent's text width for that column. Example: releases at t and t + 300
                        // ms auto-size it; at t + 600 ms only the timestamp moves on.
                        if (dtNow.Subtract(dtDblClick).TotalMilliseconds < 500)
                        {
                            ListGrid lv = (ListGrid)this.Parent;
                            int idx = lv.Columns.IndexOf(this);

                            if (idx >= 0 && idx < lv.Columns.Count - 1)
                            {
                                int width = lv.GetColumnTextWidth(idx);
                                lv.SetColumnWidth(idx, width);
                                lv.Invalidate();
                            }
                        }

                        dtDblClick = dtNow;
                        break;
                }

                // Runs whatever x the release has, because bResize was set on the press. A drag
                // that ends away from the edge still finishes the resize.
                if (bResize)
                {
                    CEndResize();
                }

                if (bClicked)
                {
                    bClicked = false;
                    this.Invalidate();
                }
            }

            base.OnMouseUp(e);
        }

        /// <summary>
        /// Only headers react. While a drag is in progress the guide line follows the mouse.
        /// Otherwise the cursor becomes SizeWE on the resize edge, a hand over the body when
        /// HasAction is set, and the default cursor elsewhere.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (IsHeader)
            {
                if (bResize)
                {
                    CResize(e.X);
                }
                else
                {
                    Cursor newCursor = Cursors.Default;

                    ColumnAction action = GetColumnAction(e.X);

                    switch (action)
                    {
                        case ColumnAction.Resize:
                            newCursor = Cursors.SizeWE;
                            break;
                        case ColumnAction.Out:
                            newCursor = (HasAction) ? Cursors.Hand : Cursors.Default;
                            break;
                    }

                    this.Cursor = newCursor;
                }
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            this.bHover = true;
            this.Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            this.bHover = false;
            this.Invalidate();
            base.OnMouseLeave(e);
        }

        #endregion

        #endregion Private Methods
    }

    #region Private Class - CellComparer

    //*
    // this class lets us to make seraches and ordered insertions
    // in ArrayLists
    //*
    public class CellComparer : System.Collections.IComparer
    {
        public SortOrder Order = SortOrder.Descending;

        /// <summary>
        /// Returning 0 makes every pair compare equal, so sorting or searching with the base class
        /// gives no ordering.
        /// </summary>
        public virtual int Compare(object x, object y)
        {
            // You can implement your compare method in subclasses
            // don't forget to compare Order into your result
            return 0;
        }

    }
    #endregion Private Classes
}
