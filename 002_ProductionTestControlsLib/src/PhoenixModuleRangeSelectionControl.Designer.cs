namespace ProductionTestControlsLib
{
    partial class PhoenixModuleRangeSelectionControl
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
            this.TenVoltRangeButton = new System.Windows.Forms.RadioButton();
            this.FiveVoltRangeButton = new System.Windows.Forms.RadioButton();
            this.TwoVoltRangeButton = new System.Windows.Forms.RadioButton();
            this.OneVoltRangeButton = new System.Windows.Forms.RadioButton();
            this.AllRangesButton = new System.Windows.Forms.RadioButton();
            this.FiftyVoltRangeButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // TenVoltRangeButton
            // 
            this.TenVoltRangeButton.AutoSize = true;
            this.TenVoltRangeButton.Location = new System.Drawing.Point(87, 30);
            this.TenVoltRangeButton.Name = "TenVoltRangeButton";
            this.TenVoltRangeButton.Size = new System.Drawing.Size(58, 17);
            this.TenVoltRangeButton.TabIndex = 17;
            this.TenVoltRangeButton.Text = "10 Volt";
            this.TenVoltRangeButton.UseVisualStyleBackColor = true;
            this.TenVoltRangeButton.CheckedChanged += new System.EventHandler(this.Buttons_CheckedChanged);
            // 
            // FiveVoltRangeButton
            // 
            this.FiveVoltRangeButton.AutoSize = true;
            this.FiveVoltRangeButton.Location = new System.Drawing.Point(87, 7);
            this.FiveVoltRangeButton.Name = "FiveVoltRangeButton";
            this.FiveVoltRangeButton.Size = new System.Drawing.Size(52, 17);
            this.FiveVoltRangeButton.TabIndex = 16;
            this.FiveVoltRangeButton.Text = "5 Volt";
            this.FiveVoltRangeButton.UseVisualStyleBackColor = true;
            this.FiveVoltRangeButton.CheckedChanged += new System.EventHandler(this.Buttons_CheckedChanged);
            // 
            // TwoVoltRangeButton
            // 
            this.TwoVoltRangeButton.AutoSize = true;
            this.TwoVoltRangeButton.Location = new System.Drawing.Point(10, 53);
            this.TwoVoltRangeButton.Name = "TwoVoltRangeButton";
            this.TwoVoltRangeButton.Size = new System.Drawing.Size(52, 17);
            this.TwoVoltRangeButton.TabIndex = 15;
            this.TwoVoltRangeButton.Text = "2 Volt";
            this.TwoVoltRangeButton.UseVisualStyleBackColor = true;
            this.TwoVoltRangeButton.CheckedChanged += new System.EventHandler(this.Buttons_CheckedChanged);
            // 
            // OneVoltRangeButton
            // 
            this.OneVoltRangeButton.AutoSize = true;
            this.OneVoltRangeButton.Location = new System.Drawing.Point(10, 30);
            this.OneVoltRangeButton.Name = "OneVoltRangeButton";
            this.OneVoltRangeButton.Size = new System.Drawing.Size(52, 17);
            this.OneVoltRangeButton.TabIndex = 14;
            this.OneVoltRangeButton.Text = "1 Volt";
            this.OneVoltRangeButton.UseVisualStyleBackColor = true;
            this.OneVoltRangeButton.CheckedChanged += new System.EventHandler(this.Buttons_CheckedChanged);
            // 
            // AllRangesButton
            // 
            this.AllRangesButton.AutoSize = true;
            this.AllRangesButton.Checked = true;
            this.AllRangesButton.Location = new System.Drawing.Point(10, 7);
            this.AllRangesButton.Name = "AllRangesButton";
            this.AllRangesButton.Size = new System.Drawing.Size(36, 17);
            this.AllRangesButton.TabIndex = 13;
            this.AllRangesButton.TabStop = true;
            this.AllRangesButton.Text = "All";
            this.AllRangesButton.UseVisualStyleBackColor = true;
            this.AllRangesButton.CheckedChanged += new System.EventHandler(this.Buttons_CheckedChanged);
            // 
            // FiftyVoltRangeButton
            // 
            this.FiftyVoltRangeButton.AutoSize = true;
            this.FiftyVoltRangeButton.Location = new System.Drawing.Point(87, 53);
            this.FiftyVoltRangeButton.Name = "FiftyVoltRangeButton";
            this.FiftyVoltRangeButton.Size = new System.Drawing.Size(58, 17);
            this.FiftyVoltRangeButton.TabIndex = 18;
            this.FiftyVoltRangeButton.Text = "50 Volt";
            this.FiftyVoltRangeButton.UseVisualStyleBackColor = true;
            //
            // PhoenixModuleRangeSelectionControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.FiftyVoltRangeButton);
            this.Controls.Add(this.TenVoltRangeButton);
            this.Controls.Add(this.FiveVoltRangeButton);
            this.Controls.Add(this.TwoVoltRangeButton);
            this.Controls.Add(this.OneVoltRangeButton);
            this.Controls.Add(this.AllRangesButton);
            this.Name = "PhoenixModuleRangeSelectionControl";
            this.Size = new System.Drawing.Size(148, 73);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.RadioButton TenVoltRangeButton;
        private System.Windows.Forms.RadioButton FiveVoltRangeButton;
        private System.Windows.Forms.RadioButton TwoVoltRangeButton;
        private System.Windows.Forms.RadioButton OneVoltRangeButton;
        private System.Windows.Forms.RadioButton AllRangesButton;
        private System.Windows.Forms.RadioButton FiftyVoltRangeButton;
    }
}
