/*
 * Shows operator dialogs and log text for the robot program on a TPU window, driven by UI
 * instruction events that the controller raises after TpuInitialize subscribes to them. Each event
 * is posted to the GUI thread with BeginInvoke. There it writes text to the operator log, or swaps
 * in a view that fits the instruction type, and the shortcut menu is rebuilt from that view's
 * buttons. Menu commands and keys go to the current view, and ExecuteUIInstruction sends the view
 * model's answer and a completion back to the controller. While Suspended is set, incoming output
 * is still handled, but the window no longer brings itself to the front.
 */
namespace DRAVEVIO.Robotics.Paint.TPU.Screens.OperatorIO
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml;

    using DRAVEVIO.Robotics.Paint.Controller.IRC5;
    using DRAVEVIO.Robotics.Paint.Controller.IRC5.UIInstructions;
    using DRAVEVIO.Robotics.Paint.Logging;
    using DRAVEVIO.Robotics.Paint.TPU;
    using DRAVEVIO.Robotics.Paint.TPU.Controls;
    using DRAVEVIO.Robotics.Paint.TPU.Controls.TpuShortcutBar;
    using DRAVEVIO.Robotics.Paint.TPU.Screens.OperatorIO.Views;

    /// <summary>
    /// This class is a TPU window that shows the Operator Dialogs from the program
    /// </summary>
    public class TpuWndOperatorIO : TpuWindowBaseRobot
    {
        /// <summary>
        /// Parameterless action type used to post instruction handling to the GUI thread through
        /// BeginInvoke.
        /// </summary>
        public delegate void GuiDelegate();

        /// <summary>
        /// Serialises building the instruction model and writing or clearing the operator log
        /// within this class.
        /// </summary>
        private object _lockObject = new object();
        /// <summary>
        /// View currently hosted in Controls. Only SetCurrentView replaces it, and that method
        /// disposes the previous view first.
        /// </summary>
        private ViewBase _currentView;
        /// <summary>
        /// When true, TpuShow is skipped, but log writes and view changes still happen.
        /// </summary>
        private bool _suspended;
        private TpuOperatorLog OperatorLog;

        /// <summary>
        /// Menu the window had when the first instruction event was handled. SetCurrentView puts it
        /// back when the view is cleared.
        /// </summary>
        private TpuShortcutMenu _defaultShortcutMenu;

        /// <summary>
        /// The setter acts only on a real change and mirrors the state into the "Suspend"
        /// shortcut's Selected flag. Any exception is logged rather than thrown to the caller.
        /// </summary>
        internal bool Suspended
        {
            get { return _suspended; }
            set
            {
                try
                {
                    if (_suspended != value)
                    {
                        _suspended = value;
                        TpuShortcut si = (TpuShortcut)Menu.GetItem("Suspend");
                        // The shortcut update is skipped when the lookup yields null, so only the
                        // flag changes.
                        if (si != null)
                        {
                            si.Selected = _suspended;
                        }
                    }
                }
                catch (Exception excp)
                {
                    Log.Exception(excp);
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public TpuWndOperatorIO()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }

        /// <summary>
        /// Reading Handle creates the window handle now; BeginInvoke in the event handler needs a
        /// handle to post to. If base initialisation fails, the method returns false without
        /// subscribing to controller events.
        /// </summary>
        protected override bool TpuInitialize(ITpuApplication iTpuApplication, XmlNode xmlConfiguration)
        {
            IntPtr hwnd = Handle;  // Create handle to not cause too large overhead later

            if (!base.TpuInitialize(iTpuApplication, xmlConfiguration))
            {
                return false;
            }

            try
            {
                // From here on, every controller UI instruction event reaches
                // UIInstructions_OnTpInstructions.
                Controller.UIInstructions.OnTpInstructions += new Handler<RobUIInstructions, TpInstructionsEventArgs>(UIInstructions_OnTpInstructions);

                return true;
            }
            catch (Exception excp)
            {
                Log.Exception(excp);
            }

            return false;
        }

        /// <summary>
        /// Runs on the thread that raises the controller event. It only wraps the work in a
        /// delegate and posts it, so all view and log changes happen on the GUI thread.
        /// </summary>
        private void UIInstructions_OnTpInstructions(RobUIInstructions sender, TpInstructionsEventArgs tp)
        {
            try
            {
                GuiDelegate action = delegate
                {
                    // Captures the menu before any view menu replaces it, so a later cancel can
                    // restore the original.
                    if (_defaultShortcutMenu == null)
                    {
                        _defaultShortcutMenu = this.Menu;
                    }

                    UIInstructionModel inst = null;

                    switch (tp.InstructionEventType)
                    {
                        case UIInstructionEventType.TpsRefreshEvent:
                        case UIInstructionEventType.TpsCompletedEvent:
                            // A model is built only for Refresh and Completed events; a Cancel
                            // event never needs one.
                            lock (_lockObject)
                            {
                                inst = new UIInstructionModel(sender, tp);
                            }

                            switch (tp.InstructionType)
                            {
                                case UIInstructionType.TP_WriteLine:
                                case UIInstructionType.TP_UnknownWriteLine:
                                    WriteLine(tp.Messages);
                                    break;

                                case UIInstructionType.TP_ReadFK:
                                    // ReadFK and ReadNum both show their view and also echo the
                                    // message text into the log.
                                    this.SetCurrentView(new TPReadFKView(inst));
                                    WriteLine(tp.Messages);
                                    break;

                                case UIInstructionType.TP_ReadNum:
                                case UIInstructionType.TP_ReadNumInt:
                                    this.SetCurrentView(new TPReadNumView(inst));
                                    WriteLine(tp.Messages);
                                    break;

                                case UIInstructionType.UIAlphaEntry:
                                case UIInstructionType.UIAlphaEntryDialog:
                                    this.SetCurrentView(new UINumEntryView(inst));
                                    if (!this.Suspended)
                                    {
                                        this.TpuApplication.TpuShow(this);
                                    }
                                    break;

                                case UIInstructionType.UIMessageBox:
                                case UIInstructionType.UIMessageBoxDialog:
                                    this.SetCurrentView(new UIMsgBoxView(inst));
                                    if (!this.Suspended)
                                    {
                                        this.TpuApplication.TpuShow(this);
                                    }
                                    break;

                                case UIInstructionType.UINumTune:
                                case UIInstructionType.UINumTuneDialog:
                                    this.SetCurrentView(new UINumTuneView(inst));
                                    if (!this.Suspended)
                                    {
                                        this.TpuApplication.TpuShow(this);
                                    }
                                    break;

                                case UIInstructionType.UIAlphaEntryList:
                                    this.SetCurrentView(new UIAlphaEntryView(inst));
                                    if (!this.Suspended)
                                    {
                                        this.TpuApplication.TpuShow(this);
                                    }
                                    break;

                                case UIInstructionType.UIList:
                                    this.SetCurrentView(new UIListViewView(inst));
                                    // The cast holds because SetCurrentView has just installed the
                                    // UIListViewView; focusing its grid lets keys reach the list
                                    // at once.
                                    this.TpuFocusControl(((UIListViewView)this.CurrentView).tpuGrid);

                                    if (!this.Suspended)
                                    {
                                        this.TpuApplication.TpuShow(this);
                                    }
                                    break;

                                case UIInstructionType.TP_ClearLog:
                                    // The window is shown before the log is cleared and repainted.
                                    lock (_lockObject)
                                    {
                                        if (!this.Suspended)
                                        {
                                            this.TpuApplication.TpuShow(this);
                                        }
                                        this.OperatorLog.Clear();
                                        this.OperatorLog.Invalidate();
                                    }
                                    break;

                                case UIInstructionType.TP_KeepTP_Visible:
                                    // Only the message "TP_LATEST", compared without regard to
                                    // case, is acted on. The window finishes itself only when the
                                    // active screen is of this same type; any other message is
                                    // ignored.
                                    if (tp.Messages.Equals("TP_LATEST", StringComparison.OrdinalIgnoreCase))
                                    {
                                        if ((this.m_iTpuApplication.ActiveScreen != null) && (this.m_iTpuApplication.ActiveScreen.GetType().Equals(this.GetType())))
                                        {
                                            this.TpuFinishWindow();
                                        }

                                    }
                                    break;

                                default:
                                    // Unsupported types are logged, and the current view and menu
                                    // stay as they were.
                                    Log.Msg(Log.Severity.Error, "Instruction Type not supported: " + tp.InstructionType.ToString());
                                    break;
                            }
                            break;

                        case UIInstructionEventType.TpsCancelEvent:
                            try
                            {
                                // Removes and disposes the view and restores the default menu; a
                                // failure here is logged inside the posted delegate.
                                this.SetCurrentView(null);
                            }
                            catch (Exception excp2)
                            {
                                Log.Exception(excp2);
                            }
                            break;

                    }
                };

                // Posts without waiting, so the controller thread returns at once and events run
                // in the order they were posted.
                BeginInvoke(action);
            }
            catch (Exception excp)
            {
                Log.Exception(excp);
            }
        }

        /// <summary>
        /// Empty text is replaced by a single space before writing, so the log still receives a
        /// line. The window is shown first unless suspended.
        /// </summary>
        private void WriteLine(string text)
        {
            lock (_lockObject)
            {
                if (text.Length == 0)
                {
                    text = " ";
                }

                if (!this.Suspended)
                {
                    this.TpuApplication.TpuShow(this);
                }
                this.OperatorLog.WriteLine(text);

                OperatorLog.Invalidate();
            }
        }

        public ViewBase CurrentView
        {
            get { return _currentView; }
        }

        /// <summary>
        /// The old view is removed from Controls and disposed before the new one is assigned. A
        /// non-null view is added, brought to front, and given a fresh menu with one shortcut per
        /// ButtonItem. Null restores _defaultShortcutMenu.
        /// </summary>
        private void SetCurrentView(ViewBase value)
        {
            if (_currentView != null)
            {
                this.Controls.Remove(_currentView);
                _currentView.Dispose();
                _currentView = null;
            }

            _currentView = value;

            if (_currentView != null)
            {
                this.Controls.Add(_currentView);
                _currentView.BringToFront();
                TpuShortcutMenu menu = new TpuShortcutMenu();

                foreach (ButtonItem b in _currentView.ViewModel.Btnarray)
                {
                    // Each shortcut carries the button's text and Id, with the ButtonItem itself
                    // as the third argument.
                    menu.AddSubItem(new TpuShortcut(b.Text, b.Id, b));
                }
                this.Menu = menu;
                Menu.Invalidate();
                this.Invalidate();
            }
            else
            {
                this.Menu = _defaultShortcutMenu;
                Menu.Invalidate();
            }

        }

        /// <summary>
        /// Executes commands from the TPU menu bar
        /// </summary>

        public override void OnTpuCommand(TpuShortcut sender)
        {
            // The base handler runs first. The IDs "Clear", "Suspend", "ABC" and "123" are handled
            // here even when a view button uses the same Id. Any other Id goes to the view and
            // then sends the answer; for example, a view button with Id "OK" reaches the view
            // first and then ExecuteUIInstruction.
            base.OnTpuCommand(sender);
            object tag = sender.Tag;

            switch (sender.ID)
            {
                case "Clear":
                    OperatorLog.Clear(); OperatorLog.Invalidate();
                    break;

                case "Suspend":
                    Suspended = !Suspended;
                    break;

                case "ABC":
                    if (CurrentView != null)
                    {
                        // The pad flag is toggled before the view sees the command, so the view
                        // reads the new state.
                        CurrentView.ViewModel.ShowAlphaPad = !CurrentView.ViewModel.ShowAlphaPad;
                        CurrentView.OnTpuCommand(sender);
                    }
                    break;

                case "123":
                    if (CurrentView != null)
                    {
                        CurrentView.ViewModel.ShowNumPad = !CurrentView.ViewModel.ShowNumPad;
                        CurrentView.OnTpuCommand(sender);
                    }
                    break;

                default:
                    if (CurrentView != null)
                    {
                        this.CurrentView.OnTpuCommand(sender);
                    }
                    ExecuteUIInstruction();
                    break;

            }
        }

        /// <summary>
        /// Does nothing when no view is shown. Otherwise it builds one event-args object from the
        /// view model and sends the answer first, then the completion. After that it writes the
        /// model's answer text to the log. The view remains until a cancel event or the next
        /// instruction replaces it.
        /// </summary>
        private void ExecuteUIInstruction()
        {
            if (CurrentView == null)
            {
                return;
            }

            TPCompleteEventArgs tpEvent = CurrentView.ViewModel.GetTPCompleteEventArgs();
            Controller.UIInstructions.SendTpInstructionsAnswer(tpEvent);
            Controller.UIInstructions.SendTpInstructionsCompleted(tpEvent);

            OperatorLog.WriteLine(this.CurrentView.ViewModel.TPAnswerText);
            OperatorLog.Invalidate();
        }

        /// <summary>
        /// While a view exists, every key-down counts as handled. When the view's TPKeyDown returns
        /// false, the key is treated as finishing the dialog and the answer is sent.
        /// </summary>
        protected override bool OnTpuKeyDown(TpuKeyEventArgs tpuKey)
        {
            if (CurrentView != null)
            {
                if (!CurrentView.TPKeyDown(tpuKey)) ExecuteUIInstruction();
                return true;
            }
            else
                return base.OnTpuKeyDown(tpuKey);
        }

        protected override bool OnTpuKeyChar(TpuKeyEventArgs tpuKey)
        {
            // With a view present, the view's result decides whether the key counts as handled;
            // the base is not called.
            if (CurrentView != null)
                return CurrentView.TPKeyChar(tpuKey);
            else
                return base.OnTpuKeyChar(tpuKey);
        }

        protected override bool OnTpuKeyUp(TpuKeyEventArgs tpuKey)
        {
            // Same routing as key-char: the view decides when present, otherwise the base handles
            // the key.
            if (CurrentView != null)
                return CurrentView.TPKeyUp(tpuKey);
            else
                return base.OnTpuKeyUp(tpuKey);
        }

        #region Microsoft Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components. Views added to Controls are released by
            // SetCurrentView or by the base dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer container released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.OperatorLog = new DRAVEVIO.Robotics.Paint.TPU.Screens.OperatorIO.TpuOperatorLog();
            this.SuspendLayout();
            // 
            // OperatorLog
            // 
            this.OperatorLog.BackColor = Color.White;
            this.OperatorLog.DoubleBuffered = false;
            this.OperatorLog.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Regular);
            this.OperatorLog.Location = new System.Drawing.Point(0, 0);
            this.OperatorLog.Name = "OperatorLog";
            this.OperatorLog.Size = new System.Drawing.Size(320, 192);
            this.OperatorLog.TabIndex = 0;
            this.OperatorLog.Text = "";

            // 
            // TpuWndOperatorIO
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = Color.White;
            this.Controls.Add(this.OperatorLog);
            this.Name = "TpuWndOperatorIO";
            this.Size = new System.Drawing.Size(320, 192);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
