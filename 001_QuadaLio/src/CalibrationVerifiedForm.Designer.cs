namespace QuadaLio
{
    partial class CalibrationVerifiedForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.InitialsLabel = new System.Windows.Forms.Label();
            this.InitialsTextBox = new System.Windows.Forms.TextBox();
            this.DateLabel = new System.Windows.Forms.Label();
            this.CalibrationDatePicker = new System.Windows.Forms.DateTimePicker();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelSignoffButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // InitialsLabel
            // 
            this.InitialsLabel.Location = new System.Drawing.Point(12, 15);
            this.InitialsLabel.Name = "InitialsLabel";
            this.InitialsLabel.Size = new System.Drawing.Size(110, 18);
            this.InitialsLabel.TabIndex = 0;
            this.InitialsLabel.Text = "Calibrator's Initials:";
            // 
            // InitialsTextBox
            // 
            this.InitialsTextBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.InitialsTextBox.Location = new System.Drawing.Point(128, 12);
            this.InitialsTextBox.MaxLength = 3;
            this.InitialsTextBox.Name = "InitialsTextBox";
            this.InitialsTextBox.Size = new System.Drawing.Size(60, 20);
            this.InitialsTextBox.TabIndex = 1;
            // 
            // DateLabel
            // 
            this.DateLabel.Location = new System.Drawing.Point(12, 47);
            this.DateLabel.Name = "DateLabel";
            this.DateLabel.Size = new System.Drawing.Size(110, 18);
            this.DateLabel.TabIndex = 2;
            this.DateLabel.Text = "Calibration Date:";
            // 
            // CalibrationDatePicker
            // 
            this.CalibrationDatePicker.Location = new System.Drawing.Point(128, 44);
            this.CalibrationDatePicker.Name = "CalibrationDatePicker";
            this.CalibrationDatePicker.Size = new System.Drawing.Size(200, 20);
            this.CalibrationDatePicker.TabIndex = 3;
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(172, 82);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 4;
            this.OKButton.Text = "OK";
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CancelSignoffButton
            // 
            this.CancelSignoffButton.DialogResult = System.Windows.Forms.DialogResult.No;
            this.CancelSignoffButton.Location = new System.Drawing.Point(253, 82);
            this.CancelSignoffButton.Name = "CancelSignoffButton";
            this.CancelSignoffButton.Size = new System.Drawing.Size(75, 23);
            this.CancelSignoffButton.TabIndex = 5;
            this.CancelSignoffButton.Text = "Cancel";
            // 
            // CalibrationVerifiedForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelSignoffButton;
            this.ClientSize = new System.Drawing.Size(342, 117);
            this.Controls.Add(this.InitialsLabel);
            this.Controls.Add(this.InitialsTextBox);
            this.Controls.Add(this.DateLabel);
            this.Controls.Add(this.CalibrationDatePicker);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.CancelSignoffButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CalibrationVerifiedForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Calibration Verified";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label InitialsLabel;
        private System.Windows.Forms.TextBox InitialsTextBox;
        private System.Windows.Forms.Label DateLabel;
        private System.Windows.Forms.DateTimePicker CalibrationDatePicker;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelSignoffButton;
    }
}
