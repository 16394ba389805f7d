namespace WavPlayer
{
    partial class DesignMode
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.ControlTypeTextBox = new System.Windows.Forms.TextBox();
            this.ControlListComboBox = new System.Windows.Forms.ComboBox();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.button1 = new System.Windows.Forms.Button();
            this.btnCopySizes = new System.Windows.Forms.Button();
            this.lblBanner = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Control Name:";
            // 
            // ControlTypeTextBox
            // 
            this.ControlTypeTextBox.BackColor = System.Drawing.Color.White;
            this.ControlTypeTextBox.Location = new System.Drawing.Point(312, 11);
            this.ControlTypeTextBox.Name = "ControlTypeTextBox";
            this.ControlTypeTextBox.ReadOnly = true;
            this.ControlTypeTextBox.Size = new System.Drawing.Size(111, 20);
            this.ControlTypeTextBox.TabIndex = 1;
            // 
            // ControlListComboBox
            // 
            this.ControlListComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ControlListComboBox.FormattingEnabled = true;
            this.ControlListComboBox.Location = new System.Drawing.Point(94, 10);
            this.ControlListComboBox.Name = "ControlListComboBox";
            this.ControlListComboBox.Size = new System.Drawing.Size(212, 21);
            this.ControlListComboBox.TabIndex = 2;
            this.ControlListComboBox.SelectedIndexChanged += new System.EventHandler(this.ControlListComboBox_SelectedIndexChanged);
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Location = new System.Drawing.Point(12, 37);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(411, 312);
            this.propertyGrid1.TabIndex = 3;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(268, 355);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(155, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "Close Application";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // DesignMode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(437, 390);
            this.btnCopySizes.Location = new System.Drawing.Point(12, 355);
            this.btnCopySizes.Name = "btnCopySizes";
            this.btnCopySizes.Size = new System.Drawing.Size(100, 23);
            this.btnCopySizes.Text = "Copy sizes";
            this.btnCopySizes.Click += new System.EventHandler(this.btnCopySizes_Click);
            this.lblBanner.AutoSize = true;
            this.lblBanner.Location = new System.Drawing.Point(118, 360);
            this.lblBanner.Name = "lblBanner";
            this.Controls.Add(this.btnCopySizes);
            this.Controls.Add(this.lblBanner);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.propertyGrid1);
            this.Controls.Add(this.ControlListComboBox);
            this.Controls.Add(this.ControlTypeTextBox);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "DesignMode";
            this.Text = "Design Layer";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DesignMode_FormClosed);
            this.Load += new System.EventHandler(this.DesignMode_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox ControlTypeTextBox;
        private System.Windows.Forms.ComboBox ControlListComboBox;
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnCopySizes;
        private System.Windows.Forms.Label lblBanner;
    }
}
