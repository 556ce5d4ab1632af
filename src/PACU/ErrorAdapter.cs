/*
 * Displays an error notice in Windows Forms: a gray header titled "Error Detected", the system
 * warning icon, and a message label that callers fill through the public labels.
 */
namespace PACU
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ErrorAdapter : UserControl
    {
        private IContainer components = null;
        private Panel ErrorAdapterHeader;
        private PictureBox ErrorAdapterWarningImage;
        public Label ErrorAdapterLabel;
        public Label ErrorAdapterLabelText;

        public ErrorAdapter() {
            this.InitializeComponent();
            // The icon is set only after InitializeComponent, because the PictureBox exists only
            // once that method has run.
            this.ErrorAdapterWarningImage.Image = SystemIcons.Warning.ToBitmap();
            this.ErrorAdapterLabelText.BackColor = System.Drawing.Color.WhiteSmoke;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout stays suspended while the children are configured, so docking and placement are
        /// applied once, at the final ResumeLayout.
        /// </summary>
        private void InitializeComponent() {
            this.ErrorAdapterHeader = new Panel();
            this.ErrorAdapterLabel = new Label();
            this.ErrorAdapterWarningImage = new PictureBox();
            this.ErrorAdapterLabelText = new Label();
            this.ErrorAdapterHeader.SuspendLayout();
            ((ISupportInitialize)this.ErrorAdapterWarningImage).BeginInit();
            base.SuspendLayout();
            this.ErrorAdapterHeader.BackColor = System.Drawing.Color.LightGray;
            this.ErrorAdapterHeader.Controls.Add(this.ErrorAdapterLabel);
            this.ErrorAdapterHeader.Dock = DockStyle.Top;
            this.ErrorAdapterHeader.Location = new System.Drawing.Point(0, 0);
            this.ErrorAdapterHeader.Margin = new Padding(0);
            this.ErrorAdapterHeader.Name = "ErrorAdapterHeader";
            this.ErrorAdapterHeader.Size = new System.Drawing.Size(400, 0x22);
            this.ErrorAdapterHeader.TabIndex = 1;
            this.ErrorAdapterLabel.AutoSize = true;
            this.ErrorAdapterLabel.Font = new System.Drawing.Font("Intel Clear", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ErrorAdapterLabel.Location = new System.Drawing.Point(4, 6);
            this.ErrorAdapterLabel.Name = "ErrorAdapterLabel";
            this.ErrorAdapterLabel.Size = new System.Drawing.Size(0x76, 0x17);
            this.ErrorAdapterLabel.TabIndex = 0;
            this.ErrorAdapterLabel.Text = "Error Detected";
            this.ErrorAdapterWarningImage.Location = new System.Drawing.Point(20, 0x31);
            this.ErrorAdapterWarningImage.Name = "ErrorAdapterWarningImage";
            this.ErrorAdapterWarningImage.Size = new System.Drawing.Size(0x2c, 0x2e);
            this.ErrorAdapterWarningImage.TabIndex = 4;
            this.ErrorAdapterWarningImage.TabStop = false;
            this.ErrorAdapterLabelText.Font = new System.Drawing.Font("Intel Clear", 9.5f);
            this.ErrorAdapterLabelText.Location = new System.Drawing.Point(0x42, 0x1f);
            this.ErrorAdapterLabelText.Name = "ErrorAdapterLabelText";
            this.ErrorAdapterLabelText.Size = new System.Drawing.Size(0x147, 0x54);
            this.ErrorAdapterLabelText.TabIndex = 5;
            this.ErrorAdapterLabelText.Text = "ErrorText";
            this.ErrorAdapterLabelText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 19f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.ErrorAdapterWarningImage);
            base.Controls.Add(this.ErrorAdapterHeader);
            base.Controls.Add(this.ErrorAdapterLabelText);
            base.Font = new System.Drawing.Font("Intel Clear", 8.249999f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            base.Margin = new Padding(3, 4, 3, 4);
            base.Name = "ErrorAdapter";
            base.Size = new System.Drawing.Size(400, 0x87);
            this.ErrorAdapterHeader.ResumeLayout(false);
            this.ErrorAdapterHeader.PerformLayout();
            ((ISupportInitialize)this.ErrorAdapterWarningImage).EndInit();
            base.ResumeLayout(false);
        }
    }
}
