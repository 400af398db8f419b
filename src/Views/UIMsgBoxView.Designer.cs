using DRAVEVIO.Robotics.Paint.TPU.Controls;

namespace DRAVEVIO.Robotics.Paint.TPU.Screens.OperatorIO.Views
{
    partial class UIMsgBoxView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pbIcon = new TpuPictureBox();
            this.lblHeader = new TpuLabel();
            this.tbMessages = new TpuTextBox();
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
            this.lblHeader.Font = new System.Drawing.Font("Tahoma", 10, System.Drawing.FontStyle.Bold);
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
            // UIMsgBoxView 
            // 
            this.BackColor = System.Drawing.Color.White; 
            this.Controls.Add(tbMessages);
            this.Controls.Add(lblHeader);
            this.Controls.Add(pbIcon);
            this.Name = "UINumEntry";
            this.Size = new System.Drawing.Size(320, 192);
            this.ResumeLayout(false);
        }

        #endregion

        private TpuPictureBox pbIcon;
        private TpuLabel lblHeader;
        private TpuTextBox tbMessages;
    }
}
