/*
 * Drives the team settings panel of the main form on a team of adapters 1 and 2. Picking a display
 * name in TSList brings up the matching editor: a combo box, numeric box or text box, or the
 * composite probe or connection monitoring editor. Each edit is queued in m_ModifiedSettingList
 * and enables Apply. After Apply the tests read the stored RegistryValue back through the query
 * object, so they check what was written, not what the controls show.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Management.Infrastructure;
using PACU;
using Xunit;

namespace PROSetACU.Tests
{
    public class TeamSettingsTests
    {
        /// <summary>
        /// Every test starts from the same team, "Team A", so Stored can find it by name.
        /// </summary>
        private static PROSet StartWithTeam()
        {
            PROSet form = Harness.Start();
            Harness.MakeTeam(form, "Team A", "Ethernet Adapter 1", "Ethernet Adapter 2");
            return form;
        }

        private static CimInstance Stored(PROSet form, string keyword)
        {
            // Single fails unless exactly one team has the name and exactly one of its settings
            // has the keyword.
            CimInstance team = form.m_IntelNetQueryObject.GetTeamObjects(true, null, new[] { "Team A" }).Single();
            return form.m_IntelNetQueryObject.GetTeamSettings(team, keyword).Single();
        }

        private static void Pick(PROSet form, string displayName)
        {
            form.teamSettings.TSList.SelectedItem = displayName;
            // Pending window messages are processed after the selection so the panel has settled
            // before the test reads or edits its controls.
            Application.DoEvents();
        }

        private static void Apply(PROSet form)
        {
            form.ApplyChanges.PerformClick();
            // Apply counts as done only when the queue is empty, Apply is disabled again and the
            // form is idle; waiting on fewer of these could let the next assertion read old
            // values.
            Harness.Pump(() => form.teamSettings.m_ModifiedSettingList.Count == 0 && !form.ApplyChanges.Enabled && Harness.Idle(form));
        }

        [Fact]
        public void PanelListsTheTeamsSettingsWithoutTheEditorsSubSettings()
        {
            var form = StartWithTeam();
            {
                string[] listed = form.teamSettings.TSList.Items.Cast<string>().ToArray();
                Assert.Equal(new[] { "Activation Delay", "Check Time", "Connection Monitoring", "Probes", "Receive Load Balancing", "Team Description" }, listed);
                // Six rows stand for eleven settings: the keywords read back in this file are four
                // plain ones plus three for probes and four for connection monitoring, and each
                // composite editor takes a single row.
                Assert.Equal(11, form.teamSettings.m_TeamSettings.Length);
                Pick(form, "Activation Delay");
                Assert.True(form.teamSettings.TScomboBox.Visible);
                // Both the current value and the default read Off.
                Assert.Equal("Off", form.teamSettings.TScomboBox.Text);
                Assert.Equal("Off", Harness.Field<Label>(form.teamSettings, "TSDefaultValue").Text);
            }
        }

        [Fact]
        public void EnumIntegerAndStringSettingsApplyAndDiscard()
        {
            var form = StartWithTeam();
            {
                Pick(form, "Activation Delay");
                form.teamSettings.TScomboBox.SelectedItem = "30 Seconds";
                Pick(form, "Check Time");
                form.teamSettings.TSnumUpDown.Value = 2000;
                Pick(form, "Team Description");
                form.teamSettings.TSTextBox.Text = "Rack 4";
                // Three kinds of editor, one edit each, give one queued entry per setting.
                Assert.Equal(3, form.teamSettings.m_ModifiedSettingList.Count);
                Apply(form);
                Assert.Equal(30L, Harness.Value(Stored(form, "ActivationDelay"), "RegistryValue"));
                Assert.Equal(2000L, Harness.Value(Stored(form, "CheckTime"), "RegistryValue"));
                Assert.Equal("Rack 4", Harness.Value(Stored(form, "TeamDescription"), "RegistryValue"));
                Assert.Equal("Rack 4", form.teamSettings.TSTextBox.Text);

                Pick(form, "Check Time");
                form.teamSettings.TSnumUpDown.Value = 3000;
                // The discard asks for confirmation, so the answer is given before the click; Yes
                // lets it go ahead.
                Harness.Answer(DialogResult.Yes);
                form.DiscardChanges.PerformClick();
                // The box returns to the applied 2000, not to its value before that apply, and the
                // queue is emptied.
                Harness.Pump(() => form.teamSettings.TSnumUpDown.Value == 2000 && Harness.Idle(form));
                Assert.Empty(form.teamSettings.m_ModifiedSettingList);
            }
        }

        [Fact]
        public void AnEditBackToTheOriginalValueLeavesTheQueue()
        {
            var form = StartWithTeam();
            {
                Pick(form, "Receive Load Balancing");
                form.teamSettings.TScomboBox.SelectedItem = "Disabled";
                Assert.Single(form.teamSettings.m_ModifiedSettingList);
                Assert.True(form.ApplyChanges.Enabled);
                form.teamSettings.TScomboBox.SelectedItem = "Enabled";
                // Going back to the original value drops the queued entry instead of queuing a
                // second one, and with the queue empty Apply is disabled.
                Assert.Empty(form.teamSettings.m_ModifiedSettingList);
                Assert.False(form.ApplyChanges.Enabled);
            }
        }

        [Fact]
        public void ProbesSwitchOffPickATypeAndRetries()
        {
            var form = StartWithTeam();
            {
                Pick(form, "Probes");
                TeamSettingProbe probe = form.teamSettings.teamSettingProbe;
                Assert.True(probe.Visible);
                // The three choices are sorted so the check does not depend on their order in the
                // box.
                Assert.Equal(new[] { "Broadcast Probes", "Disabled", "Multicast Probes" }, probe.ProbesCombobox.Items.Cast<string>().OrderBy(i => i));
                Assert.Equal("Broadcast Probes", probe.ProbesCombobox.Text);
                Assert.True(probe.ProbesOptionsGroupBox.Enabled);

                probe.ProbesCombobox.SelectedItem = "Disabled";
                Assert.False(probe.ProbesOptionsGroupBox.Enabled);
                probe.ProbesCombobox.SelectedItem = "Multicast Probes";
                Assert.True(probe.ProbesOptionsGroupBox.Enabled);
                probe.ProbesNumericUpDown.Value = 9;
                Apply(form);
                // One editor writes three settings: the multicast choice is stored as packet type
                // 2, probes as enabled and the retry count as 9.
                Assert.Equal(2L, Harness.Value(Stored(form, "ProbePacketType"), "RegistryValue"));
                Assert.Equal(1L, Harness.Value(Stored(form, "ProbesEnabled"), "RegistryValue"));
                Assert.Equal(9L, Harness.Value(Stored(form, "MaxNumProbeRetry"), "RegistryValue"));

                Pick(form, "Probes");
                // The default button resets the type to broadcast and the retries to 5; with
                // probes then disabled, ProbesEnabled becomes 0 while 5 is still written as the
                // retry count.
                probe.ProbesUseDefaultButton.PerformClick();
                Assert.Equal("Broadcast Probes", probe.ProbesCombobox.Text);
                Assert.Equal(5m, probe.ProbesNumericUpDown.Value);
                probe.ProbesCombobox.SelectedItem = "Disabled";
                Apply(form);
                Assert.Equal(0L, Harness.Value(Stored(form, "ProbesEnabled"), "RegistryValue"));
                Assert.Equal(5L, Harness.Value(Stored(form, "MaxNumProbeRetry"), "RegistryValue"));
            }
        }

        [Fact]
        public void ConnectionMonitoringTakesAnIntervalAndTargetAddresses()
        {
            var form = StartWithTeam();
            {
                Pick(form, "Connection Monitoring");
                TeamSettingConnectionMonitoring monitoring = form.teamSettings.teamSettingConnectionMonitoring;
                Assert.Equal("Disabled", monitoring.CMCombobox.Text);
                // The target address button stays disabled while monitoring is disabled.
                Assert.False(monitoring.CMModifyTargetIPsButton.Enabled);
                monitoring.CMCombobox.SelectedItem = "Enabled";
                Assert.True(monitoring.CMModifyTargetIPsButton.Enabled);
                monitoring.CMNumericUpDown.Value = 2500;

                // The dialog runs modally, and the lambda works inside it while it is open.
                Harness.Modal<ModifyTargetIPs>(() => monitoring.CMModifyTargetIPsButton.PerformClick(), dialog =>
                {
                    // The team already has one target address, shown in the second column.
                    Assert.Equal("192.0.2.10", dialog.TargetIPAddressCheckListView.Items[0].SubItems[1].Text);
                    foreach (string address in new[] { "192.0.2.10", "192.0.2.20", "192.0.2.30" })
                    {
                        dialog.IPTextbox.Text = address;
                        Harness.Call(dialog, "AddNewTargetIPAddress_Click", null, EventArgs.Empty);
                    }
                    Assert.Equal("The IP address already exists.", Harness.Shown.Single());
                    // Worked: one existing address plus three attempts, one of them a duplicate,
                    // leaves three rows and a single message.
                    Assert.Equal(3, dialog.TargetIPAddressCheckListView.Items.Count);
                    dialog.TargetIPAddressCheckListView.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == "192.0.2.30").Checked = false;
                    Harness.Call(dialog, "CloseButton_Click", null, EventArgs.Empty);
                });
                // Only checked addresses reach the panel's list; the unchecked one is kept apart.
                Assert.Equal(new[] { "192.0.2.10", "192.0.2.20" }, monitoring.CMListbox.Items.Cast<string>());
                Apply(form);
                Assert.Equal(1L, Harness.Value(Stored(form, "ConnMonEnabled"), "RegistryValue"));
                Assert.Equal(2500L, Harness.Value(Stored(form, "ConnMonInterval"), "RegistryValue"));
                // Checked addresses are stored in ConnMonClients and unchecked ones in
                // ConnMonClientsDisabled.
                Assert.Equal(new[] { "192.0.2.10", "192.0.2.20" }, Harness.Value(Stored(form, "ConnMonClients"), "RegistryValue"));
                Assert.Equal(new[] { "192.0.2.30" }, Harness.Value(Stored(form, "ConnMonClientsDisabled"), "RegistryValue"));
            }
        }
    }
}
