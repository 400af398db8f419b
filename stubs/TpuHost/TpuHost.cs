// Stand-in for the pendant application and the robot controller, which can't be had here: the
// start. It shows the Operator I/O window over a shortcut bar, raises the instructions and
// delivers the keys and shortcuts that standard input names, and prints what is sent back.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.Controller.IRC5.UIInstructions;
using DRAVEVIO.Robotics.Paint.Logging;
using DRAVEVIO.Robotics.Paint.TPU.Controls.TpuShortcutBar;
using DRAVEVIO.Robotics.Paint.TPU.Screens.OperatorIO;

namespace DRAVEVIO.Robotics.Paint.TPU.Host
{
    public class TpuHost : Form
    {
        private static readonly Dictionary<Keys, enumKeys> s_Keys = new Dictionary<Keys, enumKeys>
        {
            { Keys.Enter, enumKeys.Enter },
            { Keys.Escape, enumKeys.Prev },
            { Keys.Up, enumKeys.Touchup },
            { Keys.Down, enumKeys.CurPos },
            { Keys.Left, enumKeys.Left },
            { Keys.Right, enumKeys.Right },
        };

        private readonly TpuHostApplication m_Application = new TpuHostApplication(Console.Out);
        private readonly TpuWndOperatorIO m_Window = new TpuWndOperatorIO();
        private readonly FlowLayoutPanel m_Bar = new FlowLayoutPanel();
        private readonly Font m_BarFont = new Font(FontFamily.GenericSansSerif, 7f);

        [STAThread]
        public static void Main()
        {
            Application.ThreadException += (sender, e) => Log.Exception(e.Exception);
            Application.Run(new TpuHost());
        }

        public TpuHost()
        {
            Text = "Operator I/O";
            ClientSize = new Size(m_Window.Width, m_Window.Height + 30);
            m_Bar.SetBounds(0, m_Window.Height, m_Window.Width, 30);
            Controls.Add(m_Window);
            Controls.Add(m_Bar);
            m_Application.Load(m_Window);
            ShowBar();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            new Thread(ReadInput) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Pendant keys from the keyboard: Enter, Escape and the arrows, with Shift.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            enumKeys key;
            if (!s_Keys.TryGetValue(keyData & Keys.KeyCode, out key))
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
            m_Window.PressKey(key, (keyData & Keys.Shift) != 0);
            ShowBar();
            return true;
        }

        /// <summary>
        /// Shows the window's current menu as the bar; a selected shortcut is drawn dark.
        /// </summary>
        private void ShowBar()
        {
            m_Bar.Controls.Clear();
            foreach (TpuShortcut shortcut in m_Window.Menu.Items)
            {
                string id = shortcut.ID;
                Button button = new Button { Text = shortcut.Text, Size = new Size(52, 26), Margin = new Padding(1), Font = m_BarFont, Enabled = shortcut.Text.Length > 0 };
                button.BackColor = shortcut.Selected ? Color.SteelBlue : SystemColors.Control;
                button.Click += delegate { Press(id); };
                m_Bar.Controls.Add(button);
            }
        }

        private void Press(string id)
        {
            if (!m_Window.PressShortcut(id))
            {
                Log.Msg(Log.Severity.Error, "No shortcut " + id);
            }
            ShowBar();
        }

        /// <summary>
        /// Runs an operator action on the window's thread, behind what is already queued there;
        /// its exception is logged, as nothing waits for it.
        /// </summary>
        private void Queue(MethodInvoker action)
        {
            BeginInvoke((MethodInvoker)delegate
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Log.Exception(e);
                }
                ShowBar();
            });
        }

        private void ReadInput()
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                try
                {
                    string[] words = line.Split(' ');
                    if (words[0] == "key")
                    {
                        enumKeys key = (enumKeys)Enum.Parse(typeof(enumKeys), words[1]);
                        Queue(delegate { m_Window.PressKey(key, words.Length > 2 && words[2] == "shift"); });
                    }
                    else if (words[0] == "press")
                    {
                        string id = line.Substring("press ".Length);
                        Queue(delegate { Press(id); });
                    }
                    else
                    {
                        RaiseInstruction(line.Split('|'));
                        // Redraws the bar once the window has handled the instruction.
                        Queue(delegate { });
                    }
                }
                catch (Exception e)
                {
                    Log.Exception(e);
                }
            }
            Queue(Close);
        }

        /// <summary>
        /// InstructionType|EventType|Url|Messages|key=value|...
        /// </summary>
        private void RaiseInstruction(string[] fields)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            for (int i = 4; i < fields.Length; i++)
            {
                int equals = fields[i].IndexOf('=');
                args[fields[i].Substring(0, equals)] = fields[i].Substring(equals + 1);
            }
            m_Application.Controller.UIInstructions.RaiseTpInstructions(new TpInstructionsEventArgs(
                (UIInstructionEventType)Enum.Parse(typeof(UIInstructionEventType), fields[1]),
                (UIInstructionType)Enum.Parse(typeof(UIInstructionType), fields[0]),
                fields[2],
                fields[3],
                args));
        }
    }
}
