/*
 * Shows a message box for a UI instruction: it fills the header, the message text and an icon from
 * the view model, and makes sure at least one button exists. Key presses go on to the message text
 * box. Pressing a shortcut button records that button's Id and Text in the model as the operator's
 * answer.
 */
using System;
using System.Drawing;
using System.Text;
using DRAVEVIO.Robotics.Paint.Controller.IRC5.UIInstructions;
using DRAVEVIO.Robotics.Paint.Logging;
using DRAVEVIO.Robotics.Paint.Resources;
using DRAVEVIO.Robotics.Paint.TPU.Controls.TpuShortcutBar;

namespace DRAVEVIO.Robotics.Paint.TPU.Screens.OperatorIO.Views
{
    public partial class UIMsgBoxView : ViewBase
    {
        /// <summary>
        /// The message lines are joined with AppendLine, so every line ends with a newline,
        /// including the last. If the model has no buttons, CreateDefaultButton is called so the
        /// box can still be answered. Any failure is logged and then rethrown, so the view is not
        /// created half-built.
        /// </summary>
        public UIMsgBoxView(UIInstructionModel uiInstructionModel) : base(uiInstructionModel)
        {
            InitializeComponent();
            try
            {
                ResourceManager.Instance.LoadResources(this);
                var sb = new StringBuilder();
                foreach (var item in ViewModel.Msgaarray)
                {
                    sb.AppendLine(item);
                }
                tbMessages.Text = sb.ToString();
                lblHeader.Text = ViewModel.Header;
                SetIcon();
                if (ViewModel.Btnarray.Count == 0)
                    ViewModel.CreateDefaultButton();
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// The GIF is copied into a new Bitmap so the one opened from the file can be disposed,
        /// which releases the file. For any icon value other than Info, Warning or Error, the
        /// picture box stays empty.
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
        /// The base handler runs first, then the key goes to the text box, whose return value is
        /// passed back.
        /// </summary>
        internal override bool TPKeyChar(TpuKeyEventArgs tpuKey)
        {
            base.TPKeyChar(tpuKey);
            return tbMessages.OnTpuKeyChar(tpuKey);
        }

        #region CommandHandling
        /// <summary>
        /// Shortcuts whose Tag is not a ButtonItem are ignored after base handling, and no answer
        /// is recorded for them.
        /// </summary>
        internal override void OnTpuCommand(TpuShortcut sender)
        {
            base.OnTpuCommand(sender);
            var command = sender.Tag as ButtonItem;
            if (command == null) return;
            ViewModel.TPAnswer = command.Id;
            ViewModel.TPAnswerText = command.Text;
        }
        #endregion
    }
}
