namespace PACU
{
    partial class NewVLANs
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CreateVLANDescriptionLabel = new System.Windows.Forms.Label();
            this.VLANAdapterName = new System.Windows.Forms.Label();
            this.VLANInformationLabel = new System.Windows.Forms.Label();
            this.VLANIDLabel = new System.Windows.Forms.Label();
            this.VLANNameLabel = new System.Windows.Forms.Label();
            this.NameTextbox = new System.Windows.Forms.TextBox();
            this.IDTextbox = new System.Windows.Forms.TextBox();
            this.CreateVLANsButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.VLANUntaggedCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // CreateVLANDescriptionLabel
            // 
            this.CreateVLANDescriptionLabel.AutoSize = true;
            this.CreateVLANDescriptionLabel.Font = new System.Drawing.Font("Intel Clear", 10.25F, System.Drawing.FontStyle.Bold);
            this.CreateVLANDescriptionLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.CreateVLANDescriptionLabel.Location = new System.Drawing.Point(12, 9);
            this.CreateVLANDescriptionLabel.Name = "CreateVLANDescriptionLabel";
            this.CreateVLANDescriptionLabel.Size = new System.Drawing.Size(287, 22);
            this.CreateVLANDescriptionLabel.TabIndex = 0;
            this.CreateVLANDescriptionLabel.Text = "Create a new VLAN on the following device:";
            // 
            // VLANAdapterName
            // 
            this.VLANAdapterName.AutoSize = true;
            this.VLANAdapterName.Font = new System.Drawing.Font("Intel Clear", 9.5F);
            this.VLANAdapterName.Location = new System.Drawing.Point(24, 34);
            this.VLANAdapterName.Name = "VLANAdapterName";
            this.VLANAdapterName.Size = new System.Drawing.Size(0, 20);
            this.VLANAdapterName.TabIndex = 1;
            // 
            // VLANInformationLabel
            // 
            this.VLANInformationLabel.AutoSize = true;
            this.VLANInformationLabel.Font = new System.Drawing.Font("Intel Clear", 10.25F, System.Drawing.FontStyle.Bold);
            this.VLANInformationLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.VLANInformationLabel.Location = new System.Drawing.Point(12, 70);
            this.VLANInformationLabel.Name = "VLANInformationLabel";
            this.VLANInformationLabel.Size = new System.Drawing.Size(128, 22);
            this.VLANInformationLabel.TabIndex = 2;
            this.VLANInformationLabel.Text = "VLAN Information:";
            // 
            // VLANIDLabel
            // 
            this.VLANIDLabel.AutoSize = true;
            this.VLANIDLabel.Font = new System.Drawing.Font("Intel Clear", 9.5F);
            this.VLANIDLabel.Location = new System.Drawing.Point(24, 100);
            this.VLANIDLabel.Name = "VLANIDLabel";
            this.VLANIDLabel.Size = new System.Drawing.Size(25, 20);
            this.VLANIDLabel.TabIndex = 3;
            this.VLANIDLabel.Text = "ID:";
            // 
            // VLANNameLabel
            // 
            this.VLANNameLabel.AutoSize = true;
            this.VLANNameLabel.Font = new System.Drawing.Font("Intel Clear", 9.5F);
            this.VLANNameLabel.Location = new System.Drawing.Point(24, 134);
            this.VLANNameLabel.Name = "VLANNameLabel";
            this.VLANNameLabel.Size = new System.Drawing.Size(46, 20);
            this.VLANNameLabel.TabIndex = 4;
            this.VLANNameLabel.Text = "Name:";
            // 
            // NameTextbox
            // 
            this.NameTextbox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.NameTextbox.Font = new System.Drawing.Font("Intel Clear", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NameTextbox.Location = new System.Drawing.Point(131, 132);
            this.NameTextbox.MaxLength = 32;
            this.NameTextbox.Name = "NameTextbox";
            this.NameTextbox.Size = new System.Drawing.Size(131, 23);
            this.NameTextbox.TabIndex = 7;
            // 
            // IDTextbox
            // 
            this.IDTextbox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.IDTextbox.Font = new System.Drawing.Font("Intel Clear", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.IDTextbox.Location = new System.Drawing.Point(131, 98);
            this.IDTextbox.MaxLength = 32;
            this.IDTextbox.Name = "IDTextbox";
            this.IDTextbox.Size = new System.Drawing.Size(131, 23);
            this.IDTextbox.TabIndex = 6;
            this.IDTextbox.TextChanged += new System.EventHandler(this.IDTextbox_TextChanged);
            this.IDTextbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.IDTextbox_KeyPress);
            // 
            // CreateVLANsButton
            // 
            this.CreateVLANsButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.CreateVLANsButton.Font = new System.Drawing.Font("Intel Clear", 9F);
            this.CreateVLANsButton.Location = new System.Drawing.Point(177, 197);
            this.CreateVLANsButton.Name = "CreateVLANsButton";
            this.CreateVLANsButton.Size = new System.Drawing.Size(104, 28);
            this.CreateVLANsButton.TabIndex = 9;
            this.CreateVLANsButton.Text = "Create VLAN(s)";
            this.CreateVLANsButton.UseVisualStyleBackColor = true;
            this.CreateVLANsButton.Click += new System.EventHandler(this.CreateVLANsButton_Click);
            this.CreateVLANsButton.MouseEnter += new System.EventHandler(this.CreateVLANsButton_MouseEnter);
            this.CreateVLANsButton.MouseLeave += new System.EventHandler(this.CreateVLANsButton_MouseLeave);
            // 
            // CancelButton
            // 
            this.CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.CancelButton.Font = new System.Drawing.Font("Intel Clear", 9F);
            this.CancelButton.Location = new System.Drawing.Point(287, 197);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(104, 28);
            this.CancelButton.TabIndex = 10;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            this.CancelButton.MouseEnter += new System.EventHandler(this.CancelButton_MouseEnter);
            this.CancelButton.MouseLeave += new System.EventHandler(this.CancelButton_MouseLeave);
            // 
            // VLANUntaggedCheckBox
            // 
            this.VLANUntaggedCheckBox.AutoSize = true;
            this.VLANUntaggedCheckBox.Font = new System.Drawing.Font("Intel Clear", 9F);
            this.VLANUntaggedCheckBox.Location = new System.Drawing.Point(269, 99);
            this.VLANUntaggedCheckBox.Name = "VLANUntaggedCheckBox";
            this.VLANUntaggedCheckBox.Size = new System.Drawing.Size(80, 23);
            this.VLANUntaggedCheckBox.TabIndex = 11;
            this.VLANUntaggedCheckBox.Text = "Untagged";
            this.VLANUntaggedCheckBox.UseVisualStyleBackColor = true;
            this.VLANUntaggedCheckBox.CheckedChanged += new System.EventHandler(this.VLANUntaggedCheckBox_CheckedChanged);
            // 
            // NewVLANs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(403, 237);
            this.Controls.Add(this.VLANUntaggedCheckBox);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.CreateVLANsButton);
            this.Controls.Add(this.IDTextbox);
            this.Controls.Add(this.NameTextbox);
            this.Controls.Add(this.VLANNameLabel);
            this.Controls.Add(this.VLANIDLabel);
            this.Controls.Add(this.VLANInformationLabel);
            this.Controls.Add(this.VLANAdapterName);
            this.Controls.Add(this.CreateVLANDescriptionLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewVLANs";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Create a new VLAN";
            this.Load += new System.EventHandler(this.NewVLANs_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label CreateVLANDescriptionLabel;
        private System.Windows.Forms.Label VLANAdapterName;
        private System.Windows.Forms.Label VLANInformationLabel;
        private System.Windows.Forms.Label VLANIDLabel;
        private System.Windows.Forms.Label VLANNameLabel;
        private System.Windows.Forms.TextBox NameTextbox;
        private System.Windows.Forms.TextBox IDTextbox;
        private System.Windows.Forms.Button CreateVLANsButton;
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.CheckBox VLANUntaggedCheckBox;
    }
}
