/*
 * Numeric-entry view built around a TpuNumPad. Construction adds a "123" button to the model and
 * sets ShowNumPad. Key handlers move the pad's selection. Enter on the pad's Ok button writes the
 * value into NumValue, TPAnswer and TPAnswerText, which GetTPCompleteEventArgs returns for
 * TPReadNum and TPReadNumReg.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.Convert;
using DRAVEVIO.Robotics.Paint.Drawing;
using DRAVEVIO.Robotics.Paint.Logging;
using DRAVEVIO.Robotics.Paint.Resources;
using DRAVEVIO.Robotics.Paint.TPU.Controls;
using DRAVEVIO.Robotics.Paint.TPU.Controls.TpuShortcutBar;

namespace DRAVEVIO.Robotics.Paint.TPU.Screens.OperatorIO.Views
{
    public class TPReadNumView:ViewBase
    {
        private TpuNumPad tpuNumPad;
        public DialogResult DialogResult;

        /// <summary>
        /// TPRead Control - takes One Double Value
        /// </summary>
        /// <param name="uiInstructionModel"></param>

        public TPReadNumView(UIInstructionModel uiInstructionModel)
            : base(uiInstructionModel)
        {
            try
            {
                InitializeComponent();
                //Dummy statement to get the HandleCreated !!!!
                var handle = Handle;
                Resources.Resources resources = ResourceManager.Instance.LoadResources(this);
                tpuNumPad.SetDefaultSelection();
                // The button is added to the existing list in place, so the model raises no
                // ModelUpdated for it. ShowNumPad, if it changes, does raise one.
                ViewModel.Btnarray.Add(new ButtonItem(resources.GetString("123"), "123"));
                ViewModel.ShowNumPad = true;
            }
            catch (Exception ex)
            {
                // The exception is logged and then rethrown as it is, so the caller still sees the
                // failure.
                Log.Exception(ex);
                throw;
            }
        }

        #region TpuNumPad Wrappers

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public string Label
        {
            set { tpuNumPad.Label = value; }
        }

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public double Value
        {
            get { return tpuNumPad.Value; }
            set { tpuNumPad.Value = value; }
        }

        /// <summary>
        /// Sets the resources used in this view with new ones
        /// </summary>
        /// <param name="resources">The resources.</param>
        public void SetResources(Resources.Resources resources)
        {
            tpuNumPad.SetResources(resources);
        }

        #endregion

        #region TPU Event Handlers and support methods
        /// <summary>
        /// Returns false only when the dialog result is set. A first Prev moves the selection to
        /// Ok, and a second Prev cancels. Enter with any other button selected falls through and
        /// returns true.
        /// </summary>
        internal override bool TPKeyDown(TpuKeyEventArgs tpuKey)
        {
            switch (tpuKey.KeyData)
            {
                case enumKeys.Prev:
                    //if the currently selected button is not OK then
                    //select the OK button
                    if (tpuNumPad.SelectedButton().Type != ButtonType.Ok)
                        tpuNumPad.SetOkButton();
                    else
                    {
                        this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                        return false;
                    }
                    return true;

                case enumKeys.Enter:
                    if ((tpuNumPad.SelectedButton().Type) == ButtonType.Ok)
                    {
                        this.DialogResult = System.Windows.Forms.DialogResult.OK;
                        // NumValue is written before TPAnswerText because TPAnswerText copies it.
                        // Reading TPAnswerText back gives "->" followed by the value.
                        ViewModel.NumValue = Convert.Convert.ToString(tpuNumPad.Value);
                        ViewModel.TPAnswer = "OK";
                        ViewModel.TPAnswerText = ViewModel.NumValue;
                        return false;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Arrows move the pad's selection, and Shift turns CurPos and Touchup into jump moves.
        /// Enter is passed to the pad. This method always returns true.
        /// </summary>
        internal override bool TPKeyChar(TpuKeyEventArgs tpuKey)
        {

            switch (tpuKey.KeyData)
            {
                case enumKeys.Left:
                    tpuNumPad.Navigate(NavigationDirection.Left);
                    break;
                case enumKeys.Right:
                    tpuNumPad.Navigate(NavigationDirection.Right);
                    break;
                case enumKeys.CurPos:
                    if (tpuKey.Shift)
                        tpuNumPad.Navigate(NavigationDirection.JumpDown);
                    else
                        tpuNumPad.Navigate(NavigationDirection.Down);
                    break;
                case enumKeys.Touchup:
                    if (tpuKey.Shift)
                        tpuNumPad.Navigate(NavigationDirection.JumpUp);
                    else
                        tpuNumPad.Navigate(NavigationDirection.Up);
                    break;
                case (enumKeys.Enter):
                    tpuNumPad.OnEnter();
                    break;
            }
            return true;
        }
        #endregion

        private void InitializeComponent()
        {
            this.tpuNumPad = new DRAVEVIO.Robotics.Paint.TPU.Controls.TpuNumPad();
            this.SuspendLayout();
            // 
            // tpuNumPad
            // 
            this.tpuNumPad.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tpuNumPad.BorderFrame = DRAVEVIO.Robotics.Paint.TPU.Controls.BorderFrame.None;
            this.tpuNumPad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tpuNumPad.DoubleBuffered = true;
            this.tpuNumPad.Location = new System.Drawing.Point(0, 0);
            this.tpuNumPad.Name = "tpuNumPad";
            this.tpuNumPad.Size = new System.Drawing.Size(136, 164);
            this.tpuNumPad.TabIndex = 0;
            this.tpuNumPad.Transparent = false;
            this.tpuNumPad.Value = 0D;
            // 
            // TPReadNumView
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tpuNumPad);
            this.Location = new System.Drawing.Point(184, 29);
            this.Name = "TPReadNumView";
            this.Size = new System.Drawing.Size(136, 164);
            this.ResumeLayout(false);

        }

        internal override void OnTpuCommand(TpuShortcut sender)
        {
            base.OnTpuCommand(sender);
            // Visibility follows ShowNumPad as it stands after the base handler has run.
            Visible = ViewModel.ShowNumPad;
            Invalidate();
        }
    }
}
