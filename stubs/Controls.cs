// Stand-in for the pendant framework's controls, which can't be had here: labels, text box,
// picture box, grid and the key pads, with only the members that the Operator I/O window calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Paint.TPU.Controls
{
    public enum BorderFrame
    {
        None,
        Single,
    }

    /// <summary>
    /// Moves through a pad: by one button, by a row, to the top or bottom row (Jump), or to the
    /// first button of the previous or next part of the pad (Tab and Sup).
    /// </summary>
    public enum NavigationDirection
    {
        Left,
        Right,
        Up,
        Down,
        JumpUp,
        JumpDown,
        TabLeft,
        TabRight,
        SupLeft,
        SupRight,
    }

    public enum ButtonType
    {
        Digit,
        Point,
        Sign,
        Delete,
        Ok,
    }

    /// <summary>
    /// Text drawn with Alignment (across) and LineAlignment (down).
    /// </summary>
    public class TpuLabel : TpuControlBase
    {
        private readonly StringFormat m_Format = new StringFormat();

        public StringAlignment Alignment
        {
            get { return m_Format.Alignment; }
            set { m_Format.Alignment = value; Invalidate(); }
        }

        public StringAlignment LineAlignment
        {
            get { return m_Format.LineAlignment; }
            set { m_Format.LineAlignment = value; Invalidate(); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void DoDrawGraphics(DrawEventArgs e, Rectangle rcClient)
        {
            base.DoDrawGraphics(e, rcClient);
            e.Graphics.DrawString(Text, Font, Brushes.Black, rcClient, m_Format);
        }
    }

    /// <summary>
    /// Multi-line text; Up and Down scroll it by a line.
    /// </summary>
    public class TpuTextBox : TpuControlBase
    {
        private int m_TopLine;

        public int TopLine
        {
            get { return m_TopLine; }
        }

        private string[] Lines
        {
            get { return Text.Replace("\r\n", "\n").TrimEnd('\n').Split('\n'); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            m_TopLine = 0;
            Invalidate();
        }

        public override bool OnTpuKeyChar(TpuKeyEventArgs tpuKey)
        {
            switch (tpuKey.KeyData)
            {
                case enumKeys.Touchup:
                    m_TopLine = Math.Max(0, m_TopLine - 1);
                    break;
                case enumKeys.CurPos:
                    m_TopLine = Math.Min(Lines.Length - 1, m_TopLine + 1);
                    break;
                default:
                    return false;
            }
            Invalidate();
            return true;
        }

        protected override void DoDrawGraphics(DrawEventArgs e, Rectangle rcClient)
        {
            base.DoDrawGraphics(e, rcClient);
            string[] lines = Lines;
            for (int i = m_TopLine; i < lines.Length; i++)
            {
                e.Graphics.DrawString(lines[i], Font, Brushes.Black, rcClient.X, rcClient.Y + (i - m_TopLine) * Font.Height);
            }
        }
    }

    public class TpuPictureBox : TpuControlBase
    {
        private Image m_Image;

        public Image Image
        {
            get { return m_Image; }
            set { m_Image = value; Invalidate(); }
        }

        protected override void DoDrawGraphics(DrawEventArgs e, Rectangle rcClient)
        {
            base.DoDrawGraphics(e, rcClient);
            if (m_Image != null)
            {
                e.Graphics.DrawImage(m_Image, rcClient.Location);
            }
        }
    }

    public class GridCell
    {
        public string Text { get; set; }
        public object Tag { get; set; }
    }

    public class GridColumnInfo
    {
        public int Width { get; set; }
    }

    /// <summary>
    /// The grid's cells, addressed [column, row].
    /// </summary>
    public class GridItems
    {
        private readonly List<GridColumnInfo> m_Columns = new List<GridColumnInfo>();
        private readonly List<GridCell[]> m_Rows = new List<GridCell[]>();

        public GridCell this[int column, int row]
        {
            get { return m_Rows[row][column]; }
        }

        public int RowCount
        {
            get { return m_Rows.Count; }
        }

        public int ColumnCount
        {
            get { return m_Columns.Count; }
        }

        public GridColumnInfo GetColumnInfo(int column)
        {
            return m_Columns[column];
        }

        /// <summary>
        /// Adds an empty row and returns the number of rows.
        /// </summary>
        public int AddRow()
        {
            GridCell[] cells = new GridCell[m_Columns.Count];
            for (int i = 0; i < cells.Length; i++)
            {
                cells[i] = new GridCell();
            }
            m_Rows.Add(cells);
            return m_Rows.Count;
        }

        internal void SetSize(int columns, int rows)
        {
            m_Columns.Clear();
            m_Rows.Clear();
            for (int i = 0; i < columns; i++)
            {
                m_Columns.Add(new GridColumnInfo());
            }
            for (int i = 0; i < rows; i++)
            {
                AddRow();
            }
        }
    }

    /// <summary>
    /// Rows of cells with a cursor row that Up and Down move.
    /// </summary>
    public class TpuGrid : TpuControlBase
    {
        public delegate void TpuGrid_OnCursorChanged(Point cursor);

        public new event TpuGrid_OnCursorChanged OnCursorChanged;

        private readonly GridItems m_Items = new GridItems();
        private int m_Row;

        public GridItems Items
        {
            get { return m_Items; }
        }

        public int Row
        {
            get { return m_Row; }
            set { m_Row = value; Invalidate(); }
        }

        public int Column { get; set; }
        public int ColumnsHeader { get; set; }
        public int RowsHeader { get; set; }
        public bool WholeLineSelection { get; set; }

        public void SetSkin(Skin.Skin skin)
        {
            m_Skin = skin;
        }

        public void SetSize(int columns, int rows)
        {
            m_Items.SetSize(columns, rows);
        }

        public void SetTpuCanFocus(bool canFocus)
        {
            SetStyle(ControlStyles.Selectable, canFocus);
        }

        public override bool OnTpuKeyChar(TpuKeyEventArgs tpuKey)
        {
            int row = m_Row;
            switch (tpuKey.KeyData)
            {
                case enumKeys.Touchup:
                    row--;
                    break;
                case enumKeys.CurPos:
                    row++;
                    break;
                default:
                    return false;
            }
            if (row >= 0 && row < m_Items.RowCount)
            {
                Row = row;
                if (OnCursorChanged != null)
                {
                    OnCursorChanged(new Point(Column, Row));
                }
            }
            return true;
        }

        protected override void DoDrawGraphics(DrawEventArgs e, Rectangle rcClient)
        {
            base.DoDrawGraphics(e, rcClient);
            int rowHeight = Font.Height + 4;
            int first = Math.Max(0, m_Row - rcClient.Height / rowHeight + 1);
            for (int row = first; row < m_Items.RowCount; row++)
            {
                int x = rcClient.X;
                int y = rcClient.Y + (row - first) * rowHeight;
                if (row == m_Row && WholeLineSelection)
                {
                    e.Graphics.FillRectangle(Brushes.LightSteelBlue, x, y, rcClient.Width, rowHeight);
                }
                for (int column = 0; column < m_Items.ColumnCount; column++)
                {
                    int width = m_Items.GetColumnInfo(column).Width;
                    e.Graphics.DrawString(m_Items[column, row].Text, Font, Brushes.Black, new RectangleF(x + 2, y + 2, width - 4, rowHeight - 4));
                    x += width;
                }
            }
        }
    }
}
