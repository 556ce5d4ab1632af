/*
 * Drives team creation and membership through the main form: the create team wizard, the team
 * information panel, the modify members dialog, a member's teaming tab and the remove buttons,
 * plus a few query helpers called on their own. A change starts with a click. The test then waits
 * with Harness.Pump until the tree and the stored team objects agree and the form is idle, and
 * reads the team back by name through the query object. Questions the form asks are answered
 * before the click with Harness.Answer, and the texts the form has shown are checked through
 * Harness.Shown.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Management.Infrastructure;
using PACU;
using Xunit;

namespace PROSetACU.Tests
{
    public class TeamTests
    {
        private static CimInstance Team(PROSet form, string name)
        {
            // SingleOrDefault gives null when no team has the name, which the tests use to wait
            // for a rename and to prove a team is gone.
            return form.m_IntelNetQueryObject.GetTeamObjects(true, null, new[] { name }).SingleOrDefault();
        }

        [Fact]
        public void WizardRefusesABlankNameThenCreatesTheTeam()
        {
            var form = Harness.Start();
            {
                Harness.OpenTeamingTab(form);
                Harness.Modal<TeamWizard>(() => form.teaming.CreateTeamButton.PerformClick(), wizard =>
                {
                    var members = wizard.WizardStep1Panel.MemberAdaptersCheckListView;
                    // Adapter 1, selected at start, is already checked when the wizard opens.
                    Assert.True(members.Items[0].Checked);
                    members.Items[1].Checked = true;
                    wizard.NextButton.PerformClick();
                    Assert.True(wizard.WizardStep2Panel.Visible);
                    // A name made only of a space counts as empty: a message is shown and the
                    // wizard stays on step 2.
                    wizard.WizardStep2Panel.TeamNameTextbox.Text = " ";
                    wizard.NextButton.PerformClick();
                    Assert.Equal("The team name cannot be empty.", Harness.Shown.Last());
                    Assert.True(wizard.WizardStep2Panel.Visible);
                    wizard.WizardStep2Panel.TeamNameTextbox.Text = "Team A";
                    wizard.NextButton.PerformClick();
                    Assert.True(wizard.WizardStep3Panel.Visible);
                    // A refused priority leaves the wizard usable.
                    wizard.WizardStep3Panel.SecondaryAdapterCombobox.SelectedItem = "Ethernet Adapter 1";
                    wizard.NextButton.PerformClick();
                    Assert.Contains("Priority: Primary must be set", Harness.Shown.Last());
                    Assert.True(wizard.Enabled);
                    // A name blanked on the way back to step 1 is checked again on the way forward.
                    Harness.Field<Button>(wizard, "BackButton").PerformClick();
                    wizard.WizardStep2Panel.TeamNameTextbox.Text = " ";
                    Harness.Field<Button>(wizard, "BackButton").PerformClick();
                    wizard.NextButton.PerformClick();
                    // The first Next returns to step 2 and the second is refused; worked, the
                    // three messages are the blank name, the missing primary and the blank name
                    // again.
                    wizard.NextButton.PerformClick();
                    Assert.Equal(3, Harness.Shown.Count);
                    Assert.True(wizard.WizardStep2Panel.Visible);
                    wizard.WizardStep2Panel.TeamNameTextbox.Text = "Team A";
                    wizard.NextButton.PerformClick();
                    // With a primary set, this Next finishes the wizard, and the wait below runs
                    // on the form.
                    wizard.WizardStep3Panel.PrimaryAdapterCombobox.SelectedItem = "Ethernet Adapter 2";
                    wizard.NextButton.PerformClick();
                });
                Harness.Pump(() => form.MiniportNameLabel.Text == "Team A" && form.TeamInfo.Visible && Harness.Idle(form));
                TreeNode team = form.MiniportTreeView.SelectedNode;
                Assert.Equal("Team A", team.Text);
                // Members are sorted before comparing, so their order in the tree does not matter.
                Assert.Equal(new[] { "Ethernet Adapter 1", "Ethernet Adapter 2" }, team.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(n => n));
                Assert.Equal("Ethernet Adapter 2", Harness.Value(Team(form, "Team A"), "PrimaryAdapter"));
                // Selecting a team shows the members, settings and VLAN panels together.
                Assert.True(form.teamMembers.Visible && form.teamSettings.Visible && form.VLANs.Visible);
                Assert.Equal(2, form.teamMembers.TeamMembersListView.Items.Count);
            }
        }

        [Fact]
        public void TeamInformationRenamesChangesModeAndPriorityOrDiscards()
        {
            var form = Harness.Start();
            {
                Harness.MakeTeam(form, "Team A", "Ethernet Adapter 1", "Ethernet Adapter 2");
                // The team information controls are private and are reached by field name.
                var name = Harness.Field<TextBox>(form.TeamInfo, "TeamNameTextbox");
                var mode = Harness.Field<ComboBox>(form.TeamInfo, "TeamTypeCombobox");
                var primary = Harness.Field<ComboBox>(form.TeamInfo, "PrimaryAdapterCombobox");
                name.Text = "Team B";
                mode.SelectedItem = "Adaptive Load Balancing";
                primary.SelectedItem = "Ethernet Adapter 1";
                // Any of these three edits enables Apply.
                Assert.True(form.ApplyChanges.Enabled);
                Harness.Answer(DialogResult.Yes);
                form.DiscardChanges.PerformClick();
                // Discard restores the name, the mode the team was created with and an empty
                // primary choice.
                Harness.Pump(() => name.Text == "Team A" && Harness.Idle(form));
                Assert.Equal("Adapter Fault Tolerance", mode.Text);
                Assert.Equal("None Selected", primary.Text);

                name.Text = "Team B";
                mode.SelectedItem = "Adaptive Load Balancing";
                primary.SelectedItem = "Ethernet Adapter 1";
                form.ApplyChanges.PerformClick();
                // The wait needs both the renamed team in the store and the tree selection
                // following the new name.
                Harness.Pump(() => Team(form, "Team B") != null && form.MiniportTreeView.SelectedNode.Text == "Team B" && Harness.Idle(form));
                CimInstance team = Team(form, "Team B");
                // Adaptive Load Balancing is stored as TeamingMode 1.
                Assert.Equal(1u, Harness.Value(team, "TeamingMode"));
                Assert.Equal("Ethernet Adapter 1", Harness.Value(team, "PrimaryAdapter"));
            }
        }

        [Fact]
        public void ModifyMembersAddsAndRemovesMembers()
        {
            var form = Harness.Start();
            {
                Harness.MakeTeam(form, "Team A", "Ethernet Adapter 1");
                // The click handler is private, so it is called by name with a null sender and
                // empty arguments.
                Harness.Modal<ModifyMembers>(() => Harness.Call(form.teamMembers, "ModifyMembersButton_Click", null, EventArgs.Empty), dialog =>
                {
                    dialog.ModifyMembersCheckListView.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == "Ethernet Adapter 2").Checked = true;
                    // ApplyChanges is called directly instead of through the dialog's button.
                    dialog.ApplyChanges();
                });
                Harness.Pump(() => ((string[])Harness.Value(Team(form, "Team A"), "TeamMembers")).Length == 2 && Harness.Idle(form));

                Harness.Modal<ModifyMembers>(() => Harness.Call(form.teamMembers, "ModifyMembersButton_Click", null, EventArgs.Empty), dialog =>
                {
                    // Items are found here by their key, the adapter name, where the first edit
                    // searched the second column.
                    dialog.ModifyMembersCheckListView.Items["Ethernet Adapter 1"].Checked = false;
                    dialog.ApplyChanges();
                });
                Harness.Pump(() => ((string[])Harness.Value(Team(form, "Team A"), "TeamMembers")).SequenceEqual(new[] { "Ethernet Adapter 2" }) && Harness.Idle(form));
                // Fresh reads the adapter again; only the lowest bit of ExtendedStatus is kept,
                // and it must be clear once the adapter has left the team.
                Assert.Equal(0UL, (ulong)Harness.Value(Harness.Fresh(form, form.m_AdapterObjects.First(a => (string)Harness.Value(a, "Name") == "Ethernet Adapter 1")), "ExtendedStatus") & 1);
            }
        }

        private static CimInstance Adapter(PROSet form, string name)
        {
            // Adapters come from the form's own list; First fails if no adapter has the name.
            return form.m_AdapterObjects.First(a => (string)Harness.Value(a, "Name") == name);
        }

        private static ComboBox Combo(PROSet form, string name)
        {
            return Harness.Field<ComboBox>(form.teaming, name);
        }

        private static void ApplyAndWait(PROSet form, Func<bool> until)
        {
            form.ApplyChanges.PerformClick();
            // The caller's condition is checked together with the idle state, so a half-applied
            // change does not pass.
            Harness.Pump(() => until() && Harness.Idle(form));
        }

        [Fact]
        public void TeamingPanelAddsAnAdapterWhoseVlansAreDroppedOnNo()
        {
            var form = Harness.Start();
            {
                // Adapter 2 stays outside any team, so its team choice reads Unteamed.
                Harness.MakeTeam(form, "Team A", "Ethernet Adapter 1");
                Harness.Select(form, "Ethernet Adapter 2");
                Harness.OpenTeamingTab(form);
                Assert.Equal("Unteamed", Combo(form, "TeamCombobox").Text);
                Combo(form, "TeamCombobox").SelectedItem = "Team A";
                // Answering No to the VLAN question drops the joining adapter's VLANs: none are
                // left afterwards and the adapter no longer sits at the top level of the tree.
                Harness.Answer(DialogResult.No);
                ApplyAndWait(form, () => form.MiniportTreeView.Nodes["Team A"].Nodes.Count == 2);
                Assert.Contains("has VLANs", Harness.Shown.Single());
                Assert.Empty(form.m_IntelNetQueryObject.GetVlans(null, null));
                Assert.Null(form.MiniportTreeView.Nodes["Ethernet Adapter 2"]);
            }
        }

        [Fact]
        public void VlansOfAJoiningAdapterAreKeptOnYes()
        {
            var form = Harness.Start();
            {
                Harness.MakeTeam(form, "Team A", "Ethernet Adapter 1");
                Harness.Modal<ModifyMembers>(() => Harness.Call(form.teamMembers, "ModifyMembersButton_Click", null, EventArgs.Empty), dialog =>
                {
                    dialog.ModifyMembersCheckListView.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == "Ethernet Adapter 2").Checked = true;
                    // Yes is given before the button click, and the wait lasts until the dialog
                    // has closed.
                    Harness.Answer(DialogResult.Yes);
                    Harness.Field<Button>(dialog, "ApplyChangesButton").PerformClick();
                    Harness.Pump(() => dialog.IsDisposed || !dialog.Visible);
                });
                Harness.Pump(() => Harness.Shown.Count == 1 && Harness.Idle(form));
                Harness.ShownOnThisThread();
                // The only VLAN left now has the team as its parent, so it moved with the adapter.
                Assert.Equal(Harness.Value(Team(form, "Team A"), "Name"), Harness.Value(form.m_IntelNetQueryObject.GetVlans(null, null).Single(), "ParentId"));
            }
        }

        [Fact]
        public void TeamingPanelMovesAMemberSetsItsPriorityAndTakesItOut()
        {
            var form = Harness.Start();
            {
                Harness.MakeTeam(form, "Team B", "Ethernet Adapter 2");
                // Team A holds adapters 1 and 3, Team B only adapter 2.
                Harness.MakeTeam(form, "Team A", "Ethernet Adapter 1", "Ethernet Adapter 3");
                Harness.Select(form, "Ethernet Adapter 1");
                Harness.OpenTeamingTab(form);
                Combo(form, "PriorityCombobox").SelectedItem = "Primary";
                ApplyAndWait(form, () => (string)Harness.Value(Team(form, "Team A"), "PrimaryAdapter") == "Ethernet Adapter 1");

                // Moved with its role kept, the adapter takes that role on the new team.
                Harness.Select(form, "Team A");
                Harness.Select(form, "Ethernet Adapter 1");
                Harness.OpenTeamingTab(form);
                Combo(form, "TeamCombobox").SelectedItem = "Team B";
                // The move is done only when Team B has two members and adapter 1 is its primary.
                ApplyAndWait(form, () => form.MiniportTreeView.Nodes["Team B"].Nodes.Count == 2 && (string)Harness.Value(Team(form, "Team B"), "PrimaryAdapter") == "Ethernet Adapter 1");
                Assert.Equal(new[] { "Ethernet Adapter 3" }, Harness.Value(Team(form, "Team A"), "TeamMembers"));

                Harness.Answer(DialogResult.Yes);
                // After the confirmation the adapter returns to the top level of the tree, Team B
                // keeps adapter 2 and the tree is enabled again.
                form.RemoveFromTeamButton.PerformClick();
                Harness.Pump(() => form.MiniportTreeView.Nodes["Ethernet Adapter 1"] != null && Harness.Idle(form));
                Assert.Equal(new[] { "Ethernet Adapter 2" }, Harness.Value(Team(form, "Team B"), "TeamMembers"));
                Assert.True(form.MiniportTreeView.Enabled);
            }
        }

        [Fact]
        public void UnteamedSelectionAppliesAdapterSettingsWithoutATeam()
        {
            var form = Harness.Start();
            {
                Harness.MakeTeam(form, "Team A", "Ethernet Adapter 2");
                Harness.Select(form, "Ethernet Adapter 1");
                Harness.OpenTeamingTab(form);
                // The teaming tab is opened first, then the adapter tab is chosen through its
                // private click handler.
                Harness.Call(form, "AdapterTab_Click", null, EventArgs.Empty);
                CimInstance buffers = Harness.SelectSetting(form, "Receive Buffers");
                form.adapterSettings.ASnumUpDown.Value = 1024;
                // Fresh reads the setting again, so the wait ends only once 1024 is stored.
                ApplyAndWait(form, () => (long)Harness.Value(Harness.Fresh(form, buffers), "RegistryValue") == 1024);
            }
        }

        [Fact]
        public void RemovingTheLastMemberOrTheTeamRemovesTheTeam()
        {
            var form = Harness.Start();
            {
                Harness.MakeTeam(form, "Team A", "Ethernet Adapter 1");
                Harness.Select(form, "Ethernet Adapter 1");
                Harness.Answer(DialogResult.Yes);
                // Removing the only member also removes the team; the confirmation text warns that
                // the team will be dismantled.
                form.RemoveFromTeamButton.PerformClick();
                Harness.Pump(() => form.MiniportTreeView.Nodes["Team A"] == null && Harness.Idle(form));
                Assert.Null(Team(form, "Team A"));
                Assert.Contains("dismantle the team", Harness.Shown.Single());

                Harness.MakeTeam(form, "Team B", "Ethernet Adapter 1", "Ethernet Adapter 2");
                Harness.Answer(DialogResult.Yes);
                // Removing a team frees both members and leaves no team and no team settings in
                // the store.
                form.RemoveTeamButton.PerformClick();
                Harness.Pump(() => form.MiniportTreeView.Nodes["Team B"] == null && form.MiniportTreeView.Nodes["Ethernet Adapter 2"] != null && Harness.Idle(form));
                Assert.Empty(form.m_IntelNetQueryObject.GetTeamObjects(true, null));
                Assert.Empty(form.m_IntelNetQueryObject.WQLSelectQuery("IANet_TeamSetting"));
            }
        }

        [Fact]
        public void WarningHelpersTakeOutTheMessagesOfOneCode()
        {
            var form = Harness.Start();
            {
                // The team is created through the query object, not the form.
                CimInstance team = form.m_IntelNetQueryObject.CreateTeam(new[] { Adapter(form, "Ethernet Adapter 1") }, "AdapterFaultTolerance", "Team A");
                CimInstance adapter2 = Adapter(form, "Ethernet Adapter 2");
                CimInstance adapter3 = Adapter(form, "Ethernet Adapter 3");
                CimMethodResult result = form.m_IntelNetQueryObject.ValidateAddTeamMembers(team, new[] { adapter2, adapter3 });
                // The first call returns the text and takes the message out, so the second call
                // finds nothing.
                Assert.Contains("has VLANs", form.RemoveAndGetWarningMessage(result, 855638173u));
                Assert.Null(form.RemoveAndGetWarningMessage(result, 855638173u));
                Assert.True(form.RemoveWarningMessage(result, 822083602u));
                Assert.False(form.RemoveWarningMessage(result, 822083602u));
                // Once both codes are taken out no warning is left, so the result held warnings of
                // these two codes only.
                Assert.Empty((CimInstance[])result.OutParameters["WarningMessages"].Value);

                // The wizard's first step keeps the VLAN warning back for the user and stops on an adapter that cannot team.
                CimMethodResult members = form.m_IntelNetQueryObject.ValidateMembersOnNewTeam(new[] { adapter2, Adapter(form, "Ethernet Adapter 1") });
                Assert.Contains("has VLANs", form.RemoveAndGetWarningMessage(members, (uint)Intel.PROSet.CommonInterface.IPROSCOMMON_MESSAGES.WARNING_VLANS_PRESENT));
                // Adapter 1 already belongs to Team A, so validating it for a new team gives a
                // stop message.
                Assert.Contains("already a member of Team A", (string)Harness.Value(Intel.PowerShell.Network.CommonCode.GetStopMessage(members), "MessageText"));
            }
        }

        [Fact]
        public void SupportedTeamModesAreTheMembersCommonModesByDisplayName()
        {
            var form = Harness.Start();
            {
                var modes = form.m_IntelNetQueryObject.GetListOfSupportedTeamModes(new[] { Adapter(form, "Ethernet Adapter 1"), Adapter(form, "Ethernet Adapter 2") });
                // The keys must come in exactly this order, which is alphabetical by display name.
                Assert.Equal(new[] { "Adapter Fault Tolerance", "Adaptive Load Balancing", "IEEE 802.3ad Dynamic Link Aggregation", "Static Link Aggregation", "Switch Fault Tolerance" }, modes.Keys);
                Assert.Equal("IEEE802_3adDynamicLinkAggregation", modes["IEEE 802.3ad Dynamic Link Aggregation"].TeamModeAltString);
                // Each entry also carries the mode's other name and its number.
                Assert.Equal(4u, modes["IEEE 802.3ad Dynamic Link Aggregation"].TeamModeInt);
                // A single adapter offers a mode that the pair lacks, so the list for several
                // adapters holds only the modes they share.
                Assert.Contains("Virtual Machines Load Balancing", form.m_IntelNetQueryObject.GetListOfSupportedTeamModes(new[] { Adapter(form, "Ethernet Adapter 1") }).Keys);
            }
        }
    }
}
