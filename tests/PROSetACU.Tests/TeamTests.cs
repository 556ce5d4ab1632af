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
            return form.m_IntelNetQueryObject.GetTeamObjects(true, null, new[] { name }).SingleOrDefault();
        }

        [Fact]
        public void WizardRefusesABlankNameThenCreatesTheTeam()
        {
            using (var form = Harness.Start())
            {
                Harness.OpenTeamingTab(form);
                Harness.Modal<TeamWizard>(() => form.teaming.CreateTeamButton.PerformClick(), wizard =>
                {
                    var members = wizard.WizardStep1Panel.MemberAdaptersCheckListView;
                    Assert.True(members.Items[0].Checked);
                    members.Items[1].Checked = true;
                    wizard.NextButton.PerformClick();
                    Assert.True(wizard.WizardStep2Panel.Visible);
                    wizard.WizardStep2Panel.TeamNameTextbox.Text = " ";
                    wizard.NextButton.PerformClick();
                    Assert.Equal("The team name cannot be empty.", Harness.Shown.Last());
                    Assert.True(wizard.WizardStep2Panel.Visible);
                    wizard.WizardStep2Panel.TeamNameTextbox.Text = "Team A";
                    wizard.NextButton.PerformClick();
                    Assert.True(wizard.WizardStep3Panel.Visible);
                    wizard.WizardStep3Panel.PrimaryAdapterCombobox.SelectedItem = "Ethernet Adapter 2";
                    wizard.NextButton.PerformClick();
                });
                Harness.Pump(() => form.MiniportNameLabel.Text == "Team A" && form.TeamInfo.Visible && Harness.Idle(form));
                TreeNode team = form.MiniportTreeView.SelectedNode;
                Assert.Equal("Team A", team.Text);
                Assert.Equal(new[] { "Ethernet Adapter 1", "Ethernet Adapter 2" }, team.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(n => n));
                Assert.Equal("Ethernet Adapter 2", Harness.Value(Team(form, "Team A"), "PrimaryAdapter"));
                Assert.True(form.teamMembers.Visible && form.teamSettings.Visible && form.VLANs.Visible);
                Assert.Equal(2, form.teamMembers.TeamMembersListView.Items.Count);
            }
        }

        [Fact]
        public void TeamInformationRenamesChangesModeAndPriorityOrDiscards()
        {
            using (var form = Harness.Start())
            {
                Harness.MakeTeam(form, "Team A", "Ethernet Adapter 1", "Ethernet Adapter 2");
                var name = Harness.Field<TextBox>(form.TeamInfo, "TeamNameTextbox");
                var mode = Harness.Field<ComboBox>(form.TeamInfo, "TeamTypeCombobox");
                var primary = Harness.Field<ComboBox>(form.TeamInfo, "PrimaryAdapterCombobox");
                name.Text = "Team B";
                mode.SelectedItem = "Adaptive Load Balancing";
                primary.SelectedItem = "Ethernet Adapter 1";
                Assert.True(form.ApplyChanges.Enabled);
                Harness.Answer(DialogResult.Yes);
                form.DiscardChanges.PerformClick();
                Harness.Pump(() => name.Text == "Team A" && Harness.Idle(form));
                Assert.Equal("Adapter Fault Tolerance", mode.Text);
                Assert.Equal("None Selected", primary.Text);

                name.Text = "Team B";
                mode.SelectedItem = "Adaptive Load Balancing";
                primary.SelectedItem = "Ethernet Adapter 1";
                form.ApplyChanges.PerformClick();
                Harness.Pump(() => Team(form, "Team B") != null && form.MiniportTreeView.SelectedNode.Text == "Team B" && Harness.Idle(form));
                CimInstance team = Team(form, "Team B");
                Assert.Equal(1u, Harness.Value(team, "TeamingMode"));
                Assert.Equal("Ethernet Adapter 1", Harness.Value(team, "PrimaryAdapter"));
            }
        }

        [Fact]
        public void ModifyMembersAddsAndRemovesMembers()
        {
            using (var form = Harness.Start())
            {
                Harness.MakeTeam(form, "Team A", "Ethernet Adapter 1");
                Harness.Modal<ModifyMembers>(() => Harness.Call(form.teamMembers, "ModifyMembersButton_Click", null, EventArgs.Empty), dialog =>
                {
                    dialog.ModifyMembersCheckListView.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == "Ethernet Adapter 2").Checked = true;
                    dialog.ApplyChanges();
                });
                Harness.Pump(() => ((string[])Harness.Value(Team(form, "Team A"), "TeamMembers")).Length == 2 && Harness.Idle(form));

                Harness.Modal<ModifyMembers>(() => Harness.Call(form.teamMembers, "ModifyMembersButton_Click", null, EventArgs.Empty), dialog =>
                {
                    dialog.ModifyMembersCheckListView.Items["Ethernet Adapter 1"].Checked = false;
                    dialog.ApplyChanges();
                });
                Harness.Pump(() => ((string[])Harness.Value(Team(form, "Team A"), "TeamMembers")).SequenceEqual(new[] { "Ethernet Adapter 2" }) && Harness.Idle(form));
                Assert.Equal(0UL, (ulong)Harness.Value(Harness.Fresh(form, form.m_AdapterObjects.First(a => (string)Harness.Value(a, "Name") == "Ethernet Adapter 1")), "ExtendedStatus") & 1);
            }
        }
    }
}
