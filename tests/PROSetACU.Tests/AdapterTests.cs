/*
 * xUnit tests that drive the PROSet main form against the in-memory CIM host, one new form per
 * test from Harness.Start. A test either edits an instance and pushes it to the host through the
 * form's query object, or works the form's editors and buttons. It then pumps window messages
 * until the form reaches the expected state, and Pump fails the test after its timeout. Message
 * boxes are answered ahead of time with Harness.Answer, whose queue is consumed in the order the
 * boxes appear, and their texts are checked afterwards in Harness.Shown. Stored results are read
 * back with Harness.Fresh, so those assertions check what reached the host rather than the form's
 * own instance.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Management.Infrastructure;
using PACU;
using Xunit;

namespace PROSetACU.Tests
{
    public class AdapterTests
    {
        [Fact]
        public void StatusTimerShowsASpeedChangeOfTheHost()
        {
            // Start hides the previous test's form and clears the recorded boxes and queued
            // answers, so Shown counts in each test start at zero.
            var form = Harness.Start();
            {
                CimInstance adapter = form.m_SelectedMiniport;
                // Writing the property changes only this local instance; SetObject then stores it
                // on the host, where the status timer's next read finds the new speed.
                adapter.CimInstanceProperties["SpeedString"].Value = "1 Gbps";
                form.m_IntelNetQueryObject.SetObject(adapter);
                // The wait also requires TimerThreadCount to be back at zero, so no status timer
                // worker is still running when the test ends.
                Harness.Pump(() => form.AdapterInformation.SpeedValue.Text == "Speed: 1 Gbps" && form.TimerThreadCount == 0, 10000);
            }
        }

        [Fact]
        public void ApplyStoresAnIntegerSettingAndDiscardRestoresTheStoredValue()
        {
            var form = Harness.Start();
            {
                // SelectSetting returns the form's own instance of the setting; Fresh is used
                // below to see what the host holds.
                CimInstance buffers = Harness.SelectSetting(form, "Receive Buffers");
                form.adapterSettings.ASnumUpDown.Value = 1024;
                Assert.True(form.ApplyChanges.Enabled);
                form.ApplyChanges.PerformClick();
                // Apply finishes off the forms' thread, so the pump waits for three things
                // together: the host value, an emptied modified list and an idle form.
                Harness.Pump(() => (long)Harness.Value(Harness.Fresh(form, buffers), "RegistryValue") == 1024 && form.adapterSettings.m_ModifiedSettingList.Count == 0 && Harness.Idle(form));
                Assert.Equal(1024m, form.adapterSettings.ASnumUpDown.Value);

                form.adapterSettings.ASnumUpDown.Value = 2048;
                // The answer is queued before the click because the confirmation box is modal;
                // Harness's closer timer takes the next queued answer for each box it finds. A box
                // with no answer queued gets OK.
                Harness.Answer(DialogResult.Yes);
                form.DiscardChanges.PerformClick();
                // Discard brings back 1024, the value last applied, not the value the form first
                // loaded.
                Harness.Pump(() => form.adapterSettings.ASnumUpDown.Value == 1024m && Harness.Idle(form));
                Assert.Empty(form.adapterSettings.m_ModifiedSettingList);
            }
        }

        [Fact]
        public void HostMessagesStopAskAndInform()
        {
            var form = Harness.Start();
            {
                // A value outside the range is stopped and stays queued.
                CimInstance rate = Harness.SelectSetting(form, "Interrupt Moderation Rate");
                rate.CimInstanceProperties["RegistryValue"].Value = 70000L;
                // Writing RegistryValue directly skips the editor's own range limit, and the
                // reflective call queues the setting the way the editor does after a change.
                Harness.Call(form.adapterSettings, "UpdateModifedSettingList", "RegistryValue", 70000L);
                // Jumbo packets of 9014 bytes ask for a restart; Yes applies and asks for it.
                Harness.SelectSetting(form, "Jumbo Packet");
                form.adapterSettings.AScomboBox.SelectedItem = "9014 Bytes";
                // Data Center Bridging only informs.
                Harness.SelectSetting(form, "Data Center Bridging");
                form.adapterSettings.AScomboBox.SelectedItem = "Enabled";
                // The three queued settings are the rate, Jumbo Packet and Data Center Bridging.
                Assert.Equal(3, form.adapterSettings.m_ModifiedSettingList.Count);

                // One answer per box, in the order the boxes appear: OK to the range error, Yes to
                // the restart question, OK to the Data Center Bridging notice.
                Harness.Answer(DialogResult.OK, DialogResult.Yes, DialogResult.OK);
                form.ApplyChanges.PerformClick();
                Harness.Pump(() => Harness.Shown.Count == 3 && Harness.Idle(form));
                Assert.Contains("must be between 0 and 65535", Harness.Shown[0]);
                Assert.Contains("restart", Harness.Shown[1]);
                Assert.Contains("Data Center Bridging", Harness.Shown[2]);
                Assert.True(form.adapterSettings.m_bAdapterSettingsRebootRequired);
                // Only the refused rate is left in the modified list; the two accepted settings
                // were applied and removed.
                Assert.Equal("Interrupt Moderation Rate", (string)Harness.Value(form.adapterSettings.m_ModifiedSettingList.Single().ModifiedSetting, "DisplayName"));
                // The jumbo value is read from the form's setting list, which holds 9014 after the
                // apply.
                Assert.Equal(9014L, Harness.Value(form.m_AdapterSettingObjects.First(s => (string)Harness.Value(s, "RegistryKeyword") == "*JumboPacket"), "RegistryValue"));
            }
        }

        [Fact]
        public void QuestionAnsweredNoKeepsTheSettingUnapplied()
        {
            var form = Harness.Start();
            {
                Harness.SelectSetting(form, "Speed & Duplex");
                form.adapterSettings.AScomboBox.SelectedItem = "100 Mbps Full Duplex";
                // No to the question keeps the speed setting unapplied. Afterwards the reboot flag
                // stays clear and the host still holds the original value of 0.
                Harness.Answer(DialogResult.No);
                form.ApplyChanges.PerformClick();
                Harness.Pump(() => Harness.Shown.Count == 1 && Harness.Idle(form));
                Assert.False(form.adapterSettings.m_bAdapterSettingsRebootRequired);
                Assert.Equal(0L, Harness.Value(Harness.Fresh(form, form.adapterSettings.m_ModifiedSettingList.Single().OriginalSetting), "RegistryValue"));
            }
        }

        [Fact]
        public void SettingDependenciesLockTheirEditors()
        {
            var form = Harness.Start();
            {
                Harness.SelectSetting(form, "Virtual Functions");
                // Virtual Functions stays locked until SR-IOV is enabled.
                Assert.False(form.adapterSettings.ASnumUpDown.Enabled);
                Harness.SelectSetting(form, "SR-IOV");
                Assert.True(form.adapterSettings.AScomboBox.Enabled);
                form.adapterSettings.AScomboBox.SelectedItem = "Enabled";
                Harness.SelectSetting(form, "Virtual Functions");
                Assert.True(form.adapterSettings.ASnumUpDown.Enabled);
                // The pair shares a pool: more virtual functions leave fewer queues.
                form.adapterSettings.ASnumUpDown.Value = 10;
                // No apply has happened yet, so the 22 is read from the form's own VMQueues
                // instance; the editor change alone updates the paired setting.
                Assert.Equal(22L, Harness.Value(form.m_AdapterSettingObjects.First(s => (string)Harness.Value(s, "RegistryKeyword") == "VMQueues"), "RegistryValue"));

                Harness.SelectSetting(form, "Virtual Machine Queues");
                // Turning the queues off locks the SR-IOV editor.
                form.adapterSettings.AScomboBox.SelectedItem = "Disabled";
                Harness.SelectSetting(form, "SR-IOV");
                Assert.False(form.adapterSettings.AScomboBox.Enabled);

                Harness.SelectSetting(form, "Data Center Bridging");
                // Enabling Data Center Bridging locks the Flow Control editor.
                form.adapterSettings.AScomboBox.SelectedItem = "Enabled";
                Harness.SelectSetting(form, "Flow Control");
                Assert.False(form.adapterSettings.AScomboBox.Enabled);

                Harness.SelectSetting(form, "Low Latency Interrupts");
                // With the interrupts disabled, the port editor's Add button is locked.
                form.adapterSettings.AScomboBox.SelectedItem = "Disabled";
                Harness.SelectSetting(form, "Low Latency Interrupts Ports");
                Assert.False(Harness.Field<Control>(form.adapterSettings, "LLIPortAdd").Enabled);
            }
        }

        [Fact]
        public void LowLatencyPortsAreAddedRemovedAndLimited()
        {
            var form = Harness.Start();
            {
                CimInstance ports = Harness.SelectSetting(form, "Low Latency Interrupts Ports");
                Assert.True(Harness.Field<Label>(form.adapterSettings, "CurrentValueLabel").Visible == false);
                var list = Harness.Field<Common.CheckListView>(form.adapterSettings, "checkListView");
                var number = Harness.Field<NumericUpDown>(form.adapterSettings, "LLINumUpDown");
                // The two stored ports include 80, which is why adding 80 below is refused as a
                // duplicate.
                Assert.Equal(2, list.Items.Count);

                number.Value = 80;
                Harness.Call(form.adapterSettings, "LLIPortAdd_Click", null, EventArgs.Empty);
                Assert.Equal("The port number already exists.", Harness.Shown.Last());
                // Worked count: 2 ports plus 1000 to 1005 make 8, so the seventh try, 1006, is
                // refused with the limit message and the list stays at 8.
                for (int port = 1000; port < 1007; port++)
                {
                    number.Value = port;
                    Harness.Call(form.adapterSettings, "LLIPortAdd_Click", null, EventArgs.Empty);
                }
                Assert.Equal(8, list.Items.Count);
                Assert.Equal("No more than 8 port numbers are allowed.", Harness.Shown.Last());

                // Checking the first item and pressing Remove deletes port 80. The array read from
                // the form's own instance no longer holds it, even though nothing was applied.
                list.Items[0].Checked = true;
                Harness.Call(form.adapterSettings, "LLIPortRemoveButton_Click", null, EventArgs.Empty);
                Assert.Equal(7, list.Items.Count);
                Assert.DoesNotContain("80", (string[])Harness.Value(ports, "RegistryValue"));

                Harness.SelectSetting(form, "Jumbo Packet");
                Assert.True(Harness.Field<Label>(form.adapterSettings, "CurrentValueLabel").Visible);
            }
        }

        [Fact]
        public void SwitchingAdaptersWithUnappliedChangesAsksFirst()
        {
            var form = Harness.Start();
            {
                Harness.SelectSetting(form, "Receive Buffers");
                form.adapterSettings.ASnumUpDown.Value = 1024;
                Harness.Answer(DialogResult.No);
                // SelectedNode is set directly rather than through Harness.Select, because Select
                // would wait for a name label that, after a No, never changes.
                form.MiniportTreeView.SelectedNode = form.MiniportTreeView.Nodes["Ethernet Adapter 2"];
                Harness.Pump(() => Harness.Shown.Count == 1);
                // After the No, the tree returns to adapter 1 and the unapplied change is kept.
                Assert.Equal("Ethernet Adapter 1", form.MiniportTreeView.SelectedNode.Text);
                Assert.Single(form.adapterSettings.m_ModifiedSettingList);

                Harness.Answer(DialogResult.Yes);
                // With Yes, the switch goes ahead and the unapplied changes are dropped.
                Harness.Select(form, "Ethernet Adapter 2");
                Assert.Empty(form.adapterSettings.m_ModifiedSettingList);
            }
        }

        [Fact]
        public void RefreshWithUnappliedChangesAsksThenReloadsTheSelectedAdapter()
        {
            var form = Harness.Start();
            {
                Harness.Select(form, "Ethernet Adapter 2");
                // The node is kept so the pump can tell that the refresh rebuilt the tree: it
                // waits for a different node object carrying the same text.
                TreeNode before = form.MiniportTreeView.SelectedNode;
                CimInstance buffers = Harness.SelectSetting(form, "Receive Buffers");
                form.adapterSettings.ASnumUpDown.Value = 1024;
                Assert.True(form.ApplyChanges.Enabled);

                Harness.Answer(DialogResult.Yes);
                // The refresh handler is private, so it is invoked by reflection.
                Harness.Call(form, "AdapterRefresh_Click", null, EventArgs.Empty);
                Harness.Pump(() => form.MiniportTreeView.SelectedNode != null && form.MiniportTreeView.SelectedNode != before && Harness.Idle(form));
                Assert.Contains("will be lost", Harness.Shown.Single());
                Assert.Equal("Ethernet Adapter 2", form.MiniportTreeView.SelectedNode.Text);
                Assert.Equal("Ethernet Adapter 2", form.MiniportNameLabel.Text);
                Assert.Empty(form.adapterSettings.m_ModifiedSettingList);
                Assert.False(form.ApplyChanges.Enabled);
                object stored = Harness.Value(Harness.Fresh(form, buffers), "RegistryValue");
                // The host never received 1024, and the reloaded form instance matches the host's
                // value, so the refresh discarded the edit.
                Assert.NotEqual(1024L, stored);
                Assert.Equal(stored, Harness.Value(form.m_AdapterSettingObjects.First(s => (string)Harness.Value(s, "DisplayName") == "Receive Buffers"), "RegistryValue"));
            }
        }

        [Fact]
        public void DiagnosticsRunTheAdaptersTestsAndShowTheirResults()
        {
            var form = Harness.Start();
            {
                Assert.True(form.diags.HWTestButton.Enabled && form.diags.CableTestsButton.Enabled && form.diags.ConnectionTestsButton.Enabled);
                form.diags.HWTestButton.PerformClick();
                // The pump waits for the EEPROM result, and the hardware line is checked only
                // after that.
                Harness.Pump(() => Regex.IsMatch(form.diags.DiagResultTextBox.Text, @"EEPROM Test\s*:\s*Passed") && Harness.Idle(form));
                Assert.Matches(@"Hardware Test\s*:\s*Passed", form.diags.DiagResultTextBox.Text);

                Harness.Select(form, "Ethernet Adapter 2");
                // Cable tests are not offered for adapter 2.
                Assert.False(form.diags.CableTestsButton.Enabled);
                CimInstance adapter = form.m_SelectedMiniport;
                // A speed of 0 is pushed to the host so that the connection test finds no link.
                adapter.CimInstanceProperties["Speed"].Value = 0UL;
                form.m_IntelNetQueryObject.SetObject(adapter);
                form.diags.ConnectionTestsButton.PerformClick();
                Harness.Pump(() => Regex.IsMatch(form.diags.DiagResultTextBox.Text, @"Connection Test\s*:\s*Failed") && Harness.Idle(form));
                Assert.Contains("No link was detected", form.diags.DiagResultTextBox.Text);
            }
        }

        [Fact]
        public void IdentifyAdapterBlinksAndStops()
        {
            var form = Harness.Start();
            {
                var identify = new IdentifyAdapter(form);
                // The dialog is created and shown directly, and added to Harness.Dialogs so it is
                // kept alive like dialogs opened through Harness.Modal.
                Harness.Dialogs.Add(identify);
                identify.Show();
                Button blink = Harness.Field<Button>(identify, "IABlinkButton");
                blink.PerformClick();
                // The host shows 600 blink seconds while blinking and 0 once stopped; the property
                // is a ushort, hence the casts.
                Harness.Pump(() => blink.Text == "Stop Blinking" && (ushort)Harness.Value(Harness.Fresh(form, form.m_SelectedMiniport), "BlinkSeconds") == 600);
                blink.PerformClick();
                Harness.Pump(() => blink.Text == "Start Blinking" && (ushort)Harness.Value(Harness.Fresh(form, form.m_SelectedMiniport), "BlinkSeconds") == 0);

                // In low power the blink is refused.
                CimInstance lowPower = new CimInstance("IANet_AdapterSettingEnum", "root\\intelncs2");
                // Only the three key properties are filled; Fresh then fetches the whole instance
                // from the host before CurrentValue is changed and written back through the
                // session.
                lowPower.CimInstanceProperties.Add(CimProperty.Create("Caption", "LowPowerState", CimFlags.Key));
                lowPower.CimInstanceProperties.Add(CimProperty.Create("ParentId", Harness.Value(form.m_SelectedMiniport, "DeviceID"), CimFlags.Key));
                lowPower.CimInstanceProperties.Add(CimProperty.Create("ParentType", "NIC", CimFlags.Key));
                lowPower = Harness.Fresh(form, lowPower);
                lowPower.CimInstanceProperties["CurrentValue"].Value = 1L;
                form.m_IntelNetQueryObject.Session.ModifyInstance("root\\intelncs2", lowPower, null);
                blink.PerformClick();
                Harness.Pump(() => Harness.ShownOn.Count > 0 && Harness.Shown.Any(t => t.Contains("low power mode")));
                // Every box, including the low-power refusal, must have been shown on the test's
                // thread, which is also the forms' thread.
                Harness.ShownOnThisThread();
                // The refused blink leaves the host's blink seconds at 0.
                Assert.Equal((ushort)0, Harness.Value(Harness.Fresh(form, form.m_SelectedMiniport), "BlinkSeconds"));
            }
        }

        [Fact]
        public void DisabledAndRecoveringAdaptersShowTheErrorPanel()
        {
            var form = Harness.Start();
            {
                form.MiniportTreeView.SelectedNode = form.MiniportTreeView.Nodes["Ethernet Adapter 3"];
                // Adapter 3 is loaded disabled: the error panel replaces the tabs and the node
                // text gains a "(Disabled)" suffix.
                Harness.Pump(() => form.ErrorAdapter.Visible);
                Assert.Equal("Adapter Disabled", form.ErrorAdapter.ErrorAdapterLabel.Text);
                Assert.False(form.TabsPanel.Visible);
                Assert.Equal("Ethernet Adapter 3 (Disabled)", form.MiniportTreeView.SelectedNode.Text);

                CimInstance adapter = form.m_AdapterObjects.First(a => (string)Harness.Value(a, "Name") == "Ethernet Adapter 2");
                // StateBitmask is set to 1 and pushed to the host before adapter 2 is selected;
                // the test expects that to show recovery mode in both the panel and the node text.
                adapter.CimInstanceProperties["StateBitmask"].Value = 1u;
                form.m_IntelNetQueryObject.SetObject(adapter);
                form.MiniportTreeView.SelectedNode = form.MiniportTreeView.Nodes["Ethernet Adapter 2"];
                Harness.Pump(() => form.ErrorAdapter.ErrorAdapterLabel.Text == "Recovery Mode Detected" && form.ErrorAdapter.Visible);
                Assert.Equal("Ethernet Adapter 2 (Recovery Mode)", form.MiniportTreeView.SelectedNode.Text);
            }
        }
    }
}
