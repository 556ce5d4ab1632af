namespace PACU
{
    partial class Teaming
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel TeamingHeader;
        private System.Windows.Forms.PictureBox TeamingArrow;
        private System.Windows.Forms.Label TeamingLabel;
        private System.Windows.Forms.Label TeamLabel;
        private System.Windows.Forms.Label PriorityLabel;
        private System.Windows.Forms.ComboBox TeamCombobox;
        private System.Windows.Forms.ComboBox PriorityCombobox;
        private System.Windows.Forms.Label TeamDescriptionLabel;
        public System.Windows.Forms.Button CreateTeamButton;
        private System.Windows.Forms.Panel TeamingBodyPanel;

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

        private void InitializeComponent()
        {
            this.TeamingHeader = new System.Windows.Forms.Panel();
            this.TeamingArrow = new System.Windows.Forms.PictureBox();
            this.TeamingLabel = new System.Windows.Forms.Label();
            this.TeamLabel = new System.Windows.Forms.Label();
            this.PriorityLabel = new System.Windows.Forms.Label();
            this.TeamCombobox = new System.Windows.Forms.ComboBox();
            this.PriorityCombobox = new System.Windows.Forms.ComboBox();
            this.TeamDescriptionLabel = new System.Windows.Forms.Label();
            this.CreateTeamButton = new System.Windows.Forms.Button();
            this.TeamingBodyPanel = new System.Windows.Forms.Panel();
            this.TeamingHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TeamingArrow)).BeginInit();
            this.TeamingBodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TeamingHeader
            // 
            this.TeamingHeader.BackColor = System.Drawing.Color.LightGray;
            this.TeamingHeader.Controls.Add(this.TeamingArrow);
            this.TeamingHeader.Controls.Add(this.TeamingLabel);
            this.TeamingHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.TeamingHeader.Location = new System.Drawing.Point(0, 0);
            this.TeamingHeader.Name = "TeamingHeader";
            this.TeamingHeader.Size = new System.Drawing.Size(375, 34);
            this.TeamingHeader.TabIndex = 4;
            // 
            // TeamingArrow
            // 
            this.TeamingArrow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.TeamingArrow.Image = global::PACU.Properties.Resources._076_up;
            this.TeamingArrow.Location = new System.Drawing.Point(347, 9);
            this.TeamingArrow.Name = "TeamingArrow";
            this.TeamingArrow.Size = new System.Drawing.Size(20, 12);
            this.TeamingArrow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.TeamingArrow.TabIndex = 2;
            this.TeamingArrow.TabStop = false;
            this.TeamingArrow.Click += new System.EventHandler(this.TeamingArrow_Click);
            this.TeamingArrow.MouseEnter += new System.EventHandler(this.TeamingArrow_MouseEnter);
            this.TeamingArrow.MouseLeave += new System.EventHandler(this.TeamingArrow_MouseLeave);
            // 
            // TeamingLabel
            // 
            this.TeamingLabel.AutoSize = true;
            this.TeamingLabel.Font = new System.Drawing.Font("Intel Clear", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TeamingLabel.Location = new System.Drawing.Point(4, 4);
            this.TeamingLabel.Name = "TeamingLabel";
            this.TeamingLabel.Size = new System.Drawing.Size(71, 23);
            this.TeamingLabel.TabIndex = 0;
            this.TeamingLabel.Text = "Teaming";
            // 
            // TeamLabel
            // 
            this.TeamLabel.AutoSize = true;
            this.TeamLabel.Font = new System.Drawing.Font("Intel Clear", 9.5F);
            this.TeamLabel.Location = new System.Drawing.Point(3, 64);
            this.TeamLabel.Name = "TeamLabel";
            this.TeamLabel.Size = new System.Drawing.Size(44, 20);
            this.TeamLabel.TabIndex = 5;
            this.TeamLabel.Text = "Team:";
            // 
            // PriorityLabel
            // 
            this.PriorityLabel.AutoSize = true;
            this.PriorityLabel.Font = new System.Drawing.Font("Intel Clear", 9.5F);
            this.PriorityLabel.Location = new System.Drawing.Point(4, 97);
            this.PriorityLabel.Name = "PriorityLabel";
            this.PriorityLabel.Size = new System.Drawing.Size(56, 20);
            this.PriorityLabel.TabIndex = 6;
            this.PriorityLabel.Text = "Priority:";
            // 
            // TeamCombobox
            // 
            this.TeamCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TeamCombobox.Font = new System.Drawing.Font("Intel Clear", 10.5F);
            this.TeamCombobox.FormattingEnabled = true;
            this.TeamCombobox.Location = new System.Drawing.Point(69, 60);
            this.TeamCombobox.Name = "TeamCombobox";
            this.TeamCombobox.Size = new System.Drawing.Size(185, 29);
            this.TeamCombobox.Sorted = true;
            this.TeamCombobox.TabIndex = 7;
            this.TeamCombobox.SelectedIndexChanged += new System.EventHandler(this.TeamCombobox_SelectedIndexChanged);
            // 
            // PriorityCombobox
            // 
            this.PriorityCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PriorityCombobox.Font = new System.Drawing.Font("Intel Clear", 9.5F);
            this.PriorityCombobox.FormattingEnabled = true;
            this.PriorityCombobox.Location = new System.Drawing.Point(69, 93);
            this.PriorityCombobox.Name = "PriorityCombobox";
            this.PriorityCombobox.Size = new System.Drawing.Size(185, 28);
            this.PriorityCombobox.Sorted = true;
            this.PriorityCombobox.TabIndex = 8;
            this.PriorityCombobox.SelectedIndexChanged += new System.EventHandler(this.PriorityCombobox_SelectedIndexChanged);
            // 
            // TeamDescriptionLabel
            // 
            this.TeamDescriptionLabel.AutoSize = true;
            this.TeamDescriptionLabel.Font = new System.Drawing.Font("Intel Clear", 9.5F);
            this.TeamDescriptionLabel.Location = new System.Drawing.Point(2, 37);
            this.TeamDescriptionLabel.Name = "TeamDescriptionLabel";
            this.TeamDescriptionLabel.Size = new System.Drawing.Size(240, 20);
            this.TeamDescriptionLabel.TabIndex = 9;
            this.TeamDescriptionLabel.Text = "Team this adapter with other adapters:";
            // 
            // CreateTeamButton
            // 
            this.CreateTeamButton.Font = new System.Drawing.Font("Intel Clear", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CreateTeamButton.Location = new System.Drawing.Point(261, 25);
            this.CreateTeamButton.Name = "CreateTeamButton";
            this.CreateTeamButton.Size = new System.Drawing.Size(106, 27);
            this.CreateTeamButton.TabIndex = 10;
            this.CreateTeamButton.Text = "Create Team";
            this.CreateTeamButton.UseVisualStyleBackColor = true;
            this.CreateTeamButton.Click += new System.EventHandler(this.CreateTeamButton_Click);
            this.CreateTeamButton.MouseEnter += new System.EventHandler(this.CreateTeamButton_MouseEnter);
            this.CreateTeamButton.MouseLeave += new System.EventHandler(this.CreateTeamButton_MouseLeave);
            // 
            // TeamingBodyPanel
            // 
            this.TeamingBodyPanel.Controls.Add(this.CreateTeamButton);
            this.TeamingBodyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TeamingBodyPanel.Font = new System.Drawing.Font("Intel Clear", 8.249999F);
            this.TeamingBodyPanel.Location = new System.Drawing.Point(0, 34);
            this.TeamingBodyPanel.Name = "TeamingBodyPanel";
            this.TeamingBodyPanel.Size = new System.Drawing.Size(375, 302);
            this.TeamingBodyPanel.TabIndex = 11;
            // 
            // Teaming
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.TeamCombobox);
            this.Controls.Add(this.PriorityCombobox);
            this.Controls.Add(this.PriorityLabel);
            this.Controls.Add(this.TeamLabel);
            this.Controls.Add(this.TeamDescriptionLabel);
            this.Controls.Add(this.TeamingBodyPanel);
            this.Controls.Add(this.TeamingHeader);
            this.Name = "Teaming";
            this.Size = new System.Drawing.Size(375, 336);
            this.TeamingHeader.ResumeLayout(false);
            this.TeamingHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TeamingArrow)).EndInit();
            this.TeamingBodyPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
