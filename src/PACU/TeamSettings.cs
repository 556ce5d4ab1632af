using Intel.PROSet.CommonInterface;
using Microsoft.Management.Infrastructure;
using PACU.Properties;
using System; using System.Collections.Generic; using System.Linq; using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PACU
{
    /// <summary>
    /// Collapsible panel for the selected team's settings: the item picked in TSList selects a CIM
    /// setting instance, its class name (or, for the probe and connection monitoring switches, its
    /// keyword) picks the editor, and edits collect in m_ModifiedSettingList until
    /// ApplyTeamSettings or a discard.
    /// </summary>
    public class TeamSettings : UserControl
    {
        // Switches that get their own editor, and the settings those editors change
        private const string ProbesKeyword = "ProbesEnabled";
        private const string ConnMonKeyword = "ConnMonEnabled";
        private static readonly string[] SubSettingKeywords = { "ProbePacketType", "MaxNumProbeRetry", "ConnMonInterval", "ConnMonClients", "ConnMonClientsDisabled" };

        private PROSet m_PROSet;

        /// <summary>
        /// Every setting of the selected team, the hidden editors' sub-settings included. Never null
        /// after a load. Queued edits are written into these same instances.
        /// </summary>
        public CimInstance[] m_TeamSettings = new CimInstance[0];

        public CimInstance m_SelectedTeamSetting;

        /// <summary>
        /// Entries pair a copy taken before the first edit with the live instance; keyed by
        /// RegistryKeyword.
        /// </summary>
        public List<ModifiedSettingClass> m_ModifiedSettingList = new List<ModifiedSettingClass>();

        public bool m_bTeamSettingsRebootRequired;

        // The default texts TeamSettingProbe's Use Default puts back
        public string m_ProbeDefaultValue1;
        public string m_ProbeDefaultValue2;

        /// <summary>
        /// While true, filling the editors from code is not recorded as an edit.
        /// </summary>
        private bool m_bNoModify;

        private int m_fullHeight;

        private Panel TSHeader;
        private PictureBox TSArrow;
        private Label TSTitleLabel;
        private Panel TSBody;
        public ListBox TSList;
        private Panel TSValueBody;
        private Label CurrentValueLabel;
        public ComboBox TScomboBox;
        public NumericUpDown TSnumUpDown;
        public TextBox TSTextBox;
        private Label TSDefaultValueLabel;
        private Label TSDefaultValue;
        private Button TSUseDefault;
        public TeamSettingProbe teamSettingProbe;
        public TeamSettingConnectionMonitoring teamSettingConnectionMonitoring;

        public TeamSettings()
        {
            InitializeComponent();
            m_fullHeight = Height;
            teamSettingProbe.SetTeamSettings(this);
            teamSettingConnectionMonitoring.SetTeamSettings(this);
        }

        public void SetPROSet(PROSet proset)
        {
            m_PROSet = proset;
        }

        private CimInstance FindSetting(string keyword)
        {
            return Array.Find(m_TeamSettings, s => s.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals(keyword));
        }

        private static string Keyword(CimInstance setting)
        {
            return setting.CimInstanceProperties["RegistryKeyword"].Value.ToString();
        }

        /// <summary>
        /// Thread start: loads the selected team's settings, puts back the edits still queued, fills
        /// the list and reselects the previous item. The panel shows only when settings exist.
        /// </summary>
        public void GetTeamSettings()
        {
            TraceObj trace = new TraceObj();
            CimInstance[] settings = new CimInstance[0];
            try
            {
                settings = m_PROSet.m_IntelNetQueryObject.GetTeamSettings(m_PROSet.m_SelectedMiniport);
                foreach (ModifiedSettingClass queued in m_ModifiedSettingList)
                {
                    int index = Array.FindIndex(settings, s => Keyword(s).Equals(Keyword(queued.ModifiedSetting)));
                    if (index >= 0)
                    {
                        settings[index] = queued.ModifiedSetting;
                    }
                }
            }
            catch
            {
                trace.Error("No team settings were found");
            }
            finally
            {
                m_PROSet.m_IntelNetQueryObject.CleanUp();
            }
            m_TeamSettings = settings;

            string selected = m_SelectedTeamSetting == null ? null : m_SelectedTeamSetting.CimInstanceProperties["DisplayName"].Value.ToString();
            m_SelectedTeamSetting = null;
            PROSet.ClearListbox(TSList);
            foreach (CimInstance setting in m_TeamSettings.Where(s => !SubSettingKeywords.Contains(Keyword(s))))
            {
                PROSet.ListBoxAddItems(TSList, setting.CimInstanceProperties["DisplayName"].Value.ToString());
            }
            if (TSList.Items.Count > 0)
            {
                int index = selected == null ? -1 : TSList.Items.IndexOf(selected);
                PROSet.ListBoxSelectedIndex(TSList, index < 0 ? 0 : index);
            }
            PROSet.SetControlVisible(this, m_TeamSettings.Length > 0);
        }

        private void TSList_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_bNoModify = true;
            UpdateSettingControlsForSelectedTeam();
            m_bNoModify = false;
            ProbeSettingDependency();
            ConnectionMonitoringDependency();
        }

        /// <summary>
        /// Shows the editor of the selected setting with its current and default value.
        /// </summary>
        private void UpdateSettingControlsForSelectedTeam()
        {
            if (TSList.SelectedItem == null)
            {
                return;
            }
            m_SelectedTeamSetting = Array.Find(m_TeamSettings, s => s.CimInstanceProperties["DisplayName"].Value.ToString().Equals(TSList.SelectedItem.ToString()));
            if (m_SelectedTeamSetting == null)
            {
                return;
            }
            CimInstance setting = m_SelectedTeamSetting;
            bool writable = (bool)setting.CimInstanceProperties["Writable"].Value;

            foreach (Control editor in new Control[] { TScomboBox, TSnumUpDown, TSTextBox, teamSettingProbe, teamSettingConnectionMonitoring })
            {
                PROSet.SetControlVisible(editor, false);
                PROSet.SetControlEnabled(editor, writable);
            }
            // The probe and connection monitoring editors show their own values and defaults.
            bool ownEditor = Keyword(setting) == ProbesKeyword || Keyword(setting) == ConnMonKeyword;
            PROSet.ClearCombobox(TScomboBox);
            PROSet.SetControlVisible(CurrentValueLabel, !ownEditor);
            PROSet.SetControlVisible(TSDefaultValueLabel, !ownEditor);
            PROSet.SetControlVisible(TSUseDefault, writable && !ownEditor);
            PROSet.SetControlEnabled(TSUseDefault, writable);
            PROSet.ModifyControlLabel(TSDefaultValue, StringedDefaultValue(setting));

            if (Keyword(setting) == ProbesKeyword)
            {
                ShowProbeEditor(setting);
                return;
            }
            if (Keyword(setting) == ConnMonKeyword)
            {
                ShowConnectionMonitoringEditor(setting);
                return;
            }
            switch (setting.CimSystemProperties.ClassName)
            {
                case "IANet_TeamSettingEnum":
                    PROSet.SetControlVisible(TScomboBox, true);
                    string[] descriptions = (string[])setting.CimInstanceProperties["DescriptionMap"].Value;
                    long[] values = (long[])setting.CimInstanceProperties["PossibleValues"].Value;
                    for (int i = 0; i < values.Length; i++)
                    {
                        int index = PROSet.ComboBoxAddItems(TScomboBox, descriptions[i]);
                        if (values[i] == (long)setting.CimInstanceProperties["RegistryValue"].Value)
                        {
                            PROSet.ComboboxSelectedIndex(TScomboBox, index);
                        }
                    }
                    break;
                case "IANet_TeamSettingInt":
                    PROSet.SetControlVisible(TSnumUpDown, true);
                    m_PROSet.UpdateForSettingInt(setting, TSnumUpDown, TSUseDefault);
                    break;
                case "IANet_TeamSettingString":
                    PROSet.SetControlVisible(TSTextBox, true);
                    PROSet.TextBoxAddText(TSTextBox, (string)setting.CimInstanceProperties["RegistryValue"].Value);
                    break;
                default:
                    PROSet.SetControlVisible(TSUseDefault, false);
                    PROSet.SetControlVisible(TSDefaultValueLabel, false);
                    break;
            }
        }

        /// <summary>
        /// The probe editor's list holds the switch's "off" entries, then the packet types; a packet
        /// type is selected while probes are on.
        /// </summary>
        private void ShowProbeEditor(CimInstance probes)
        {
            CimInstance packetType = FindSetting("ProbePacketType");
            CimInstance retries = FindSetting("MaxNumProbeRetry");
            ComboBox combobox = teamSettingProbe.ProbesCombobox;
            PROSet.ClearCombobox(combobox);

            string current = null;
            string[] switchDescriptions = (string[])probes.CimInstanceProperties["DescriptionMap"].Value;
            long[] switchValues = (long[])probes.CimInstanceProperties["PossibleValues"].Value;
            for (int i = 0; i < switchValues.Length; i++)
            {
                if (switchValues[i] != 1)
                {
                    PROSet.ComboBoxAddItems(combobox, switchDescriptions[i]);
                    if (switchValues[i] == (long)probes.CimInstanceProperties["RegistryValue"].Value)
                    {
                        current = switchDescriptions[i];
                    }
                }
            }
            string[] packetDescriptions = (string[])packetType.CimInstanceProperties["DescriptionMap"].Value;
            long[] packetValues = (long[])packetType.CimInstanceProperties["PossibleValues"].Value;
            for (int i = 0; i < packetValues.Length; i++)
            {
                PROSet.ComboBoxAddItems(combobox, packetDescriptions[i]);
                if (current == null && packetValues[i] == (long)packetType.CimInstanceProperties["RegistryValue"].Value)
                {
                    current = packetDescriptions[i];
                }
            }

            m_ProbeDefaultValue1 = (long)probes.CimInstanceProperties["DefaultValue"].Value == 1 ? StringedDefaultValue(packetType) : StringedDefaultValue(probes);
            m_ProbeDefaultValue2 = StringedDefaultValue(retries);
            PROSet.ModifyControlLabel(teamSettingProbe.ProbesDefaultValue1, m_ProbeDefaultValue1);
            PROSet.ModifyControlLabel(teamSettingProbe.ProbesDefaultValue2, "Number to send: " + m_ProbeDefaultValue2);
            m_PROSet.UpdateForSettingInt(retries, teamSettingProbe.ProbesNumericUpDown, teamSettingProbe.ProbesUseDefaultButton);
            PROSet.ComboboxSelectedIndex(combobox, combobox.Items.IndexOf(current));
            PROSet.SetControlVisible(teamSettingProbe, true);
        }

        private void ShowConnectionMonitoringEditor(CimInstance connMon)
        {
            TeamSettingConnectionMonitoring editor = teamSettingConnectionMonitoring;
            m_PROSet.UpdateForSettingInt(FindSetting("ConnMonInterval"), editor.CMNumericUpDown, editor.CMModifyTargetIPsButton);
            PROSet.ClearListbox(editor.CMListbox);
            foreach (string address in (string[])FindSetting("ConnMonClients").CimInstanceProperties["RegistryValue"].Value)
            {
                PROSet.ListBoxAddItems(editor.CMListbox, address);
            }
            PROSet.ComboboxSelectedIndex(editor.CMCombobox, editor.CMCombobox.Items.IndexOf(StringedValue(connMon, "RegistryValue")));
            PROSet.SetControlVisible(editor, true);
        }

        /// <summary>
        /// The text of a value: an enum's description, otherwise the value itself; null when unset.
        /// </summary>
        private static string StringedValue(CimInstance setting, string property)
        {
            object value = setting.CimInstanceProperties[property].Value;
            if (value == null)
            {
                return null;
            }
            if (setting.CimSystemProperties.ClassName == "IANet_TeamSettingEnum")
            {
                int index = Array.IndexOf((long[])setting.CimInstanceProperties["PossibleValues"].Value, (long)value);
                return index < 0 ? null : ((string[])setting.CimInstanceProperties["DescriptionMap"].Value)[index];
            }
            return value is string[] ? string.Join(", ", (string[])value) : value.ToString();
        }

        private static string StringedDefaultValue(CimInstance setting)
        {
            return StringedValue(setting, "DefaultValue");
        }

        private void TSUseDefault_Click(object sender, EventArgs e)
        {
            string defaultValue = StringedDefaultValue(m_SelectedTeamSetting);
            if (defaultValue == null)
            {
                return;
            }
            if (TScomboBox.Visible)
            {
                TScomboBox.Text = defaultValue;
            }
            else if (TSnumUpDown.Visible)
            {
                TSnumUpDown.Value = Convert.ToDecimal(defaultValue);
            }
            else if (TSTextBox.Visible)
            {
                TSTextBox.Text = defaultValue;
            }
        }

        private void TScomboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (TScomboBox.SelectedItem == null)
            {
                return;
            }
            int index = Array.IndexOf((string[])m_SelectedTeamSetting.CimInstanceProperties["DescriptionMap"].Value, TScomboBox.SelectedItem.ToString());
            UpdateModifiedSettingList("RegistryValue", ((long[])m_SelectedTeamSetting.CimInstanceProperties["PossibleValues"].Value)[index], m_SelectedTeamSetting);
        }

        private void TSnumUpDown_ValueChanged(object sender, EventArgs e)
        {
            UpdateModifiedSettingList("RegistryValue", TSnumUpDown.Value, m_SelectedTeamSetting);
        }

        private void TSTextBox_TextChanged(object sender, EventArgs e)
        {
            UpdateModifiedSettingList("RegistryValue", TSTextBox.Text, m_SelectedTeamSetting);
        }

        /// <summary>
        /// Writes the value, converted to the setting's own type, into the live instance. The first
        /// edit queues it with a copy of the original; an edit back to the original value drops it.
        /// </summary>
        public void UpdateModifiedSettingList(string ValueProperty, object value, CimInstance Setting)
        {
            if (m_bNoModify || Setting == null)
            {
                return;
            }
            ModifiedSettingClass queued = m_ModifiedSettingList.Find(x => Keyword(x.OriginalSetting).Equals(Keyword(Setting)));
            if (queued == null)
            {
                queued = new ModifiedSettingClass();
                queued.OriginalSetting = new CimInstance(Setting);
                queued.ModifiedSetting = Setting;
                m_ModifiedSettingList.Add(queued);
            }
            Setting.CimInstanceProperties[ValueProperty].Value = value;
            object original = queued.OriginalSetting.CimInstanceProperties[ValueProperty].Value;
            object modified = Setting.CimInstanceProperties[ValueProperty].Value;
            if (Equals(original, modified) || (original is string[] && modified is string[] && ((string[])original).SequenceEqual((string[])modified)))
            {
                m_ModifiedSettingList.Remove(queued);
            }
            m_PROSet.TeamInfo.UpdateApplyDiscardState();
        }

        /// <summary>
        /// Sends each queued setting through validation and the host's messages, then stores it;
        /// settings that fail stay queued. The panel is reloaded afterwards.
        /// </summary>
        public void ApplyTeamSettings()
        {
            TraceObj trace = new TraceObj();
            m_bTeamSettingsRebootRequired = false;
            foreach (ModifiedSettingClass queued in m_ModifiedSettingList.ToList())
            {
                string settingname = queued.ModifiedSetting.CimInstanceProperties["DisplayName"].Value.ToString();
                try
                {
                    m_PROSet.ProgressUpdate("Applying setting(s)");
                    bool bContinue = false;
                    bool bRebootRequired = false;
                    CimMethodResult result = m_PROSet.m_IntelNetQueryObject.ValidateTeamSetting(queued.ModifiedSetting, false, true);
                    m_PROSet.ProcessErrorMessages(result, settingname, out bContinue, out bRebootRequired);
                    if (bContinue)
                    {
                        m_PROSet.m_IntelNetQueryObject.SetObject(queued.ModifiedSetting);
                        m_ModifiedSettingList.Remove(queued);
                        if (bRebootRequired)
                        {
                            m_bTeamSettingsRebootRequired = true;
                        }
                    }
                }
                catch
                {
                    trace.Error("Error occured applying the team setting " + settingname);
                    MessageBox.Show(this, "Error modifying " + settingname + ".\n\nPlease try again.", "Error Setting " + settingname, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                finally
                {
                    m_PROSet.m_IntelNetQueryObject.CleanUp();
                }
                m_PROSet.ProgressBarRunning();
            }
            GetTeamSettings();
        }

        public void DiscardTeamSettingChanges()
        {
            m_ModifiedSettingList.Clear();
            GetTeamSettings();
        }

        private bool IsOn(string keyword)
        {
            CimInstance setting = FindSetting(keyword);
            return setting != null && Convert.ToInt64(setting.CimInstanceProperties["RegistryValue"].Value) == 1;
        }

        /// <summary>
        /// The probe options are enabled only while probes are on.
        /// </summary>
        public void ProbeSettingDependency()
        {
            PROSet.SetControlEnabled(teamSettingProbe.ProbesOptionsGroupBox, IsOn(ProbesKeyword));
        }

        /// <summary>
        /// The interval and target address controls are enabled only while connection monitoring is
        /// on.
        /// </summary>
        public void ConnectionMonitoringDependency()
        {
            bool on = IsOn(ConnMonKeyword);
            PROSet.SetControlEnabled(teamSettingConnectionMonitoring.CMNumericUpDown, on);
            PROSet.SetControlEnabled(teamSettingConnectionMonitoring.CMListbox, on);
            PROSet.SetControlEnabled(teamSettingConnectionMonitoring.CMModifyTargetIPsButton, on);
        }

        private void TSArrow_Click(object sender, EventArgs e)
        {
            if (Height == TSHeader.Height)
            {
                Height = m_fullHeight;
                TSArrow.Image = Resources._076_up;
            }
            else
            {
                Height = TSHeader.Height;
                TSArrow.Image = Resources._078_down;
            }
        }

        private void TSArrow_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void TSArrow_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        private void InitializeComponent()
        {
            TSHeader = new Panel();
            TSArrow = new PictureBox();
            TSTitleLabel = new Label();
            TSBody = new Panel();
            TSList = new ListBox();
            TSValueBody = new Panel();
            CurrentValueLabel = new Label();
            TScomboBox = new ComboBox();
            TSnumUpDown = new NumericUpDown();
            TSTextBox = new TextBox();
            TSDefaultValueLabel = new Label();
            TSDefaultValue = new Label();
            TSUseDefault = new Button();
            teamSettingProbe = new TeamSettingProbe();
            teamSettingConnectionMonitoring = new TeamSettingConnectionMonitoring();
            ((ISupportInitialize)TSArrow).BeginInit();
            ((ISupportInitialize)TSnumUpDown).BeginInit();
            TSHeader.SuspendLayout();
            TSBody.SuspendLayout();
            TSValueBody.SuspendLayout();
            SuspendLayout();
            TSHeader.BackColor = Color.LightGray;
            TSHeader.Controls.Add(TSArrow);
            TSHeader.Controls.Add(TSTitleLabel);
            TSHeader.Dock = DockStyle.Top;
            TSHeader.Name = "TSHeader";
            TSHeader.Size = new Size(375, 34);
            TSArrow.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            TSArrow.Image = Resources._076_up;
            TSArrow.Location = new Point(349, 9);
            TSArrow.Name = "TSArrow";
            TSArrow.Size = new Size(20, 12);
            TSArrow.SizeMode = PictureBoxSizeMode.StretchImage;
            TSArrow.TabStop = false;
            TSArrow.Click += new EventHandler(TSArrow_Click);
            TSArrow.MouseEnter += new EventHandler(TSArrow_MouseEnter);
            TSArrow.MouseLeave += new EventHandler(TSArrow_MouseLeave);
            TSTitleLabel.AutoSize = true;
            TSTitleLabel.Font = new Font("Intel Clear", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            TSTitleLabel.Location = new Point(4, 4);
            TSTitleLabel.Name = "TSTitleLabel";
            TSTitleLabel.Text = "Team Settings";
            TSBody.Controls.Add(TSList);
            TSBody.Controls.Add(TSValueBody);
            TSBody.Dock = DockStyle.Fill;
            TSBody.Name = "TSBody";
            TSList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            TSList.BorderStyle = BorderStyle.FixedSingle;
            TSList.HorizontalScrollbar = true;
            TSList.IntegralHeight = false;
            TSList.Location = new Point(3, 5);
            TSList.Name = "TSList";
            TSList.Size = new Size(205, 290);
            TSList.Sorted = true;
            TSList.SelectedIndexChanged += new EventHandler(TSList_SelectedIndexChanged);
            TSValueBody.Controls.Add(teamSettingProbe);
            TSValueBody.Controls.Add(teamSettingConnectionMonitoring);
            TSValueBody.Controls.Add(CurrentValueLabel);
            TSValueBody.Controls.Add(TScomboBox);
            TSValueBody.Controls.Add(TSnumUpDown);
            TSValueBody.Controls.Add(TSTextBox);
            TSValueBody.Controls.Add(TSDefaultValueLabel);
            TSValueBody.Controls.Add(TSDefaultValue);
            TSValueBody.Controls.Add(TSUseDefault);
            TSValueBody.Location = new Point(212, 0);
            TSValueBody.Name = "TSValueBody";
            TSValueBody.Size = new Size(158, 298);
            CurrentValueLabel.AutoSize = true;
            CurrentValueLabel.Font = new Font("Intel Clear", 9.749999f, FontStyle.Regular, GraphicsUnit.Point, 0);
            CurrentValueLabel.Location = new Point(3, 6);
            CurrentValueLabel.Name = "CurrentValueLabel";
            CurrentValueLabel.Text = "Current Value:";
            TScomboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            TScomboBox.Location = new Point(5, 30);
            TScomboBox.Name = "TScomboBox";
            TScomboBox.Size = new Size(145, 27);
            TScomboBox.SelectedIndexChanged += new EventHandler(TScomboBox_SelectedIndexChanged);
            TSnumUpDown.Location = new Point(5, 30);
            TSnumUpDown.Name = "TSnumUpDown";
            TSnumUpDown.Size = new Size(145, 22);
            TSnumUpDown.ValueChanged += new EventHandler(TSnumUpDown_ValueChanged);
            TSTextBox.Location = new Point(5, 30);
            TSTextBox.Name = "TSTextBox";
            TSTextBox.Size = new Size(145, 22);
            TSTextBox.TextChanged += new EventHandler(TSTextBox_TextChanged);
            TSDefaultValueLabel.AutoSize = true;
            TSDefaultValueLabel.Font = new Font("Intel Clear", 9.749999f, FontStyle.Regular, GraphicsUnit.Point, 0);
            TSDefaultValueLabel.Location = new Point(3, 68);
            TSDefaultValueLabel.Name = "TSDefaultValueLabel";
            TSDefaultValueLabel.Text = "Default Value:";
            TSDefaultValue.AutoSize = true;
            TSDefaultValue.Location = new Point(9, 88);
            TSDefaultValue.Name = "TSDefaultValue";
            TSUseDefault.Cursor = Cursors.Hand;
            TSUseDefault.Location = new Point(5, 118);
            TSUseDefault.Name = "TSUseDefault";
            TSUseDefault.Size = new Size(145, 31);
            TSUseDefault.Text = "Use Default";
            TSUseDefault.UseVisualStyleBackColor = true;
            TSUseDefault.Click += new EventHandler(TSUseDefault_Click);
            teamSettingProbe.Location = new Point(0, 0);
            teamSettingProbe.Name = "teamSettingProbe";
            teamSettingProbe.Visible = false;
            teamSettingConnectionMonitoring.Location = new Point(0, 0);
            teamSettingConnectionMonitoring.Name = "teamSettingConnectionMonitoring";
            teamSettingConnectionMonitoring.Visible = false;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.WhiteSmoke;
            BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(TSBody);
            Controls.Add(TSHeader);
            Name = "TeamSettings";
            Size = new Size(375, 336);
            ((ISupportInitialize)TSArrow).EndInit();
            ((ISupportInitialize)TSnumUpDown).EndInit();
            TSHeader.ResumeLayout(false);
            TSHeader.PerformLayout();
            TSBody.ResumeLayout(false);
            TSValueBody.ResumeLayout(false);
            TSValueBody.PerformLayout();
            ResumeLayout(false);
        }
    }
}
