/*
 * Shows a numeric tuning dialog with a header, an optional icon, messages, the allowed minimum and
 * maximum, and a tune pad that edits a double. The constructor copies the range, step and starting
 * value from the view model into the pad. Arrow and Enter keys go to the pad through TPKeyChar.
 * TPKeyDown ends the dialog on Cancel, or on Enter with OK selected, and writes the value back to
 * the view model as text. The pad's visibility follows ShowNumPad each time a shortcut command is
 * handled.
 */
namespace DRAVEVIO.Robotics.Paint.TPU.Screens.OperatorIO.Views
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using DRAVEVIO.Robotics.Paint.Controller.IRC5.UIInstructions;
    using DRAVEVIO.Robotics.Paint.Convert;
    using DRAVEVIO.Robotics.Paint.Resources;
    using DRAVEVIO.Robotics.Paint.TPU.Controls;

    public class UINumTuneView : ViewBase
    {
        /// <summary>
        /// The pad's selected button must have this Type for Enter to accept the value and for
        /// Backspace to cancel.
        /// </summary>
        private const int OkButtonType = 2;

        /// <summary>
        /// Set to OK or Cancel by TPKeyDown. Until then it keeps the enum default,
        /// DialogResult.None.
        /// </summary>
        public DialogResult DialogResult;
        private System.ComponentModel.IContainer components;
        private DRAVEVIO.Robotics.Paint.TPU.Controls.TpuPictureBox pbIcon;
        private DRAVEVIO.Robotics.Paint.TPU.Controls.TpuLabel lblHeader;
        private DRAVEVIO.Robotics.Paint.TPU.Controls.TpuTextBox tbMessages;
        private DRAVEVIO.Robotics.Paint.TPU.Controls.TpuLabel lblMinimum;
        private DRAVEVIO.Robotics.Paint.TPU.Controls.TpuLabel lblMaximum;

        /// <summary>
        /// Holds the value being tuned. Value, Label and SetResources only pass through to it.
        /// </summary>
        private TpuTunePad tpuTunePad;

        public UINumTuneView(UIInstructionModel uiInstructionModel)
            : base(uiInstructionModel)
        {
            // The child controls are created first because every step in the try block writes to
            // them.
            InitializeComponent();
            try
            {
                Resources resources = ResourceManager.Instance.LoadResources(this);

                // The localized prefix and the number are joined with no separator, so any spacing
                // has to come from the resource string.
                this.lblMinimum.Text = resources.GetString("Min") + ViewModel.Minvalue.ToString();
                this.lblMaximum.Text = resources.GetString("Max") + ViewModel.Maxvalue.ToString();

                // set text
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // Each message is followed by a line break, so two messages give two lines plus a
                // trailing break. An empty array leaves the box empty.
                foreach (string s in this.ViewModel.Msgaarray)
                {
                    sb.AppendLine(s);
                }
                this.tbMessages.Text = sb.ToString();
                this.lblHeader.Text = this.ViewModel.Header;

                // The range and the step reach the pad before the starting value, and the default
                // selection is set last.
                this.tpuTunePad.Min = this.ViewModel.Minvalue;
                this.tpuTunePad.Max = this.ViewModel.Maxvalue;
                this.tpuTunePad.Increment = this.ViewModel.Increment;
                this.tpuTunePad.Value = this.ViewModel.Initvalue;
                this.tpuTunePad.SetDefaultSelection();
                SetIcon();


                // Adds a button to the view model's button list, built from the localized string
                // for the key and the key itself.
                this.ViewModel.Btnarray.Add(new ButtonItem(resources.GetString("123"), "123"));
                // OnTpuCommand reads this flag to decide whether the pad is shown.
                this.ViewModel.ShowNumPad = true;
            }
            catch (Exception e)
            {
                // A failure is logged and then rethrown with its original stack, so construction
                // never ends quietly in a half-filled state.
                Logging.Log.Exception(e);
                throw;
            }
        }

        /// <summary>
        /// Loads the icon that matches the view model's icon kind from the resource folder. Any
        /// other kind leaves the picture box without an image.
        /// </summary>
        private void SetIcon()
        {
            switch (ViewModel.Icon)
            {
                case UIIcon.iiiInfo:
                    // The bitmap loaded from the file is copied and then disposed. The picture box
                    // keeps an in-memory image, and the file is not held open.
                    using (Bitmap image = new Bitmap(TpuControlBase.ResourceFolder + "Information24.gif"))
                        this.pbIcon.Image = new Bitmap(image);
                    break;
                case UIIcon.iiiWarning:
                    using (Bitmap image = new Bitmap(TpuControlBase.ResourceFolder + "Warning24.gif"))
                        this.pbIcon.Image = new Bitmap(image);
                    break;
                case UIIcon.iiiError:
                    using (Bitmap image = new Bitmap(TpuControlBase.ResourceFolder + "Error24.gif"))
                        this.pbIcon.Image = new Bitmap(image);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Write-only. It passes the label straight to the pad.
        /// </summary>
        public string Label
        {
            set
            {
                tpuTunePad.Label = value;
            }
        }

        /// <summary>
        /// Reads and writes the pad's own value, so it reflects edits made before the dialog is
        /// accepted.
        /// </summary>
        public double Value
        {
            get
            {
                return tpuTunePad.Value;
            }
            set
            {
                tpuTunePad.Value = value;
            }
        }

        public void SetResources(Resources resources)
        {
            tpuTunePad.SetResources(resources);
        }

        /// <summary>
        /// Returns false only on the two paths that set DialogResult, and true for every other key.
        /// </summary>
        internal override bool TPKeyDown(TpuKeyEventArgs tpuKey)
        {
            switch (tpuKey.KeyData)
            {
                // The first Backspace moves the selection onto the OK button. A second Backspace
                // while OK is selected cancels.
                case enumKeys.TPK_BACKSPACE:
                    // Toggle between OK and Cancel if on buttons on the right
                    if (tpuTunePad.SelectedButton().Type != OkButtonType)
                    {
                        tpuTunePad.SetOkButton();
                    }
                    else
                    {
                        this.DialogResult = DialogResult.Cancel;
                        return false;
                    }
                    return true;
                case enumKeys.TPK_ENTER:
                    // Enter commits only when OK is selected. Otherwise it falls through to return
                    // true, and nothing is recorded here.
                    if (tpuTunePad.SelectedButton().Type == OkButtonType)
                    {
                        this.DialogResult = DialogResult.OK;
                        // The pad's double is turned into text by the project's Convert helper,
                        // and TPAnswerText then reuses that same string.
                        this.ViewModel.NumValue = DRAVEVIO.Robotics.Paint.Convert.Convert.ToString(tpuTunePad.Value);
                        this.ViewModel.TPAnswer = "OK";
                        this.ViewModel.TPAnswerText = this.ViewModel.NumValue;
                        return false;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Arrow keys move around the pad, with Shift turning Left and Right into tab moves, and
        /// Enter is passed to the pad. Every key reports true.
        /// </summary>
        internal override bool TPKeyChar(TpuKeyEventArgs tpuKey)
        {
            switch (tpuKey.KeyData)
            {
                case enumKeys.TPK_ARR_UP:
                    tpuTunePad.Navigate(NavigationDirection.Up);
                    break;
                case enumKeys.TPK_ARR_DOWN:
                    tpuTunePad.Navigate(NavigationDirection.Down);
                    break;
                case enumKeys.TPK_ARR_LEFT:
                    if (tpuKey.Shift)
                    {
                        // Shift rotates
                        tpuTunePad.Navigate(NavigationDirection.TabLeft);
                    }
                    else
                    {
                        tpuTunePad.Navigate(NavigationDirection.Left);
                    }
                    break;
                case enumKeys.TPK_ARR_RIGHT:
                    if (tpuKey.Shift)
                    {
                        // Shift rotates
                        tpuTunePad.Navigate(NavigationDirection.TabRight);
                    }
                    else
                    {
                        tpuTunePad.Navigate(NavigationDirection.Right);
                    }
                    break;
                case enumKeys.TPK_ENTER:
                    tpuTunePad.OnEnter();
                    break;
            }
            return true;
        }

        internal override void OnTpuCommand(DRAVEVIO.Robotics.Paint.TPU.Controls.TpuShortcutBar.TpuShortcut sender)
        {
            // The base handler runs first. Visibility is then taken from ShowNumPad, and the pad
            // is invalidated so that any change is repainted.
            base.OnTpuCommand(sender);

            // NumPad might be be visible because the caller
            // has requested this TPU_TYPE = TPU_NUMERIC
            this.tpuTunePad.Visible = this.ViewModel.ShowNumPad;

            this.tpuTunePad.Invalidate();
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose call releases the component container. The base class is
            // disposed on both paths.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // Tpu Stuffs
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pbIcon = new DRAVEVIO.Robotics.Paint.TPU.Controls.TpuPictureBox();
            this.lblHeader = new DRAVEVIO.Robotics.Paint.TPU.Controls.TpuLabel();
            this.tbMessages = new DRAVEVIO.Robotics.Paint.TPU.Controls.TpuTextBox();
            this.tpuTunePad = new DRAVEVIO.Robotics.Paint.TPU.Screens.OperatorIO.Views.TpuTunePad();
            this.lblMinimum = new DRAVEVIO.Robotics.Paint.TPU.Controls.TpuLabel();
            this.lblMaximum = new DRAVEVIO.Robotics.Paint.TPU.Controls.TpuLabel();
            this.SuspendLayout();
            // 
            // pbIcon
            // 
            this.pbIcon.BackColor = System.Drawing.Color.White;
            this.pbIcon.Location = new System.Drawing.Point(3, 3);
            this.pbIcon.Name = "tpuPictureBox1";
            this.pbIcon.Size = new System.Drawing.Size(32, 32);
            this.pbIcon.TabIndex = 0;
            this.pbIcon.Text = "";
            // 
            // lblHeader
            // 
            this.lblHeader.BackColor = System.Drawing.Color.White;
            this.lblHeader.LineAlignment = System.Drawing.StringAlignment.Center;
            this.lblHeader.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblHeader.Location = new System.Drawing.Point(41, 3);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(140, 35);
            this.lblHeader.TabIndex = 1;
            this.lblHeader.Text = "";
            // 
            // tbMessages
            // 
            this.tbMessages.BackColor = System.Drawing.Color.White;
            this.tbMessages.Location = new System.Drawing.Point(3, 44);
            this.tbMessages.Name = "lbMessages";
            this.tbMessages.Size = new System.Drawing.Size(314, 148);
            this.tbMessages.TabIndex = 2;
            this.tbMessages.Text = "";
            // 
            // tpuTunePad
            // 
            this.tpuTunePad.BackColor = System.Drawing.Color.White;
            this.tpuTunePad.DoubleBuffered = true;
            this.tpuTunePad.Location = new System.Drawing.Point(185, 30);
            this.tpuTunePad.Name = "tpuTunePad";
            this.tpuTunePad.Size = new System.Drawing.Size(136, 164);
            this.tpuTunePad.TabIndex = 6;
            this.tpuTunePad.Transparent = false;
            // 
            // lblMinimum
            // 
            this.lblMinimum.BackColor = System.Drawing.Color.White;
            this.lblMinimum.Location = new System.Drawing.Point(184, 0);
            this.lblMinimum.Alignment = System.Drawing.StringAlignment.Near;
            this.lblMinimum.LineAlignment = System.Drawing.StringAlignment.Near;
            this.lblMinimum.Name = "lblMinimum";
            this.lblMinimum.Size = new System.Drawing.Size(136, 20);
            this.lblMinimum.TabIndex = 4;
            this.lblMinimum.Text = "";
            // 
            // lblMaximum
            // 
            this.lblMaximum.Alignment = System.Drawing.StringAlignment.Near;
            this.lblMaximum.LineAlignment = System.Drawing.StringAlignment.Near;
            this.lblMaximum.BackColor = System.Drawing.Color.White;
            this.lblMaximum.Location = new System.Drawing.Point(184, 21);
            this.lblMaximum.Name = "lblMaximum";
            this.lblMaximum.Size = new System.Drawing.Size(136, 20);
            this.lblMaximum.TabIndex = 5;
            this.lblMaximum.Text = "";
            // 
            // UINumTuneView
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(lblMaximum);
            this.Controls.Add(lblMinimum);
            this.Controls.Add(tpuTunePad);
            this.Controls.Add(tbMessages);
            this.Controls.Add(lblHeader);
            this.Controls.Add(pbIcon);

            this.Name = "UINumTuneEntry";
            this.Size = new System.Drawing.Size(320, 192);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
