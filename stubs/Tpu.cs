// Stand-in for the pendant framework's window and control bases, which can't be had here: only
// the members that the Operator I/O window calls, doing their work on plain Windows Forms.
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using DRAVEVIO.Robotics.Paint.Controller.IRC5;
using DRAVEVIO.Robotics.Paint.TPU.Controls;
using DRAVEVIO.Robotics.Paint.TPU.Controls.TpuShortcutBar;

namespace DRAVEVIO.Robotics.Paint.TPU
{
    /// <summary>
    /// The pendant keys. Each key has three names, one per family of views.
    /// </summary>
    public enum enumKeys
    {
        Enter, TPK_ENTER = Enter, IR_KEY_ENTER = Enter,
        Prev, TPK_BACKSPACE = Prev, IR_KEY_ESCAPE = Prev,
        Touchup, TPK_ARR_UP = Touchup, IR_KEY_ARROW_UP = Touchup,
        CurPos, TPK_ARR_DOWN = CurPos, IR_KEY_ARROW_DOWN = CurPos,
        Left, TPK_ARR_LEFT = Left, IR_KEY_ARROW_LEFT = Left,
        Right, TPK_ARR_RIGHT = Right, IR_KEY_ARROW_RIGHT = Right,
    }

    public class TpuKeyEventArgs : EventArgs
    {
        public TpuKeyEventArgs(enumKeys keyData, bool shift)
        {
            KeyData = keyData;
            Shift = shift;
        }

        public enumKeys KeyData { get; private set; }
        public bool Shift { get; private set; }
    }

    public class DrawEventArgs : EventArgs
    {
        public DrawEventArgs(Graphics graphics)
        {
            Graphics = graphics;
        }

        public Graphics Graphics { get; private set; }
    }

    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }

    public delegate void Handler<TSender, TArgs>(TSender sender, TArgs e);

    /// <summary>
    /// The pendant application that shows the windows and owns the controller.
    /// </summary>
    public interface ITpuApplication
    {
        RobController Controller { get; }
        TpuWindowBaseRobot ActiveScreen { get; }
        void TpuShow(TpuWindowBaseRobot window);
        void TpuFinishWindow(TpuWindowBaseRobot window);
    }

    /// <summary>
    /// A control that paints through DoDrawGraphics.
    /// </summary>
    public class TpuControlBase : UserControl
    {
        protected Skin.Skin m_Skin;

        public Skin.Skin Skin
        {
            get { return m_Skin; }
        }

        public new bool DoubleBuffered
        {
            get { return base.DoubleBuffered; }
            set { base.DoubleBuffered = value; }
        }

        /// <summary>
        /// A transparent control paints no background of its own.
        /// </summary>
        public bool Transparent { get; set; }

        public BorderFrame BorderFrame { get; set; }

        /// <summary>
        /// The running program's folder, without a trailing separator.
        /// </summary>
        public static string GetApplicationFolder()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
        }

        public static string ResourceFolder
        {
            get { return GetApplicationFolder().Replace('\\', '/') + "/Resources/"; }
        }

        /// <summary>
        /// Handles a pendant key; true when the key was used.
        /// </summary>
        public virtual bool OnTpuKeyChar(TpuKeyEventArgs tpuKey)
        {
            return false;
        }

        protected virtual void DoDrawGraphics(DrawEventArgs e, Rectangle rcClient)
        {
            if (BorderFrame == BorderFrame.Single)
            {
                e.Graphics.DrawRectangle(Pens.Gray, rcClient.X, rcClient.Y, rcClient.Width - 1, rcClient.Height - 1);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (!Transparent)
            {
                base.OnPaintBackground(e);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DoDrawGraphics(new DrawEventArgs(e.Graphics), ClientRectangle);
        }
    }

    /// <summary>
    /// A pendant window bound to the robot controller, with its own shortcut menu.
    /// </summary>
    public class TpuWindowBaseRobot : UserControl
    {
        protected ITpuApplication m_iTpuApplication;

        public ITpuApplication TpuApplication
        {
            get { return m_iTpuApplication; }
        }

        public RobController Controller { get; private set; }

        /// <summary>
        /// The shortcuts that the pendant's bar shows for this window.
        /// </summary>
        public TpuShortcutMenu Menu { get; set; }

        /// <summary>
        /// How the host initialises the window.
        /// </summary>
        public bool Initialize(ITpuApplication iTpuApplication, XmlNode xmlConfiguration)
        {
            return TpuInitialize(iTpuApplication, xmlConfiguration);
        }

        /// <summary>
        /// Delivers one pendant key press: down, char, up.
        /// </summary>
        public void PressKey(enumKeys key, bool shift)
        {
            TpuKeyEventArgs tpuKey = new TpuKeyEventArgs(key, shift);
            OnTpuKeyDown(tpuKey);
            OnTpuKeyChar(tpuKey);
            OnTpuKeyUp(tpuKey);
        }

        /// <summary>
        /// Presses the shortcut with that ID on the current menu; false when it has none.
        /// </summary>
        public bool PressShortcut(string id)
        {
            TpuShortcut shortcut = Menu == null ? null : Menu.GetItem(id);
            if (shortcut == null)
            {
                return false;
            }
            OnTpuCommand(shortcut);
            return true;
        }

        /// <summary>
        /// Takes the controller from the application and builds the menu from the Shortcut
        /// entries (id, text) of the window's configuration node.
        /// </summary>
        protected virtual bool TpuInitialize(ITpuApplication iTpuApplication, XmlNode xmlConfiguration)
        {
            m_iTpuApplication = iTpuApplication;
            Controller = iTpuApplication.Controller;
            Menu = new TpuShortcutMenu();
            foreach (XmlElement node in xmlConfiguration.SelectNodes("Shortcut"))
            {
                Menu.AddSubItem(new TpuShortcut(node.GetAttribute("text"), node.GetAttribute("id"), null));
            }
            return Controller != null;
        }

        protected void TpuFinishWindow()
        {
            m_iTpuApplication.TpuFinishWindow(this);
        }

        protected void TpuFocusControl(Control control)
        {
            control.Focus();
        }

        public virtual void OnTpuCommand(TpuShortcut sender)
        {
        }

        protected virtual bool OnTpuKeyDown(TpuKeyEventArgs tpuKey)
        {
            return false;
        }

        protected virtual bool OnTpuKeyChar(TpuKeyEventArgs tpuKey)
        {
            return false;
        }

        protected virtual bool OnTpuKeyUp(TpuKeyEventArgs tpuKey)
        {
            return false;
        }
    }

    /// <summary>
    /// The pendant application, shared by the start and the tests: it keeps the active screen
    /// and writes one line per show and finish.
    /// </summary>
    public class TpuHostApplication : ITpuApplication
    {
        private readonly System.IO.TextWriter m_Output;

        public TpuHostApplication(System.IO.TextWriter output)
        {
            m_Output = output;
            Controller = new RobController(output);
        }

        public RobController Controller { get; private set; }

        public TpuWindowBaseRobot ActiveScreen { get; private set; }

        /// <summary>
        /// Initialises a window with its configuration node, the Window element of
        /// Resources/Tpu.xml that bears the window's name.
        /// </summary>
        public bool Load(TpuWindowBaseRobot window)
        {
            XmlDocument tpuXml = new XmlDocument();
            tpuXml.Load(TpuControlBase.ResourceFolder + "Tpu.xml");
            return window.Initialize(this, tpuXml.SelectSingleNode("/TPU/Windows/Window[@name='" + window.Name + "']"));
        }

        public void TpuShow(TpuWindowBaseRobot window)
        {
            ActiveScreen = window;
            window.Visible = true;
            window.BringToFront();
            m_Output.WriteLine("show " + window.Name);
        }

        public void TpuFinishWindow(TpuWindowBaseRobot window)
        {
            if (ActiveScreen == window)
            {
                ActiveScreen = null;
            }
            window.Visible = false;
            m_Output.WriteLine("finish " + window.Name);
        }
    }
}
