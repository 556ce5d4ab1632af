using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Management.Infrastructure;
using Intel.PowerShell.Network;
using Intel.PROSet.CommonInterface;

namespace PACU
{
    /// <summary>
    /// Teaming UI control
    /// </summary>
    public partial class Teaming : UserControl
    {
        private const string ProductTitle = "Intel® PROSet Adapter Configuration Utility";
        /// <summary>
        /// This mask is applied to ExtendedStatus to test team membership.
        /// </summary>
        private const ulong ExtendedStatusMemberOfTeam = 1ul;
        /// <summary>
        /// These status codes are removed from validation results before ProcessErrorMessages
        /// handles them.
        /// </summary>
        internal const uint WarningVlansAssignedToAdapter = 855638173u;
        private const uint WarningVlansMoving = 822083589u;
        private const uint WarningAddingMemberWithVlans = 822083601u;
        /// <summary>
        /// This capability id is passed to CommonCode.IsCapabilityPresent when filling the wizard
        /// list.
        /// </summary>
        private const int TeamingCapability = 77;

        private bool m_bDo_Refresh = true;
        PROSet m_PROSet;
        CimInstance m_TeamMiniport = null;
        private int fullHeight;
        CimInstance[] m_TeamSettings = null;
        public bool m_bTeamChanged = false;
        public bool m_bPriorityChanged = false;
        public bool m_bTeamingConfigurationRebootRequired = false;

        public Teaming()
        {
            InitializeComponent();
            // Read after InitializeComponent, this is the expanded height that TeamingArrow_Click
            // restores.
            fullHeight = Height;
        }

        /// <summary>
        /// Set PROSet instance
        /// </summary>
        /// <param name="proset">Instance of PROSet object</param>
        public void SetPROSet(PROSet proset)
        {
            m_PROSet = proset;
        }

        /// <summary>
        /// Get the current value for the Team and Priority, populate the comboboxes
        /// </summary>
        public void GetTeamPriority()
        {
            // Bit 0 of ExtendedStatus marks team membership. The unboxing cast needs the property
            // to hold a UInt64; any other boxed type throws InvalidCastException.
            bool bIsMemberofTeam = ((ulong)m_PROSet.m_SelectedMiniport.CimInstanceProperties["ExtendedStatus"].Value & ExtendedStatusMemberOfTeam) == ExtendedStatusMemberOfTeam;
            TraceObj trace = new TraceObj();

            // Clear the Combobox
            PROSet.ClearCombobox(TeamCombobox);
            PROSet.ClearCombobox(PriorityCombobox);
            PROSet.SetControlEnabled(TeamCombobox, true);
            PROSet.SetControlEnabled(PriorityCombobox, true);

            // Adding the string to the combobox
            PROSet.ComboBoxAddItems(TeamCombobox, "Unteamed");
            // Both comboboxes are Sorted, so items do not stay in insertion order. Every selection
            // below looks up its index by text with FindStringExact.
            PROSet.ComboBoxAddItems(PriorityCombobox, "Primary");
            PROSet.ComboBoxAddItems(PriorityCombobox, "Secondary");
            PROSet.ComboBoxAddItems(PriorityCombobox, "None Selected");

            // If there is a team for this adapter to be added to
            if (m_PROSet.m_TeamList.Count > 0)
            {
                // Add the combobox option for each TeamList
                foreach (CimInstance Team in m_PROSet.m_TeamList)
                {
                    PROSet.ComboBoxAddItems(TeamCombobox, Team.CimInstanceProperties["Team"].Value);
                }

                // If the adapter is a member of a team set Team Combobox to that team
                if (bIsMemberofTeam)
                {
                    // A teamed adapter is shown as a child of its team's node, so the parent
                    // node's text names the team.
                    PROSet.ComboboxSelectedIndex(TeamCombobox, TeamCombobox.FindStringExact(m_PROSet.MiniportTreeView.SelectedNode.Parent.Text));

                    for (int iTeamlist = 0; iTeamlist < m_PROSet.m_TeamList.Count; iTeamlist++)
                    {
                        string strTeamListName = m_PROSet.m_TeamList[iTeamlist].CimInstanceProperties["Team"].Value.ToString();

                        // Matching is by substring, so the first entry in m_TeamList whose team
                        // name appears anywhere in the adapter's Name is taken.
                        if (m_PROSet.m_SelectedMiniport.CimInstanceProperties["Name"].Value.ToString().Contains(strTeamListName))
                        {
                            m_TeamMiniport = m_PROSet.m_TeamList[iTeamlist];
                            break;
                        }
                    }

                    // Checks to determine if Adapter is a member of the team, then the priority
                    if (m_PROSet.m_SelectedMiniport.CimInstanceProperties["OriginalDisplayName"].Value.ToString().Equals(m_TeamMiniport.CimInstanceProperties["PrimaryAdapter"].Value.ToString()))
                    {
                        PROSet.ComboboxSelectedIndex(PriorityCombobox, PriorityCombobox.FindStringExact("Primary"));
                    }
                    else if (m_PROSet.m_SelectedMiniport.CimInstanceProperties["OriginalDisplayName"].Value.ToString().Equals(m_TeamMiniport.CimInstanceProperties["SecondaryAdapter"].Value.ToString()))
                    {
                        PROSet.ComboboxSelectedIndex(PriorityCombobox, PriorityCombobox.FindStringExact("Secondary"));
                    }
                    else
                    {
                        PROSet.ComboboxSelectedIndex(PriorityCombobox, PriorityCombobox.FindStringExact("None Selected"));
                    }

                    // Get all the team settings incase the team priority is to be changed
                    try
                    {
                        // These settings are kept for the ReceiveLoadBalancing check in
                        // ApplyPriority. If the query fails, a trace is written and no settings
                        // are kept, so no earlier team's apply there. CleanUp runs either way.
                        m_TeamSettings = m_PROSet.m_IntelNetQueryObject.GetTeamSettings(m_TeamMiniport, null, null);
                    }
                    catch
                    {
                        m_TeamSettings = new CimInstance[0];
                        trace.Error("Unable to get team settings");
                    }
                    finally
                    {
                        m_PROSet.m_IntelNetQueryObject.CleanUp();
                    }
                }
                else
                {
                    // If there is a team and the adapter is not a member of a team; Set the Combobox to Unteamed
                    PROSet.ComboboxSelectedIndex(TeamCombobox, TeamCombobox.FindStringExact("Unteamed"));
                    PROSet.ComboboxSelectedIndex(PriorityCombobox, PriorityCombobox.FindStringExact("None Selected"));
                    PROSet.SetControlEnabled(PriorityCombobox, false);
                }
            }
            else
            {
                // If not a teaming enabled device, set the Comboboxes to Unteamed and to grayed out
                PROSet.ComboboxSelectedIndex(TeamCombobox, TeamCombobox.FindStringExact("Unteamed"));
                PROSet.SetControlEnabled(TeamCombobox, false);
                PROSet.ComboboxSelectedIndex(PriorityCombobox, PriorityCombobox.FindStringExact("None Selected"));
                PROSet.SetControlEnabled(PriorityCombobox, false);
            }

            m_PROSet.ProgressBarRunning();
        }

        /// <summary>
        /// Apply the configuration changes by checking the values
        /// </summary>
        public void ApplyTeamingConfiguration()
        {
            // The flag is reset on every apply, so it only reflects changes made by this call.
            m_bTeamingConfigurationRebootRequired = false;
            bool bIsMemberofTeam = ((ulong)m_PROSet.m_SelectedMiniport.CimInstanceProperties["ExtendedStatus"].Value & ExtendedStatusMemberOfTeam) == ExtendedStatusMemberOfTeam;
            string NewTeamString = TeamCombobox.Text;

            // If the adapter is already on a team and the change is for unteamed: Remove Team Member
            if (bIsMemberofTeam && NewTeamString.Equals("Unteamed"))
            {
                // This makes RemoveTeamMember refresh the adapter list; ApplyAssignFromTeamToTeam
                // sets it to false.
                m_bDo_Refresh = true;
                RemoveTeamMember();
                // Apply and Discard are enabled again after every removal attempt, including when
                // the user declined a prompt inside RemoveTeamMember.
                PROSet.SetControlEnabled(m_PROSet.ApplyChanges, true);
                PROSet.SetControlEnabled(m_PROSet.DiscardChanges, true);
            }
            // If the adapter is not a member of a team but the change is for a team: Assign adapter to the new team
            else if (!bIsMemberofTeam && !NewTeamString.Equals("Unteamed"))
            {
                ApplyAssignAdapterToTeam();
            }
            else if (bIsMemberofTeam)
            {
                string OriginalTeam = m_TeamMiniport.CimInstanceProperties["Team"].Value.ToString();
                string Primary = m_PROSet.m_SelectedMiniport.CimInstanceProperties["OriginalDisplayName"].Value.ToString();
                string TeamPrimary = m_TeamMiniport.CimInstanceProperties["PrimaryAdapter"].Value.ToString();
                string TeamSecondary = m_TeamMiniport.CimInstanceProperties["SecondaryAdapter"].Value.ToString();
                string PriorityComboboxString = PriorityCombobox.Text;

                // The move runs before the priority change, so ApplyPriority acts on the team the
                // adapter ends up in, because ApplyAssignFromTeamToTeam replaces m_TeamMiniport.
                if (!NewTeamString.Equals(OriginalTeam))
                {
                    ApplyAssignFromTeamToTeam();
                    TeamPrimary = m_TeamMiniport.CimInstanceProperties["PrimaryAdapter"].Value.ToString();
                    TeamSecondary = m_TeamMiniport.CimInstanceProperties["SecondaryAdapter"].Value.ToString();
                }
                // && binds tighter than ||, so this is three cases: taking Primary when not the
                // team primary, taking Secondary when not the team secondary, or choosing None
                // Selected while holding either role. For example, the team primary set to
                // Secondary matches the second case. After a team move TeamPrimary and
                // TeamSecondary are read again, so they describe the team ApplyPriority acts on.
                if (!Primary.Equals(TeamPrimary) && PriorityComboboxString.Equals("Primary") || !Primary.Equals(TeamSecondary) && PriorityComboboxString.Equals("Secondary") || (Primary.Equals(TeamPrimary) || Primary.Equals(TeamSecondary)) && PriorityComboboxString.Equals("None Selected"))
                {
                    // If assigning adapter to Primary or Seconday or removing Primary or Seconday
                    ApplyPriority(PriorityComboboxString);
                }
            }
        }

        /// <summary>
        /// Assigns and Adapter to a Team
        /// </summary>
        public void ApplyAssignAdapterToTeam()
        {
            TraceObj trace = new TraceObj();
            bool bProcessedSuccessfully = false;

            bool bAdapterAssigned = false;
            m_PROSet.ProgressBarStart(1);
            string NewTeamString = TeamCombobox.Text;
            string strAdapter = m_PROSet.m_SelectedMiniport.CimInstanceProperties["OriginalDisplayName"].Value.ToString();

            try
            {
                m_PROSet.ProgressUpdate("Applying Team changes");

                // Get team
                CimInstance NewTeam = m_PROSet.m_TeamList.Find(x => x.CimInstanceProperties["Team"].Value.ToString().Equals(NewTeamString));

                // Convert adapter into CimInstance
                List<CimInstance> newMember = new List<CimInstance>();
                newMember.Add(m_PROSet.m_SelectedMiniport);
                
                // Check if can add members
                CimMethodResult result = m_PROSet.m_IntelNetQueryObject.ValidateAddTeamMembers(NewTeam, newMember.ToArray());
                // The warning is taken out of the result before ProcessErrorMessages sees it. Its
                // text is kept so CheckIfVLANsMoveToTeam can act on it, and it is null when the
                // warning was absent.
                string StatusMessage = m_PROSet.RemoveAndGetWarningMessage(result, WarningVlansAssignedToAdapter);
                // Remove Actual status messages if present
                bool bIsRemovedWarnings = false;
                // The change goes ahead only when bIsRemovedWarnings comes back true.
                // bProcessedSuccessfully only decides whether a reboot is flagged.
                m_PROSet.ProcessErrorMessages(result, "Teaming", out bIsRemovedWarnings, out bProcessedSuccessfully);
                if (bIsRemovedWarnings == true)
                {
                    if (StatusMessage != null)
                    {
                        m_PROSet.CheckIfVLANsMoveToTeam(newMember, StatusMessage);
                    }

                    // Add team member
                    m_PROSet.m_IntelNetQueryObject.CreateTeamMember(NewTeam, m_PROSet.m_SelectedMiniport);

                    // UI Updates
                    PROSet.TreeviewSelectedNodeToNull(m_PROSet.MiniportTreeView);
                    // The selection is cleared before the node is removed. The node is added back
                    // under the new team in finally.
                    m_PROSet.TreeViewRemoveNodeByKey(m_PROSet.MiniportTreeView, strAdapter);
                    bAdapterAssigned = true;

                    // Update selected adapter
                    m_PROSet.m_AdapterObjects.Remove(m_PROSet.m_SelectedMiniport);
                    m_PROSet.m_SelectedMiniport = m_PROSet.m_IntelNetQueryObject.GetUpdatedObject(m_PROSet.m_SelectedMiniport);        
                    m_PROSet.m_AdapterObjects.Add(m_PROSet.m_SelectedMiniport);

                    m_PROSet.ProgressBarRunning();

                    // If a reboot is required set m_bTeamingConfigurationRebootRequired true
                    if (bProcessedSuccessfully)
                        m_bTeamingConfigurationRebootRequired = true;
                }
                else
                {
                    PROSet.SetControlEnabled(m_PROSet.ApplyChanges, true);
                    PROSet.SetControlEnabled(m_PROSet.DiscardChanges, true);
                }
            }
            catch
            {
                trace.Error("Error occured assigning adapter to a team");
                MessageBox.Show(this,
                                "An error occurred adding this port to the selected team.\n\n" +
                                "Please try again.",
                                ProductTitle,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);

                PROSet.SetControlEnabled(m_PROSet.ApplyChanges, true);
                PROSet.SetControlEnabled(m_PROSet.DiscardChanges, true);
            }
            finally
            {
                m_PROSet.m_IntelNetQueryObject.CleanUp();

                // The tree is rebuilt only once CreateTeamMember has returned. After a successful
                // assignment the tree and tabs panel are left disabled.
                if (bAdapterAssigned)
                {
                    m_PROSet.TreeViewAddChildNodes(m_PROSet.MiniportTreeView, strAdapter, NewTeamString);
                    m_PROSet.TreeViewSelectedChildNodeKey(m_PROSet.MiniportTreeView, NewTeamString, strAdapter);
                    PROSet.TreeViewSort(m_PROSet.MiniportTreeView);
                    PROSet.SetControlEnabled(m_PROSet.MiniportTreeView, false);
                    PROSet.SetControlEnabled(m_PROSet.TabsPanel, false);
                }
                else
                {
                    // Without an assignment the progress ends here. After one, the load of the reselected
                    // node finishes it: the tree enabled with nothing selected selects its first node
                    // and starts a second load.
                    m_PROSet.ProgressBarFinished();
                }
            }
        }

        /// <summary>
        /// Assigns a non-Primary or non-Secondary Adapter from one Team to another Team
        /// </summary>
        public void ApplyAssignFromTeamToTeam()
        {
            TraceObj trace = new TraceObj();
            bool bProcessedSuccessfully = false;

            m_bDo_Refresh = false; // Keep track in order to not let UI update until both actions are done; set back in finally
            bool bAdapterAssigned = false;
            string NewTeamString = TeamCombobox.Text;
            string strSelectedAdapter = m_PROSet.m_SelectedMiniport.CimInstanceProperties["OriginalDisplayName"].Value.ToString();

            try
            {
                // There are two progress steps, one for the removal and one for the add, and each
                // is advanced by a ProgressBarRunning call below.
                m_PROSet.ProgressBarStart(2);
                m_PROSet.ProgressUpdate("Applying Team changes");
                bool bTeamMovingMembers = false;

                // Remove the Member Adapter from the Team
                CimInstance[] AdaptersForTeam = m_PROSet.m_IntelNetQueryObject.AssociationQuery(m_TeamMiniport, "IANET_PhysicalEthernetAdapter");
                // The team is validated with its remaining members, meaning every associated
                // adapter except the one whose OriginalDisplayName equals m_strSelectedMiniport.
                CimInstance[] Adapters = Array.FindAll(AdaptersForTeam, x => !x.CimInstanceProperties["OriginalDisplayName"].Value.ToString().Equals(m_PROSet.m_strSelectedMiniport));
                CimMethodResult ValidateRemoveResult = m_PROSet.m_IntelNetQueryObject.ValidateModifyTeamMembers(m_TeamMiniport, Adapters);

                // A moving-VLAN warning from either validation sets bTeamMovingMembers, which adds
                // the connectivity prompt before anything is changed.
                if (m_PROSet.RemoveWarningMessage(ValidateRemoveResult, WarningVlansMoving) == true)
                {
                    bTeamMovingMembers = true;
                }

                bool bIsRemovedWarnings = false;

                m_PROSet.ProcessErrorMessages(ValidateRemoveResult, "Teaming", out bIsRemovedWarnings, out bProcessedSuccessfully);

                if (bIsRemovedWarnings != true)
                {
                    PROSet.SetControlEnabled(m_PROSet.ApplyChanges, true);
                    PROSet.SetControlEnabled(m_PROSet.DiscardChanges, true);
                }
                else
                {
                    // Get team
                    CimInstance NewTeam;
                    NewTeam = m_PROSet.m_TeamList.Find(x => x.CimInstanceProperties["Team"].Value.ToString().Equals(NewTeamString));

                    // Convert adapter into CimInstance
                    List<CimInstance> newMember = new List<CimInstance>();
                    newMember.Add(m_PROSet.m_SelectedMiniport);

                    // Check if can add members
                    CimMethodResult ValidateAddResult = m_PROSet.m_IntelNetQueryObject.ValidateAddTeamMembers(NewTeam, newMember.ToArray());
                    // This warning is stripped and ignored, and it does not trigger the prompt.
                    m_PROSet.RemoveWarningMessage(ValidateAddResult, WarningAddingMemberWithVlans);

                    if (m_PROSet.RemoveWarningMessage(ValidateAddResult, WarningVlansMoving) == true)
                    {
                        bTeamMovingMembers = true;
                    }

                    bIsRemovedWarnings = false;
                    // Both out values are overwritten here, so only the add validation decides the
                    // reboot flag.
                    m_PROSet.ProcessErrorMessages(ValidateAddResult, "Teaming", out bIsRemovedWarnings, out bProcessedSuccessfully);

                    if (bIsRemovedWarnings != true)
                    {
                        PROSet.SetControlEnabled(m_PROSet.ApplyChanges, true);
                        PROSet.SetControlEnabled(m_PROSet.DiscardChanges, true);
                    }
                    else if (bTeamMovingMembers && MessageBox.Show(this,
                                    "The Teams this adapter is being removed from and added to will lose connectivity momentarily.\n\n" +
                                    "Do you want to continue?",
                                    ProductTitle,
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        // Reached only when a moving-VLAN warning was seen and the user answered
                        // No. No team has been changed at this point.
                        PROSet.SetControlEnabled(m_PROSet.ApplyChanges, true);
                        PROSet.SetControlEnabled(m_PROSet.DiscardChanges, true);
                    }
                    else
                    {
                        // Remove team member
                        m_PROSet.m_IntelNetQueryObject.RemoveTeamMember(m_PROSet.m_SelectedMiniport);

                        // UI Updates
                        PROSet.TreeviewSelectedNodeToNull(m_PROSet.MiniportTreeView);
                        // The adapter has already left its old team here. If CreateTeamMember then
                        // throws, bAdapterAssigned stays false and its node is not re-added in
                        // finally.
                        m_PROSet.TreeViewRemoveChildNode(m_PROSet.MiniportTreeView, strSelectedAdapter);
                        m_PROSet.ProgressBarRunning();

                        // Add team member
                        m_PROSet.m_IntelNetQueryObject.CreateTeamMember(NewTeam, m_PROSet.m_SelectedMiniport);
                        m_PROSet.ProgressBarRunning();
                        bAdapterAssigned = true;

                        // Update selected adapter
                        m_PROSet.m_AdapterObjects.Remove(m_PROSet.m_SelectedMiniport);
                        m_PROSet.m_SelectedMiniport = m_PROSet.m_IntelNetQueryObject.GetUpdatedObject(m_PROSet.m_SelectedMiniport);
                        m_PROSet.m_AdapterObjects.Add(m_PROSet.m_SelectedMiniport);

                        // Update team
                        m_TeamMiniport = CommonCode.First(m_PROSet.m_IntelNetQueryObject.AssociationQuery(m_PROSet.m_SelectedMiniport, "IANET_TeamOfAdapters"));

                        // If a reboot is required set m_bTeamingConfigurationRebootRequired true
                        if (bProcessedSuccessfully)
                            m_bTeamingConfigurationRebootRequired = true;
                    }
                }
            }
            catch
            {
                trace.Error("Error occured applying team member from one team to another");
                MessageBox.Show(this,
                                "An error occurred adding this port to the selected team.\n\n" +
                                "Please try again.",
                                ProductTitle,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);

                PROSet.SetControlEnabled(m_PROSet.ApplyChanges, true);
                PROSet.SetControlEnabled(m_PROSet.DiscardChanges, true);
            }
            finally
            {
                m_PROSet.m_IntelNetQueryObject.CleanUp();
                m_bDo_Refresh = true;

                if (bAdapterAssigned)
                {
                    m_PROSet.TreeViewAddChildNodes(m_PROSet.MiniportTreeView, strSelectedAdapter, NewTeamString);
                    m_PROSet.TreeViewSelectedChildNodeKey(m_PROSet.MiniportTreeView, NewTeamString, strSelectedAdapter);
                    PROSet.TreeViewSort(m_PROSet.MiniportTreeView);
                    PROSet.SetControlEnabled(m_PROSet.MiniportTreeView, false);
                    PROSet.SetControlEnabled(m_PROSet.TabsPanel, false);
                }
                else
                {
                    // As in ApplyAssignAdapterToTeam, the progress ends here only without an
                    // assignment; after one, the reselected node's load finishes it.
                    m_PROSet.ProgressBarFinished();
                }
            }
        }

        /// <summary>
        /// Apply Primary/Secondary/NoneSelected priority on an Adapter
        /// </summary>
        /// <param name="PriorityComboboxString"> String value from the Priority Combobox</param>
        public void ApplyPriority(string PriorityComboboxString)
        {
            TraceObj trace = new TraceObj();
            bool bProcessedSuccessfully = false;

            // Check if team has enough members for primary adapter if team primary is backup adapter
            CimInstance Primary = null;
            CimInstance Secondary = null;
            string AdapterCount = m_TeamMiniport.CimInstanceProperties["AdapterCount"].Value.ToString();
            string TeamPrimary = m_TeamMiniport.CimInstanceProperties["PrimaryAdapter"].Value.ToString();
            string TeamSecondary = m_TeamMiniport.CimInstanceProperties["SecondaryAdapter"].Value.ToString();
            string strSelectedAdapter = m_PROSet.m_SelectedMiniport.CimInstanceProperties["OriginalDisplayName"].Value.ToString();

            // Secondary is refused while the team has a single adapter or its PrimaryAdapter reads
            // "NotSet". AdapterCount is compared as text, so "1" must match exactly.
            if (AdapterCount.Equals("1") || TeamPrimary.Equals("NotSet"))
            {
                if (PriorityComboboxString.Equals("Secondary"))
                {
                    MessageBox.Show(this, "The Priority: Primary must be set before the Priority: Secondary can be configured.", ProductTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    PROSet.SetControlEnabled(m_PROSet.ApplyChanges, true);
                    PROSet.SetControlEnabled(m_PROSet.DiscardChanges, true);
                    return;
                }
            }

            // Check if adapter is running recieve load balancing 
            CimInstance NewTeamSetting = Array.Find(m_TeamSettings, rlb => rlb.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals("ReceiveLoadBalancing"));
            if (NewTeamSetting != null)
            {
                if (strSelectedAdapter.Equals(TeamPrimary) && PriorityComboboxString.Equals("None Selected"))
                {
                    if ((long)NewTeamSetting.CimInstanceProperties["RegistryValue"].Value == 1L)
                    {
                        MessageBox.Show(this, "Receive Load Balancing is enabled and requires a port to be configured as Priority: Primary on this team.", ProductTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        PROSet.SetControlEnabled(m_PROSet.ApplyChanges, true);
                        PROSet.SetControlEnabled(m_PROSet.DiscardChanges, true);
                        return;
                    }
                }
            }
            
            // The early returns above leave without starting progress or calling CleanUp.
            m_PROSet.ProgressUpdate("Applying Team changes");

            try
            {
                m_PROSet.ProgressBarStart(1);
                bool bIsRemovedWarnings = false;
                bool bRemovePrimary = false;
                bool bRemoveSecondary = false;

                // Primary or Secondary assigns that role to this adapter and leaves the other
                // argument null. None Selected clears whichever role the adapter holds. With no
                // role to clear, it returns, and finally still runs.
                if (PriorityComboboxString.Equals("Primary"))
                {
                    Primary = m_PROSet.m_SelectedMiniport;
                }
                else if (PriorityComboboxString.Equals("Secondary"))
                {
                    Secondary = m_PROSet.m_SelectedMiniport;
                }
                else if (strSelectedAdapter.Equals(TeamPrimary))
                {
                    bRemovePrimary = true;
                }
                else if (strSelectedAdapter.Equals(TeamSecondary))
                {
                    bRemoveSecondary = true;
                }
                else
                {
                    return;
                }

                // Check if can make the changes to the team primary adapter
                if (bRemovePrimary || bRemoveSecondary)
                {
                    CimMethodResult ValidateRemovePriorityResult = m_PROSet.m_IntelNetQueryObject.ValidateRemovePriority(m_TeamMiniport, bRemovePrimary, bRemoveSecondary);
                        
                    m_PROSet.ProcessErrorMessages(ValidateRemovePriorityResult, "Team Information", out bIsRemovedWarnings, out bProcessedSuccessfully);
                }
                else
                {
                    CimMethodResult ValidateTeamPrimariesResult = m_PROSet.m_IntelNetQueryObject.ValidateTeamPrimaries(m_TeamMiniport, Primary, Secondary);
                
                    m_PROSet.ProcessErrorMessages(ValidateTeamPrimariesResult, "Team Information", out bIsRemovedWarnings, out bProcessedSuccessfully);
                }
                // When validation does not clear the warnings, nothing is applied and the buttons
                // are re-enabled.
                if (bIsRemovedWarnings != true)
                {
                    PROSet.SetControlEnabled(m_PROSet.ApplyChanges, true);
                    PROSet.SetControlEnabled(m_PROSet.DiscardChanges, true);
                    return;
                }
                else
                {
                    // Change team priority
                    if (bRemovePrimary || bRemoveSecondary)
                    {
                        m_PROSet.m_IntelNetQueryObject.RemovePriority(m_PROSet.m_SelectedMiniport);
                    }
                    else
                    {
                        m_PROSet.m_IntelNetQueryObject.SetTeamPrimaries(m_TeamMiniport, Primary, Secondary);
                    }

                    // The refreshed team replaces the old entry in m_TeamList, so later lookups
                    // see the new PrimaryAdapter and SecondaryAdapter.
                    m_PROSet.m_TeamList.Remove(m_TeamMiniport);
                    m_TeamMiniport = m_PROSet.m_IntelNetQueryObject.GetUpdatedObject(m_TeamMiniport);
                    m_PROSet.m_TeamList.Add(m_TeamMiniport);
                    m_PROSet.ProgressBarRunning();

                    // If a reboot is required set m_bTeamingConfigurationRebootRequired true
                    if (bProcessedSuccessfully)
                    {
                        m_bTeamingConfigurationRebootRequired = true;
                    }
                }
            }
            catch
            {
                trace.Error("Error occured applying Team priorities");
                MessageBox.Show(this,
                                "An error occurred setting Priority value.\n\n" +
                                "Please try again.",
                                ProductTitle,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);

                PROSet.SetControlEnabled(m_PROSet.ApplyChanges, true);
                PROSet.SetControlEnabled(m_PROSet.DiscardChanges, true);
            }
            finally
            {
                m_PROSet.m_IntelNetQueryObject.CleanUp();
                m_PROSet.ProgressBarFinished();
            }
 
        }

        /// <summary>
        /// Change the comboboxes to the original value
        /// </summary>
        public void DiscardTeamPriority()
        {
            TraceObj trace = new TraceObj();
            // If the TeamMiniport is not set then the Adapter is unteamed
            if (m_TeamMiniport == null)
            {
                // A null m_TeamMiniport means the adapter is unteamed, so only the Team combobox
                // is reset.
                PROSet.ComboboxSelectedIndex(TeamCombobox, TeamCombobox.FindStringExact("Unteamed"));
                return;
            }

            // Changing the TeamCombobox to team the adapter is currently a member of
            string strOriginalTeam = m_TeamMiniport.CimInstanceProperties["Team"].Value.ToString();
            if (!TeamCombobox.Text.Equals(strOriginalTeam))
            {
                PROSet.ComboboxSelectedIndex(TeamCombobox, TeamCombobox.FindStringExact(strOriginalTeam));
            }

            // Changing the PriorityCombobox to the priority the adapter is currently set to
            string strSelectedAdapter = m_PROSet.m_SelectedMiniport.CimInstanceProperties["OriginalDisplayName"].Value.ToString();
            string TeamPrimary = m_TeamMiniport.CimInstanceProperties["PrimaryAdapter"].Value.ToString();
            string TeamSecondary = m_TeamMiniport.CimInstanceProperties["SecondaryAdapter"].Value.ToString();
            string PriorityComboboxString = PriorityCombobox.Text;

            // The role is restored from the team's PrimaryAdapter and SecondaryAdapter fields.
            if (strSelectedAdapter.Equals(TeamPrimary) && !PriorityComboboxString.Equals("Primary"))
            {
                PROSet.ComboboxSelectedIndex(PriorityCombobox, PriorityCombobox.FindStringExact("Primary"));
                return;
            }
            else if (strSelectedAdapter.Equals(TeamSecondary) && !PriorityComboboxString.Equals("Secondary"))
            {
                PROSet.ComboboxSelectedIndex(PriorityCombobox, PriorityCombobox.FindStringExact("Secondary"));
                return;
            }
            else
            {
                PROSet.ComboboxSelectedIndex(PriorityCombobox, PriorityCombobox.FindStringExact("None Selected"));
                return;
            }
        }

        /// <summary>
        /// Set the Remove from Team Panel visibility on the Object Details Panel Based on whether the selected adapter is a member of team.
        /// </summary>
        public void SetupRemoveFromTeamButton()
        {
            // This also resets m_TeamMiniport, which the other methods read. This method only ever
            // shows the Remove from Team panel; it never hides it.
            m_TeamMiniport = CommonCode.First(m_PROSet.m_IntelNetQueryObject.AssociationQuery(m_PROSet.m_SelectedMiniport, "IANET_TeamOfAdapters"));

            if (m_TeamMiniport != null)
            {
                PROSet.SetControlVisible(m_PROSet.RemoveFromTeamButtonPanel, true);
            }
        }

        /// <summary>
        /// Calls the method to remove the selected member from team
        /// </summary>
        public void RemoveTeamMember()
        {
            TraceObj trace = new TraceObj();
            bool bProcessedSuccessfully = false;
            // This is true only after a removal went through. finally then restarts progress with
            // "Loading..." for the refresh.
            bool bProgressStarted = false;

            try
            {
                m_PROSet.ProgressBarStart(1);
                m_PROSet.ProgressUpdate("Applying Team changes");
                string strSelectedAdapter = m_PROSet.m_SelectedMiniport.CimInstanceProperties["OriginalDisplayName"].Value.ToString();
                CimInstance[] AdaptersForTeam = m_PROSet.m_IntelNetQueryObject.AssociationQuery(m_TeamMiniport, "IANET_PhysicalEthernetAdapter");

                // The last member cannot simply leave. Confirming removes the whole team with
                // RemoveTeam and skips validation, while declining re-enables the buttons.
                if (AdaptersForTeam.Count() == 1)
                {
                    DialogResult response = MessageBox.Show(this,
                                        "Each team must include at least one Intel server adapter or Intel integrated connection that supports teaming. Removing this port will also dismantle the team.\n\n" +
                                        "Do you want to continue?",
                                         ProductTitle,
                                         MessageBoxButtons.YesNo,
                                         MessageBoxIcon.Warning);
                    if (response == DialogResult.Yes)
                    {
                        m_PROSet.m_IntelNetQueryObject.RemoveTeam(m_TeamMiniport);
                    }
                    if (response == DialogResult.No)
                    {
                        PROSet.SetControlEnabled(m_PROSet.ApplyChanges, true);
                        PROSet.SetControlEnabled(m_PROSet.DiscardChanges, true);
                        return;
                    }
                }
                else if (MessageBox.Show(this,
                                        "You are about to remove " + strSelectedAdapter + " from " + m_PROSet.m_strParentSelectedAdapter + "." + "\n\n" +
                                        "Do you want to continue?",
                                        ProductTitle,
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return;
                }
                else
                {
                    // Convert adapters into CimInstance
                    CimInstance[] Adapters = Array.FindAll(AdaptersForTeam, x => !x.CimInstanceProperties["OriginalDisplayName"].Value.ToString().Equals(m_PROSet.m_strSelectedMiniport));

                    // Check if can remove member
                    CimMethodResult result = m_PROSet.m_IntelNetQueryObject.ValidateModifyTeamMembers(m_TeamMiniport, Adapters);

                    // Remove Actual status messages if present
                    bool bIsRemovedWarnings = false;
                    m_PROSet.ProcessErrorMessages(result, "Remove Member Adapter", out bIsRemovedWarnings, out bProcessedSuccessfully);
                    if (bIsRemovedWarnings == false)
                    {
                        PROSet.SetControlEnabled(m_PROSet.ApplyChanges, true);
                        PROSet.SetControlEnabled(m_PROSet.DiscardChanges, true);
                        return;
                    }
                    // Remove team member
                    m_PROSet.m_IntelNetQueryObject.RemoveTeamMember(m_PROSet.m_SelectedMiniport);
                }

                bProgressStarted = true;
                m_PROSet.ProgressBarRunning();

                if (m_bDo_Refresh)
                {
                    // Before the list is refreshed, the selection is recorded as this adapter with
                    // no parent team.
                    m_PROSet.m_strSelectedMiniport = strSelectedAdapter;
                    m_PROSet.m_strParentSelectedAdapter = null;
                }

                // If a reboot is required set m_bTeamingConfigurationRebootRequired true
                if (bProcessedSuccessfully)
                    m_bTeamingConfigurationRebootRequired = true;
            }
            catch
            {
                trace.Error("Error occured removing team member");
                MessageBox.Show(this,
                                "An error occurred removing the port from the team.\n\n" +
                                "Please try again",
                                ProductTitle,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);

                PROSet.SetControlEnabled(m_PROSet.ApplyChanges, true);
                PROSet.SetControlEnabled(m_PROSet.DiscardChanges, true);
            }
            finally
            {
                m_PROSet.m_IntelNetQueryObject.CleanUp();
                // Progress is finished and restarted only when the list is being refreshed. The
                // refresh starts after the restart, so its own finish is the last one.
                if (m_bDo_Refresh)
                {
                    m_PROSet.ProgressBarFinished();
                    if (bProgressStarted)
                    {
                        m_PROSet.ProgressBarStart(0);
                        m_PROSet.ProgressUpdate("Loading...");
                        m_PROSet.RefreshAdapterList(false);
                    }
                }
            }
        }

        #region Event Handlers
        // Exapnds or compresses the Panel
        private void TeamingArrow_Click(object sender, EventArgs e)
        {
            // The panel counts as collapsed exactly when its height equals the header's.
            if (Height == TeamingHeader.Height)
            {
                this.Height = fullHeight;
                TeamingArrow.Image = PACU.Properties.Resources._076_up;
            }
            else
            {
                this.Height = TeamingHeader.Height;
                TeamingArrow.Image = PACU.Properties.Resources._078_down;
            }
        }

        // Change mouse cursor to hand when moved over Team arrow
        private void TeamingArrow_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
        }

        // Change mouse cursor back to default when it leaves the Team arrow
        private void TeamingArrow_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        // Checks if priority has changed
        private void PriorityCombobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectedIndexChanged();
        }

        // Checks if team has changed
        private void TeamCombobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectedIndexChanged();
        }

        // Check if the selected index has changed and whether to enable the Apply/Discard button
        private void SelectedIndexChanged()
        {
            // Both flags start as changed and are cleared below when the comboboxes match the
            // adapter's current state.
            m_bTeamChanged = true;
            m_bPriorityChanged = true;
            string Unteamed = "Unteamed";

            // If no team is selected check other changes to see if Apply/Discard button must be enabled or disabled
            if (m_TeamMiniport == null)
            {
                m_bPriorityChanged = false;
                if (TeamCombobox.Text.Equals(Unteamed) && m_PROSet.adapterSettings.m_ModifiedSettingList.Count() == 0)
                {
                    PROSet.SetControlEnabled(m_PROSet.ApplyChanges, false);
                    PROSet.SetControlEnabled(m_PROSet.DiscardChanges, false);
                }
                else
                {
                    PROSet.SetControlEnabled(m_PROSet.ApplyChanges, true);
                    PROSet.SetControlEnabled(m_PROSet.DiscardChanges, true);
                }
                if (TeamCombobox.Text.Equals(Unteamed))
                {
                    m_bTeamChanged = false;
                }
                return;
            }

            string OriginalTeam = m_TeamMiniport.CimInstanceProperties["Team"].Value.ToString();
            string Primary = m_PROSet.m_SelectedMiniport.CimInstanceProperties["OriginalDisplayName"].Value.ToString();
            string TeamPrimary = m_TeamMiniport.CimInstanceProperties["PrimaryAdapter"].Value.ToString();
            string TeamSecondary = m_TeamMiniport.CimInstanceProperties["SecondaryAdapter"].Value.ToString();
            string PriorityComboboxString = PriorityCombobox.Text;

            if (TeamCombobox.Text.Equals(OriginalTeam))
            {
                m_bTeamChanged = false;
            }
            // If the Team or Priority has changed and if any settings have been changed enable the Apply/Discard buttons
            if ((Primary.Equals(TeamPrimary) && PriorityComboboxString.Equals("Primary")) ||
                (Primary.Equals(TeamSecondary) && PriorityComboboxString.Equals("Secondary")) ||
                (!Primary.Equals(TeamPrimary) && !Primary.Equals(TeamSecondary) && PriorityComboboxString.Equals("None Selected"))
                )
            {
                m_bPriorityChanged = false;
            }
            // Apply and Discard are disabled only when nothing is pending in team, priority or
            // other adapter settings.
            if (!m_bTeamChanged && !m_bPriorityChanged && m_PROSet.adapterSettings.m_ModifiedSettingList.Count() == 0)
            {
                PROSet.SetControlEnabled(m_PROSet.ApplyChanges, false);
                PROSet.SetControlEnabled(m_PROSet.DiscardChanges, false);
            }
            else
            {
                PROSet.SetControlEnabled(m_PROSet.ApplyChanges, true);
                PROSet.SetControlEnabled(m_PROSet.DiscardChanges, true);
            }
        }

        // Open teaming widget
        private void CreateTeamButton_Click(object sender, EventArgs e)
        {
            TraceObj trace = new TraceObj();
            // If there are changed setting that id done have been applied warn the user that they will be lost
            if (m_PROSet.ApplyChanges.Enabled == true)
            {
                DialogResult result = MessageBox.Show(
                                    "The configuration on this " + m_PROSet.m_strMiniportType + " has changed and will be lost if you continue.\n\n" +
                                    "Do you want to continue?", ProductTitle,
                                    MessageBoxButtons.YesNo);
                if (result == DialogResult.No)
                {
                    return;
                }
                else if (result == DialogResult.Yes)
                {
                    DiscardTeamPriority();
                    if (m_PROSet.adapterSettings.m_ModifiedSettingList.Count() != 0)
                    {
                        // Discard any feature settings changes by running a thread for this method
                        System.Threading.Thread FeatureThread = new System.Threading.Thread(m_PROSet.DiscardAdapterSettingChanges);
                        FeatureThread.Start();
                    }
                }
            }

            TeamWizard twiz = new TeamWizard(this);
            twiz.SetPROSet(m_PROSet);

            // Sort the list of adapter based on assending name values
            m_PROSet.m_AdapterObjects.Sort(delegate(CimInstance Adapter1, CimInstance Adapter2) { return String.Compare(Adapter1.CimInstanceProperties["Name"].Value.ToString(), Adapter2.CimInstanceProperties["Name"].Value.ToString(), true); });

            // Go to each found device and add it to the CheckedListView
            string strSelectedAdapter = m_PROSet.m_SelectedMiniport.CimInstanceProperties["OriginalDisplayName"].Value.ToString();
            bool bFoundOneAdapter = false;
            int iPrimaryOnceAdapterIsFound = -1;
            // index counts only the rows actually added, which differs from i because teamed and
            // recovery-mode adapters are skipped.
            int index = 0;
            for (int i = 0; i < m_PROSet.m_AdapterObjects.Count(); i++)
            {
                if (!(((ulong)m_PROSet.m_AdapterObjects[i].CimInstanceProperties["ExtendedStatus"].Value & ExtendedStatusMemberOfTeam) == ExtendedStatusMemberOfTeam))
                {
                    if (m_PROSet.RecoveryModeCheck(m_PROSet.m_AdapterObjects[i]) == false)
                    {
                        PROSet.CheckListViewAddItems(twiz.WizardStep1Panel.MemberAdaptersCheckListView, new ListViewItem(new string[] { "", m_PROSet.m_AdapterObjects[i].CimInstanceProperties["Name"].Value.ToString() }));
                        // Adapters without the teaming capability are still listed, but they are
                        // never checked and do not count toward bFoundOneAdapter.
                        if (CommonCode.IsCapabilityPresent(m_PROSet.m_AdapterObjects[i], TeamingCapability))
                        {
                            // Check the currently selected adapter in the list
                            if (strSelectedAdapter.Equals(m_PROSet.m_AdapterObjects[i].CimInstanceProperties["Name"].Value.ToString()))
                            {
                                twiz.WizardStep1Panel.MemberAdaptersCheckListView.Items[index].Checked = true;
                            }
                            bFoundOneAdapter = true;
                            if (iPrimaryOnceAdapterIsFound == -1)
                            {
                                iPrimaryOnceAdapterIsFound = index;
                            }
                        }
                        index++;
                    }
                }
            }

            // If no items are checked after populating the list set adapter to primary possible Teaming adapter
            if (twiz.WizardStep1Panel.MemberAdaptersCheckListView.CheckedItems.Count.Equals(0))
            {
                if (iPrimaryOnceAdapterIsFound != -1)
                {
                    twiz.WizardStep1Panel.MemberAdaptersCheckListView.Items[iPrimaryOnceAdapterIsFound].Checked = true;
                }
            }

            // If there is no adapters that support teaming close the window and warn the user
            if (!bFoundOneAdapter)
            {
                // The wizard is not shown, but any pending changes have already been discarded
                // above.
                MessageBox.Show(this,
                "Each team must include at least one Intel server adapter or Intel integrated connection that supports teaming. No such device is available.",
                ProductTitle,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
                return;
            }

            twiz.ShowDialog();
        }

        // Change mouse cursor to hand when moved over Team Button
        private void CreateTeamButton_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
        }

        // Change mouse cursor back to default when it leaves the Team Button
        private void CreateTeamButton_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }


        #endregion
    }
}
