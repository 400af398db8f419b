/*
 * Shows a text-entry dialog with a header, an optional icon, a block of messages and an on-screen
 * alpha pad, all filled from the view model in the constructor. Arrow and Enter keys come in
 * through TPKeyChar and go to the pad for navigation and typing. TPKeyDown decides when the dialog
 * ends and writes DialogResult and the view model's answer fields. The pad's visibility follows
 * the view model's ShowAlphaPad flag each time a shortcut command is handled.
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
    public class UIAlphaEntryView : ViewBase
    {
        /// <summary>
        /// The pad's selected button must have this Type for Enter to accept the entry and for
        /// Backspace to cancel.
        /// </summary>
        private const int OkButtonType = 36;

        /// <summary>
        /// Set to OK or Cancel by TPKeyDown. Until then it keeps the enum default,
        /// DialogResult.None.
        /// </summary>
        public DialogResult DialogResult;
		private System.ComponentModel.IContainer components;
        private DRAVEVIO.Robotics.Paint.TPU.Controls.TpuPictureBox pbIcon;
        private DRAVEVIO.Robotics.Paint.TPU.Controls.TpuLabel lblHeader;
        private DRAVEVIO.Robotics.Paint.TPU.Controls.TpuTextBox tbMessages;

        /// <summary>
        /// Holds the text being edited. Value, Label and SetResources only pass through to it.
        /// </summary>
        private TpuAlphaPad tpuAlphaPad;

        public UIAlphaEntryView(UIInstructionModel uiInstructionModel)
            : base(uiInstructionModel)
		{
            // The child controls are created first because every step in the try block writes to
            // them.
            InitializeComponent();
			try
			{
                Resources resources = ResourceManager.Instance.LoadResources(this);
				
				// set text
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				// Each message is followed by a line break, so two messages give two lines plus a
				// trailing break. An empty array leaves the box empty.
				foreach(string s in this.ViewModel.Msgaarray)
				{
					sb.AppendLine(s);
				}
                this.tbMessages.Text = sb.ToString();
                this.lblHeader.Text = this.ViewModel.Header;

                this.tpuAlphaPad.Value = this.ViewModel.Initstring;
                this.tpuAlphaPad.SetDefaultSelection();
                SetIcon();

                // Adds a button to the view model's button list, built from the localized string
                // for the key and the key itself.
                this.ViewModel.Btnarray.Add(new ButtonItem(resources.GetString("ABC"), "ABC"));
                // OnTpuCommand reads this flag to decide whether the pad is shown.
                this.ViewModel.ShowAlphaPad = true;
			}
			catch(Exception e)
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
			switch(ViewModel.Icon)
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
                tpuAlphaPad.Label = value;
            }
        }

        public string Value
        {
            get
            {
                return tpuAlphaPad.Value;
            }
            set
            {
                tpuAlphaPad.Value = value;
            }
        }

        public void SetResources(Resources resources)
        {
            tpuAlphaPad.SetResources(resources);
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
                    if (tpuAlphaPad.SelectedButton().Type != OkButtonType)
                    {
                        tpuAlphaPad.SetOkButton();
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
                    if (tpuAlphaPad.SelectedButton().Type == OkButtonType)
                    {
                        this.DialogResult = DialogResult.OK;
                        // The text is copied into AlphaValue first, and TPAnswerText then reads it
                        // back from there, so both hold the same string.
                        this.ViewModel.AlphaValue = tpuAlphaPad.Value;
                        this.ViewModel.TPAnswer = "OK";
						this.ViewModel.TPAnswerText = ViewModel.AlphaValue;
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
                    tpuAlphaPad.Navigate(NavigationDirection.Up);
                    break;
                case enumKeys.TPK_ARR_DOWN:
                    tpuAlphaPad.Navigate(NavigationDirection.Down);
                    break;
                case enumKeys.TPK_ARR_LEFT:
                    if (tpuKey.Shift)
                    {
                        // Shift rotates
                        tpuAlphaPad.Navigate(NavigationDirection.TabLeft);
                    }
                    else
                    {
                        tpuAlphaPad.Navigate(NavigationDirection.Left);
                    }
                    break;
                case enumKeys.TPK_ARR_RIGHT:
                    if (tpuKey.Shift)
                    {
                        // Shift rotates
                        tpuAlphaPad.Navigate(NavigationDirection.TabRight);
                    }
                    else
                    {
                        tpuAlphaPad.Navigate(NavigationDirection.Right);
                    }
                    break;
                case enumKeys.TPK_ENTER:
                    tpuAlphaPad.OnEnter();
                    break;
            }
            return true;
        } 

        internal override void OnTpuCommand(DRAVEVIO.Robotics.Paint.TPU.Controls.TpuShortcutBar.TpuShortcut sender)
        {
            // The base handler runs first. Visibility is then taken from ShowAlphaPad, and the pad
            // is invalidated so that any change is repainted.
            base.OnTpuCommand(sender);

            // AlphaPad might be be visible because the caller
            // has requested this TPU_TYPE = TPU_ALPHA
            this.tpuAlphaPad.Visible = this.ViewModel.ShowAlphaPad;

            this.tpuAlphaPad.Invalidate();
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
            this.tpuAlphaPad = new DRAVEVIO.Robotics.Paint.TPU.Screens.OperatorIO.Views.TpuAlphaPad();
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
            this.lblHeader.Size = new System.Drawing.Size(280, 35);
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
            // tpuAlphaPad
            // 
            this.tpuAlphaPad.BackColor = System.Drawing.Color.White;
            this.tpuAlphaPad.DoubleBuffered = true;
            this.tpuAlphaPad.Location = new System.Drawing.Point(30, 30);
            this.tpuAlphaPad.Name = "tpuAlphaPad";
            this.tpuAlphaPad.Size = new System.Drawing.Size(256, 164);
            this.tpuAlphaPad.TabIndex = 3;
            // 
            // UIAlphaEntryView
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(tpuAlphaPad);
            this.Controls.Add(pbIcon);
            this.Controls.Add(lblHeader);
            this.Controls.Add(tbMessages);

            this.Name = "UIAlphaEntryView";
            this.Size = new System.Drawing.Size(320, 192);
            this.ResumeLayout(false);

        }
		#endregion
    }
}
