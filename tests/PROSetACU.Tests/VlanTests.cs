/*
 * Drives the VLAN panel on the teaming tab. StartOnAdapter2 opens adapter 2, which starts with
 * VLAN 10 named Storage, and waits for the list to fill. Rows gives the list view as "ID Name" in
 * display order, and Stored gives the selected miniport's VLANs from the query object in sorted
 * order, so each test can compare what the form shows with what was written. Create drives the new
 * VLAN dialog, and Check ticks a row by its ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Management.Infrastructure;
using PACU;
using Xunit;

namespace PROSetACU.Tests
{
    public class VlanTests
    {
        private static PROSet StartOnAdapter2()
        {
            PROSet form = Harness.Start();
            Harness.Select(form, "Ethernet Adapter 2");
            Harness.OpenTeamingTab(form);
            // The list fills after the tab opens, so the test waits for at least one row.
            Harness.Pump(() => form.VLANs.VLANListview.Items.Count > 0);
            return form;
        }

        private static string[] Rows(PROSet form)
        {
            return form.VLANs.VLANListview.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + " " + i.SubItems[2].Text).ToArray();
        }

        private static string[] Stored(PROSet form)
        {
            // Rows are sorted as text, so IDs compare as strings; worked, 0, 10, 20, 30, 40, 41
            // and 50 come out in the same order as by number.
            return form.m_IntelNetQueryObject.GetVlans(new List<CimInstance> { form.m_SelectedMiniport }).Select(v => Harness.Value(v, "VLANID") + " " + Harness.Value(v, "VLANName")).OrderBy(r => r).ToArray();
        }

        private static void Create(PROSet form, string id, string name, bool untagged = false)
        {
            Harness.Modal<NewVLANs>(() => form.VLANs.VLANNewButton.PerformClick(), dialog =>
            {
                // An untagged VLAN is asked for by the checkbox instead of an ID, and the name is
                // left untouched when none is given.
                if (untagged) Harness.Field<CheckBox>(dialog, "VLANUntaggedCheckBox").Checked = true;
                else Harness.Field<TextBox>(dialog, "IDTextbox").Text = id;
                if (name != null) Harness.Field<TextBox>(dialog, "NameTextbox").Text = name;
                dialog.CreateVLANs();
            });
        }

        private static void Check(PROSet form, string id)
        {
            // The row is found by the ID column; First fails if no row has that ID.
            form.VLANs.VLANListview.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == id).Checked = true;
        }

        [Fact]
        public void AdapterAndTeamListTheirVlansAndAMemberShowsTheWarning()
        {
            var form = StartOnAdapter2();
            {
                Assert.Equal(new[] { "10 Storage" }, Rows(form));
                // The warning is hidden on an adapter that is not in a team.
                Assert.False(Harness.Field<Label>(form.VLANs, "VLANWarningMessage").Visible);

                Harness.MakeTeam(form, "Team A", "Ethernet Adapter 1");
                // The new team is selected and starts with no VLANs.
                Assert.Empty(form.VLANs.VLANListview.Items.Cast<ListViewItem>());
                CimInstance team = form.m_SelectedMiniport;
                Assert.NotNull(form.m_IntelNetQueryObject.GetCreateVLANObject(team));
                Create(form, "7", "Team VLAN");
                Assert.Equal(new[] { "7 Team VLAN" }, Rows(form));
                Assert.Equal(new[] { "7 Team VLAN" }, form.m_IntelNetQueryObject.GetVlans(new List<CimInstance> { team }).Select(v => Harness.Value(v, "VLANID") + " " + Harness.Value(v, "VLANName")));
                // Filtering by ID across all parents finds the team's VLAN 7 and adapter 2's VLAN
                // 10.
                Assert.Equal(2, form.m_IntelNetQueryObject.GetVlans(null, new[] { "7", "10" }).Count);

                Harness.Select(form, "Ethernet Adapter 1");
                Harness.OpenTeamingTab(form);
                // Adapter 1 is now a team member, so its VLAN panel shows the warning.
                Assert.True(Harness.Field<Label>(form.VLANs, "VLANWarningMessage").Visible);
            }
        }

        [Fact]
        public void NewVlansTaggedUntaggedAndARangeButNotAnIdInUse()
        {
            var form = StartOnAdapter2();
            {
                Create(form, "10", "Again");
                // ID 10 is taken, so a message is shown and no second VLAN 10 is created.
                Assert.Equal("VLAN ID 10 is already in use.", Harness.Shown.Single());
                Create(form, "20", "1.2.3");
                Create(form, null, null, untagged: true);
                // Worked: "30,40-41" creates 30, 40 and 41, and with no name given they are named
                // VLAN30, VLAN40 and VLAN41; the untagged one gets ID 0 and the name Untagged
                // VLAN.
                Create(form, "30,40-41", null);
                Create(form, "50", "1.2");
                string[] expected = { "0 Untagged VLAN", "10 Storage", "20 1.2.3", "30 VLAN30", "40 VLAN40", "41 VLAN41", "50 1.2" };
                Assert.Equal(expected, Rows(form));
                Assert.Equal(expected, Stored(form));

                // A click on the Name header sorts by name, dotted numbers part by part.
                Harness.Call(form.VLANs.VLANListview, "OnColumnClick", new ColumnClickEventArgs(2));
                // 1.2 and 1.2.3 share their first two parts, so the shorter comes first, and both
                // come before the names that start with a letter.
                Assert.Equal(new[] { "50 1.2", "20 1.2.3", "10 Storage", "0 Untagged VLAN", "30 VLAN30", "40 VLAN40", "41 VLAN41" }, Rows(form));
            }
        }

        [Fact]
        public void ModifyRenamesRenumbersAndMakesUntagged()
        {
            var form = StartOnAdapter2();
            {
                Check(form, "10");
                Harness.Modal<ModifyVLAN>(() => form.VLANs.VLANModifyButton.PerformClick(), dialog =>
                {
                    Harness.Field<TextBox>(dialog, "ModifyIDTextbox").Text = "12";
                    Harness.Field<TextBox>(dialog, "ModifyNameTextbox").Text = "Storage 2";
                    dialog.ModifyingVLAN();
                });
                // The ID and the name change together, and the stored and shown rows agree.
                Assert.Equal(new[] { "12 Storage 2" }, Stored(form));
                Assert.Equal(new[] { "12 Storage 2" }, Rows(form));

                Check(form, "12");
                Harness.Modal<ModifyVLAN>(() => form.VLANs.VLANModifyButton.PerformClick(), dialog =>
                {
                    // Making it untagged turns the VLAN into ID 0 named Untagged VLAN, replacing
                    // the renamed one.
                    Harness.Field<CheckBox>(dialog, "VLANModifyUntaggedCheckBox").Checked = true;
                    dialog.ModifyingVLAN();
                });
                Assert.Equal(new[] { "0 Untagged VLAN" }, Stored(form));
            }
        }

        [Fact]
        public void RemoveTakesTheCheckedVlansAfterConfirmation()
        {
            var form = StartOnAdapter2();
            {
                Create(form, "20", "Backup");
                Check(form, "10");
                Check(form, "20");
                Harness.Answer(DialogResult.No);
                form.VLANs.VLANRemoveButton.PerformClick();
                // Answering No shows the question once and leaves both VLANs stored.
                Harness.Pump(() => Harness.Shown.Count == 1 && Harness.Idle(form));
                Assert.Equal(2, Stored(form).Length);

                Harness.Answer(DialogResult.Yes);
                form.VLANs.VLANRemoveButton.PerformClick();
                // With Yes the test waits until both the store and the list are empty.
                Harness.Pump(() => Stored(form).Length == 0 && form.VLANs.VLANListview.Items.Count == 0 && Harness.Idle(form));
                Harness.ShownOnThisThread();
            }
        }
    }
}
