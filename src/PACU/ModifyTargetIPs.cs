using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Management.Automation;

namespace PACU
{
    public class ModifyTargetIPs : Form
    {
        /// <summary>
        /// Its CMListbox is cleared and refilled with the checked addresses when the form closes.
        /// </summary>
        private TeamSettingConnectionMonitoring m_TeamSettingCMClass = null;
        /// <summary>
        /// Its m_TeamSettings array is searched by RegistryKeyword for the two
        /// connection-monitoring settings.
        /// </summary>
        private TeamSettings m_TeamSettings = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label DescriptionLabel;
        private System.Windows.Forms.ColumnHeader CheckBoxColumnHear;
        private System.Windows.Forms.ColumnHeader TargetIPAddressColumnHeader;
        public Common.CheckListView TargetIPAddressCheckListView;
        private System.Windows.Forms.Label NewTargetLabel;
        private Release_Manager.IntelButton CloseButton;
        public IPTextBox IPTextbox;
        public System.Windows.Forms.PictureBox AddNewTargetIPAddress;

        public ModifyTargetIPs(TeamSettingConnectionMonitoring teamSettingCM)
        {
            InitializeComponent();
            m_TeamSettingCMClass = teamSettingCM;
        }

        public void SetTeamSettings(TeamSettings teamSettings)
        {
            m_TeamSettings = teamSettings;
        }

        private void AddNewTargetIPAddress_Click(object sender, EventArgs e)
        {
            // Ensure that only 5 target IP addresses are allowed
            if (TargetIPAddressCheckListView.Items.Count >= 5)
            {
                MessageBox.Show(this, "No more than 5 Target IP Addresses are allowed.", "Modify Target IP Addresses", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (!IPTextbox.Text.Equals("0.0.0.0"))
            {
                foreach (ListViewItem AddNewTargetListViewItem in TargetIPAddressCheckListView.Items)
                {
                    // Duplicates are found by exact text match against the address column,
                    // SubItems[1].
                    if (AddNewTargetListViewItem.SubItems[1].Text == IPTextbox.Text)
                    {
                        MessageBox.Show(this, "The IP address already exists.", "Modify Target IP Addresses", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                PROSet.CheckListViewAddItems(TargetIPAddressCheckListView, new ListViewItem(new string[] { "", IPTextbox.Text, "" }));
                // The list sorts ascending on the address column, so the new item is looked up by
                // its text rather than assumed to be last.
                int SelectedIndex = TargetIPAddressCheckListView.Items.IndexOf(TargetIPAddressCheckListView.FindItemWithText(IPTextbox.Text));
                TargetIPAddressCheckListView.Items[SelectedIndex].Checked = true;
                // Joining a single empty string gives "", which clears the address control for the
                // next entry.
                IPTextbox.Text = string.Join(".", new string[] { "" });
            }
        }

        // User clicked on the Close button on the modify form
        private void CloseButton_Click(object sender, EventArgs e)
        {
            List<string> ModifiedIPs = new List<string>();
            List<string> DisabledIPs = new List<string>();
            ModifiedIPs.Clear();
            DisabledIPs.Clear();

            // Array.Find returns null if no setting has the keyword; both matches are passed on to
            // UpdateModifiedSettingList as found.
            Microsoft.Management.Infrastructure.CimInstance ConnMonClientsSetting = Array.Find(m_TeamSettings.m_TeamSettings, setting => setting.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals("ConnMonClients"));
            Microsoft.Management.Infrastructure.CimInstance ConnMonClientsDisabledSetting = Array.Find(m_TeamSettings.m_TeamSettings, setting => setting.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals("ConnMonClientsDisabled"));

            // Split the IP addresses into checked (ModifiedIPs) and unchecked (DisabledIPs) lists
            foreach (ListViewItem listitem in TargetIPAddressCheckListView.Items)
            {
                if (listitem.Checked == true)
                {
                    ModifiedIPs.Add(listitem.SubItems[1].Text);
                }
                else
                {
                    DisabledIPs.Add(listitem.SubItems[1].Text);
                }
            }

            m_TeamSettings.UpdateModifiedSettingList("RegistryValue", ModifiedIPs.ToArray(), ConnMonClientsSetting);
            m_TeamSettings.UpdateModifiedSettingList("RegistryValue", DisabledIPs.ToArray(), ConnMonClientsDisabledSetting);
            // The panel's list shows only the enabled targets, so disabled ones disappear from it
            // although they stay in the disabled setting.
            PROSet.ClearListbox(m_TeamSettingCMClass.CMListbox);
            foreach (String cmclientIP in ModifiedIPs)
            {
                PROSet.ListBoxAddItems(m_TeamSettingCMClass.CMListbox, cmclientIP);
            }
            this.Close();
        }

        private void AddNewTargetIPAddress_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void AddNewTargetIPAddress_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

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
            this.DescriptionLabel = new System.Windows.Forms.Label();
            this.NewTargetLabel = new System.Windows.Forms.Label();
            this.AddNewTargetIPAddress = new System.Windows.Forms.PictureBox();
            this.IPTextbox = new IPTextBox();
            this.CloseButton = new Release_Manager.IntelButton();
            this.TargetIPAddressCheckListView = new Common.CheckListView();
            this.CheckBoxColumnHear = new System.Windows.Forms.ColumnHeader();
            this.TargetIPAddressColumnHeader = new System.Windows.Forms.ColumnHeader();
            ((System.ComponentModel.ISupportInitialize)(this.AddNewTargetIPAddress)).BeginInit();
            this.SuspendLayout();
            // 
            // DescriptionLabel
            // 
            this.DescriptionLabel.Font = new System.Drawing.Font("Intel Clear", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DescriptionLabel.Location = new System.Drawing.Point(5, 9);
            this.DescriptionLabel.Name = "DescriptionLabel";
            this.DescriptionLabel.Size = new System.Drawing.Size(283, 71);
            this.DescriptionLabel.TabIndex = 50;
            this.DescriptionLabel.Text = "Use the checkboxes to enable or disable monitoring on the following IP addresses:";
            // 
            // NewTargetLabel
            // 
            this.NewTargetLabel.AutoSize = true;
            this.NewTargetLabel.Font = new System.Drawing.Font("Intel Clear", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NewTargetLabel.Location = new System.Drawing.Point(5, 83);
            this.NewTargetLabel.Name = "NewTargetLabel";
            this.NewTargetLabel.Size = new System.Drawing.Size(79, 20);
            this.NewTargetLabel.TabIndex = 52;
            this.NewTargetLabel.Text = "New Target:";
            // 
            // AddNewTargetIPAddress
            // 
            this.AddNewTargetIPAddress.Image = Properties.Resources._008b_plus_outlined;
            this.AddNewTargetIPAddress.InitialImage = Properties.Resources._008b_plus_outlined;
            this.AddNewTargetIPAddress.Location = new System.Drawing.Point(264, 83);
            this.AddNewTargetIPAddress.Name = "AddNewTargetIPAddress";
            this.AddNewTargetIPAddress.Size = new System.Drawing.Size(24, 24);
            this.AddNewTargetIPAddress.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.AddNewTargetIPAddress.TabIndex = 54;
            this.AddNewTargetIPAddress.TabStop = false;
            this.AddNewTargetIPAddress.Click += new System.EventHandler(this.AddNewTargetIPAddress_Click);
            this.AddNewTargetIPAddress.MouseEnter += new System.EventHandler(this.AddNewTargetIPAddress_MouseEnter);
            this.AddNewTargetIPAddress.MouseLeave += new System.EventHandler(this.AddNewTargetIPAddress_MouseLeave);
            // 
            // IPTextbox
            // 
            this.IPTextbox.Font = new System.Drawing.Font("Intel Clear", 9.749999F);
            this.IPTextbox.Location = new System.Drawing.Point(90, 83);
            this.IPTextbox.Name = "IPTextbox";
            this.IPTextbox.Size = new System.Drawing.Size(168, 24);
            this.IPTextbox.TabIndex = 56;
            this.IPTextbox.Text = "1.0.0.0";
            // 
            // CloseButton
            // 
            this.CloseButton.BackColor = System.Drawing.Color.FromArgb(0, 113, 197);
            this.CloseButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.CloseButton.FlatAppearance.BorderSize = 0;
            this.CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CloseButton.Font = new System.Drawing.Font("Intel Clear", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CloseButton.ForeColor = System.Drawing.Color.White;
            this.CloseButton.Location = new System.Drawing.Point(187, 314);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(101, 30);
            this.CloseButton.TabIndex = 55;
            this.CloseButton.Text = "Close";
            this.CloseButton.UseVisualStyleBackColor = false;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // TargetIPAddressCheckListView
            // 
            this.TargetIPAddressCheckListView.AllowManualSorting = true;
            this.TargetIPAddressCheckListView.CheckBoxes = true;
            this.TargetIPAddressCheckListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.CheckBoxColumnHear,
            this.TargetIPAddressColumnHeader});
            this.TargetIPAddressCheckListView.Font = new System.Drawing.Font("Intel Clear", 9.749999F);
            this.TargetIPAddressCheckListView.FullRowSelect = true;
            this.TargetIPAddressCheckListView.HeaderCheckbox = System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal;
            this.TargetIPAddressCheckListView.Location = new System.Drawing.Point(9, 115);
            this.TargetIPAddressCheckListView.Name = "TargetIPAddressCheckListView";
            this.TargetIPAddressCheckListView.OwnerDraw = true;
            this.TargetIPAddressCheckListView.RemoveCaption = "";
            this.TargetIPAddressCheckListView.RemoveMessage = "";
            this.TargetIPAddressCheckListView.Size = new System.Drawing.Size(279, 191);
            this.TargetIPAddressCheckListView.SortColumn = 1;
            this.TargetIPAddressCheckListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.TargetIPAddressCheckListView.TabIndex = 51;
            this.TargetIPAddressCheckListView.UseCompatibleStateImageBehavior = false;
            this.TargetIPAddressCheckListView.UseRemoveColumn = true;
            this.TargetIPAddressCheckListView.View = System.Windows.Forms.View.Details;
            // 
            // CheckBoxColumnHear
            // 
            this.CheckBoxColumnHear.Text = "";
            this.CheckBoxColumnHear.Width = 22;
            // 
            // TargetIPAddressColumnHeader
            // 
            this.TargetIPAddressColumnHeader.Text = "Target IP Address";
            this.TargetIPAddressColumnHeader.Width = 141;
            // 
            // ModifyTargetIPs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(297, 356);
            this.Controls.Add(this.IPTextbox);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.AddNewTargetIPAddress);
            this.Controls.Add(this.NewTargetLabel);
            this.Controls.Add(this.TargetIPAddressCheckListView);
            this.Controls.Add(this.DescriptionLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ModifyTargetIPs";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Modify Target IP Addresses";
            ((System.ComponentModel.ISupportInitialize)(this.AddNewTargetIPAddress)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
