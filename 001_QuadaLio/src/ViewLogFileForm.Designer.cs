namespace QuadaLio
{
    partial class ViewLogFileForm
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
            this.FolderLabel = new System.Windows.Forms.Label();
            this.LogFilesListBox = new System.Windows.Forms.ListBox();
            this.LogFileTextBox = new System.Windows.Forms.TextBox();
            this.CloseButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // FolderLabel
            // 
            this.FolderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FolderLabel.AutoEllipsis = true;
            this.FolderLabel.Location = new System.Drawing.Point(12, 9);
            this.FolderLabel.Name = "FolderLabel";
            this.FolderLabel.Size = new System.Drawing.Size(760, 18);
            this.FolderLabel.TabIndex = 0;
            // 
            // LogFilesListBox
            // 
            this.LogFilesListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.LogFilesListBox.FormattingEnabled = true;
            this.LogFilesListBox.HorizontalScrollbar = true;
            this.LogFilesListBox.Location = new System.Drawing.Point(12, 30);
            this.LogFilesListBox.Name = "LogFilesListBox";
            this.LogFilesListBox.Size = new System.Drawing.Size(250, 485);
            this.LogFilesListBox.TabIndex = 1;
            this.LogFilesListBox.SelectedIndexChanged += new System.EventHandler(this.LogFilesListBox_SelectedIndexChanged);
            // 
            // LogFileTextBox
            // 
            this.LogFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LogFileTextBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LogFileTextBox.Location = new System.Drawing.Point(268, 30);
            this.LogFileTextBox.MaxLength = 0;
            this.LogFileTextBox.Multiline = true;
            this.LogFileTextBox.Name = "LogFileTextBox";
            this.LogFileTextBox.ReadOnly = true;
            this.LogFileTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.LogFileTextBox.Size = new System.Drawing.Size(504, 485);
            this.LogFileTextBox.TabIndex = 2;
            this.LogFileTextBox.WordWrap = false;
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseButton.Location = new System.Drawing.Point(697, 526);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 23);
            this.CloseButton.TabIndex = 3;
            this.CloseButton.Text = "Close";
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // ViewLogFileForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CloseButton;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.FolderLabel);
            this.Controls.Add(this.LogFilesListBox);
            this.Controls.Add(this.LogFileTextBox);
            this.Controls.Add(this.CloseButton);
            this.Name = "ViewLogFileForm";
            this.Text = "View Log Files";
            this.Load += new System.EventHandler(this.ViewLogFileForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label FolderLabel;
        private System.Windows.Forms.ListBox LogFilesListBox;
        private System.Windows.Forms.TextBox LogFileTextBox;
        private System.Windows.Forms.Button CloseButton;
    }
}
