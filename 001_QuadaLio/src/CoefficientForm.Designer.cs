namespace QuadaLio
{
    partial class CoefficientForm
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
            this.CoefficientGridView = new System.Windows.Forms.DataGridView();
            this.StatusLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.CoefficientGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // CoefficientGridView
            // 
            this.CoefficientGridView.AllowUserToAddRows = false;
            this.CoefficientGridView.AllowUserToDeleteRows = false;
            this.CoefficientGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.CoefficientGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CoefficientGridView.Location = new System.Drawing.Point(0, 0);
            this.CoefficientGridView.Name = "CoefficientGridView";
            this.CoefficientGridView.ReadOnly = true;
            this.CoefficientGridView.RowHeadersVisible = false;
            this.CoefficientGridView.Size = new System.Drawing.Size(684, 439);
            this.CoefficientGridView.TabIndex = 0;
            // 
            // StatusLabel
            // 
            this.StatusLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.StatusLabel.Location = new System.Drawing.Point(0, 439);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(684, 22);
            this.StatusLabel.TabIndex = 1;
            this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CoefficientForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 461);
            this.Controls.Add(this.CoefficientGridView);
            this.Controls.Add(this.StatusLabel);
            this.Name = "CoefficientForm";
            this.Text = "Coefficient Snapshot";
            this.Load += new System.EventHandler(this.CoefficientForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.CoefficientGridView)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.DataGridView CoefficientGridView;
        private System.Windows.Forms.Label StatusLabel;
    }
}
