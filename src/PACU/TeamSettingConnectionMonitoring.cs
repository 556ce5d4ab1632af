/*
 * Edits the connection monitoring team setting through a combo box for on or off, a numeric box
 * for the probe interval and a Modify Target IPs button. Each handler writes the chosen value into
 * TeamSettings through UpdateModifiedSettingList. The setting object comes either from
 * m_SelectedTeamSetting or from a RegistryKeyword lookup in m_TeamSettings. The combo and numeric
 * handlers share m_strValueSelected to skip events that repeat the last value seen.
 * SetTeamSettings must be called before any handler fires.
 */
using System;
using System.Windows.Forms;
using Intel.PowerShell.Network;
using Microsoft.Management.Infrastructure;
using Intel.PROSet.CommonInterface;
using System.Linq;

namespace PACU
{
    public class TeamSettingConnectionMonitoring : UserControl
    {
        private TeamSettings m_TeamSettings;
        //  Variables
        private string m_strValueSelected;

        private System.ComponentModel.IContainer components = null;
        private Panel CMPanel;
        private Label CMTargetIPAddresses;
        private Label CMProbeIntervelLabel;
        private Label CMCurrentValueLabel;
        public ComboBox CMCombobox;
        public NumericUpDown CMNumericUpDown;
        public ListBox CMListbox;
        public Button CMModifyTargetIPsButton;

        ////////////////////// class TeamSettingsConnectionMonitoring
        public TeamSettingConnectionMonitoring()
        {
            InitializeComponent();
        }

        public void SetTeamSettings(TeamSettings teamSettings)
        {
            m_TeamSettings = teamSettings;
        }

        private void CMCombobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string strValue = CMCombobox.SelectedItem.ToString();
            // The field is null on the first event, so the first selection is always processed;
            // choosing the same text again afterwards does nothing.
            if (m_strValueSelected == null || !m_strValueSelected.Equals(CMCombobox.SelectedItem.ToString()))
            {
                // The dependent controls are enabled before ConnectionMonitoringDependency runs,
                // so that call decides which of them stay enabled.
                PROSet.SetControlEnabled(CMNumericUpDown, true);
                PROSet.SetControlEnabled(CMListbox, true);
                PROSet.SetControlEnabled(CMModifyTargetIPsButton, true);
                m_strValueSelected = CMCombobox.SelectedItem.ToString();

                CimInstance connmonvalue = m_TeamSettings.m_SelectedTeamSetting;
                // DescriptionMap and PossibleValues are read as parallel arrays, where the label
                // at index i names the value at index i: e.g. with {"Disabled","Enabled"} and {0,
                // 1}, picking Enabled records 1, and a label with no match records nothing.
                string[] cmvalues = (string[])connmonvalue.CimInstanceProperties["DescriptionMap"].Value;
                long[] cmpossiblevalues = (long[])connmonvalue.CimInstanceProperties["PossibleValues"].Value;

                for (int i = 0; i < cmpossiblevalues.Count(); i++)
                {
                    if (cmvalues[i].Equals(strValue))
                    {
                        m_TeamSettings.UpdateModifiedSettingList("RegistryValue", cmpossiblevalues[i], m_TeamSettings.m_SelectedTeamSetting);
                        break;
                    }
                }
                m_TeamSettings.ConnectionMonitoringDependency();    // may disable Interval Time/Target IPs item
            }
        }   // end CMCombobox_SelectedIndexChanged

        /////////////////////// Connection Monitoring - Target IP Address
        private void CMModifyTargetIPsButton_Click(object sender, EventArgs e)
        {
            ModifyTargetIPs modifyTargetIP = new ModifyTargetIPs(this);
            modifyTargetIP.SetTeamSettings(m_TeamSettings);

            // Both Array.Find lookups expect a ConnMonClients and a ConnMonClientsDisabled setting
            // whose RegistryValue is a string array; if a setting is missing, Find returns null
            // and the property access throws.
            string[] clientIPs = (string[])Array.Find( m_TeamSettings.m_TeamSettings, setting => setting.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals("ConnMonClients")).CimInstanceProperties["RegistryValue"].Value;
            for (int i = 0; i < clientIPs.Length; i++)
            {
                PROSet.CheckListViewAddItems(modifyTargetIP.TargetIPAddressCheckListView, new ListViewItem(new string[] { "", clientIPs[i], "" }));
                // Items[i] lines up with clientIPs[i] only because the new dialog's list starts
                // empty and items are appended in order; active targets are checked, while the
                // disabled ones added next stay unchecked.
                modifyTargetIP.TargetIPAddressCheckListView.Items[i].Checked = true;
            }

            foreach (string element in (string[])Array.Find(m_TeamSettings.m_TeamSettings, setting => setting.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals("ConnMonClientsDisabled")).CimInstanceProperties["RegistryValue"].Value)
            {
                PROSet.CheckListViewAddItems(modifyTargetIP.TargetIPAddressCheckListView, new ListViewItem(new string[] { "", element, "" }) );
            }

            modifyTargetIP.IPTextbox.Text = "";

            modifyTargetIP.TargetIPAddressCheckListView.RemoveMessage = "You are about to remove {0} from the list.\n\nDo you want to continue?";
            modifyTargetIP.TargetIPAddressCheckListView.RemoveCaption = "Remove Target IP Address";

            modifyTargetIP.ShowDialog();
            // Disposed while its controls live: left to the finalizer, Mono lays the dialog out
            // again there, over fonts already freed, and the program ends.
            modifyTargetIP.Dispose();
        }

        /////////////////////// Connection Monitoring - Interval Time
        private void CMNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // The update is skipped when the new value's text equals the last one seen; e.g. going
            // from 5 to 6 stores "6" and records 6 against the ConnMonInterval setting.
            if (m_strValueSelected != null && m_strValueSelected.Equals(CMNumericUpDown.Value.ToString()))
            {
                return;
            }
            m_strValueSelected = CMNumericUpDown.Value.ToString();
            // The interval setting is found by RegistryKeyword rather than through
            // m_SelectedTeamSetting, and the decimal Value is passed on unchanged.
            CimInstance probeValue = Array.Find(m_TeamSettings.m_TeamSettings, setting => setting.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals("ConnMonInterval") );
            m_TeamSettings.UpdateModifiedSettingList("RegistryValue", CMNumericUpDown.Value, probeValue);
        }   // end CMNumericUpDown_ValueChanged

        private void CMNumericUpDown_KeyUp(object sender, KeyEventArgs e)
        {
            // This handler stores the text without recording a change, so a later ValueChanged
            // carrying the same value returns early.
            if (m_strValueSelected != null && m_strValueSelected.Equals(CMNumericUpDown.Value.ToString()))
            {
                return;
            }
            m_strValueSelected = CMNumericUpDown.Value.ToString();
        }   // end CMNumericUpDown_KeyUp

        ///////////////////////////////// Mouse event
        private void CMModifyTargetIPsButton_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
        }
        private void CMModifyTargetIPsButton_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }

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
        /// The combo items Disabled and Enabled must match DescriptionMap entries exactly for
        /// CMCombobox_SelectedIndexChanged to record a value, and no Minimum or Maximum is set
        /// here, so the NumericUpDown keeps its default range of 0 to 100.
        /// </summary>
        private void InitializeComponent()
        {
            this.CMPanel = new System.Windows.Forms.Panel();
            this.CMModifyTargetIPsButton = new System.Windows.Forms.Button();
            this.CMTargetIPAddresses = new System.Windows.Forms.Label();
            this.CMListbox = new System.Windows.Forms.ListBox();
            this.CMProbeIntervelLabel = new System.Windows.Forms.Label();
            this.CMCombobox = new System.Windows.Forms.ComboBox();
            this.CMCurrentValueLabel = new System.Windows.Forms.Label();
            this.CMNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.CMPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CMNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // CMPanel
            // 
            this.CMPanel.Controls.Add(this.CMModifyTargetIPsButton);
            this.CMPanel.Controls.Add(this.CMTargetIPAddresses);
            this.CMPanel.Controls.Add(this.CMListbox);
            this.CMPanel.Controls.Add(this.CMProbeIntervelLabel);
            this.CMPanel.Controls.Add(this.CMCombobox);
            this.CMPanel.Controls.Add(this.CMCurrentValueLabel);
            this.CMPanel.Controls.Add(this.CMNumericUpDown);
            this.CMPanel.Location = new System.Drawing.Point(0, 0);
            this.CMPanel.Name = "CMPanel";
            this.CMPanel.Size = new System.Drawing.Size(155, 297);
            this.CMPanel.TabIndex = 6;
            // 
            // CMModifyTargetIPsButton
            // 
            this.CMModifyTargetIPsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CMModifyTargetIPsButton.Font = new System.Drawing.Font("Intel Clear", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CMModifyTargetIPsButton.Location = new System.Drawing.Point(7, 263);
            this.CMModifyTargetIPsButton.Name = "CMModifyTargetIPsButton";
            this.CMModifyTargetIPsButton.Size = new System.Drawing.Size(145, 31);
            this.CMModifyTargetIPsButton.TabIndex = 43;
            this.CMModifyTargetIPsButton.Text = "Modify Target IPs";
            this.CMModifyTargetIPsButton.UseVisualStyleBackColor = true;
            this.CMModifyTargetIPsButton.Click += new System.EventHandler(this.CMModifyTargetIPsButton_Click);
            this.CMModifyTargetIPsButton.MouseEnter += new System.EventHandler(this.CMModifyTargetIPsButton_MouseEnter);
            this.CMModifyTargetIPsButton.MouseLeave += new System.EventHandler(this.CMModifyTargetIPsButton_MouseLeave);
            // 
            // CMTargetIPAddresses
            // 
            this.CMTargetIPAddresses.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CMTargetIPAddresses.AutoSize = true;
            this.CMTargetIPAddresses.Font = new System.Drawing.Font("Intel Clear", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CMTargetIPAddresses.Location = new System.Drawing.Point(5, 114);
            this.CMTargetIPAddresses.Name = "CMTargetIPAddresses";
            this.CMTargetIPAddresses.Size = new System.Drawing.Size(129, 20);
            this.CMTargetIPAddresses.TabIndex = 49;
            this.CMTargetIPAddresses.Text = "Target IP Addresses:";
            // 
            // CMListbox
            // 
            this.CMListbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CMListbox.Font = new System.Drawing.Font("Intel Clear", 8.249999F);
            this.CMListbox.FormattingEnabled = true;
            this.CMListbox.ItemHeight = 19;
            this.CMListbox.Location = new System.Drawing.Point(7, 137);
            this.CMListbox.Name = "CMListbox";
            this.CMListbox.Size = new System.Drawing.Size(145, 118);
            this.CMListbox.Sorted = true;
            this.CMListbox.TabIndex = 48;
            // 
            // CMProbeIntervelLabel
            // 
            this.CMProbeIntervelLabel.AutoSize = true;
            this.CMProbeIntervelLabel.Font = new System.Drawing.Font("Intel Clear", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CMProbeIntervelLabel.Location = new System.Drawing.Point(5, 59);
            this.CMProbeIntervelLabel.Name = "CMProbeIntervelLabel";
            this.CMProbeIntervelLabel.Size = new System.Drawing.Size(99, 20);
            this.CMProbeIntervelLabel.TabIndex = 46;
            this.CMProbeIntervelLabel.Text = "Probe Interval:";
            // 
            // CMCombobox
            // 
            this.CMCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CMCombobox.Font = new System.Drawing.Font("Intel Clear", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CMCombobox.FormattingEnabled = true;
            this.CMCombobox.Items.AddRange(new object[] {
            "Disabled",
            "Enabled"});
            this.CMCombobox.Location = new System.Drawing.Point(7, 26);
            this.CMCombobox.Name = "CMCombobox";
            this.CMCombobox.Size = new System.Drawing.Size(145, 27);
            this.CMCombobox.TabIndex = 45;
            this.CMCombobox.SelectedIndexChanged += new System.EventHandler(this.CMCombobox_SelectedIndexChanged);
            // 
            // CMCurrentValueLabel
            // 
            this.CMCurrentValueLabel.AutoSize = true;
            this.CMCurrentValueLabel.Font = new System.Drawing.Font("Intel Clear", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CMCurrentValueLabel.Location = new System.Drawing.Point(5, 4);
            this.CMCurrentValueLabel.Name = "CMCurrentValueLabel";
            this.CMCurrentValueLabel.Size = new System.Drawing.Size(94, 20);
            this.CMCurrentValueLabel.TabIndex = 44;
            this.CMCurrentValueLabel.Text = "Current Value:";
            // 
            // CMNumericUpDown
            // 
            this.CMNumericUpDown.Font = new System.Drawing.Font("Intel Clear", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CMNumericUpDown.Location = new System.Drawing.Point(7, 80);
            this.CMNumericUpDown.Name = "CMNumericUpDown";
            this.CMNumericUpDown.Size = new System.Drawing.Size(145, 23);
            this.CMNumericUpDown.TabIndex = 47;
            this.CMNumericUpDown.ValueChanged += new System.EventHandler(this.CMNumericUpDown_ValueChanged);
            this.CMNumericUpDown.KeyUp += new System.Windows.Forms.KeyEventHandler(this.CMNumericUpDown_KeyUp);
            // 
            // TeamSettingConnectionMonitoring
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CMPanel);
            this.Name = "TeamSettingConnectionMonitoring";
            this.Size = new System.Drawing.Size(155, 297);
            this.CMPanel.ResumeLayout(false);
            this.CMPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CMNumericUpDown)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

    }   // end class TeamSettingConnectionMonitoring
}   // end namespace PACU
