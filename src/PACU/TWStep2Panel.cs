/*
 * Backs the second wizard step, where the user names the team and picks a team type. Next is
 * enabled only while the name box is non-empty, and ValidateTeamName checks the name through the
 * shared query object. InitializeTeamModes fills the type combo with modes supported by the
 * adapters step one stored, so step one's validation must run first, and it restores the wizard's
 * remembered type on later visits. ValidateTeamMembersAndMode looks up the selected mode in
 * m_TeamModeMap and validates members and mode together. Each query ends with CleanUp, and a
 * reboot need is recorded on the wizard's m_bRebootRequired.
 */
using System;
using System.Windows.Forms;
using Intel.PROSet.CommonInterface;
using System.Collections.Generic;

namespace PACU
{
    #region TWStep2Panel class

    public partial class TWStep2Panel : UserControl
    {
        private PROSet m_PROSet = null;
        private TeamWizard m_TeamWizard = null;
        /// <summary>
        /// Maps mode display names to modes; its keys fill the combo in the dictionary's key order.
        /// Null until InitializeTeamModes runs.
        /// </summary>
        public SortedDictionary<string, Intel.PowerShell.Network.TeamMode> m_TeamModeMap = null;
        /// <summary>
        /// Set by ValidateTeamMembersAndMode from the selected mode, before the query runs.
        /// </summary>
        public string m_TeamModeAltString = null;
        public string m_TeamName = null;

        public TWStep2Panel()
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

        /// <summary>
        /// Only an exactly empty string disables Next; a whitespace-only name still enables it and
        /// is left to ValidateTeamName.
        /// </summary>
        private void TeamNameTextbox_TextChanged(object sender, EventArgs e)
        {
            if (TeamNameTextbox.Text.Equals(""))
            {
                PROSet.SetControlEnabled(m_TeamWizard.NextButton, false);
            }
            else
            {
                PROSet.SetControlEnabled(m_TeamWizard.NextButton, true);
            }
        }

        public bool ValidateTeamName()
        {
            bool ret = true;
            bool needReboot = false;

            // Captured before the query, so m_TeamName holds the text that was checked even when
            // validation fails.
            m_TeamName = TeamNameTextbox.Text;

            try
            {
                var result = m_PROSet.m_IntelNetQueryObject.ValidateNewTeamName(m_TeamName);

                bool valid = false;
                m_PROSet.ProcessErrorMessages(result, "New Team Wizard", out valid, out needReboot);

                if (!valid)
                {
                    ret = false;
                }
                if (needReboot)
                {
                    m_TeamWizard.m_bRebootRequired = true;
                }

            } // try
            catch
            {
                // Unlike the other validators, no trace is written here; only the message box
                // reports the failure.
                ret = false;
                MessageBox.Show(this, "An error occurred setting Team Name.\n\nPlease try again.", "New Team Wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                m_PROSet.m_IntelNetQueryObject.CleanUp();
            }

            return ret;
        }

        public void InitializeTeamModes()
        {
            var traceObj = new TraceObj();

            try
            {
                // Cleared before the query, so a failed query leaves the combo empty rather than
                // holding modes for an earlier member set.
                PROSet.ClearCombobox(TeamTypeCombobox);

                // The supported modes depend on the members chosen in step one.
                m_TeamModeMap = m_PROSet.m_IntelNetQueryObject.GetListOfSupportedTeamModes(m_TeamWizard.WizardStep1Panel.m_MemberAdapterList.ToArray());
            }
            catch
            {
                // No modes are listed then, rather than none at all failing below or an earlier
                // member set's modes staying.
                m_TeamModeMap = new SortedDictionary<string, Intel.PowerShell.Network.TeamMode>();
                traceObj.Error("Error occured getting list of supported team modes");
            }
            finally
            {
                m_PROSet.m_IntelNetQueryObject.CleanUp();
            }

            foreach (var item in m_TeamModeMap)
            {
                PROSet.ComboBoxAddItems(TeamTypeCombobox, item.Key);
            }

            // The first visit selects index 0; later visits reselect the saved
            // m_TypeComboboxValue, falling back to 0 when that mode is no longer listed, for
            // example after the members changed.
            Int32 nIndex = 0;
            if (!m_TeamWizard.m_bFirstTimeOpeningStep2)
            {
                nIndex = TeamTypeCombobox.FindStringExact(m_TeamWizard.m_TypeComboboxValue);
                if (nIndex == -1)
                    nIndex = 0;
            }
            PROSet.ComboboxSelectedIndex(TeamTypeCombobox, nIndex);
        }

        /// <summary>
        /// A mode must be selected and present in m_TeamModeMap; that lookup sits outside the try,
        /// so an exception there reaches the caller instead of the message box.
        /// </summary>
        public bool ValidateTeamMembersAndMode()
        {
            var traceObj = new TraceObj();
            bool ret = true;
            bool needReboot = false;

            // Check team members for team mode compatability
            m_TeamModeAltString = m_TeamModeMap[TeamTypeCombobox.SelectedItem.ToString()].TeamModeAltString;

            try
            {
                var result = m_PROSet.m_IntelNetQueryObject.ValidateMembersAndModeOnNewTeam( m_TeamWizard.WizardStep1Panel.m_MemberAdapterList.ToArray(), m_TeamModeAltString );

                // Three message codes are stripped from result so ProcessErrorMessages never sees
                // them.
                m_PROSet.RemoveWarningMessage( result, (UInt32)IPROSCOMMON_MESSAGES.INF_NO_PROTOCOLS_PRESENT_ON_DISABLED_ADPTR );
                m_PROSet.RemoveWarningMessage( result, (UInt32)IPROSCOMMON_MESSAGES.WARNING_VLANS_PRESENT );
                m_PROSet.RemoveWarningMessage( result, (UInt32)IPROSCOMMON_MESSAGES.WARNING_VLANS_PRESENT_TEAMING_CREATION );

                bool valid = false;
                m_PROSet.ProcessErrorMessages(result, "New Team Wizard", out valid, out needReboot);

                if (!valid)
                {
                    ret = false;
                }
                if (needReboot)
                {
                    m_TeamWizard.m_bRebootRequired = true;
                }

            } // try
            catch
            {
                ret = false;
                traceObj.Error("Error occured validating team members and mode");
                MessageBox.Show(this, "An error occurred setting Team mode.\n\nPlease try again.", "New Team Wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                m_PROSet.m_IntelNetQueryObject.CleanUp();
            }

            return ret;
        }

        private void TeamTypeCombobox_DropDown(object sender, EventArgs e)
        {
            // The drop-down width is recomputed each time the list opens.
            m_PROSet.ResetComboboxDropDownWidth(sender);
        }
    }

    #endregion
}
