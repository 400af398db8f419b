/*
 * Runs a numeric entry dialog for a UI instruction: a number pad starts at the model's initial
 * value, with labels showing the allowed minimum and maximum. On every key release the pad's Error
 * flag is set when the value is outside that range. When Enter is pressed with the pad's Ok button
 * selected, the value goes to the model as text with the answer "OK". Escape moves the selection
 * to Ok first and cancels only on a second press. A "123" shortcut button is added to the model,
 * and ShowNumPad is turned on so the pad is shown after commands.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.Controller.IRC5.UIInstructions;
using DRAVEVIO.Robotics.Paint.Convert;
using DRAVEVIO.Robotics.Paint.Logging;
using DRAVEVIO.Robotics.Paint.Resources;
using DRAVEVIO.Robotics.Paint.TPU.Controls;
using DRAVEVIO.Robotics.Paint.TPU.Controls.TpuShortcutBar;

namespace DRAVEVIO.Robotics.Paint.TPU.Screens.OperatorIO.Views
{
    public partial class UINumEntryView : ViewBase
    {
        /// <summary>
        /// Set by TPKeyDown: Cancel on Escape and OK on Enter, in both cases only while the pad's
        /// Ok button is selected.
        /// </summary>
        public DialogResult DialogResult;
        /// <summary>
        /// The Min and Max labels are the resource text with the raw value appended, for example
        /// "Min" followed by 0. The "123" button is added on every construction, whatever buttons
        /// the model already holds. Errors are logged and rethrown.
        /// </summary>
        public UINumEntryView(UIInstructionModel uiInstructionModel) : base(uiInstructionModel)
        {
            InitializeComponent();
            try
            {
                var r = ResourceManager.Instance.LoadResources(this);
                lblMinimum.Text = r.GetString("Min") + ViewModel.Minvalue;
                lblMaximum.Text = r.GetString("Max") + ViewModel.Maxvalue;
                var sb = new StringBuilder();
                foreach (var item in ViewModel.Msgaarray)
                {
                    sb.AppendLine(item);
                }
                tbMessages.Text = sb.ToString();
                lblHeader.Text = ViewModel.Header;
                tpuNumPad.Value = ViewModel.Initvalue;
                tpuNumPad.SetDefaultSelection();
                ViewModel.Btnarray.Add(new ButtonItem(r.GetString("123"), "123"));
                ViewModel.ShowNumPad = true;
                SetIcon();
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Loads the icon in the same way as the message box: the file-backed bitmap is copied and
        /// then disposed, and unknown icon values leave the picture empty.
        /// </summary>
        private void SetIcon()
        {
            switch (ViewModel.Icon)
            {
                case (UIIcon.Info):
                    using (Bitmap image = new Bitmap(TpuControlBase.ResourceFolder + "Information24.gif"))
                        pbIcon.Image = new Bitmap(image);
                    break;
                case (UIIcon.Warning):
                    using (Bitmap image = new Bitmap(TpuControlBase.ResourceFolder + "Warning24.gif"))
                        pbIcon.Image = new Bitmap(image);
                    break;
                case (UIIcon.Error):
                    using (Bitmap image = new Bitmap(TpuControlBase.ResourceFolder + "Error24.gif"))
                        pbIcon.Image = new Bitmap(image);
                    break;
            }
        }

        /// <summary>
        /// Write-only; the text is forwarded to the number pad.
        /// </summary>
        public string Label
        {
            set { tpuNumPad.Label = value; }
        }

        /// <summary>
        /// The value is stored only in the number pad, and this property reads and writes it there.
        /// </summary>
        public double Value
        {
            get { return tpuNumPad.Value; }
            set
            {
                tpuNumPad.Value = value;
            }
        }

        public void SetResources(Resources.Resources resources)
        {
            tpuNumPad.SetResources(resources);
        }

        #region KeyHanding
        /// <summary>
        /// Escape: if Ok is already selected, the result is Cancel and the method returns false;
        /// otherwise the selection jumps to Ok and the dialog stays open. Enter on Ok stores the
        /// converted value, and it returns the pad's Error flag. For example, a value of 150 with a
        /// maximum of 100 returns true. Any other key returns true.
        /// </summary>
        internal override bool TPKeyDown(TpuKeyEventArgs tpuKey)
        {
            switch (tpuKey.KeyData)
            {
                case enumKeys.IR_KEY_ESCAPE:
                    if (tpuNumPad.SelectedButton().Type == ButtonType.Ok)
                    {
                        DialogResult = DialogResult.Cancel;
                        return false;
                    }
                    tpuNumPad.SetOkButton();
                    return true;
                case enumKeys.IR_KEY_ENTER:
                    if (tpuNumPad.SelectedButton().Type == ButtonType.Ok)
                    {
                        DialogResult = DialogResult.OK;
						ViewModel.NumValue = DRAVEVIO.Robotics.Paint.Convert.Convert.ToString(tpuNumPad.Value);
						ViewModel.TPAnswer = "OK";
						ViewModel.TPAnswerText = ViewModel.NumValue;
                        return tpuNumPad.Error;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// The range is rechecked after every key release, so Error always reflects the latest
        /// value.
        /// </summary>
        internal override bool TPKeyUp(TpuKeyEventArgs tpuKey)
        {
            tpuNumPad.Error = !ValidateMinMaxValue(tpuNumPad.Value);
            return true;
        }

        /// <summary>
        /// Both bounds are inclusive. With Min 0 and Max 100, the value 100 is valid and 100.5 is
        /// not.
        /// </summary>
        private bool ValidateMinMaxValue(double val)
        {
            return val >= ViewModel.Minvalue && val <= ViewModel.Maxvalue;
        }

        internal override bool TPKeyChar(TpuKeyEventArgs tpuKey)
        {
            switch (tpuKey.KeyData)
            {
                case enumKeys.IR_KEY_ARROW_LEFT:
                    tpuNumPad.Navigate(NavigationDirection.Left);
                    break;
                case enumKeys.IR_KEY_ARROW_RIGHT:
                    tpuNumPad.Navigate(NavigationDirection.Right);
                    break;
                case enumKeys.IR_KEY_ARROW_UP:
                    // With Shift held, Up and Down move diagonally (SupRight and SupLeft) instead
                    // of vertically.
                    if (tpuKey.Shift)
                    {
                        tpuNumPad.Navigate(NavigationDirection.SupRight);
                    }
                    else
                    {
                        tpuNumPad.Navigate(NavigationDirection.Up);
                    }

                    break;
                case enumKeys.IR_KEY_ARROW_DOWN:
                    if (tpuKey.Shift)
                    {
                        tpuNumPad.Navigate(NavigationDirection.SupLeft);
                    }
                    else
                    {
                        tpuNumPad.Navigate(NavigationDirection.Down);
                    }

                    break;
                // Enter is also passed to the pad here; TPKeyDown deals separately with confirming
                // the dialog.
                case enumKeys.IR_KEY_ENTER:
                    tpuNumPad.OnEnter();
                    break;
            }
            return true;
        }
        #endregion

        #region CommandHandling
        /// <summary>
        /// After base handling, the pad's visibility follows ShowNumPad and the pad is repainted,
        /// so any change to that flag made by the command becomes visible.
        /// </summary>
        internal override void OnTpuCommand(TpuShortcut sender)
        {
            base.OnTpuCommand(sender);
            tpuNumPad.Visible = ViewModel.ShowNumPad;
            tpuNumPad.Invalidate();
        }
        #endregion
    }
}
