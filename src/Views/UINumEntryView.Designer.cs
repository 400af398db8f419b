using DRAVEVIO.Robotics.Paint.TPU.Controls;

namespace DRAVEVIO.Robotics.Paint.TPU.Screens.OperatorIO.Views
{
    public partial class UINumEntryView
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
            this.tpuNumPad = new TpuNumPad();
            this.lblMinimum = new TpuLabel();
            this.lblMaximum = new TpuLabel();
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
            // tpuNumPad 
            //
            this.tpuNumPad.BackColor = System.Drawing.Color.White;
            this.tpuNumPad.DoubleBuffered = true;
            this.tpuNumPad.Location = new System.Drawing.Point(185, 30);
            this.tpuNumPad.Name = "tpuNumPad";
            this.tpuNumPad.Size = new System.Drawing.Size(136, 164);
            this.tpuNumPad.TabIndex = 6;
            this.tpuNumPad.Transparent = false;
            // 
            //  lblMinimum 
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
            //  lblMaximum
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
            // UINumEntryView 
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(lblMaximum);
            this.Controls.Add(lblMinimum);
            this.Controls.Add(tpuNumPad);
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
        private TpuLabel lblMinimum;
        private TpuLabel lblMaximum;
        private TpuNumPad tpuNumPad;
    }
}
