/*
 * Lays out and paints a network diagram of project tasks. Fill turns the view's task list into
 * NetworkTask blocks on an integer grid, placing children right of their outline parent and
 * successors right of their predecessors, and records a Line for each predecessor link.
 * RecalculatePosition restores that layout, closes rows left empty by collapsed blocks and pulls
 * successors of hidden tasks leftward. Draw converts grid cells to pixels through Zoom and Offset,
 * painting lines first and blocks on top, and does nothing until Fill has completed; Print_Start,
 * Print and Print_Finish reuse it page by page by moving Offset. Selection and arrow-key methods
 * keep SelectedTasks, SelectedMPPTasks and FocusedTask in step and report changes through the
 * parent ScreenControl.
 */
namespace Velvario.HPV_Solo.Screens.Network_Diagram
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;
    using Velvario.HPV_Solo.Screens.Common;
    using Velvario.HPV7.Mpp;
    using Mpp = Velvario.HPV7.Mpp;
    using Utils;

    /// <summary>
    /// Owns the block and line lists for one diagram panel, plus the zoom, scroll offset, selection
    /// and print state shared by Draw, Fill, Print and the selection methods.
    /// </summary>
    public class NetworkDiagram:IDisposable
    {
        #region Construction

        /// <summary>
        /// Project file whose header settings steer Fill and HasPlusMinus, and whose FocusedTask is
        /// updated on every selection change.
        /// </summary>
        Mpp.MPPFile mFile;

        /// <summary>
        /// Captures the active view's AllTasks list now, so a later Fill builds blocks from that
        /// list even if the view's list is replaced afterwards.
        /// </summary>
        public NetworkDiagram( Mpp.MPPFile _mFile, PanelNetwork _panel )
        {
            // A width of -1 marks the cached pixel extent as stale, so the SizePixels property
            // recomputes it on its next read.
            _SizePixels.Width = -1;
            this.Offset.X = this.Offset.Y = 0;
            mFile = _mFile;
            this.panel = _panel;
            this.allTasks = Global.app.activeView.View.AllTasks;
        }
        #endregion

        #region Represent the network task blocks
        /// <summary>
        /// One task block. Position is a grid cell (column X, row Y), not pixels; PositionPixels
        /// and SizePixels turn it into screen coordinates for a given zoom.
        /// </summary>
        public class NetworkTask : IDisposable
        {
            #region enumerates the task types available
            public const int TaskTypes = 6;
            #endregion
            #region Keep track of which window we are in
            /// <summary>
            /// Set by Fill from the diagram's enclosing ScreenControl; HasPlusMinus compares it
            /// with the application's upper view.
            /// </summary>
            public ScreenControl ParentScreenControl;
            #endregion

            #region The taskTypes enumerator
            /// <summary>
            /// The order of these values matters because (int)taskType is used directly as the
            /// index into Shapes, which lists one Shape per value in this same order.
            /// </summary>
            public enum TaskType { Critical, Noncritical, CriticalMilestone,  NoncriticalMilestone, CriticalSummary, NoncriticalSummary, CriticalSubProject, NoncriticalSubProject };
            public TaskType taskType;
            #endregion
            /// <summary>
            /// the Shapes enumerator
            /// </summary>
            public class Shape
            {
                #region Construction
                public enum TaskShape
                {
                    Rectangle, RoundRectangle, Parallelogram, Hexagon
                };

                public TaskType taskType;
                public TaskShape shape;
                public Color ForeColor, BackColor;
                /// <summary>
                /// Its Width is scaled for the zoom inside Draw and restored before Draw returns.
                /// </summary>
                public Pen ForePen;
                public SolidBrush BackBrush;
                public int LineWidth;
                /// <summary>
                /// Built with the same colour and width as ForePen; Draw outlines every shape with
                /// this pen.
                /// </summary>
                Pen BorderPen;

                /// <summary>
                /// Creates the pens and brush once; every later Draw call reuses them.
                /// </summary>
                public Shape( TaskType _taskType, TaskShape _shape, Color _ForeColor, Color _BackColor, int _LineWidth )
                {
                    this.taskType = _taskType;
                    this.shape = _shape;
                    this.ForeColor = _ForeColor;
                    this.BackColor = _BackColor;
                    this.LineWidth = _LineWidth;
                    ForePen = new Pen( ForeColor, LineWidth );
                    BorderPen = new Pen( ForeColor, LineWidth );
                    BackBrush = new SolidBrush( BackColor );
                }
                #endregion

                #region Enumerate task shapes
                /// <summary>
                /// Same order as the TaskShape enum, so (int)shape indexes the matching name.
                /// </summary>
                public static readonly string[] TaskShapeName ={ "Rectangle", "RoundRectangle", "Parallelogram", "Hexagon" };
                public const int TaskShapes = 4;
                #endregion

                #region Draw this shape
                /// <summary>
                /// Paints the block outline and fill at pixel location Where with size HowBig.
                /// Colours can be replaced for one call: a highlighted task takes its colours from
                /// the view's box style, and a selected task then has its pen and brush colours
                /// swapped for contrasting ones. Everything swapped in is put back at the end so
                /// the shared Shape is unchanged for the next block.
                /// </summary>
                public void Draw( Graphics g, Point Where, Size HowBig, int Zoom, Task mTask, bool Selected )
                {
                    // ForePen is shared by all blocks of this type, so its width is saved and the
                    // zoom-scaled width below never exceeds 1 pixel less than needed: width 2 at
                    // zoom 25 gives 0.5, clamped to 1, and at zoom 150 gives 3.
                    float saveLineWidth = ForePen.Width;
                    
                    //Line width:
                    ForePen.Width = Math.Max( 1F, ForePen.Width * Zoom / 100F );

                    //Temporary resources:
                    bool highlighted = mTask.Highlighted.Contains(Global.app.activeView.View.Name);

                    // References to the shared brush and pen, so they can be put back after
                    // highlight or selection replaces them with new objects.
                    SolidBrush oldBackBrush = BackBrush;
                    Pen oldForePen = ForePen;
                    if (highlighted) // Since this task is in the highlighted list...
                    {
                    	// Get the highlighted item's boxstyle...
                        BoxStyleNetworkDiagram boxstyle = (BoxStyleNetworkDiagram)(Global.app.activeView.View.BoxStyles[13]);

                        // If the boxstyle has a non-default background color, use it instead of the default one.
                        if(boxstyle.BackgroundColor != 255)
                        {
                        	this.BackBrush = new SolidBrush(Mpp.DrawShape.ScreenGantt.GetColor(boxstyle.BackgroundColor));
                        }

						// If the boxstyle has a non-default pen color, use it instead of the default one.
                        if(boxstyle.Color != 255)
                        {
                        	// Keeps the zoom-scaled width already applied to the shared pen.
                        	this.ForePen = new Pen(Mpp.DrawShape.ScreenGantt.GetColor(boxstyle.Color), oldForePen.Width);
                        }
                  }
                    // Reads the current ForePen and BackBrush, so when a task is both highlighted
                    // and selected the contrasting colours are derived from the highlight colours.
                    if (Selected)
                    {
                        ForePen = new Pen( MPPColors.ContrastingColor(ForePen.Color), ForePen.Width );
                        BackBrush = new SolidBrush( MPPColors.ContrastingColor(BackBrush.Color) );
                    }

                    // Each case fills first and outlines second so the border stays on top of the
                    // fill.
                    switch (shape)
                    {
                        case TaskShape.Rectangle:
                            g.FillRectangle( BackBrush, Where.X, Where.Y, HowBig.Width, HowBig.Height );
                            g.DrawRectangle( BorderPen, Where.X, Where.Y, HowBig.Width, HowBig.Height );

                            break;
                        // Drawn as an ellipse filling the whole bounding rectangle.
                        case TaskShape.RoundRectangle:
                            g.FillEllipse( BackBrush, Where.X, Where.Y, HowBig.Width, HowBig.Height );
                            g.DrawEllipse( BorderPen, Where.X, Where.Y, HowBig.Width, HowBig.Height );

                            break;
                        case TaskShape.Parallelogram:
                        {
                            int d = 10;
                            // Insets the top-left and bottom-right corners by a tenth of the
                            // width. For a 250 by 72 block at (0,0) the corners are (25,0),
                            // (250,0), (225,72) and (0,72).
                            Point[] P ={
                              new Point( Where.X + HowBig.Width / d, Where.Y ),
                              new Point( Where.X + HowBig.Width, Where.Y ),
                              new Point( Where.X + HowBig.Width * (d - 1) / d, Where.Y + HowBig.Height ),
                              new Point( Where.X, Where.Y + HowBig.Height )
                            };
                            g.FillPolygon( BackBrush, P );
                            g.DrawPolygon( BorderPen, P );

                            break;
                        }
                        case TaskShape.Hexagon:
                        {
                            int d = 10;
                            // Flat top and bottom inset by a tenth of the width, with points at
                            // mid-height on both sides. For a 250 by 72 block at (0,0): (25,0),
                            // (225,0), (250,36), (225,72), (25,72), (0,36).
                            Point[] P ={
                              new Point( Where.X + HowBig.Width / d, Where.Y ),
                              new Point( Where.X + HowBig.Width * (d - 1) / d, Where.Y ),
                              new Point( Where.X + HowBig.Width, Where.Y + HowBig.Height / 2 ),
                              new Point( Where.X + HowBig.Width * (d - 1) / d, Where.Y + HowBig.Height ),
                              new Point( Where.X + HowBig.Width / d, Where.Y + HowBig.Height ),
                              new Point( Where.X, Where.Y + HowBig.Height / 2 )
                            };
                            g.FillPolygon( BackBrush, P );
                            g.DrawPolygon( BorderPen, P );

                            break;
                        }
                    }

                    // References are restored before the width below, so the saved width lands on
                    // the shared pen and not on a temporary one.
                    BackBrush = oldBackBrush;
                    ForePen = oldForePen;

                    //Restore settings:
                    ForePen.Width = saveLineWidth;
                }
                #endregion
            }
            #region Array of shapes
            /// <summary>
            /// One style per TaskType, indexed by (int)taskType. Critical types use a red pen of
            /// width 2, noncritical ones a blue pen of width 1; milestones are hexagons, summaries
            /// and subprojects parallelograms, and subprojects have a light gray fill. Being
            /// static, these objects are shared by every diagram.
            /// </summary>
            public static Shape[] Shapes ={
                new Shape( TaskType.Critical, Shape.TaskShape.Rectangle, Color.Red, Color.White, 2 ),
                new Shape( TaskType.Noncritical, Shape.TaskShape.Rectangle, Color.Blue, Color.LightCyan, 1 ),
                new Shape( TaskType.CriticalMilestone, Shape.TaskShape.Hexagon, Color.Red, Color.White, 2 ),
                new Shape( TaskType.NoncriticalMilestone, Shape.TaskShape.Hexagon, Color.Blue, Color.LightCyan, 1 ),
                new Shape( TaskType.CriticalSummary, Shape.TaskShape.Parallelogram, Color.Red, Color.White, 2 ),
                new Shape( TaskType.NoncriticalSummary, Shape.TaskShape.Parallelogram, Color.Blue, Color.LightCyan, 1 ),
                new Shape( TaskType.CriticalSubProject, Shape.TaskShape.Parallelogram, Color.Red, Color.LightGray, 2 ),
                new Shape( TaskType.NoncriticalSubProject, Shape.TaskShape.Parallelogram, Color.Blue, Color.LightGray, 1 )
            };
            #endregion

            #region Enumerates the task types in text form
            /// <summary>
            /// Names for the first six TaskType values in enum order; it holds no entries for the
            /// two subproject types.
            /// </summary>
            public static string[] TaskTypeName ={ "Critical", "Noncritical", "CriticalMilestone", "NoncriticalMilestone", "CriticalSummary", "NoncriticalSummary" };
            #endregion

            #region Text in the blocks
            /// <summary>
            /// Captions read from the language dictionary each time a block is created;
            /// DrawTextLine prefixes them to the dates, ID, duration, resources and percent values.
            /// </summary>
            public string m_Start = Global.lang.HPVDictionary["kFRMNetwork_Start"].ToString(),
                m_ID = Global.lang.HPVDictionary["kFRMNetwork_ID"].ToString(),
                m_Finish = Global.lang.HPVDictionary["kFRMNetwork_Finish"].ToString(),
                m_Duration = Global.lang.HPVDictionary["kFRMNetwork_Dur"].ToString(),
                m_MileStart = Global.lang.HPVDictionary["kFRMNetwork_MileStart"].ToString(),
                m_Res = Global.lang.HPVDictionary["kFRMNetwork_Res"].ToString(),
                m_Comp = Global.lang.HPVDictionary["kFRMNetwork_Compl"].ToString();
            #endregion
            #region The font to use
            /// <summary>
            /// Shared by every block; NetworkDiagram.Draw assigns it through FontForHeight before
            /// any block is painted, and DrawTextLine relies on it being set.
            /// </summary>
            public static Font font = null;
            #endregion

            #region Draw the task's text
            /// <summary>
            /// Paints text row crt (0 to 3) of a block, each row a quarter of the block height,
            /// plus a separator line above the row. tp1 marks the right half of the row, tp2 and
            /// tp3 the left and right text insets. For a 250 by 72 block at (0,0), zoom 100 and row
            /// 2: tp1 = (135,36), tp2 = (27,36), tp3 = (223,36). Any exception is swallowed so one
            /// bad task cannot stop the rest of the diagram from drawing.
            /// </summary>
            public void DrawTextLine( Graphics g, int crt, Point p, Size s, int Zoom, Task mTask, bool IsPrinting )
            {
                try
                {
                    int d = 10;

                    //Temporary Point variables:
                    Point tp1 = p;
                    tp1.Offset( s.Width / 2 + 10 * Zoom / 100, crt * s.Height / 4 );
                    Point tp2 = p;
                    tp2.Offset( s.Width / d + 2, crt * s.Height / 4 );
                    Point tp3 = p;
                    tp3.Offset( s.Width * (d - 1) / d - 2, crt * s.Height / 4 );

                    // No separator above row 0, and none above row 1 for milestones, because a
                    // milestone's name spans rows 0 and 1.
                    if ( crt != 0 && (crt != 1 ||  (!(taskType == TaskType.CriticalMilestone || taskType == TaskType.NoncriticalMilestone )) ))
                    {
                        // A clone, so the zoom scaling and the Dispose below leave the shared
                        // Shape pen untouched.
                        Pen _pen = (Pen)Shapes[(int)taskType].ForePen.Clone();

                        bool _highlighted = mTask.Highlighted.Contains(Global.app.activeView.View.Name);
                        if (_highlighted)
                        {
                        	// Get the highlighted item's boxstyle...
                            BoxStyleNetworkDiagram boxstyle = (BoxStyleNetworkDiagram)(Global.app.activeView.View.BoxStyles[13]);
                            if(boxstyle.Color != 255)
                            {
                                Color _c = Mpp.DrawShape.ScreenGantt.GetColor(boxstyle.Color);
                                // This pen starts at width 1; the next step scales it by the zoom
                                // like the cloned pen.
                                _pen = new Pen(_c);
                            }
                        }
                        
                        _pen.Width = Math.Max( 1, _pen.Width * Zoom / 100 );
                        // Contrasting colours are applied only on screen; printed pages always
                        // show the normal colours.
                        if (Selected && !IsPrinting)
                            _pen = new Pen( MPPColors.ContrastingColor( _pen.Color ), _pen.Width );

                        g.DrawLine( _pen, tp2, tp3 );

                        _pen.Dispose();
                    }

                    //TextBrush, RectangleF's, etc...:
                    int paleB = Math.Max( 0, 200 - 3 * Zoom );
                    // The grey level is 200 minus 3 times the zoom, clamped at 0: zoom 10 gives
                    // 170 (pale), zoom 50 gives 50, and any zoom of 67 or more gives black.
                    SolidBrush TextBrush = new SolidBrush( Color.FromArgb( paleB, paleB, paleB ) );
                    if (Selected && !IsPrinting)
                        TextBrush = new SolidBrush( MPPColors.ContrastingColor( TextBrush.Color ) );

                    // Row contents: row 0 holds the bold task name; row 1 start date and ID; row 2
                    // finish date and duration; row 3 resources for plain tasks, percent complete
                    // for summaries and subprojects. Milestones centre their name over rows 0 and
                    // 1, show their start caption and date in row 2 and their ID in row 3.
                    switch (crt)
                    {
                        case 0:
                            switch (taskType)
                            {
                                case TaskType.Critical:
                                case TaskType.Noncritical:
                                case TaskType.CriticalSummary:
                                case TaskType.NoncriticalSummary:
                                case TaskType.CriticalSubProject:
                                case TaskType.NoncriticalSubProject:
                                {
                                    Font BoldFont = new Font( font, FontStyle.Bold );
                                    // The text box spans eight tenths of the block width, 200
                                    // pixels for a 250-pixel block.
                                    RectangleF rF = new RectangleF( tp2.X, tp2.Y, s.Width * (d - 2) / (float)d, s.Height / 4F );

                                    g.DrawString( mTask.Name, BoldFont, TextBrush, rF );
                                    break;
                                }
                                case TaskType.CriticalMilestone:
                                case TaskType.NoncriticalMilestone:
                                {
                                    Font BoldFont = new Font( font, FontStyle.Bold );
                                    // Twice the usual row height, so the centred name fills rows 0
                                    // and 1 of a milestone.
                                    RectangleF rF = new RectangleF( tp2.X, tp2.Y, s.Width * (d - 2) / (float)d, s.Height / 2F );
                                    StringFormat sF = new StringFormat();
                                    sF.Alignment = StringAlignment.Center;
                                    sF.LineAlignment = StringAlignment.Center;

                                    g.DrawString( mTask.Name, BoldFont, TextBrush, rF, sF );

                                    break;
                                }

                            }
                            break;
                        case 1:
                        {
                            switch (taskType)
                            {
                                case TaskType.Critical:
                                case TaskType.Noncritical:
                                case TaskType.CriticalSummary:
                                case TaskType.NoncriticalSummary:
                                case TaskType.CriticalSubProject:
                                case TaskType.NoncriticalSubProject:
                                {
                                    // Two half-width boxes: the left one starts at tp2 and is 100
                                    // pixels wide at zoom 100; the right one starts at tp1 and
                                    // loses another 10 pixels scaled by zoom, leaving 90.
                                    RectangleF rF1 = new RectangleF( tp2.X, tp2.Y, s.Width * (d - 2) / (float)d / 2, s.Height / 4F ),
                                        rF2 = new RectangleF( tp1.X, tp1.Y, s.Width * (d - 2) / (float)d / 2 - 10 * Zoom / 100, s.Height / 4F );

                                    g.DrawString( m_Start + " " + mTask.Start.ToShortDate(), font, TextBrush, rF1 );
                                    g.DrawString( m_ID + " " + mTask.VisibleID.ToString(), font, TextBrush, rF2 );
                                    break;
                                }
                            }
                            break;
                        }
                        case 2:
                        {
                            switch (taskType)
                            {
                                case TaskType.Critical:
                                case TaskType.Noncritical:
                                case TaskType.CriticalSummary:
                                case TaskType.NoncriticalSummary:
                                case TaskType.CriticalSubProject:
                                case TaskType.NoncriticalSubProject:
                                {
                                    RectangleF rF1 = new RectangleF( tp2.X, tp2.Y, s.Width * (d - 2) / (float)d / 2, s.Height / 4F ),
                                        rF2 = new RectangleF( tp1.X, tp1.Y, s.Width * (d - 2) / (float)d / 2 - 10 * Zoom / 100, s.Height / 4F );
                                    // The duration is formatted with the current language object.
                                    string stDur = mTask.Duration.ToString( Global.lang );

                                    g.DrawString( m_Finish + " " + mTask.Finish.ToShortDate(), font, TextBrush, rF1 );
                                    g.DrawString( m_Duration + " " + stDur, font, TextBrush, rF2 );

                                    break;
                                }
                                case TaskType.CriticalMilestone:
                                case TaskType.NoncriticalMilestone:
                                {
                                    string ST = m_MileStart + " " + mTask.Start.ToShortDate();
                                    RectangleF rF = new RectangleF( tp2.X, tp2.Y, s.Width * (d - 2) / (float)d, s.Height / 4F );
                                    StringFormat sF = new StringFormat();
                                    sF.Alignment = StringAlignment.Center;
                                    sF.LineAlignment = StringAlignment.Center;

                                    g.DrawString( ST, font, TextBrush, rF, sF );

                                    break;
                                }
                            }
                            break;
                        }
                        case 3:
                            switch (taskType)
                            {
                                case TaskType.Critical:
                                case TaskType.Noncritical:
                                {
                                    RectangleF rF2 = new RectangleF( tp2.X, tp2.Y, s.Width * (d - 2) / (float)d, s.Height / 4F );

                                    g.DrawString( m_Res + " " + (string)mTask.ResourceNames, font, TextBrush, rF2 );
                                    break;
                                }
                                case TaskType.CriticalMilestone:
                                case TaskType.NoncriticalMilestone:
                                {
                                    string ST = m_ID + " " + mTask.VisibleID;
                                    RectangleF rF = new RectangleF( tp2.X, tp2.Y, s.Width * (d - 2) / (float)d, s.Height / 4F );
                                    StringFormat sF = new StringFormat();
                                    sF.Alignment = StringAlignment.Center;
                                    sF.LineAlignment = StringAlignment.Center;

                                    g.DrawString( ST, font, TextBrush, rF, sF );
                                    break;
                                }
                                case TaskType.CriticalSummary:
                                case TaskType.NoncriticalSummary:
                                case TaskType.CriticalSubProject:
                                case TaskType.NoncriticalSubProject:
                                {
                                    string ST = m_Comp + " " + mTask.PercentComplete;
                                    RectangleF rF = new RectangleF( tp2.X, tp2.Y, s.Width * (d - 2) / (float)d, s.Height / 4F );
                                    g.DrawString( ST, font, TextBrush, rF );

                                    break;
                                }
                            }
                            break;
                    }

                    TextBrush.Dispose();
                }
                catch { ;}
            }
            #endregion
            #region Draw this task
            /// <summary>
            /// Paints one block: returns at once when there is no task or the task reports IsNull
            /// (or throws while asked). Otherwise, only when the block's rectangle meets the clip
            /// bounds, it draws the shape, the outline +/- icon, the four text rows and the
            /// percent-complete marks, in that order. Failures are reported through ErrorHandler
            /// rather than thrown.
            /// </summary>
            public void Draw( Graphics g, Point Offset, int Zoom, bool IsPrinting )
            {
                if (MppTask == null)
                    return;
                try
                { if (MppTask.IsNull == true) return; }
                catch { return; }
                try
                {
                    Size s = SizePixels( Zoom );
                    Point p = PositionPixels( Offset, Zoom );
                    // Testing against the clip bounds skips blocks outside the visible area or the
                    // page being printed.
                    if (g.ClipBounds.IntersectsWith( new RectangleF( p.X, p.Y, s.Width, s.Height ) ))
                    {
                        // Selection is shown only on screen, never on printed output.
                        Shapes[(int)taskType].Draw( g, p, s, Zoom, MppTask, selected && !IsPrinting );

                        #region +/-
                        if (HasPlusMinus && !IsPrinting)
                        {
                            // Image 0 is drawn for a collapsed task and image 1 for an expanded
                            // one, placed 12 pixels above the block's top edge at a tenth of its
                            // width.
                            Image im = PlusMinus.Images.Images[Collapsed ? 0 : 1];
                            g.DrawImage( im, p.X + s.Width / 10, p.Y - 12 );
                        }
                        #endregion

                        #region text lines
                        for (int crt = 0; crt < 4; crt++)
                            DrawTextLine( g, crt, p, s, Zoom, MppTask, IsPrinting );
                        #endregion

                        #region Percent complete
                        int d = 10;
                        try
                        {
                            // One diagonal is drawn for any progress from above 0 up to 100, and
                            // the second only at exactly 100, forming a cross on finished tasks.
                            if ((MppTask.PercentComplete.Percent > 0) && (MppTask.PercentComplete.Percent <= 100))
                            {
                                // Uses the type's shared pen as it stands; selected blocks on
                                // screen get a contrasting copy instead.
                                Pen pen = Shapes[(int)taskType].ForePen;
                                if (Selected && !IsPrinting)
                                    pen = new Pen( MPPColors.ContrastingColor( pen.Color ), pen.Width );

                                //Temporary Point variables:
                                Point
                                  tp1 = p,
                                  tp2 = p,
                                  tp3 = p,
                                  tp4 = p;

                                // For a 250 by 72 block at (0,0): tp1 = (25,0), tp2 = (225,72),
                                // tp3 = (225,0), tp4 = (25,72), so the diagonals run between the
                                // shape's inset corners.
                                tp1.Offset( s.Width / d, 0 );
                                tp2.Offset( s.Width * (d - 1) / d, s.Height );
                                tp3.Offset( s.Width * (d - 1) / d, 0 );
                                tp4.Offset( s.Width / d, s.Height );

                                g.DrawLine( pen, tp1, tp2 );
                                if (MppTask.PercentComplete.Percent == 100)
                                {
                                    g.DrawLine( pen, tp3, tp4 );
                                }
                            }

                        }
                        catch (Exception e)
                        {
                            ErrorHandler.ShowError( "NetworkDiagram", "Draw, %", e );
                        }
                        #endregion
                    }
                }
                catch (Exception e)
                {
                    ErrorHandler.ShowError( "NetworkTask", "Draw", e );
                }
            }

            #endregion

            /// <summary>
            /// Walks up the outline until it reaches a visible ancestor. A block with no Parent is
            /// always visible, so a hidden block always has a Parent and the walk ends at a root at
            /// the latest; it must only be read on a hidden block or one with a Parent.
            /// </summary>
            public NetworkTask VisibleParent
            {
                get
                {
                    NetworkTask nt = Parent;
                    while (!nt.Visible) nt = nt.Parent;
                    return nt;
                }
            }

            public Mpp.Task MppTask;

            /// <summary>
            /// Grid cell to pixel conversion: each column and row step is 1.4 times the block size.
            /// At zoom 100 a column is 350 pixels and a row 100 pixels, so Position (2,3) with
            /// Offset (-50,0) gives (650,300).
            /// </summary>
            public Point PositionPixels( Point Offset, int Zoom )
            {
                Size Size = SizePixels( Zoom );
                Point p = new Point( Position.X, Position.Y );
                p.X *= Size.Width * 14/10;
                p.Y *= Size.Height * 14/10;
                p.Offset( Offset.X, Offset.Y );
                return p;
            }

            /// <summary>
            /// Every block has the same size: 250 by 72 pixels at zoom 100, 125 by 36 at zoom 50.
            /// </summary>
            public Size SizePixels( int Zoom )
            {
                return new Size( 250 * Zoom / 100, 72 * Zoom / 100 );
            }

            /// <summary>
            /// Set only by the diagram's selection methods; both Draw methods read it to swap
            /// colours.
            /// </summary>
            bool selected;
            public bool Selected
            {
                get
                {
                    return selected;
                }
                set
                {
                    selected = value;
                }
            }

            /// <summary>
            /// Outline parent assigned by Fill; null for top-level blocks.
            /// </summary>
            public NetworkTask Parent;
            public ArrayList Children = new ArrayList();
            /// <summary>
            /// Current grid cell; RecalculatePosition moves it. InitialPosition holds the cell
            /// computed by Fill and is copied back at the start of each RecalculatePosition, so
            /// repeated collapses and expansions never add up shifts.
            /// </summary>
            public Point Position = new Point();
            public Point InitialPosition = new Point();

            /// <summary>
            /// Filled by the Line constructor, which adds itself to the successor's incoming list
            /// and the predecessor's outgoing list.
            /// </summary>
            public ArrayList LinesFromPredecessors = new ArrayList();
            public ArrayList LinesToSuccessors = new ArrayList();


            //--------------------
            public bool Collapsed
            {
                get
                {
                    return MppTask.Collapsed;
                }
            }

            /// <summary>
            /// Recursive: a block is hidden as soon as any ancestor is collapsed or hidden.
            /// </summary>
            public bool Visible
            {
                get
                {
                    return Parent == null || (Parent.Visible && !Parent.Collapsed);
                }
            }

            /// <summary>
            /// Number of rows taken by this block and its whole subtree: a block on row 2 whose
            /// deepest descendant sits on row 5 spans 4 rows. Fill uses it to place the next
            /// sibling below the previous sibling's subtree.
            /// </summary>
            public int BlockHeight
            {
                get
                {
                    return ChildMaxYPosition( this ) - Position.Y + 1;
                }
            }

            /// <summary>
            /// Largest row used anywhere in the subtree, the block itself included.
            /// </summary>
            public static int ChildMaxYPosition( NetworkTask nTask )
            {
                int rc = nTask.Position.Y;
                if (nTask.Children.Count == 0) { return nTask.Position.Y; }

                foreach (NetworkTask childTask in nTask.Children)
                {
                    rc = Math.Max( ChildMaxYPosition( childTask ), rc );
                }

                return rc;
            }

            int _height = -1;
            public int Height
            {
                get
                {
                    if (Children.Count == 0) return _height = 1;

                    _height = 0;
                    foreach (NetworkTask childTask in Children)
                    {
                        if (_height < ( childTask.Position.Y - Position.Y + childTask.Height ))
                            _height = childTask.Position.Y - Position.Y + childTask.Height;
                    }

                    return Math.Min( 1, _height );
                }
            }

            /// <summary>
            /// The +/- icon appears only in the upper view, only when the project header shows
            /// outline symbols, and only for summary tasks or subprojects.
            /// </summary>
            public bool HasPlusMinus
            {
                get
                {
                    if (this.ParentScreenControl != Global.app.upperView)
                        return false;

                    if (MppTask.ParentFile.ProjectHeader.ShowOutlineSymbol == false)
                        return false;

                    return Convert.ToBoolean( MppTask.Summary.Bool ) || MppTask.IsSubproject;
                }
            }

            public NetworkTask Child( int i )
            {
                return (NetworkTask)Children[i];
            }


            /// <summary>
            /// Checks run in order and later ones override earlier ones, so subproject beats
            /// summary and summary beats milestone: a critical task that is both milestone and
            /// summary becomes CriticalSummary. With no task attached the type stays Critical.
            /// </summary>
            public void DetermineType()
            {
                taskType = TaskType.Critical;

                if (this.MppTask != null)
                {
                    if (this.MppTask.Critical.Bool == true)
                    {
                        this.taskType = TaskType.Critical;
                        if (this.MppTask.Milestone.Bool == true) this.taskType = TaskType.CriticalMilestone;
                        if (this.MppTask.Summary.Bool == true) this.taskType = TaskType.CriticalSummary;
                        if (this.MppTask.IsSubproject == true) { this.taskType = TaskType.CriticalSubProject; return; }
                    }
                    else
                    {
                        this.taskType = TaskType.Noncritical;
                        if (this.MppTask.Milestone.Bool == true) this.taskType = TaskType.NoncriticalMilestone;
                        if (this.MppTask.Summary.Bool == true) this.taskType = TaskType.NoncriticalSummary;
                        if (this.MppTask.IsSubproject == true) this.taskType = TaskType.NoncriticalSubProject;
                    }
                }
            }
            //------------------------

            public void SetPositionAndChildrenForPredecessor( NetworkDiagram ndiag, NetworkTask pred )
            {
                if (this.Position.X <= pred.Position.X)
                {
                    this.Position.X = pred.Position.X + 1;
                    foreach (NetworkTask child in this.Children)
                    {
                        child.SetPositionAndChildrenForPredecessor( ndiag, this );
                    }
                    ndiag.SetOnPositionNotOccupied( this );
                }
            }

            /// <summary>
            /// Clears the child lists of the whole subtree, depth first.
            /// </summary>
            public void Dispose()
            {
                foreach (NetworkTask nTask in Children)
                {
                    nTask.Dispose();
                }

                Children.Clear();
            }
        }
        #endregion

        #region Private variables
        /// <summary>
        /// Task list captured in the constructor. Tasks holds one block per non-null task in that
        /// list's order; Lines holds the predecessor links.
        /// </summary>
        public ArrayList allTasks;
        public ArrayList Tasks = new ArrayList();
        public ArrayList Lines = new ArrayList();

        PanelNetwork panel;

        /// <summary>
        /// Largest grid column and row used by Fill. Fill starts Height at -1 so the first
        /// top-level block lands on row 0.
        /// </summary>
        public Size SizeBlocks;
        /// <summary>
        /// Cached pixel extent of the visible blocks; a width of -1 means it must be recomputed.
        /// </summary>
        Size _SizePixels = new Size( -1, -1 );
        /// <summary>
        /// Percent scale, 100 being natural size; Draw overwrites it with the zoom it is given.
        /// ZoomOld keeps the value saved by SaveSettings.
        /// </summary>
        public int Zoom = 100;
        public int ZoomOld = 100;

        /// <summary>
        /// Set at the end of a successful Fill; Draw returns immediately while it is false.
        /// </summary>
        private bool Filled;
        #endregion

        /// <summary>
        /// Parallel lists of the selected blocks and their project tasks, kept in step by the
        /// selection methods; SelectedMPPTasks is what is passed on with the selection-changed
        /// event.
        /// </summary>
        public ArrayList SelectedTasks = new ArrayList();
        public ArrayList SelectedMPPTasks = new ArrayList();
        /// <summary>
        /// Starting point for arrow-key navigation; MoveVertically and MoveHorizontally read its
        /// Position, so it must be set before they run.
        /// </summary>
        public NetworkTask FocusedTask;

        #region Coordinates

        /// <summary>
        /// While MouseSelection is true, Draw outlines the rectangle between these two points.
        /// </summary>
        public Point MouseDownLocation;
        public Point MouseLocation;
        public bool MouseSelection;

        /// <summary>
        /// Scroll position in pixels, subtracted from every block position by Draw. OffsetOld keeps
        /// the value saved by SaveSettings.
        /// </summary>
        public Point Offset = new Point( 0, 0 );
        public Point OffsetOld = new Point( 0 );

        /// <summary>
        /// During printing, OffsetPrint and ZoomPrint hold the on-screen offset and zoom for
        /// Print_Finish, and OriginPrint is the offset of the first page's top-left corner.
        /// </summary>
        Point OffsetPrint = new Point( );
        Point OriginPrint = new Point( );

        int ZoomPrint = 100;

        #endregion

        #region Represent the lines between the tasks

        /// <summary>
        /// A directed link from a predecessor block (first) to a successor block (last), drawn as a
        /// chamfered elbow with an arrowhead.
        /// </summary>
        public class Line
        {
            public NetworkTask first, last;
            int Shift;

            /// <summary>
            /// Drawn only when both ends are visible.
            /// </summary>
            public bool Visible
            {
                get
                {
                    return first.Visible && last.Visible;
                }
            }

            /// <summary>
            /// Registering in both endpoints' lists is what lets selection and RecalculatePosition
            /// walk the graph from either end.
            /// </summary>
            public Line( NetworkTask first, NetworkTask last )
            {
                this.first = first;
                this.last = last;
                Random rnd = new Random();
                rnd.Next();

                last.LinesFromPredecessors.Add( this );
                first.LinesToSuccessors.Add( this );
            }

            /// <summary>
            /// Routes the link from the predecessor's centre, out past its right edge, up or down
            /// to the successor's row, and into its left edge, with small diagonal cuts at both
            /// bends. Only links whose two ends are both Critical, CriticalMilestone or
            /// CriticalSummary use the critical pen; all others use the noncritical pen. Both are
            /// clones, so scaling the width leaves the shared pens unchanged.
            /// </summary>
            public void Draw( Graphics g, Point Offset, int Zoom, bool NormalDirection )
            {
                try
                {
                    //Handle the criticality:
                    Pen pen;
                    if ( (first.taskType == NetworkTask.TaskType.Critical ||
                         first.taskType == NetworkTask.TaskType.CriticalMilestone ||
                         first.taskType == NetworkTask.TaskType.CriticalSummary) &&
                       ( last.taskType == NetworkTask.TaskType.Critical ||
                         last.taskType == NetworkTask.TaskType.CriticalMilestone ||
                         last.taskType == NetworkTask.TaskType.CriticalSummary ))
                        pen = (Pen)NetworkTask.Shapes[(int)first.taskType].ForePen.Clone();
                    else pen = (Pen)NetworkTask.Shapes[1].ForePen.Clone();

                    pen.Width = Math.Max( 1F, pen.Width * Zoom / 100F );

                    //Temporary points:
                    Point
                      p1 = first.PositionPixels( Offset, Zoom ),
                      p2 = last.PositionPixels( Offset, Zoom );
                    Size
                      s1 = first.SizePixels( Zoom ),
                      s2 = last.SizePixels( Zoom );

                    //Actual points:
                    p1.Offset( s1.Width, s1.Height / 2 );
                    // p1 is now the middle of the predecessor's right edge and p2 the middle of
                    // the successor's left edge.
                    p2.Offset( 0, s2.Height / 2 );

                    Point
                      pp1 = new Point( p1.X, p1.Y );

                    // The vertical run sits 15 pixels, scaled by zoom, past the predecessor; p1
                    // then moves back to the block's centre, and since blocks are painted after
                    // lines the block hides that part.
                    pp1.Offset( (15 + Shift) * Zoom / 100, 0 );
                    p1.Offset( -s1.Width / 2, 0 );

                    // ds is the length of the diagonal cut at each bend, 5 pixels at zoom 100.
                    int ds = 5 * Zoom / 100;

                    Point
                      pp1_ = new Point( pp1.X, pp1.Y );

                    pp1.Offset( -ds, 0 );
                    // Math.Sign gives the vertical direction of travel; when both blocks share a
                    // row it is 0 and the cuts flatten into the straight line.
                    pp1_.Offset( 0, Math.Sign( p2.Y - p1.Y ) * ds );
                    Point
                      pp1__ = new Point( pp1_.X, p2.Y );

                    Point
                      pp1___ = new Point( pp1__.X, pp1__.Y );

                    pp1__.Offset( 0, -Math.Sign( p2.Y - p1.Y ) * ds );
                    // Example at zoom 100 with Shift at 0: predecessor at pixel (0,0), successor
                    // at (350,100), both 250 by 72. The segments run (125,36) to (260,36), to
                    // (265,41), to (265,131), to (270,136), to (350,136).
                    pp1___.Offset( ds, 0 );

                    //Draw the lines:
                    g.DrawLine( pen, p1, pp1 );
                    g.DrawLine( pen, pp1, pp1_ );
                    g.DrawLine( pen, pp1_, pp1__ );
                    g.DrawLine( pen, pp1__, pp1___ );
                    g.DrawLine( pen, pp1___, p2 );

                    //Draw the line arrowhead:
                    int AH = Math.Max( 2, 10 * Zoom / 100 );
                    // AH is the arrow length, at least 2 pixels and 10 at zoom 100, with a
                    // half-width of four fifths of it.
                    Point P2, P3;
                    SolidBrush brush = new SolidBrush( pen.Color );
                    // The caller passes true when the predecessor's column is left of the
                    // successor's; the arrow then points right into the successor's left edge.
                    // Otherwise a left-pointing arrow is drawn at the successor's right edge, one
                    // block width to the right of p2.
                    if (NormalDirection)
                    {
                        P2 = new Point( p2.X - AH, p2.Y - Math.Max( 2, AH * 4 / 5 ) );
                        P3 = new Point( p2.X - AH, p2.Y + Math.Max( 2, AH * 4 / 5 ) );
                        g.FillPolygon( brush, new Point[] { p2, P2, P3 } );
                    }
                    else
                    {
                        P2 = new Point( p2.X + AH + 250*Zoom/100, p2.Y - Math.Max( 2, AH * 4 / 5 ) );
                        P3 = new Point( p2.X + AH + 250 * Zoom / 100, p2.Y + Math.Max( 2, AH * 4 / 5 ) );
                        g.FillPolygon( brush, new Point[] { new Point( p2.X + 250 * Zoom / 100, p2.Y), P2, P3 } );
                    }
                    brush.Dispose();
                }
                catch (Exception e)
                {
                    ErrorHandler.ShowError( "Line", "Draw", e );
                }
            }
        }
        #endregion
        /// <summary>
        /// Forces the SizePixels property to recompute on its next read.
        /// </summary>
        public void SizePixelsReset() { _SizePixels.Width = -1; }
        /// <summary>
        /// Pixel extent of the visible blocks at the current zoom with no scroll offset, cached
        /// until reset. At zoom 100, the farthest block at Position (3,2) gives a width of 1050 +
        /// 250 = 1300 and a height of 200 + 72 = 272. Fill, SaveSettings, RestoreSettings,
        /// Print_Start and Print_Finish reset the cache.
        /// </summary>
        public Size SizePixels
        {
            get
            {
                if (_SizePixels.Width != -1) return _SizePixels;

                Point dd = new Point( 0, 0 );
                _SizePixels.Width = _SizePixels.Height = 0;
                for (int crt = Tasks.Count - 1; crt >= 0; crt--)
                {
                    NetworkTask nTask = (NetworkTask)Tasks[crt];

                    if (nTask != null && nTask.Visible == true)
                    {
                        Point pp = nTask.PositionPixels( dd, Zoom );
                        Size ss = nTask.SizePixels( Zoom );

                        if (pp.X + ss.Width > _SizePixels.Width) _SizePixels.Width = pp.X + ss.Width;
                        if (pp.Y + ss.Height > _SizePixels.Height) _SizePixels.Height = pp.Y + ss.Height;
                    }
                }

                return _SizePixels;
            }
        }
        /// <summary>
        /// Climbs the panel's parent chain and returns the first ScreenControl found, or null when
        /// there is none.
        /// </summary>
        public ScreenControl ScreenControlParent
        {
          get
          {
            Control ctl = null;
            ctl = this.panel.Parent;
            while ((!(ctl is ScreenControl)) && (ctl != null))
            {
              ctl = ctl.Parent;
            }
            if (!(ctl is ScreenControl)) return null;
            return ctl as ScreenControl;
          }
        }

        #region Events
        #region Selection changed event
        /// <summary>
        /// Always records the focused task on the project file; the event is forwarded only while
        /// the window is split and this diagram is not in the lower view. FocusedTask must be set
        /// before the call.
        /// </summary>
        private void RaiseSelectionChanged()
        {
            mFile.FocusedTask = FocusedTask.MppTask;
            if (!Global.app.IsWindowSplit) return;
            if (ScreenControlParent == Global.app.lowerView) return;
            ScreenControlParent.RaiseSelectionChanged( ScreenControlParent, SelectedMPPTasks );
        }
        #endregion
        #region File read operation completion event

        /// <summary>
        /// Fill reports progress through this event, from 5 up to 100.
        /// </summary>
        public event Mpp.MPPFile.LoadProgressChangedDelegate FillProgressChanged;

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        public void OnFillProgressChanged( int newvalue )
        {
            if (this.FillProgressChanged != null)
            {
                FillProgressChanged( newvalue );
            }
        }
        #endregion
        #endregion

        #region Selections methods
        /// <summary>
        /// Deselects everything and clears the focus without raising the selection-changed event.
        /// </summary>
        public void ClearSelection()
        {
            foreach (NetworkTask nTask in SelectedTasks)
            {
                nTask.Selected = false;
            }
            SelectedTasks.Clear();
            SelectedMPPTasks.Clear();

            FocusedTask = null;
        }

        /// <summary>
        /// Replaces the whole selection with this one block and makes it the focus.
        /// </summary>
        public void SelectBlock( NetworkTask nTask )
        {
            foreach (NetworkTask task in SelectedTasks)
            {
                task.Selected = false;
            }
            SelectedTasks.Clear();
            SelectedMPPTasks.Clear();

            SelectedTasks.Add( nTask );
            SelectedMPPTasks.Add( nTask.MppTask );
            nTask.Selected = true;
            FocusedTask = nTask;
            RaiseSelectionChanged();
        }

        /// <summary>
        /// Adds the block without creating duplicates, moves the focus to it and raises the event.
        /// </summary>
        public void ExtendSelection( NetworkTask nTask )
        {
            if (!SelectedTasks.Contains( nTask ))
            {
                SelectedTasks.Add( nTask );
            }
            if (!SelectedMPPTasks.Contains( nTask.MppTask ))
            {
                SelectedMPPTasks.Add( nTask.MppTask );
            }
            nTask.Selected = true;
            FocusedTask = nTask;
            RaiseSelectionChanged();
        }

        /// <summary>
        /// Removes the block and moves the focus to the most recently added block still selected.
        /// </summary>
        public void ShrinkSelection( NetworkTask nTask )
        {
            SelectedTasks.Remove( nTask );
            SelectedMPPTasks.Remove(nTask.MppTask);
            nTask.Selected = false;
            FocusedTask = (NetworkTask)SelectedTasks[SelectedTasks.Count-1];
            RaiseSelectionChanged();
        }

        /// <summary>
        /// Depth first along outgoing links, adding every block reachable from nTask; the event is
        /// raised once for each block visited as well as by each ExtendSelection.
        /// </summary>
        public void SelectAllSuccessors( NetworkTask nTask )
        {
            foreach (NetworkDiagram.Line lineToSucc in nTask.LinesToSuccessors)
            {
                ExtendSelection( lineToSucc.last );
                SelectAllSuccessors( lineToSucc.last );
            }
            RaiseSelectionChanged();
        }

        /// <summary>
        /// Adds only the direct children, not deeper descendants.
        /// </summary>
        public void SelectAllChildren( NetworkTask nTask )
        {
            foreach (NetworkTask child in nTask.Children)
            {
                ExtendSelection( child );
            }
            RaiseSelectionChanged();
        }
        #endregion

        #region Movement methods

        /// <summary>
        /// With KeyShift the reached block is added to the selection; otherwise it replaces it.
        /// </summary>
        public void MoveLeft( bool KeyShift ) { MoveHorizontally( -1, KeyShift ); }
        public void MoveRight( bool KeyShift ) { MoveHorizontally( 1, KeyShift ); }
        public void MoveUp( bool KeyShift ) { MoveVertically( -1, KeyShift ); }
        public void MoveDown( bool KeyShift ) { MoveVertically( 1, KeyShift ); }

        /// <summary>
        /// Finds the next block strictly above (Direction -1) or below (+1) the focused one;
        /// multiplying by Direction lets one comparison serve both ways. Blocks in the focused
        /// column win: once one is found, only same-column blocks can replace it, by smaller grid
        /// distance. Before that, any column is accepted if closer than Min, which starts at
        /// Tasks.Count, so off-column blocks at that distance or more are ignored.
        /// </summary>
        void MoveVertically( int Direction, bool KeyShift )
        {
            NetworkTask Neighbor = null;
            bool Clear = false;
            int Min = Tasks.Count;
            foreach (NetworkTask nTask in Tasks)
            {
                // Example, moving down from (2,3): a block at (0,4) is 3 cells away, as is one at
                // (2,6); the block at (2,6) is chosen because it shares the column.
                if (nTask.Visible && nTask.Position.Y * Direction > FocusedTask.Position.Y * Direction)
                {
                    if (nTask.Position.X == FocusedTask.Position.X)
                    {
                        if (!Clear)
                        {
                            Neighbor = nTask;
                            Min = ManhattanDistance( nTask, FocusedTask );
                            Clear = true;
                        }
                        else if (Min > ManhattanDistance( nTask, FocusedTask ))
                        {
                            Neighbor = nTask;
                            Min = ManhattanDistance( nTask, FocusedTask );
                        }
                    }
                    else if (!Clear && Min > ManhattanDistance( nTask, FocusedTask ))
                    {
                        Neighbor = nTask;
                        Min = ManhattanDistance( nTask, FocusedTask );
                    }
                }
            }

            MoveToNextTask( Neighbor, KeyShift );
        }

        /// <summary>
        /// Nearest visible block strictly left or right by grid distance; on a tie the one earlier
        /// in Tasks is kept because the comparison is strict, and blocks at Tasks.Count cells or
        /// more are never chosen.
        /// </summary>
        void MoveHorizontally( int Direction, bool KeyShift )
        {
            NetworkTask Neighbor = null;
            int Min = Tasks.Count;
            foreach (NetworkTask nTask in Tasks)
            {
                if (nTask.Visible && nTask.Position.X * Direction > FocusedTask.Position.X * Direction &&
                  Min > ManhattanDistance( nTask, FocusedTask ))
                {
                    Neighbor = nTask;
                    Min = ManhattanDistance( nTask, FocusedTask );
                }
            }

            MoveToNextTask( Neighbor, KeyShift );
        }

        /// <summary>
        /// Leaves the selection and focus unchanged when no neighbour was found.
        /// </summary>
        void MoveToNextTask( NetworkTask newFocusedTask, bool KeyShift )
        {
            if (newFocusedTask != null)
            {
                if (KeyShift)
                {
                    ExtendSelection( newFocusedTask );
                }
                else
                {
                    SelectBlock( newFocusedTask );
                }
                FocusedTask = newFocusedTask;
            }
        }

        /// <summary>
        /// Distance in grid cells, not pixels: (1,2) to (4,0) is 3 + 2 = 5.
        /// </summary>
        public static int ManhattanDistance( NetworkTask nTask1, NetworkTask nTask2 )
        {
            return Math.Abs( nTask1.Position.X - nTask2.Position.X ) + Math.Abs( nTask1.Position.Y - nTask2.Position.Y );
        }
        #endregion
        #region Save and Restore methods
        /// <summary>
        /// Keeps the zoom and offset so RestoreSettings can return to them; the cached extent is
        /// cleared because the zoom may change in between.
        /// </summary>
        public void SaveSettings()
        {
            ZoomOld = Zoom;
            OffsetOld = new Point(Offset.X, Offset.Y);
            this.SizePixelsReset();
        }

        public void RestoreSettings()
        {
            Zoom = ZoomOld;
            Offset = new Point(OffsetOld.X, OffsetOld.Y);
            this.SizePixelsReset();
        }
        #endregion
        #region Fill the tasks with their respective data
        /// <summary>
        /// True when any other block, visible or hidden, already sits on the same grid cell; Point
        /// equality compares coordinates and the block itself is skipped by reference.
        /// </summary>
        public bool PositionOccupied( NetworkTask task )
        {
            foreach (NetworkTask tsk in Tasks)
            {
                if (task.Position == tsk.Position)
                {
                    if (task != tsk)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Slides the block down one row at a time until no other block shares its cell, then
        /// widens SizeBlocks.Height to cover it. The loop ends because there are only finitely many
        /// blocks to collide with.
        /// </summary>
        public void SetOnPositionNotOccupied( NetworkTask task )
        {
            bool ok;
            do
            {
                ok = false;
                if (PositionOccupied( task ))
                {
                    ok = true;
                    task.Position.Offset( 0, 1 );
                }
            }
            while (ok);
            if (task.Position.Y > SizeBlocks.Height) SizeBlocks.Height = task.Position.Y;
        }

        /// <summary>
        /// Linear search returning the first block whose task has this ID, or null.
        /// </summary>
        public NetworkTask TaskWithID( int ID )
        {
            if (Tasks != null)
            {
                foreach (NetworkTask nTask in Tasks)
                {
                    if (nTask.MppTask.ID == ID)
                    {
                        return nTask;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the whole layout. Blocks are created first, then placed one by one in list
        /// order: by outline parent and previous sibling, then to the right of their predecessors,
        /// then moved down to a free cell. After that the links are straightened, InitialPosition
        /// is recorded and RecalculatePosition applies the collapse state. With an empty task list
        /// it returns before touching Tasks, Lines or Filled.
        /// </summary>
        public void Fill()
        {
            try
            {
                if (this.mFile == null) throw new Exception( "must specify a file" );
                if (allTasks.Count == 0) return;

                // The file is switched to its network-diagram view before any task data is read.
                mFile.ActiveView = Mpp.ViewTypes.NetworkDiagram;

                // Most recent block seen at each outline level: a task at level L takes the entry
                // at L - 1 as its parent. The array is as long as the task list, so every level
                // below that count has a slot.
                NetworkTask[] ParentTask = new NetworkTask[allTasks.Count];
                Tasks.Clear();
                Lines.Clear();
                SizeBlocks.Width = 0; SizeBlocks.Height = -1;
                _SizePixels.Width = _SizePixels.Height = -1;
                Offset.X = 0; Offset.Y = 0;

                ArrayList RemovedTasks = new ArrayList();

                int first = 0;
                // When the header hides the project summary task and the first task has UniqueID
                // 0, that first task gets no block.
                if (this.mFile.ProjectHeader.ShowProjectSummaryTask == false && ((Mpp.Task)allTasks[0]).UniqueID == 0) first = 1;

                OnFillProgressChanged( 5 );

                for (int crt = first; crt < allTasks.Count; crt++)
                {
                    // Every considered task is kept, null ones included, so the second loop walks
                    // the same sequence as the first.
                    RemovedTasks.Add( ((Mpp.Task)allTasks[crt]) );

                    Mpp.Task mTask = (Mpp.Task)allTasks[crt];
                    if (!mTask.IsNull)
                    {
                        NetworkTask nTask = new NetworkTask();
                        nTask.MppTask = mTask;
                        nTask.DetermineType();
                        nTask.ParentScreenControl = ScreenControlParent;
                        Tasks.Add( nTask );
                    }
                }
                OnFillProgressChanged( 10 );

                // Index of the next block in Tasks; it advances only for non-null tasks, keeping
                // Tasks[Count] matched to the task being placed.
                int Count = 0;
                for (int crt = 0; crt < RemovedTasks.Count; crt++)
                {
                    Mpp.Task mTask = (Mpp.Task)RemovedTasks[crt];
                    if (!mTask.IsNull)
                    {
                        NetworkTask nTask = (NetworkTask)Tasks[Count];
                        Count++;
                        // Progress is reported every tenth of the list. For 50 entries the step is
                        // 5, so entries 0, 5, ..., 45 report 10, 10, 20, ..., 90; with fewer than
                        // 10 entries the step is 0 and nothing is reported here.
                        if (RemovedTasks.Count / 10 != 0 && crt % (RemovedTasks.Count / 10) == 0)
                            OnFillProgressChanged( Math.Max( 10, crt / (RemovedTasks.Count / 10) * 10 ) );
                        NetworkTask lastsibling = null;
                        try
                        {
                            // The bounds checks leave top-level tasks (level 0) and levels beyond
                            // the array to the root branch below.
                            if (mTask.OutlineLevel - 1 >= 0 && mTask.OutlineLevel - 1 < ParentTask.Length && ParentTask[mTask.OutlineLevel - 1] != null)
                            {
                                nTask.Parent = ParentTask[mTask.OutlineLevel - 1];
                                ParentTask[mTask.OutlineLevel - 1].Children.Add( nTask );
                                // A first child goes one column right of its parent, but never
                                // above the lowest row used so far. That row is still -1 for the
                                // first entry, hence the crt test.
                                if (ParentTask[mTask.OutlineLevel - 1].Children.Count == 1)
                                {
                                    nTask.Position = ParentTask[mTask.OutlineLevel - 1].Position;
                                    nTask.Position.Offset( 1, 0 );
                                    if (crt > 0) nTask.Position.Y = Math.Max( nTask.Position.Y, SizeBlocks.Height );
                                }
                                else
                                {
                                    nTask.Position = ParentTask[mTask.OutlineLevel - 1].Position;
                                    nTask.Position.Offset( 1, 0 );
                                    NetworkTask prevTask = ParentTask[mTask.OutlineLevel - 1].Child( ParentTask[mTask.OutlineLevel - 1].Children.Count - 2 );
                                    lastsibling = prevTask;
                                    // Later siblings go below the previous sibling's whole
                                    // subtree: with the previous sibling on row 1 spanning 2 rows,
                                    // this block starts on row 3 or lower.
                                    nTask.Position.Y = Math.Max( nTask.Position.Y, prevTask.Position.Y + prevTask.BlockHeight );
                                    if (crt > 0) nTask.Position.Y = Math.Max( nTask.Position.Y, SizeBlocks.Height );
                                }
                            }
                            else
                            {
                                // Top-level tasks start a new row in column 0 below everything
                                // placed so far; with SizeBlocks.Height at -1 the first one lands
                                // on row 0.
                                nTask.Position.X = 0;
                                nTask.Position.Y = 1 + SizeBlocks.Height;
                            }
                        }
                        catch (Exception e) { ErrorHandler.ShowError( "NetworkDiagram", "Fill position 1st", e ); }
                        try
                        {
                            if (mTask.Predecessors != null && mTask.Predecessors.Count > 0)
                            {
                                // predeccessorOf collects each predecessor's ID for the second
                                // pass below.
                                MPPRelationList lst = (MPPRelationList)mTask.Predecessors;
                                int[] predeccessorOf = new int[lst.Count];
                                int ii = 0;
                                foreach (MPPRelation rel in lst)
                                {
                                    try
                                    {
                                        int id = rel.RelTask.ID;
                                        predeccessorOf[ii] = id;

                                        // A link to the previous sibling (or to the task itself)
                                        // puts this block right of that sibling on the same row.
                                        if (lastsibling != null)
                                        {
                                            if (id == nTask.MppTask.ID || id == lastsibling.MppTask.ID)
                                            {
                                                nTask.Position = lastsibling.Position;
                                                nTask.Position.Offset( 1, 0 );
                                                Lines.Add( new Line( lastsibling, nTask ) );
                                                ii++;
                                                continue;
                                            }
                                        }

                                        // Count - 1 is this block's index, so Count - 2 is the
                                        // block created just before it; when that is the
                                        // predecessor and its ID is exactly one less, the block
                                        // goes right of it on the same row.
                                        if (Count - 1 - 1 >= 0 && ((NetworkTask)Tasks[Count - 1 - 1]).MppTask.ID == id && id == nTask.MppTask.ID - 1)
                                        {
                                            NetworkTask nTask1_ = (NetworkTask)Tasks[Count - 1 - 1];
                                            nTask.Position = nTask1_.Position;
                                            nTask.Position.Offset( 1, 0 );
                                            Lines.Add( new Line( nTask1_, nTask ) );
                                        }
                                        else
                                        {
                                            // Any other predecessor found by ID: within the same
                                            // parent the block takes the predecessor's row as
                                            // well, otherwise only its column moves to one past
                                            // the predecessor.
                                            NetworkTask preceding = TaskWithID( id );
                                            if (preceding != null)
                                            {
                                                if (preceding.Parent == nTask.Parent)
                                                {
                                                    nTask.Position = preceding.Position;
                                                    nTask.Position.Offset( 1, 0 );
                                                }
                                                else
                                                {
                                                    nTask.Position.X = 1 + preceding.Position.X;
                                                }
                                                Lines.Add( new Line( preceding, nTask ) );
                                            }
                                        }
                                        ii++;
                                    }
                                    catch (Exception e)
                                    {
                                        ErrorHandler.ShowError( "NetworkDiagram", "Fill, Parse:(" + predeccessorOf[ii] + ")", e );
                                    }
                                }

                                ii = 0;
                                // Second pass: for each recorded ID the first other block with
                                // that ID pushes this block (and its subtree) right of it, and a
                                // link is added.
                                while (predeccessorOf != null && ii < predeccessorOf.Length)
                                {
                                    for (int jj = 0; jj < Tasks.Count; jj++)
                                    {
                                        NetworkTask prev = (NetworkTask)Tasks[jj];
                                        if (prev.MppTask.ID == predeccessorOf[ii] && prev != nTask)
                                        {
                                            nTask.SetPositionAndChildrenForPredecessor( this, prev );
                                            Lines.Add( new Line( prev, nTask ) );
                                            break;
                                        }
                                    }

                                    ii++;
                                }
                            }
                        }
                        catch (Exception e) { ErrorHandler.ShowError( "NetworkDiagram", "Fill, let's establish the Position", e ); }

                        // Collisions are settled only after all moves, so the final cell is free.
                        SetOnPositionNotOccupied( nTask );

                        if (nTask.Position.X > SizeBlocks.Width) SizeBlocks.Width = nTask.Position.X;
                        if (nTask.Position.Y > SizeBlocks.Height) SizeBlocks.Height = nTask.Position.Y;

                        try
                        {
                            // This block becomes the latest at its level, so deeper tasks that
                            // follow attach to it as children.
                            if (!mTask.IsNull && mTask.OutlineLevel >= 0 && mTask.OutlineLevel < ParentTask.Length)
                            {
                                ParentTask[mTask.OutlineLevel] = nTask;
                            }
                        }
                        catch (Exception e)
                        {
                            ErrorHandler.ShowError( "NetworkDiagram", "Fill parent", e );
                        }
                    }
                }

                #region Predecessors
                {
                    bool Neat;
                    int c = 0;
                    // Later moves can put a block back left of a predecessor, so passes repeat
                    // until every link runs left to right. The 500-pass cap ends the loop when
                    // moves keep undoing each other, as a cycle of links would.
                    do
                    {
                        Neat = true;
                        foreach (Line line in Lines)
                        {
                            if (line.first.Position.X >= line.last.Position.X)
                            {
                                line.last.SetPositionAndChildrenForPredecessor( this, line.first );
                                Neat = false;
                            }
                        }
                        c++;
                    } while (!Neat && c < 500);

                    Filled = true;
                    foreach (NetworkTask nTask in Tasks)
                    {
                        // Snapshot of the finished layout; RecalculatePosition always starts again
                        // from these cells.
                        nTask.InitialPosition = nTask.Position;
                    }

                    RecalculatePosition();
                    OnFillProgressChanged( 100 );
                }
                #endregion
            }
            catch (Exception e)
            {
                ErrorHandler.ShowError( "NetworkDiagram", "Fill", e );
            }
        }

        /// <summary>
        /// Reapplies the collapse state to the layout from Fill. Every block returns to its initial
        /// cell, rows holding no visible block are closed up, and successors of hidden tasks are
        /// pulled left next to the collapsed ancestor that hides them, with their own successors
        /// following.
        /// </summary>
        public void RecalculatePosition()
        {
            // Indexed by row: FilledLayers marks rows with a visible block, and FillOffsets counts
            // the empty rows from row 1 up to each row.
            bool[] FilledLayers = new bool[Tasks.Count + 1];
            int[] FillOffsets = new int[Tasks.Count + 1];

            foreach (NetworkTask nTask in Tasks)
            {
                nTask.Position = nTask.InitialPosition;
            }

            foreach (NetworkTask nTask in Tasks)
            {
                if (nTask.Visible) FilledLayers[nTask.Position.Y] = true;
            }

            // Row 0 is never counted as empty because the scan starts at row 1.
            for (int crt = 1; crt <= Tasks.Count; crt++)
            {
                if (FilledLayers[crt])
                {
                    // Example: visible blocks on rows 0, 1 and 4 only give offsets of 1 for row 2
                    // and 2 for rows 3 and 4, so row 4 moves up to row 2.
                    FillOffsets[crt] = FillOffsets[crt - 1];
                }
                else
                {
                    FillOffsets[crt] = 1 + FillOffsets[crt - 1];
                }
            }

            foreach (NetworkTask nTask in Tasks)
            {
                // Hidden blocks move with their row too, so they stay aligned for when they become
                // visible again.
                nTask.Position.Y -= FillOffsets[nTask.Position.Y];
            }



            //Move predeccessors left:
            foreach (Line line in Lines)
            {
                // Link from a hidden predecessor to a visible successor: the successor moves to
                // one column past the hidden block's visible ancestor. With more than two incoming
                // links it also stays past the rightmost visible predecessor; with two or fewer
                // only the ancestor counts.
                if (!line.first.Visible && line.last.Visible)
                {
                    NetworkTask np = line.first.VisibleParent;
                    if (line.last.LinesFromPredecessors.Count > 2)
                    {
                        int MPX = 0;
                        foreach (Line line2 in line.last.LinesFromPredecessors)
                        {
                            if (line2.Visible && line2.first.Position.X > MPX)
                            {
                                MPX = line2.first.Position.X;
                            }
                        }
                        line.last.Position.X = Math.Max( np.Position.X + 1, MPX + 1 );
                    }
                    else
                    {
                        line.last.Position.X = np.Position.X + 1;
                    }
                    // The successor may have moved left, so its own successors are pulled after
                    // it.
                    MoveSuccessorsLeft( line.last );
                }
            }
        }

        /// <summary>
        /// For each visible outgoing link, moves the successor left to one column past this block,
        /// or past its rightmost visible predecessor when it has more than two incoming links. It
        /// never moves a block right, and recurses only into successors that actually moved.
        /// Example: this block at column 2 with a single-link successor at column 6 moves it to 3.
        /// </summary>
        private void MoveSuccessorsLeft( NetworkTask nTask )
        {
            foreach (Line lineToSucc in nTask.LinesToSuccessors)
            {
                bool Do = false;
                if (lineToSucc.Visible)
                {
                    if (lineToSucc.last.LinesFromPredecessors.Count > 2)
                    {
                        int MPX = 0;
                        foreach (Line line2 in lineToSucc.last.LinesFromPredecessors)
                        {
                            if (line2.Visible && line2.first.Position.X > MPX)
                            {
                                MPX = line2.first.Position.X;
                            }
                        }
                        if (lineToSucc.last.Position.X > Math.Max( nTask.Position.X + 1, MPX + 1 ))
                        {
                            lineToSucc.last.Position.X = Math.Max( nTask.Position.X + 1, MPX + 1 );
                            Do = true;
                        }
                    }
                    else if (lineToSucc.last.Position.X > nTask.Position.X + 1)
                    {
                        lineToSucc.last.Position.X = nTask.Position.X + 1;
                        Do = true;
                    }
                    if (Do)
                    {
                        MoveSuccessorsLeft( lineToSucc.last );
                    }
                }
            }
        }
        #endregion
        #region Draw the tasks in the given window
        /// <summary>
        /// Screen drawing, with selection colours and +/- icons.
        /// </summary>
        public void Draw( Graphics g, int Zoom )
        {
            Draw( g, Zoom, false );
        }

        /// <summary>
        /// Sizes the shared text font, paints visible links, then visible blocks, then the mouse
        /// selection rectangle. Links come first so blocks cover the link segments that start at
        /// block centres. The zoom given here becomes the diagram's Zoom.
        /// </summary>
        public void Draw( Graphics g, int Zoom, bool IsPrinting )
        {
            if (!Filled) return;

            this.Zoom = Zoom;
            try
            {
                //Font for tasks' text parts:
                if (Tasks != null && Tasks.Count >= 1)
                {
                    try
                    {
                        NetworkTask ntask = (NetworkTask)Tasks[0];
                        // Every block has the same size, so the first one sets the font for all:
                        // at zoom 100 the target text height is 72 / 4.5, about 16 pixels.
                        NetworkTask.font = FontForHeight( g, ntask.SizePixels( Zoom ).Height / 4.5F, Zoom, false );
                    }
                    catch (Exception e) { ErrorHandler.ShowError( "NetworkDiagram", "Draw, NetworkTask ntask = (NetworkTask)Tasks[ 0 ]", e ); }
                }
                else NetworkTask.font = new Font( "Arial", 8.0F );
                // The scroll offset is negated so PositionPixels shifts every block up and left by
                // it.
                Point p = new Point( -Offset.X, -Offset.Y );
                try
                {
                    foreach (Line li in Lines)
                    {
                        // The arrow direction follows the current columns: true when the
                        // predecessor is left of the successor.
                        if (li.Visible)
                            li.Draw( g, p, Zoom, li.first.Position.X < li.last.Position.X );
                    }
                }
                catch (Exception e) { ErrorHandler.ShowError( "NetworkDiagram", "Draw, the lines", e ); }
                try
                {
                    foreach (NetworkTask nTask in Tasks)
                    {
                        if (nTask != null && nTask.Visible == true)
                        {
                            nTask.Draw( g, p, Zoom, IsPrinting );
                        }
                    }
                }
                catch (Exception e) { ErrorHandler.ShowError( "NetworkDiagram", "Draw, the task blocks", e ); }

                // The two corners are sorted so the rectangle has a non-negative width and height
                // whichever way the mouse was dragged.
                if (MouseSelection)
                {
                    Point pp1 = MouseDownLocation;
                    Point pp2 = MouseLocation;
                    if (pp1.X > pp2.X)
                    {
                        int t = pp1.X;
                        pp1.X = pp2.X;
                        pp2.X = t;
                    }
                    if (pp1.Y > pp2.Y)
                    {
                        int t = pp1.Y;
                        pp1.Y = pp2.Y;
                        pp2.Y = t;
                    }

                    g.DrawRectangle( Pens.Black, pp1.X, pp1.Y, pp2.X - pp1.X, pp2.Y - pp1.Y );
                }
            }
            catch (Exception e)
            {
                ErrorHandler.ShowError( "NetworkDiagram", "Draw", e );
            }
        }

        /// <summary>
        /// Tries Tahoma from 10 points scaled by zoom (integer division, so zoom 55 starts at 5)
        /// down in steps of 0.25 until the sample text measures lower than height. Each rejected
        /// font is disposed; if even 3 points is too tall, a 1-point font is returned.
        /// </summary>
        public static Font FontForHeight( Graphics g, float height, int Zoom, bool Bold )
        {
            Font f = null;
            for (float sz = 10 * Zoom / 100; sz >= 3; sz -= 0.25F)
            {
                if (f != null) f.Dispose();
                f = new Font( "Tahoma", sz, Bold ? FontStyle.Bold : FontStyle.Regular );
                if (g.MeasureString( "ABCDEFGHIJKLMOPQRSTUVWXYZabcdefghijklmnopqrstuvwyz", f ).Height < height)
                {
                    return f;
                }
            }
            f = new Font( "Tahoma", 1, Bold ? FontStyle.Bold : FontStyle.Regular );
            return f;
        }
        #endregion

        #region Printing procedures
        /// <summary>
        /// Saves the on-screen offset and zoom for Print_Finish and moves Offset to the first
        /// page's origin, which is also kept in OriginPrint for returning to the left edge after
        /// each row of pages.
        /// </summary>
        public void Print_Start( Point origin )
        {
            OriginPrint.X = -origin.X-1;
            OriginPrint.Y = -origin.Y-1;
            SizePixelsReset();
            OffsetPrint = Offset;
            Offset.X = -origin.X-1;
            Offset.Y = -origin.Y-1;
            ZoomPrint = Zoom;
        }

        /// <summary>
        /// Puts back the on-screen offset and zoom and clears the cached extent; Print calls it
        /// after the last page.
        /// </summary>
        public void Print_Finish()
        {
            Offset = OffsetPrint;
            Zoom = ZoomPrint;
            SizePixelsReset();
        }

        /// <summary>
        /// Prints the page at the current Offset into dest, then moves Offset to the next page:
        /// right by one page width, or back to the left origin and down one page height after the
        /// last column. At the right and bottom the clip is trimmed to the diagram's extent plus 20
        /// pixels horizontally and 10 vertically. Returns false only after the last page of the
        /// last row, once Print_Finish has run; callers keep printing while it returns true.
        /// </summary>
        public bool Print( Graphics g, Rectangle dest )
        {
            Rectangle
                old = new Rectangle( dest.Location, dest.Size );
            RectangleF
                old2 = g.ClipBounds;

            bool horizontalEnd = false;
            // Example: extent 1300 pixels wide, pages 800 wide, origin 0. On the second page 800
            // pixels are already printed, and 800 + 800 = 1600 exceeds 1310, so the clip shrinks
            // by 1600 - 1300 - 20 = 280 to 520 pixels and this is the last page of the row.
            if (Offset.X - OriginPrint.X + dest.Width > SizePixels.Width+10)
            {
                old.Width -= (Offset.X - OriginPrint.X + dest.Width - SizePixels.Width - 20);
                horizontalEnd = true;
            }
            bool ret = false;
            if (Offset.Y - OriginPrint.Y + dest.Height > SizePixels.Height+10)
            {
                old.Height -= (Offset.Y - OriginPrint.Y + dest.Height - SizePixels.Height - 10);
                ret = true;
            }

            g.SetClip( old );

            Draw( g, Zoom, true );

            // Restores the caller's clip region after the page is drawn.
            g.SetClip( old2 );

            if (horizontalEnd)
            {
                Offset.X = OriginPrint.X;
                Offset.Y += dest.Height;
            }
            else
            {
                Offset.X += dest.Width;
            }
            if (ret)
            {
                if (horizontalEnd)
                {
                    Print_Finish();
                }
            }
            return !ret || !horizontalEnd;
        }
        #endregion

        #region Make this function safe
        /// <summary>
        /// Empties both lists.
        /// </summary>
        public void Dispose()
        {
            if (Tasks != null)
                Tasks.Clear();
            if (Lines != null)
                Lines.Clear();
        }

        #endregion
    }
}
