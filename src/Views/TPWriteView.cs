using System.Drawing;

namespace DRAVEVIO.Robotics.Paint.TPU.Screens.OperatorIO.Views
{
    /// <summary>
    /// Adds only its designer appearance to ViewBase and keeps the default key and command
    /// handling.
    /// </summary>
    public class TPWriteView : ViewBase
    {
        public TPWriteView(UIInstructionModel uiInstructionModel) : base(uiInstructionModel)
        {
            InitializeComponent();
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.BackColor = System.Drawing.Color.White;
            this.Name = "TPWriteView";
            this.Size = new System.Drawing.Size(1, 1);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
