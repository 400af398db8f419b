// Stand-in for the pendant framework's key pads, which can't be had here: a pad of buttons in
// rows over a label and a value line, and the number pad built on it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace DRAVEVIO.Robotics.Paint.TPU.Controls
{
    /// <summary>
    /// Buttons laid out left to right in rows of a fixed number of columns over a line with the
    /// label and the value; the last button fills the rest of its row, and every pad has its OK
    /// button last. Each button belongs to a part of
    /// the pad, which Tab and Sup jump between.
    /// </summary>
    public abstract class TpuKeyPad<T> : TpuControlBase
    {
        public class PadButton
        {
            public string Text { get; set; }
            public T Type { get; set; }
            public int Part { get; set; }
        }

        private readonly List<PadButton> m_Buttons = new List<PadButton>();
        private readonly int m_Columns;
        private int m_Selected;
        private string m_Label = string.Empty;
        private bool m_Error;

        protected TpuKeyPad(int columns)
        {
            m_Columns = columns;
        }

        public string Label
        {
            set { m_Label = value; Invalidate(); }
        }

        /// <summary>
        /// Marks the value as wrong; it is then drawn in red.
        /// </summary>
        public bool Error
        {
            get { return m_Error; }
            set { m_Error = value; Invalidate(); }
        }

        /// <summary>
        /// The value as the pad shows it.
        /// </summary>
        protected abstract string ValueText { get; }

        /// <summary>
        /// Does what the button stands for.
        /// </summary>
        protected abstract void Press(PadButton button);

        protected void AddButton(string text, T type, int part)
        {
            m_Buttons.Add(new PadButton { Text = text, Type = type, Part = part });
        }

        public PadButton SelectedButton()
        {
            return m_Buttons[m_Selected];
        }

        public void SetDefaultSelection()
        {
            Select(0);
        }

        public void SetOkButton()
        {
            Select(m_Buttons.Count - 1);
        }

        /// <summary>
        /// Presses the selected button.
        /// </summary>
        public void OnEnter()
        {
            Press(SelectedButton());
            Invalidate();
        }

        /// <summary>
        /// Shows each button's text as the resources name it.
        /// </summary>
        public void SetResources(Resources.Resources resources)
        {
            foreach (PadButton button in m_Buttons)
            {
                button.Text = resources.GetString(button.Text);
            }
            Invalidate();
        }

        public void Navigate(NavigationDirection direction)
        {
            int count = m_Buttons.Count;
            int lastRowStart = (count - 1) / m_Columns * m_Columns;
            int column = m_Selected % m_Columns;
            switch (direction)
            {
                case NavigationDirection.Left:
                    Select((m_Selected + count - 1) % count);
                    break;
                case NavigationDirection.Right:
                    Select((m_Selected + 1) % count);
                    break;
                case NavigationDirection.Up:
                    if (m_Selected >= m_Columns)
                    {
                        Select(m_Selected - m_Columns);
                    }
                    break;
                case NavigationDirection.Down:
                    if (m_Selected < lastRowStart)
                    {
                        Select(Math.Min(m_Selected + m_Columns, count - 1));
                    }
                    break;
                case NavigationDirection.JumpUp:
                    Select(column);
                    break;
                case NavigationDirection.JumpDown:
                    Select(Math.Min(lastRowStart + column, count - 1));
                    break;
                case NavigationDirection.TabLeft:
                case NavigationDirection.SupLeft:
                    SelectPart(-1);
                    break;
                case NavigationDirection.TabRight:
                case NavigationDirection.SupRight:
                    SelectPart(1);
                    break;
            }
        }

        /// <summary>
        /// Selects the first button of the part that lies step parts away, wrapping round.
        /// </summary>
        private void SelectPart(int step)
        {
            int parts = m_Buttons[m_Buttons.Count - 1].Part + 1;
            int part = (m_Buttons[m_Selected].Part + parts + step) % parts;
            Select(m_Buttons.FindIndex(b => b.Part == part));
        }

        private void Select(int index)
        {
            m_Selected = index;
            Invalidate();
        }

        protected override void DoDrawGraphics(DrawEventArgs e, Rectangle rcClient)
        {
            base.DoDrawGraphics(e, rcClient);
            Graphics g = e.Graphics;
            int rows = (m_Buttons.Count - 1) / m_Columns + 2;
            int height = rcClient.Height / rows;
            int width = rcClient.Width / m_Columns;
            StringFormat centered = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };

            Rectangle valueLine = new Rectangle(rcClient.X + 2, rcClient.Y + (rows - 1) * height + 2, rcClient.Width - 4, height - 4);
            g.DrawRectangle(Pens.Gray, valueLine);
            g.DrawString(m_Label + " " + ValueText, Font, m_Error ? Brushes.Red : Brushes.Black, valueLine, new StringFormat { LineAlignment = StringAlignment.Center });

            for (int i = 0; i < m_Buttons.Count; i++)
            {
                int column = i % m_Columns;
                Rectangle rc = new Rectangle(rcClient.X + column * width, rcClient.Y + i / m_Columns * height, width, height);
                if (i == m_Buttons.Count - 1)
                {
                    rc.Width = rcClient.Right - rc.X;
                }
                rc.Inflate(-2, -2);
                g.FillRectangle(i == m_Selected ? Brushes.SteelBlue : Brushes.Gainsboro, rc);
                g.DrawString(m_Buttons[i].Text, Font, i == m_Selected ? Brushes.White : Brushes.Black, rc, centered);
            }
        }
    }

    /// <summary>
    /// A number pad: digits, decimal point, sign and delete, then OK. The first key typed after
    /// Value is set replaces the value.
    /// </summary>
    public class TpuNumPad : TpuKeyPad<ButtonType>
    {
        private string m_Text = "0";
        private bool m_Replace = true;

        public TpuNumPad() : base(3)
        {
            foreach (char digit in "7894561230")
            {
                AddButton(digit.ToString(), ButtonType.Digit, 0);
            }
            AddButton(".", ButtonType.Point, 0);
            AddButton("+/-", ButtonType.Sign, 0);
            AddButton("Del", ButtonType.Delete, 1);
            AddButton("OK", ButtonType.Ok, 1);
        }

        /// <summary>
        /// The typed number; 0 while the text is no number.
        /// </summary>
        public double Value
        {
            get
            {
                double value;
                return double.TryParse(m_Text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
            }
            set
            {
                m_Text = Convert.Convert.ToString(value);
                m_Replace = true;
                Invalidate();
            }
        }

        protected override string ValueText
        {
            get { return m_Text; }
        }

        protected override void Press(PadButton button)
        {
            switch (button.Type)
            {
                case ButtonType.Digit:
                case ButtonType.Point:
                    if (m_Replace)
                    {
                        m_Text = string.Empty;
                    }
                    if (button.Type == ButtonType.Digit || !m_Text.Contains("."))
                    {
                        m_Text += button.Text;
                    }
                    break;
                case ButtonType.Sign:
                    m_Text = m_Text.StartsWith("-") ? m_Text.Substring(1) : "-" + m_Text;
                    break;
                case ButtonType.Delete:
                    m_Text = m_Text.Substring(0, Math.Max(0, m_Text.Length - 1));
                    break;
                case ButtonType.Ok:
                    return;
            }
            m_Replace = false;
        }
    }
}
