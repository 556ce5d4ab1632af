/*
 * Backs the first wizard step, where the user checks the adapters for a new team in a check list.
 * The list's check handlers cap the selection at eight rows and enable the wizard's Next button
 * only while at least one row is checked. ValidateTeamMembersModeUnknown maps each checked row's
 * name back to an adapter object from the shared PROSet, stores the result in m_MemberAdapterList
 * for step two, and asks the query object to validate the set. CacheSelectedTeamMembers and
 * SelectedTeamMembersUnchanged compare the checked names between visits. SetPROSet and
 * SetTeamWizard must run before any validation or checking, since the handlers dereference both.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Common;
using Intel.PROSet.CommonInterface;
using Intel.PowerShell.Network;
using System.Linq;
using Microsoft.Management.Infrastructure;

namespace PACU
{
    #region TWStep1Panel class

    public partial class TWStep1Panel : UserControl
    {
        private PROSet m_PROSet = null;
        private TeamWizard m_TeamWizard = null;
        /// <summary>
        /// Rebuilt from the checked rows on each validation; step two reads it to list team modes
        /// and to validate the chosen mode.
        /// </summary>
        public List<CimInstance> m_MemberAdapterList = new List<CimInstance>();
        /// <summary>
        /// Snapshot of checked names taken by CacheSelectedTeamMembers and compared by
        /// SelectedTeamMembersUnchanged.
        /// </summary>
        public List<string> m_TeamMembersListStr = new List<string>();
        /// <summary>
        /// Holds the text RemoveAndGetWarningMessage returns for the VLAN warning code on the last
        /// validation; null before the first.
        /// </summary>
        public string VLANsWarningMsg = null;

        public TWStep1Panel()
        {
            InitializeComponent();
        }

        public void SetPROSet(PROSet proset)
        {
            m_PROSet = proset;
        }

        public void SetTeamWizard(TeamWizard teamWizard)
        {
            m_TeamWizard = teamWizard;
        }

        public bool ValidateTeamMembersModeUnknown()
        {
            var traceObj = new TraceObj();
            bool needReboot = false;
            bool valid = true;

            // Cleared first so the list reflects only the current check state, not earlier runs.
            m_MemberAdapterList.Clear();
            foreach (ListViewItem Adapter in MemberAdaptersCheckListView.CheckedItems)
            {
                // Matches OriginalDisplayName against the Name column (subitem 1; subitem 0 is the
                // checkbox column); when nothing matches, Find returns null and null is added.
                CimInstance tempAdapter = m_PROSet.m_AdapterObjects.Find(x =>
                    (x.CimInstanceProperties["OriginalDisplayName"].Value).ToString().Equals(Adapter.SubItems[1].Text));

                m_MemberAdapterList.Add(tempAdapter);
            }

            try
            {
                var result = m_PROSet.m_IntelNetQueryObject.ValidateMembersOnNewTeam( m_MemberAdapterList.ToArray() );

                // The VLAN warning is taken out of result before ProcessErrorMessages handles it,
                // and kept in VLANsWarningMsg.
                VLANsWarningMsg = m_PROSet.RemoveAndGetWarningMessage( result, (UInt32)IPROSCOMMON_MESSAGES.WARNING_VLANS_PRESENT );

                bool bMembersValid = false;
                m_PROSet.ProcessErrorMessages(result, "New Team Wizard", out bMembersValid, out needReboot);


                if ( !bMembersValid )
                {
                    valid = false;
                }
                if (needReboot)
                {
                    // Only ever set to true here, so one validation that needs a reboot stays
                    // recorded on the wizard.
                    m_TeamWizard.m_bRebootRequired = true;
                }
            } // try
            catch
            {
                // Any exception from the lookup or the query makes the method return false and
                // shows a message box.
                valid = false;
                traceObj.Error("Error occured validating Team members in Step 1");
                MessageBox.Show(this, "An error occurred setting Team members.\n\nPlease try again.", "New Team Wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // CleanUp runs after success and failure alike.
                m_PROSet.m_IntelNetQueryObject.CleanUp();
            }

            return valid;
        }

        /// <summary>
        /// ItemCheck fires before the change is applied, so CheckedItems.Count still excludes this
        /// row, and setting NewValue to Unchecked vetoes it. Unchecking is never limited. Example:
        /// with 8 rows checked, checking a ninth sees Count 8 and is refused.
        /// </summary>
        private void MemberAdaptersCheckListView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (e.NewValue == CheckState.Unchecked)
            {
                return;
            }

            if (MemberAdaptersCheckListView.HeaderCheckbox == System.Windows.Forms.VisualStyles.CheckBoxState.CheckedPressed)
            {
                // When Header checkbox is checked, checked items count will increment after itemCheckEventhandler.
                // So, If 8 items are already present before clicking on header checkbox and Total adapter count is 11,
                // It will reach to 19 before itemCheckEventHandler and 
                // running into limit of 8 at ItemCheckEventHandler of 9 itself and reseting the newvalue to unchecked.

                if (MemberAdaptersCheckListView.CheckedItems.Count == 8)
                    e.NewValue = CheckState.Unchecked;
            }
            else
            {
                // A single click gets a message box; in the header path above, rows past the limit
                // are dropped without one.
                if (MemberAdaptersCheckListView.CheckedItems.Count == 8)
                {
                    MessageBox.Show(this, "No more than 8 ports may be selected.", "New Team Wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.NewValue = CheckState.Unchecked;
                }
            }
        }

        /// <summary>
        /// ItemChecked fires after the change, so Count already includes it; Next is enabled
        /// exactly when one or more rows are checked.
        /// </summary>
        private void MemberAdaptersCheckListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (MemberAdaptersCheckListView.CheckedItems.Count == 0)
            {
                PROSet.SetControlEnabled(m_TeamWizard.NextButton, false);
            }
            else
            {
                PROSet.SetControlEnabled(m_TeamWizard.NextButton, true);
            }
        }

        public void CacheSelectedTeamMembers()
        {
            m_TeamMembersListStr.Clear();
            foreach (ListViewItem Adapter in MemberAdaptersCheckListView.CheckedItems)
            {
                // Names are stored in CheckedItems order, which matters for the order-sensitive
                // comparison below.
                m_TeamMembersListStr.Add(Adapter.SubItems[1].Text);
            }
        }

        /// <summary>
        /// SequenceEqual compares in order against the last cache: cached [A, B] with [A, B]
        /// checked gives true, with only [A] gives false. Before any caching the cache is empty, so
        /// it is true only when nothing is checked.
        /// </summary>
        public bool SelectedTeamMembersUnchanged()
        {
            var tempTeamMembersListStr = new List<string>();
            var bRetValue = false;

            foreach (ListViewItem Adapter in MemberAdaptersCheckListView.CheckedItems)
            {
                tempTeamMembersListStr.Add(Adapter.SubItems[1].Text);
            }
            
            if (m_TeamMembersListStr.SequenceEqual(tempTeamMembersListStr))
            {
                bRetValue = true;
            }

            return bRetValue;
        }
    }

    #endregion
}
