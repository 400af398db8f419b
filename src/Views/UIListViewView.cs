/*
 * Shows a selectable list in which each view model item becomes one row of a grid, with the item
 * itself kept in the row's Tag. The grid's cursor drives ViewModel.SelectedItem through
 * tpuGrid_OnCursorChanged, and key presses are passed to the grid. When a shortcut carrying a
 * ButtonItem is handled, that item's id and text become the view model's answer.
 */
namespace DRAVEVIO.Robotics.Paint.TPU.Screens.OperatorIO.Views
{
	using System;
	using System.Drawing;
	using DRAVEVIO.Robotics.Paint.Controller.IRC5.UIInstructions;
	using DRAVEVIO.Robotics.Paint.TPU;
	using DRAVEVIO.Robotics.Paint.TPU.Controls;
	public class UIListViewView : ViewBase
	{
        private System.ComponentModel.IContainer components;
        private DRAVEVIO.Robotics.Paint.TPU.Controls.TpuPictureBox pbIcon;
        private DRAVEVIO.Robotics.Paint.TPU.Controls.TpuLabel lblHeader;
        public DRAVEVIO.Robotics.Paint.TPU.Controls.TpuGrid tpuGrid;

        public UIListViewView(UIInstructionModel uiInstructionModel)
            : base(uiInstructionModel)
		{
            InitializeComponent();
			try
			{
                // The skin comes from the base view and is applied before any rows exist.
                this.tpuGrid.SetSkin(this.Skin);
                
                // initialize the control
                this.tpuGrid.SetSize(1, 0);

                // grid column 0 shows the text of the list item
                this.tpuGrid.Items.GetColumnInfo(0).Width = tpuGrid.Width;

                this.tpuGrid.SetTpuCanFocus(true);
				int cur = 0;
				foreach (UIListItem uiListItem in ViewModel.Listitems)
				{
					// AddRow's result minus one is taken as the new row's index. If AddRow returns
					// the row count, the first item lands in row 0 and the second in row 1.
					cur = this.tpuGrid.Items.AddRow() - 1;
					this.tpuGrid.Items[0, cur].Text	= uiListItem.Text;
                    // Keeping the item in Tag lets the cursor handler recover the selected item
                    // from the current row.
                    this.tpuGrid.Items[0, cur].Tag = uiListItem;
					// With no item preselected, the first row's item is the selected one, and the
					// selected item's row is where the cursor starts.
					if (ViewModel.SelectedItem == null)
					{
						ViewModel.SelectedItem = uiListItem;
					}
					// Matched with ==. If a preselected item is not in the list, the cursor stays
					// on row 0, which the designer sets.
					if (ViewModel.SelectedItem == uiListItem)
					{
						this.tpuGrid.Row = cur;
					}
				}
                this.lblHeader.Text = ViewModel.Header;
                SetIcon();
                // A list with no buttons of its own gets the view model's default button.
                if (ViewModel.Btnarray.Count == 0)
                {
                    ViewModel.CreateDefaultButton();
                }
			}
			catch(Exception e)
			{
                Logging.Log.Exception(e);
				throw;
			}
		}

        /// <summary>
        /// Reads the current row from tpuGrid.Row. If the Tag is not a UIListItem, SelectedItem
        /// becomes null.
        /// </summary>
        private void tpuGrid_OnCursorChanged(System.Drawing.Point cursor)
        {
            UIListItem uiListItem = tpuGrid.Items[0, tpuGrid.Row].Tag as UIListItem;
            ViewModel.SelectedItem = uiListItem;
        }

        private void SetIcon()
        {
            switch (ViewModel.Icon)
            {
                case UIIcon.iiiInfo:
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

        internal override bool TPKeyChar(TpuKeyEventArgs tpuKey)
        {
            // The base result is discarded. This method returns whatever the grid returns.
            base.TPKeyChar(tpuKey);
            return this.tpuGrid.OnTpuKeyChar(tpuKey);
        }

        internal override void OnTpuCommand(Controls.TpuShortcutBar.TpuShortcut sender)
        {
            base.OnTpuCommand(sender);

            // A shortcut without a ButtonItem in its Tag leaves the answer fields unchanged.
            ButtonItem btnItem = sender.Tag as ButtonItem;   
            if (btnItem == null)
            {
                return;
            }
            ViewModel.TPAnswer = btnItem.Id;
            ViewModel.TPAnswerText = btnItem.Text;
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
            this.tpuGrid = new DRAVEVIO.Robotics.Paint.TPU.Controls.TpuGrid();
            this.SuspendLayout();
            // 
            // tpuGrid
            // 
            this.tpuGrid.Column = 0;
            this.tpuGrid.ColumnsHeader = 0;
            this.tpuGrid.DoubleBuffered = true;
            this.tpuGrid.Location = new System.Drawing.Point(0, 44);
            this.tpuGrid.Name = "tpuGrid";
            this.tpuGrid.Row = 0;
            this.tpuGrid.RowsHeader = 0;
            this.tpuGrid.Size = new System.Drawing.Size(320, 148);
            this.tpuGrid.TabIndex = 0;
            this.tpuGrid.Transparent = false;
            this.tpuGrid.WholeLineSelection = true;
            this.tpuGrid.OnCursorChanged += new TpuGrid.TpuGrid_OnCursorChanged(this.tpuGrid_OnCursorChanged);
            // 
            // pbIcon
            // 
            this.pbIcon.BackColor = System.Drawing.Color.White;
            this.pbIcon.Location = new System.Drawing.Point(3, 3);
            this.pbIcon.Name = "pbIcon";
            this.pbIcon.Size = new System.Drawing.Size(32, 32);
            this.pbIcon.TabIndex = 1;
            // 
            // lblHeader
            // 
            this.lblHeader.BackColor = System.Drawing.Color.White;
            this.lblHeader.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblHeader.LineAlignment = System.Drawing.StringAlignment.Center;
            this.lblHeader.Location = new System.Drawing.Point(41, 3);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(280, 35);
            this.lblHeader.TabIndex = 2;
            // 
            // UIListViewView
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(tpuGrid);
            this.Controls.Add(lblHeader);
            this.Controls.Add(pbIcon);
            this.Name = "UIListViewView";
            this.Size = new System.Drawing.Size(320, 192);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
