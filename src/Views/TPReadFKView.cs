/*
 * Function-key reply view for TPReadFK. A shortcut whose Tag is a ButtonItem stores that button's
 * Id as TPAnswer and its Text as TPAnswerText. GetTPCompleteEventArgs sends TPAnswer back.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.Resources;
using DRAVEVIO.Robotics.Paint.TPU.Controls;
using DRAVEVIO.Robotics.Paint.TPU;
using DRAVEVIO.Robotics.Paint.TPU.Controls.TpuShortcutBar;
using System.Drawing;

namespace DRAVEVIO.Robotics.Paint.TPU.Screens.OperatorIO.Views
{
	public class TPReadFKView : ViewBase
	{
		public TPReadFKView(UIInstructionModel uiInstructionModel): base(uiInstructionModel)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		#region private members

		internal override void OnTpuCommand(TpuShortcut sender)
		{
		    base.OnTpuCommand(sender);
            ButtonItem command = sender.Tag as ButtonItem;
			// Shortcuts that carry no ButtonItem are ignored after the base handling.
			if (command == null)
				return;
			ViewModel.TPAnswer = command.Id;
            ViewModel.TPAnswerText=command.Text;
		}

		private void InitializeComponent()
		{
			// 
			// TPReadFKView
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "TPReadFKView";
			this.Size = new System.Drawing.Size(1, 1);
			this.ResumeLayout(false);
		}
		#endregion
	}

}
