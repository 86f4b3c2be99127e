namespace QuadaLio
{
    partial class IdentityForm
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
            this.SerialNumberLabel = new System.Windows.Forms.Label();
            this.SerialNumber = new ProductionTestControlsLib.NumericTextBox();
            this.EngineeringChangeOrderLabel = new System.Windows.Forms.Label();
            this.EngineeringChangeOrder = new ProductionTestControlsLib.NumericTextBox();
            this.ProductModificationNumberLabel = new System.Windows.Forms.Label();
            this.ProductModificationNumber = new ProductionTestControlsLib.NumericTextBox();
            this.ProductionDateLabel = new System.Windows.Forms.Label();
            this.ProductionDate = new System.Windows.Forms.DateTimePicker();
            this.ModificationDateLabel = new System.Windows.Forms.Label();
            this.ModificationDate = new System.Windows.Forms.DateTimePicker();
            this.SaveButton = new System.Windows.Forms.Button();
            this.CancelIdentityButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // SerialNumberLabel
            // 
            this.SerialNumberLabel.Location = new System.Drawing.Point(12, 15);
            this.SerialNumberLabel.Name = "SerialNumberLabel";
            this.SerialNumberLabel.Size = new System.Drawing.Size(150, 18);
            this.SerialNumberLabel.TabIndex = 0;
            this.SerialNumberLabel.Text = "Serial Number:";
            // 
            // SerialNumber
            // 
            this.SerialNumber.Location = new System.Drawing.Point(168, 12);
            this.SerialNumber.Name = "SerialNumber";
            this.SerialNumber.Size = new System.Drawing.Size(200, 20);
            this.SerialNumber.TabIndex = 1;
            this.SerialNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // EngineeringChangeOrderLabel
            // 
            this.EngineeringChangeOrderLabel.Location = new System.Drawing.Point(12, 41);
            this.EngineeringChangeOrderLabel.Name = "EngineeringChangeOrderLabel";
            this.EngineeringChangeOrderLabel.Size = new System.Drawing.Size(150, 18);
            this.EngineeringChangeOrderLabel.TabIndex = 2;
            this.EngineeringChangeOrderLabel.Text = "Engineering Change Order:";
            // 
            // EngineeringChangeOrder
            // 
            this.EngineeringChangeOrder.Location = new System.Drawing.Point(168, 38);
            this.EngineeringChangeOrder.Name = "EngineeringChangeOrder";
            this.EngineeringChangeOrder.Size = new System.Drawing.Size(200, 20);
            this.EngineeringChangeOrder.TabIndex = 3;
            this.EngineeringChangeOrder.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ProductModificationNumberLabel
            // 
            this.ProductModificationNumberLabel.Location = new System.Drawing.Point(12, 67);
            this.ProductModificationNumberLabel.Name = "ProductModificationNumberLabel";
            this.ProductModificationNumberLabel.Size = new System.Drawing.Size(150, 18);
            this.ProductModificationNumberLabel.TabIndex = 4;
            this.ProductModificationNumberLabel.Text = "Product Modification No.:";
            // 
            // ProductModificationNumber
            // 
            this.ProductModificationNumber.Location = new System.Drawing.Point(168, 64);
            this.ProductModificationNumber.Name = "ProductModificationNumber";
            this.ProductModificationNumber.Size = new System.Drawing.Size(200, 20);
            this.ProductModificationNumber.TabIndex = 5;
            this.ProductModificationNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ProductionDateLabel
            // 
            this.ProductionDateLabel.Location = new System.Drawing.Point(12, 93);
            this.ProductionDateLabel.Name = "ProductionDateLabel";
            this.ProductionDateLabel.Size = new System.Drawing.Size(150, 18);
            this.ProductionDateLabel.TabIndex = 6;
            this.ProductionDateLabel.Text = "Production Date:";
            // 
            // ProductionDate
            // 
            this.ProductionDate.Location = new System.Drawing.Point(168, 90);
            this.ProductionDate.Name = "ProductionDate";
            this.ProductionDate.Size = new System.Drawing.Size(200, 20);
            this.ProductionDate.TabIndex = 7;
            // 
            // ModificationDateLabel
            // 
            this.ModificationDateLabel.Location = new System.Drawing.Point(12, 119);
            this.ModificationDateLabel.Name = "ModificationDateLabel";
            this.ModificationDateLabel.Size = new System.Drawing.Size(150, 18);
            this.ModificationDateLabel.TabIndex = 8;
            this.ModificationDateLabel.Text = "Modification Date:";
            // 
            // ModificationDate
            // 
            this.ModificationDate.Location = new System.Drawing.Point(168, 116);
            this.ModificationDate.Name = "ModificationDate";
            this.ModificationDate.Size = new System.Drawing.Size(200, 20);
            this.ModificationDate.TabIndex = 9;
            // 
            // SaveButton
            // 
            this.SaveButton.Location = new System.Drawing.Point(212, 152);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(75, 23);
            this.SaveButton.TabIndex = 10;
            this.SaveButton.Text = "Save";
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // CancelIdentityButton
            // 
            this.CancelIdentityButton.DialogResult = System.Windows.Forms.DialogResult.No;
            this.CancelIdentityButton.Location = new System.Drawing.Point(293, 152);
            this.CancelIdentityButton.Name = "CancelIdentityButton";
            this.CancelIdentityButton.Size = new System.Drawing.Size(75, 23);
            this.CancelIdentityButton.TabIndex = 11;
            this.CancelIdentityButton.Text = "Cancel";
            // 
            // IdentityForm
            // 
            this.AcceptButton = this.SaveButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelIdentityButton;
            this.ClientSize = new System.Drawing.Size(382, 187);
            this.ControlBox = false;
            this.Controls.Add(this.SerialNumberLabel);
            this.Controls.Add(this.SerialNumber);
            this.Controls.Add(this.EngineeringChangeOrderLabel);
            this.Controls.Add(this.EngineeringChangeOrder);
            this.Controls.Add(this.ProductModificationNumberLabel);
            this.Controls.Add(this.ProductModificationNumber);
            this.Controls.Add(this.ProductionDateLabel);
            this.Controls.Add(this.ProductionDate);
            this.Controls.Add(this.ModificationDateLabel);
            this.Controls.Add(this.ModificationDate);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.CancelIdentityButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IdentityForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "C3-VI Board Identity";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label SerialNumberLabel;
        private ProductionTestControlsLib.NumericTextBox SerialNumber;
        private System.Windows.Forms.Label EngineeringChangeOrderLabel;
        private ProductionTestControlsLib.NumericTextBox EngineeringChangeOrder;
        private System.Windows.Forms.Label ProductModificationNumberLabel;
        private ProductionTestControlsLib.NumericTextBox ProductModificationNumber;
        private System.Windows.Forms.Label ProductionDateLabel;
        private System.Windows.Forms.DateTimePicker ProductionDate;
        private System.Windows.Forms.Label ModificationDateLabel;
        private System.Windows.Forms.DateTimePicker ModificationDate;
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.Button CancelIdentityButton;
    }
}
