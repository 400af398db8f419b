/*
 * Keeps a scrolling text log drawn as a fixed number of rows, holding them in a ring buffer of
 * strings. WriteLine fills the next row, splitting lines longer than 40 characters over several
 * rows, and scrolls the oldest row off once all rows are used. Write sets the next row without
 * advancing. DoDrawGraphics paints the rows oldest first, reading the same index and position the
 * writers update.
 */
using System.Drawing;
using DRAVEVIO.Robotics.Paint.Drawing;
using DRAVEVIO.Robotics.Paint.TPU.Controls;

namespace DRAVEVIO.Robotics.Paint.TPU.Screens.OperatorIO
{    
    public class TpuOperatorLog : TpuControlBase
    {
        /// <summary>
        /// Longer lines are cut into chunks of this many characters, one row each.
        /// </summary>
        private const int MAX_LINE_LENGTH = 40;
        private StringFormat m_StringFormat;
        private Font m_FontText;
        private string[] m_Lines;
        /// <summary>
        /// Rows filled so far, from 0 up to the row count; the next write goes to slot (m_Index +
        /// m_Position) modulo the row count, where m_Index is the oldest, top row.
        /// </summary>
        private int m_Position;
        private int m_Index;

        private int _maxLines = 9;

        #region Constructor
       
        public TpuOperatorLog()
        {
            m_Lines = new string[_maxLines];
            m_Index = 0;
            m_Position = 0;
            m_StringFormat = new StringFormat();
            m_StringFormat.LineAlignment = StringAlignment.Center;
            m_FontText = new Font("Courier New", 10, FontStyle.Regular);

            // The buffer must exist first, since Clear fills every slot with an empty string.
            Clear();
        }

        public int MaxLines
        {
            get { return _maxLines; }
            set
            {
                _maxLines = value;
                if (value > 0)
                {
                    m_Lines = new string[value];
                    Clear();
                }
            }
        }
        #endregion


        #region Methods

        public void WriteLine(string line)
        {
            if (line.Length > MAX_LINE_LENGTH)
            {
                // With 9 rows, m_Index 2 and m_Position 9, the slot is 11 % 9 = 2, the oldest row,
                // which is overwritten before m_Index advances to 3.
                m_Lines[(m_Index + m_Position) % _maxLines] = line.Substring(0, MAX_LINE_LENGTH);
            }
            else
            {
                m_Lines[(m_Index + m_Position) % _maxLines] = line;
            }

            if (m_Position < _maxLines)
            {
                m_Position++;
            }
            else
            {
                m_Index = (m_Index + 1) % _maxLines;
            }

            if (line.Length > MAX_LINE_LENGTH)
            {
                // The remainder is written recursively, so a 95-character line fills rows of 40,
                // 40 and 15 characters, and only the last call reaches the repaint below.
                WriteLine(line.Substring(MAX_LINE_LENGTH, line.Length - MAX_LINE_LENGTH));
                return;
            }
            if (this.Visible)
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// Sets the next row without advancing or splitting it, so the next Write or WriteLine
        /// replaces it. On a full log the oldest row scrolls off first, so the row is the bottom one.
        /// </summary>
        public void Write(string line)
        {
            if (m_Position == _maxLines)
            {
                m_Index = (m_Index + 1) % _maxLines;
                m_Position--;
            }
            m_Lines[(m_Index + m_Position) % _maxLines] = line;
            if (this.Visible)
            {
                this.Invalidate();
            }
        }

        public void Clear()
        {
            for (int i = 0; i < _maxLines; i++)
            {
                m_Lines[i] = string.Empty;
            }
            m_Index = 0;
            m_Position = 0;

            if (this.Visible)
            {
                this.Invalidate();
            }
        }
        #endregion

        // draw the tpu control graphics
        protected override void DoDrawGraphics(DRAVEVIO.Robotics.Paint.TPU.DrawEventArgs e, Rectangle rcClient )
        {
            base.DoDrawGraphics( e, rcClient );

            Graphics g = e.Graphics;

            Rectangle rcLine = rcClient;
            // Each row's Y comes from i times the full height, so integer rounding does not build
            // up down the rows.
            rcLine.Height = this.ClientRectangle.Height / _maxLines;
            
            for (int i = 0; i < _maxLines; i++)
            {
                rcLine.Y = this.ClientRectangle.Top + i * this.ClientRectangle.Height / _maxLines;
                // Row i shows slot (i + m_Index) modulo the row count, so the oldest row is at the
                // top.
                Drawing.Drawing.DrawText(g, m_Lines[(i + m_Index) % _maxLines], m_FontText, GdiProxy.BlackBrush, rcLine, m_StringFormat);
            }

        } // DoDrawGraphics
        
    }
}
