/*
 * Drives the team information panel for a selected adapter team. TeamInfo fills the name, driver,
 * address, team type and primary/secondary adapter controls from the selected CIM instance held by
 * the owning PROSet form, and the event handlers keep the Apply and Discard buttons in step with
 * each edit. ApplyTeamInformation refreshes the team instance, then applies team mode, priorities
 * and name in that order. Each step validates through the query object, passes the result to
 * ProcessErrorMessages, writes only when that call's first out flag is true, and then re-queries
 * the instance and swaps it into the team list. DiscardTeamInformation restores the controls from
 * the instance, and RemoveTeam deletes the team after a confirmation. SetPROSet must be called
 * before any other public member, since all of them read the shared PROSet state.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.Management.Infrastructure;
using Microsoft.Management.Infrastructure.Generic;
using Intel.PowerShell.Network;
using Intel.PROSet.CommonInterface;
using PACU.Properties;

namespace PACU
{
	/// <summary>
	/// A collapsible user control whose header arrow toggles between the full designed height and
	/// the header height alone.
	/// </summary>
	public class TeamInformation : System.Windows.Forms.UserControl
	{
		#region Constructor

		public TeamInformation()
		{
			InitializeComponent();

			// Captured after InitializeComponent, so it holds the designed height (336).
			// TeamInfoArrow_Click restores this value when the panel is expanded.
			fullHeight = this.Height;
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Set the PROSET object
		/// </summary>
		/// <param name="proset">PROSet object</param>
		public void SetPROSet(PROSet proset)
		{
			// Every other method reads the form state through this reference, so it must be set
			// before TeamInfo or any handler runs; until then those calls would dereference null.
			this.m_PROSet = proset;
		}

		/// <summary>
		/// Populate the team information controls
		/// </summary>
		public void TeamInformationPopulation()
		{
			TeamInfo();
		}

		/// <summary>
		/// populates the team information panel
		/// </summary>
		public void TeamInfo()
		{
			// Switches the main form to the team view, reloads every control from
			// m_SelectedMiniport, and finally records the loaded primary and secondary selections
			// as the cached baseline.
			TraceObj Trace = new TraceObj();

			// The adapter-only panels and buttons are hidden first, and then the team panels are
			// shown, so only team controls stay visible.
			PROSet.SetControlVisible(m_PROSet.AdapterInformation, false);
			PROSet.SetControlVisible(m_PROSet.adapterSettings, false);
			PROSet.SetControlVisible(m_PROSet.diags, false);
			PROSet.SetControlVisible(m_PROSet.teaming, false);
			PROSet.SetControlVisible(m_PROSet.ErrorAdapter, false);
			PROSet.SetControlVisible(m_PROSet.AdapterTab, false);
			PROSet.SetControlVisible(m_PROSet.RemoveFromTeamButtonPanel, false);
			PROSet.SetControlVisible(m_PROSet.IdentifyAdapterButtonPanel, false);

			PROSet.SetControlVisible(m_PROSet.TabsPanel, true);
			PROSet.SetControlVisible(m_PROSet.TeamInfo, true);
			PROSet.SetControlVisible(m_PROSet.teamMembers, true);
			PROSet.SetControlVisible(m_PROSet.teamSettings, true);
			PROSet.SetControlVisible(m_PROSet.VLANs, true);
			PROSet.SetControlVisible(m_PROSet.ButtonsPanel, true);
			PROSet.SetControlVisible(m_PROSet.ApplyDiscardButtonsPanel, true);
			PROSet.SetControlVisible(m_PROSet.RemoveTeamButtonPanel, true);

			// The three comboboxes are emptied before they are refilled below and in GetTeamMode,
			// so a repeated call does not stack duplicate entries. This also removes the
			// designer's placeholder item.
			PROSet.ClearCombobox(this.PrimaryAdapterCombobox);
			PROSet.ClearCombobox(this.SecondaryAdapterCombobox);
			PROSet.ClearCombobox(this.TeamTypeCombobox);

			m_PROSet.ANSTab.Location = new System.Drawing.Point(3, 37);
			PROSet.SetControlBackColor(m_PROSet.ANSTab, System.Drawing.Color.FromArgb(0, 113, 197));
			PROSet.SetControlHeight(m_PROSet.ANSTab, 44);
			PROSet.SetControlTop(m_PROSet.ANSTab, 33);

			// The name box is loaded from the selected miniport's name string, not from the
			// instance's Caption. UpdateApplyDiscardState later compares the box against Caption.
			PROSet.TextBoxAddText(this.TeamNameTextbox, m_PROSet.m_strSelectedMiniport);
			// The driver name label is given a fixed string rather than a value read from the
			// instance.
			PROSet.ModifyControlLabel(this.TeamDriverName, "iansw60e");
			// Show team driver version
			PROSet.ModifyControlLabel(this.TeamDriverVersion, (string)m_PROSet.m_SelectedMiniport.CimInstanceProperties["DriverVersion"].Value);
			// Show team MAC address
			PROSet.ModifyControlLabel(this.TeamEthernetAddress, (string)m_PROSet.m_SelectedMiniport.CimInstanceProperties["TeamMacAddress"].Value);

			// If the team mode query throws, the user is told to refresh and the team info panel
			// is hidden. The rest of this method still runs and fills the adapter comboboxes.
			try
			{
				GetTeamMode();
			}
			catch
			{
				MessageBox.Show(this, "Error occurred getting Team Information.\n\nPlease click the refresh button.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Error);
				PROSet.SetControlVisible(m_PROSet.TeamInfo, false);
				Trace.Error("Error occured in getting team mode");
			}
			finally
			{
				// CleanUp runs whether or not GetTeamMode succeeded. Every method here that talks
				// to the query object ends the same way.
				m_PROSet.m_IntelNetQueryObject.CleanUp();
			}

			// Both comboboxes get every team member, so either priority can name any member. The
			// cast assumes TeamMembers is an object array.
			foreach (Object memberAdapter in ((object[])m_PROSet.m_SelectedMiniport.CimInstanceProperties["TeamMembers"].Value))
			{
				PROSet.ComboBoxAddItems(this.PrimaryAdapterCombobox, memberAdapter);
				PROSet.ComboBoxAddItems(this.SecondaryAdapterCombobox, memberAdapter);
			}
			// "None Selected" stands for an instance value of "NotSet". Because both comboboxes
			// are Sorted, its position depends on the sort, so selection always goes through
			// FindStringExact.
			PROSet.ComboBoxAddItems(this.PrimaryAdapterCombobox, "None Selected");
			PROSet.ComboBoxAddItems(this.SecondaryAdapterCombobox, "None Selected");

			// Example: PrimaryAdapter "NotSet" selects "None Selected". Any other value selects
			// the entry whose text matches exactly; FindStringExact returns -1 if there is no such
			// entry.
			if (m_PROSet.m_SelectedMiniport.CimInstanceProperties["PrimaryAdapter"].Value.ToString().Equals("NotSet"))
			{
				PROSet.ComboboxSelectedIndex(this.PrimaryAdapterCombobox, this.PrimaryAdapterCombobox.FindStringExact("None Selected"));
			}
			else
			{
				PROSet.ComboboxSelectedIndex(this.PrimaryAdapterCombobox, this.PrimaryAdapterCombobox.FindStringExact((string)m_PROSet.m_SelectedMiniport.CimInstanceProperties["PrimaryAdapter"].Value));
			}
			if (m_PROSet.m_SelectedMiniport.CimInstanceProperties["SecondaryAdapter"].Value.ToString().Equals("NotSet"))
			{
				PROSet.ComboboxSelectedIndex(this.SecondaryAdapterCombobox, this.SecondaryAdapterCombobox.FindStringExact("None Selected"));
			}
			else
			{
				PROSet.ComboboxSelectedIndex(this.SecondaryAdapterCombobox, this.SecondaryAdapterCombobox.FindStringExact((string)m_PROSet.m_SelectedMiniport.CimInstanceProperties["SecondaryAdapter"].Value));
			}

			// Taken after the selections above, including any resets made by the
			// SelectedIndexChanged handlers. ApplyTeamPriorities treats a combobox whose text
			// still equals this cache as unchanged.
			m_CachePrimaryComboboxValue = this.PrimaryAdapterCombobox.Text;
			m_CacheSecondaryComboboxValue = this.SecondaryAdapterCombobox.Text;

			m_PROSet.ProgressBarRunning();
		}

		/// <summary>
		/// Gets the list of team modes that are supported by the selected team's members.
		/// </summary>
		public void GetTeamMode()
		{
			// Finds the physical adapters that belong to the team and asks for the team modes that
			// all of them support, keyed by the display string placed in TeamTypeCombobox.
			CimInstance[] memberAdapters = m_PROSet.m_IntelNetQueryObject.AssociationQuery(m_PROSet.m_SelectedMiniport, "IANET_PhysicalEthernetAdapter");
			m_TeamModeMap = m_PROSet.m_IntelNetQueryObject.GetListOfSupportedTeamModes(memberAdapters);

			// TeamingMode is unboxed straight to uint, so the property must hold a uint value or
			// the cast throws and TeamInfo's catch handles it.
			uint iTeamMode = (uint)m_PROSet.m_SelectedMiniport.CimInstanceProperties["TeamingMode"].Value;
			// iCount starts at -1 so that the first key gets index 0. Example: with keys A, B, C
			// and the current mode on B, iSelectedIndex ends at 1. If no mode matches, index 0
			// stays selected.
			int iCount = -1;
			int iSelectedIndex = 0;

			foreach (KeyValuePair<String, TeamMode> teamModePair in m_TeamModeMap)
			{
				PROSet.ComboBoxAddItems(TeamTypeCombobox, teamModePair.Key);
				iCount++;

				if (teamModePair.Value.TeamModeInt == iTeamMode)
				{
					iSelectedIndex = iCount;
				}
			}

			// The index counts positions in the dictionary's key order. It selects the right entry
			// only while the Sorted combobox lists the keys in that same order.
			PROSet.ComboboxSelectedIndex(this.TeamTypeCombobox, iSelectedIndex);
		}

		/// <summary>
		/// Applies the entered team information to the team
		/// </summary>
		public void ApplyTeamInformation()
		{
			// Cleared at the start of each apply, so afterwards it reports only reboots asked for
			// by this round of mode, priority or name changes.
			m_bTeamInfoRebootRequired = false;

			m_PROSet.ProgressUpdate("Applying Team changes");

			// Update the team object to make sure it hasn't been changed
			try
			{
				// The selected instance is removed from m_TeamList, fetched again and re-added, so
				// the list and m_SelectedMiniport both hold the current object before anything is
				// compared or written.
				m_PROSet.m_TeamList.Remove(m_PROSet.m_SelectedMiniport);
				m_PROSet.m_SelectedMiniport = m_PROSet.m_IntelNetQueryObject.GetUpdatedObject(m_PROSet.m_SelectedMiniport);
				m_PROSet.m_TeamList.Add(m_PROSet.m_SelectedMiniport);
			}
			catch
			{
				// If the refresh fails, nothing is applied, and the buttons are re-enabled so that
				// the user can retry.
				MessageBox.Show(this, "Could not apply team changes.\n\nPlease try again.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Error);
				m_PROSet.ProgressBarFinished();
				PROSet.SetControlEnabled(m_PROSet.ApplyChanges, true);
				PROSet.SetControlEnabled(m_PROSet.DiscardChanges, true);
				return;
			}

			// Each step below re-queries the instance after it writes, so the next step compares
			// against fresh values. The priority controls are reset from the refreshed object only
			// when ApplyTeamPriorities reports true.
			ApplyTeamMode();
			if (ApplyTeamPriorities())
			{
				UpdateTeamPriorityControls(m_PROSet.m_SelectedMiniport);
			}
			ApplyTeamName();
		}

		/// <summary>
		/// apply the team name as entered
		/// </summary>
		public void ApplyTeamName()
		{
			// Writes a changed team name and then renames everything on the form that shows it:
			// the tree node, the name label and the selected-miniport string.
			TraceObj Trace = new TraceObj();
			bool rebootTeamInfo = false;

			try
			{
				string strNewTeamName = TeamNameTextbox.Text;
				string teamName = m_PROSet.m_SelectedMiniport.CimInstanceProperties["Caption"].Value.ToString();

				// Nothing happens when the box still equals the instance's Caption, so an
				// unchanged name never triggers validation.
				if (!strNewTeamName.Equals(teamName))
				{
					CimMethodResult methodResult = m_PROSet.m_IntelNetQueryObject.ValidateNewTeamName(strNewTeamName);
					bool fatal = false;
					m_PROSet.ProcessErrorMessages(methodResult, "Team Information", out fatal, out rebootTeamInfo);

					// The name is written only when ProcessErrorMessages sets its first out flag
					// to true. When it is false, the instance and the tree are left unchanged.
					if (fatal == true)
					{
						m_PROSet.m_SelectedMiniport.CimInstanceProperties["Caption"].Value = strNewTeamName;
						m_PROSet.m_IntelNetQueryObject.SetObject(m_PROSet.m_SelectedMiniport);

						// The node is renamed and its key is updated before the tree is sorted, so
						// the new key can reselect it afterwards. m_bDontSelect is set just before
						// that sort and reselect.
						m_PROSet.MiniportTreeView.SelectedNode.Name = strNewTeamName;
						m_PROSet.TreeViewNodeRename(m_PROSet.MiniportTreeView, strNewTeamName);
						PROSet.ModifyControlLabel(this.m_PROSet.MiniportNameLabel, strNewTeamName);

						m_PROSet.m_strSelectedMiniport = strNewTeamName;
						m_PROSet.m_bDontSelect = true;
						PROSet.TreeViewSort(m_PROSet.MiniportTreeView);
						m_PROSet.TreeViewSelectedNodeKey(m_PROSet.MiniportTreeView, strNewTeamName);

						// Re-Query running object for driver changes
						m_PROSet.m_TeamList.Remove(m_PROSet.m_SelectedMiniport);
						m_PROSet.m_SelectedMiniport = m_PROSet.m_IntelNetQueryObject.GetUpdatedObject(m_PROSet.m_SelectedMiniport);
						m_PROSet.m_TeamList.Add(m_PROSet.m_SelectedMiniport);

						if (rebootTeamInfo == true)
						{
							m_bTeamInfoRebootRequired = true;
						}
					}
				}
			}
			catch
			{
				// On failure, the buttons are re-enabled so the edit can be retried. The finally
				// block still cleans up the query object and resumes the progress bar.
				Trace.Error("Error occured applying team name");
				MessageBox.Show(this, "Could not apply team name.\n\nPlease try again.", "Intel® PROSet Adapter Configuration Utility",  MessageBoxButtons.OK, MessageBoxIcon.Error);
				PROSet.SetControlEnabled(m_PROSet.ApplyChanges, true);
				PROSet.SetControlEnabled(m_PROSet.DiscardChanges, true);
			}
			finally
			{
				m_PROSet.m_IntelNetQueryObject.CleanUp();
				m_PROSet.ProgressBarRunning();
			}
		}

		/// <summary>
		/// Sets the new team mode
		/// </summary>
		public void ApplyTeamMode()
		{
			// Applies the team type chosen in TeamTypeCombobox when its mode number differs from
			// the instance's TeamingMode.
			TraceObj Trace = new TraceObj();
			bool rebootTeamInfo = false;

			try
			{
				string teamName = m_PROSet.m_SelectedMiniport.CimInstanceProperties["Caption"].Value.ToString();

				// This throws, and is caught below, if nothing is selected or if the selected text
				// is not a key of m_TeamModeMap.
				if (!(m_TeamModeMap[TeamTypeCombobox.SelectedItem.ToString()].TeamModeInt.Equals((uint)m_PROSet.m_SelectedMiniport.CimInstanceProperties["TeamingMode"].Value)))
				{
					// The comparison uses the numeric TeamModeInt, but validation and the write
					// use the mode's alternate string.
					string sNewTeamModeString = m_TeamModeMap[TeamTypeCombobox.SelectedItem.ToString()].TeamModeAltString;
					CimMethodResult methodResult = m_PROSet.m_IntelNetQueryObject.ValidateNewTeamMode(m_PROSet.m_SelectedMiniport, sNewTeamModeString);
					bool fatal = false;
					m_PROSet.ProcessErrorMessages(methodResult, "Team Information", out fatal, out rebootTeamInfo);

					if (fatal == true)
					{
						// The new mode is written to the TeamMode property, not to TeamingMode.
						// Team settings are reloaded afterwards because a mode change can change
						// which settings apply.
						m_PROSet.m_SelectedMiniport.CimInstanceProperties["TeamMode"].Value = sNewTeamModeString;
						m_PROSet.m_IntelNetQueryObject.SetObject(m_PROSet.m_SelectedMiniport);
						// Re-Query running object for driver changes
						m_PROSet.m_TeamList.Remove(m_PROSet.m_SelectedMiniport);
						m_PROSet.m_SelectedMiniport = m_PROSet.m_IntelNetQueryObject.GetUpdatedObject(m_PROSet.m_SelectedMiniport);
						m_PROSet.m_TeamList.Add(m_PROSet.m_SelectedMiniport);
						m_PROSet.teamSettings.GetTeamSettings();

						if (rebootTeamInfo == true)
						{
							m_bTeamInfoRebootRequired = true;
						}
					}
				}
			}
			catch
			{
				Trace.Error("Error occured applying Team mode");
				MessageBox.Show(this, "Could not apply team mode.\n\nPlease try again.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Error);
				PROSet.SetControlEnabled(m_PROSet.ApplyChanges, true);
				PROSet.SetControlEnabled(m_PROSet.DiscardChanges, true);
			}
			finally
			{
				m_PROSet.m_IntelNetQueryObject.CleanUp();
				m_PROSet.ProgressBarRunning();
			}
		}

		/// <summary>
		/// Sets the team priorities.
		/// </summary>
		public bool ApplyTeamPriorities()
		{
			// Returns true when there was nothing to change or when the new priorities were
			// written. It returns false when the change was refused, failed or was never written,
			// and ApplyTeamInformation then leaves the priority controls untouched.
			TraceObj Trace = new TraceObj();
			bool bDone       = false;
			bool rebootTeamInfo = false;
			bool bReturn     = false;

			try
			{
				string strCurrentPrimary   = m_PROSet.m_SelectedMiniport.CimInstanceProperties["PrimaryAdapter"].Value.ToString();
				string strCurrentSecondary = m_PROSet.m_SelectedMiniport.CimInstanceProperties["SecondaryAdapter"].Value.ToString();
				string strNewPrimary       = PrimaryAdapterCombobox.SelectedItem.ToString();
				string strNewSecondary     = SecondaryAdapterCombobox.SelectedItem.ToString();
				string teamName            = m_PROSet.m_SelectedMiniport.CimInstanceProperties["Caption"].Value.ToString();

				// A side counts as changed only if its combobox differs from both the instance
				// value and the cache. Example: when the current primary is "NotSet" and the box
				// shows "None Selected", the text differs from "NotSet" but equals the cache, so
				// there is no change. Because && binds tighter than ||, either side alone can
				// trigger the update.
				if (!strNewPrimary.Equals(strCurrentPrimary) && !m_CachePrimaryComboboxValue.Equals(strNewPrimary) || 
					!strNewSecondary.Equals(strCurrentSecondary) && !m_CacheSecondaryComboboxValue.Equals(strNewSecondary))
				{
					// RLB is set, but user wants to remove all priorities . . 
					CimInstance receiveLoadBalancingSetting = Array.Find(m_PROSet.teamSettings.m_TeamSettings, delegate(CimInstance rlb)
					{
						// Looks for the team setting whose RegistryKeyword is
						// ReceiveLoadBalancing. Array.Find returns null when there is none, and
						// the next check guards against that.
						return rlb.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals("ReceiveLoadBalancing");
					});

					// Clearing the primary is refused while that setting's RegistryValue is 1. The
					// method returns false before anything is validated, and the finally block
					// still runs.
					if (receiveLoadBalancingSetting != null && strNewPrimary.Equals("None Selected") && (Int64)receiveLoadBalancingSetting.CimInstanceProperties["RegistryValue"].Value == 1)
					{
						MessageBox.Show(this, "Receive Load Balancing is enabled and requires a port to be configured as Priority: Primary on this team.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return bReturn;
					}
					else
					{
						// Find returns null when no adapter's OriginalDisplayName matches, for
						// example when "None Selected" is chosen. Such nulls are passed on to the
						// validate and set calls as they are.
						CimInstance newPrimaryAdapter = m_PROSet.m_AdapterObjects.Find(delegate(CimInstance x) { return x.CimInstanceProperties["OriginalDisplayName"].Value.ToString().Equals(strNewPrimary); });
						CimInstance newSecondaryAdapter = m_PROSet.m_AdapterObjects.Find(delegate(CimInstance x) { return x.CimInstanceProperties["OriginalDisplayName"].Value.ToString().Equals(strNewSecondary); });

						bool fatal = false;
						bool bRemovingPrimary = false;
						bool bRemovingSecondary = false;
						bool bSkipPrimaries = false;

						// Removal means the instance had a value and the box now shows "None
						// Selected". Example: current primary "Port A" with the box on "None
						// Selected" sets bRemovingPrimary.
						if (!strCurrentPrimary.Equals("NotSet") && strNewPrimary.Equals("None Selected"))
						{
							bRemovingPrimary = true;
						}
						if (!strCurrentSecondary.Equals("NotSet") && strNewSecondary.Equals("None Selected"))
						{
							bRemovingSecondary = true;
						}

						if (bRemovingPrimary || bRemovingSecondary)
						{
							CimMethodResult methodResult = m_PROSet.m_IntelNetQueryObject.ValidateRemovePriority(m_PROSet.m_SelectedMiniport, bRemovingPrimary, bRemovingSecondary);
							m_PROSet.ProcessErrorMessages(methodResult, "Team Information", out fatal, out rebootTeamInfo);

							// When the removal check leaves the flag false, the primaries check is
							// skipped, so the flag stays false and nothing is written below.
							if (!fatal)
							{
								bSkipPrimaries = true;
							}
						}

						// Primaries are validated unless both sides are being removed. This call
						// overwrites the flags from the removal check.
						if (!bSkipPrimaries && (!bRemovingPrimary || !bRemovingSecondary))
						{
							CimMethodResult methodResult = m_PROSet.m_IntelNetQueryObject.ValidateTeamPrimaries(m_PROSet.m_SelectedMiniport, newPrimaryAdapter, newSecondaryAdapter);
							m_PROSet.ProcessErrorMessages(methodResult, "Team Information", out fatal, out rebootTeamInfo);
						}

						// Old priorities are removed before new ones are set. The instance is then
						// re-queried so that UpdateTeamPriorityControls reads the values just
						// written.
						if (fatal == true)
						{
							if (bRemovingPrimary)
							{
								// Remove priority from primary because we have no new primary
								CimInstance oldPrimaryAdapter = m_PROSet.m_AdapterObjects.Find(delegate(CimInstance x) { return x.CimInstanceProperties["OriginalDisplayName"].Value.ToString().Equals(strCurrentPrimary); });
								m_PROSet.m_IntelNetQueryObject.RemovePriority(oldPrimaryAdapter);
							}

							if (bRemovingSecondary)
							{
								// Remove priority from secondary because we have no new secondary
								CimInstance oldSecondaryAdapter = m_PROSet.m_AdapterObjects.Find(delegate(CimInstance x) { return x.CimInstanceProperties["OriginalDisplayName"].Value.ToString().Equals(strCurrentSecondary); });
								m_PROSet.m_IntelNetQueryObject.RemovePriority(oldSecondaryAdapter);
							}

							if (!bRemovingPrimary || !bRemovingSecondary)
							{
								// Set the new priorities here
								m_PROSet.m_IntelNetQueryObject.SetTeamPrimaries(m_PROSet.m_SelectedMiniport, newPrimaryAdapter, newSecondaryAdapter);
							}
							// Re-Query running object for driver changes
							m_PROSet.m_TeamList.Remove(m_PROSet.m_SelectedMiniport);
							m_PROSet.m_SelectedMiniport = m_PROSet.m_IntelNetQueryObject.GetUpdatedObject(m_PROSet.m_SelectedMiniport);
							m_PROSet.m_TeamList.Add(m_PROSet.m_SelectedMiniport);

							if (rebootTeamInfo == true)
							{
								m_bTeamInfoRebootRequired = true;
							}
							bDone   = true; 
						}
					}
				}
				else
				{
					// Nothing to change counts as done, so the caller still resets the controls
					// and the cache from the instance.
					bDone = true;
				}
			}
			catch
			{
				Trace.Error("Error occured applying Team priorities");
				MessageBox.Show(this, "Could not apply team priorities.\n\nPlease try again.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Error);
				PROSet.SetControlEnabled(m_PROSet.ApplyChanges, true);
				PROSet.SetControlEnabled(m_PROSet.DiscardChanges, true);
			}
			finally
			{
				m_PROSet.m_IntelNetQueryObject.CleanUp();
				m_PROSet.ProgressBarRunning();
			}
			return bDone;
		}

		/// <summary>
		/// Discards the entered team information
		/// </summary>
		public void DiscardTeamInformation()
		{
			// Puts name, team type and both priorities back to the values held by
			// m_SelectedMiniport without contacting the query object.
			TraceObj Trace = new TraceObj();

			if (!this.TeamNameTextbox.Text.Equals(m_PROSet.m_strSelectedMiniport))
			{
				PROSet.TextBoxAddText(this.TeamNameTextbox, m_PROSet.m_strSelectedMiniport);
			}

			// Throws if no team type is selected, since SelectedItem is then null.
			string sNewTeamModeString = m_TeamModeMap[TeamTypeCombobox.SelectedItem.ToString()].TeamModeAltString;
			string teamMode = m_PROSet.m_SelectedMiniport.CimInstanceProperties["TeamMode"].Value.ToString();
			if (!sNewTeamModeString.Equals(teamMode))
			{
				uint iCurrentMode = (uint)m_PROSet.m_SelectedMiniport.CimInstanceProperties["TeamingMode"].Value;
				int iCount = -1;
				int iSelectedIndex = 0;
				// Here the loop stops at the first matching mode. If no mode matches, index 0 is
				// selected.
				foreach (KeyValuePair<String, TeamMode> teamModePair in m_TeamModeMap)
				{
					iCount++;
					if (teamModePair.Value.TeamModeInt == iCurrentMode)
					{
						iSelectedIndex = iCount;
						break;
					}
				}
				PROSet.ComboboxSelectedIndex(TeamTypeCombobox, iSelectedIndex);
			}

			string sNewPrimary = PrimaryAdapterCombobox.Text;
			string sNewSecondary = SecondaryAdapterCombobox.Text;
			string currentPrimary = m_PROSet.m_SelectedMiniport.CimInstanceProperties["PrimaryAdapter"].Value.ToString();
			string currentSecondary = m_PROSet.m_SelectedMiniport.CimInstanceProperties["SecondaryAdapter"].Value.ToString();

			// Compares the box text with the raw instance value. When the value is "NotSet", the
			// first test is always true, so "None Selected" is selected again even when it is
			// already shown.
			if (!sNewPrimary.Equals(currentPrimary) || (currentPrimary.Equals("NotSet") && !sNewPrimary.Equals("None Selected")))
			{
				if (m_PROSet.m_SelectedMiniport.CimInstanceProperties["PrimaryAdapter"].Value.ToString().Equals("NotSet"))
				{
					PROSet.ComboboxSelectedIndex(this.PrimaryAdapterCombobox, this.PrimaryAdapterCombobox.FindStringExact("None Selected"));
				}
				else
				{
					PROSet.ComboboxSelectedIndex(this.PrimaryAdapterCombobox, this.PrimaryAdapterCombobox.FindStringExact(currentPrimary));
				}
			}

			if (!sNewSecondary.Equals(currentSecondary) || (currentSecondary.Equals("NotSet") && !sNewSecondary.Equals("None Selected")))
			{
				if (currentSecondary.Equals("NotSet"))
				{
					PROSet.ComboboxSelectedIndex(SecondaryAdapterCombobox, SecondaryAdapterCombobox.FindStringExact("None Selected"));
				}
				else
				{
					PROSet.ComboboxSelectedIndex(this.SecondaryAdapterCombobox, this.SecondaryAdapterCombobox.FindStringExact(currentSecondary));
				}
			}
		}

		/// <summary>
		/// Event for when text in the team name textbox is changed
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event</param>
		private void TeamNameTextbox_TextChanged(object sender, EventArgs e)
		{
			// Each edit re-evaluates the whole panel rather than only this field.
			UpdateApplyDiscardState();
		}

		/// <summary>
		/// Event for when the primary adapter is changed
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event</param>
		private void PrimaryAdapterCombobox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The button state is updated before the duplicate check, and the reset below fires
			// the other combobox's handler, which updates it again.
			UpdateApplyDiscardState();

			string sNewPrimary = this.PrimaryAdapterCombobox.Text;
			string sNewSecondary = this.SecondaryAdapterCombobox.Text;

			// A port cannot hold both priorities. Example: choosing "Port A" as primary while the
			// secondary shows "Port A" resets the secondary to "None Selected". When both show
			// "None Selected", the reset selects the same entry again.
			if (sNewPrimary.Equals(sNewSecondary))
			{
				PROSet.ComboboxSelectedIndex(this.SecondaryAdapterCombobox, this.SecondaryAdapterCombobox.FindStringExact("None Selected"));
			}
		}

		/// <summary>
		/// Event for when the secondary adapter is changed
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event</param>
		private void SecondaryAdapterCombobox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// This mirrors the primary handler: a clash resets the primary, not the secondary.
			UpdateApplyDiscardState();

			string sNewPrimary = this.PrimaryAdapterCombobox.Text;
			string sNewSecondary = this.SecondaryAdapterCombobox.Text;

			if (sNewSecondary.Equals(sNewPrimary))
			{
				PROSet.ComboboxSelectedIndex(this.PrimaryAdapterCombobox, this.PrimaryAdapterCombobox.FindStringExact("None Selected"));
			}
		}

		/// <summary>
		/// Turns on or off the apply/discard buttons based on changes in the panel
		/// </summary>
		/// <returns>TRUE if the state is changed</returns>
		public bool UpdateApplyDiscardState()
		{
			// Returns false and disables both buttons only when name, type and both priorities
			// match the instance and no team setting is modified. Any difference enables them and
			// returns true.
			bool bReturn = true;
			// Until GetTeamMode has filled the type combobox, nothing is compared, the buttons are
			// left as they are, and true is returned.
			if (TeamTypeCombobox.SelectedItem != null)
			{
				string strNewPrimary = this.PrimaryAdapterCombobox.Text;
				string strNewSecondary = this.SecondaryAdapterCombobox.Text;
				string strCurrentPrimary = m_PROSet.m_SelectedMiniport.CimInstanceProperties["PrimaryAdapter"].Value.ToString();
				string strCurrentSecondary = m_PROSet.m_SelectedMiniport.CimInstanceProperties["SecondaryAdapter"].Value.ToString();
				string sNewTeamModeString = m_TeamModeMap[TeamTypeCombobox.SelectedItem.ToString()].TeamModeAltString;
				string teamMode = m_PROSet.m_SelectedMiniport.CimInstanceProperties["TeamMode"].Value.ToString();
				string strNewTeamName = this.TeamNameTextbox.Text;
				string teamName = m_PROSet.m_SelectedMiniport.CimInstanceProperties["Caption"].Value.ToString();

				// "None Selected" against "NotSet" counts as unchanged. Example: instance primary
				// "NotSet" with the box on "None Selected" passes this test.
				if (strNewPrimary.Equals(strCurrentPrimary) || (strCurrentPrimary.Equals("NotSet") && strNewPrimary.Equals("None Selected")))
				{
					if (strNewSecondary.Equals(strCurrentSecondary) || (strCurrentSecondary.Equals("NotSet") && strNewSecondary.Equals("None Selected")))
					{
						// Pending edits in the team settings panel also keep Apply and Discard
						// enabled, so the buttons cover both panels.
						if (sNewTeamModeString.Equals(teamMode) && strNewTeamName.Equals(teamName) && m_PROSet.teamSettings.m_ModifiedSettingList.Count == 0)
						{
							PROSet.SetControlEnabled(this.m_PROSet.ApplyChanges, false);
							PROSet.SetControlEnabled(this.m_PROSet.DiscardChanges, false);
							bReturn = false;
						}
						else
						{
							PROSet.SetControlEnabled(this.m_PROSet.ApplyChanges, true);
							PROSet.SetControlEnabled(this.m_PROSet.DiscardChanges, true);
						}
					}
					else
					{
						PROSet.SetControlEnabled(this.m_PROSet.ApplyChanges, true);
						PROSet.SetControlEnabled(this.m_PROSet.DiscardChanges, true);
					}
				}
				else
				{
					PROSet.SetControlEnabled(this.m_PROSet.ApplyChanges, true);
					PROSet.SetControlEnabled(this.m_PROSet.DiscardChanges, true);
				}
			}
			return bReturn;
		}

		/// <summary>
		/// Destroys the team
		/// </summary>
		public void RemoveTeam()
		{
			// Deletes the selected team after a Yes/No confirmation. A No answer does nothing
			// except the cleanup in finally.
			TraceObj Trace = new TraceObj();
			bool rebootTeamInfo = false;

			try
			{
				if (MessageBox.Show(this, "You are about to remove " + m_PROSet.m_strSelectedMiniport + ".\n\nDo you want to continue?", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.YesNo,  MessageBoxIcon.Warning) == DialogResult.Yes)
				{
					m_PROSet.ProgressUpdate("Applying Team changes");
					m_PROSet.ProgressBarStart(1);
					CimMethodResult methodResult = m_PROSet.m_IntelNetQueryObject.ValidateRemoveTeam(m_PROSet.m_SelectedMiniport);
					bool fatal = false;
					m_PROSet.ProcessErrorMessages(methodResult, "Remove Team", out fatal, out rebootTeamInfo);

					// The team is removed only when the flag is true. The selected names are then
					// cleared before the adapter list is rebuilt, so the refresh does not look for
					// the removed team.
					if (fatal == true)
					{
						m_PROSet.m_IntelNetQueryObject.RemoveTeam(m_PROSet.m_SelectedMiniport);
						m_PROSet.ProgressBarRunning();

						m_PROSet.m_strSelectedMiniport = null;
						m_PROSet.m_strParentSelectedAdapter = null;

						m_PROSet.RefreshAdapterList(false);

						if (rebootTeamInfo == true)
						{
							m_bTeamInfoRebootRequired = true;
						}
					}
					else
					{
						// A refused removal only stops the progress bar, and the team stays
						// selected.
						m_PROSet.ProgressBarFinished();
					}
				}
			}
			catch
			{
				Trace.Error("Error occured removing team");
				MessageBox.Show(this, "Failed to remove Team.\n\nPlease try again.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Error);
				m_PROSet.ProgressBarFinished();
			}
			finally
			{
				m_PROSet.m_IntelNetQueryObject.CleanUp();
			}
		}

		/// <summary>
		/// Updates the Team priority controls
		/// </summary>
		/// <param name="Team">Team running object</param>
		private void UpdateTeamPriorityControls(CimInstance Team)
		{
			// Resets both caches and both comboboxes from the given instance. Mapping "NotSet" to
			// "None Selected" keeps the cache in the same form that ApplyTeamPriorities compares
			// against.
			CimKeyedCollection<CimProperty> teamProperties = Team.CimInstanceProperties;
			string strCurrentPrimary = teamProperties["PrimaryAdapter"].Value.ToString();
			string strCurrentSecondary = teamProperties["SecondaryAdapter"].Value.ToString();

			if (strCurrentPrimary.Equals("NotSet"))
			{
				m_CachePrimaryComboboxValue = "None Selected";
			}
			else
			{
				m_CachePrimaryComboboxValue = strCurrentPrimary;
			}
			if (strCurrentSecondary.Equals("NotSet"))
			{
				m_CacheSecondaryComboboxValue = "None Selected";
			}
			else
			{
				m_CacheSecondaryComboboxValue = strCurrentSecondary;
			}

			PROSet.ComboboxSelectedIndex(PrimaryAdapterCombobox, PrimaryAdapterCombobox.FindStringExact(m_CachePrimaryComboboxValue));
			PROSet.ComboboxSelectedIndex(SecondaryAdapterCombobox, SecondaryAdapterCombobox.FindStringExact(m_CacheSecondaryComboboxValue));
		}

		/// <summary>
		/// Enables/Disables the appply and discard buttons
		/// </summary>
		private void TeamTypeCombobox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A type change re-evaluates the buttons just as the other field handlers do.
			UpdateApplyDiscardState();
		}
		#endregion

		#region UI Events
		/// <summary>
		/// Event for when the user clicks on the down arrow in the team information panel
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">event</param>
		private void TeamInfoArrow_Click(object sender, EventArgs e)
		{
			// Handle Team Info collapsing
			if (this.Height == this.TeamInfoHeader.Height)
			{
				// The height equals the header height only while the panel is collapsed, so this
				// branch expands it to the size captured in the constructor.
				this.Height = this.fullHeight;
				this.TeamInfoArrow.Image = Resources._076_up;
			}
			else
			{
				this.Height = this.TeamInfoHeader.Height;
				this.TeamInfoArrow.Image = Resources._078_down;
			}
		}
		private void TeamInfoArrow_MouseEnter(object sender, EventArgs e)
		{
			this.Cursor = Cursors.Hand;
		}

		private void TeamInfoArrow_MouseLeave(object sender, EventArgs e)
		{
			this.Cursor = Cursors.Default;
		}

		private void PrimaryAdapterCombobox_DropDown(object sender, EventArgs e)
		{
			// Both adapter comboboxes hand themselves to the form so it can set their drop-down
			// width when they open.
			m_PROSet.ResetComboboxDropDownWidth(sender);
		}

		private void SecondaryAdapterCombobox_DropDown(object sender, EventArgs e)
		{
			m_PROSet.ResetComboboxDropDownWidth(sender);
		}
		#endregion

		#region Field Naming Collections
		/// <summary>
		/// Set by SetPROSet. Every method reads and replaces shared state through it, including the
		/// selected team instance and the team list.
		/// </summary>
		private PROSet m_PROSet;
		/// <summary>
		/// Maps each team type display string to its mode. It is null until GetTeamMode runs, and
		/// it supplies the keys shown in TeamTypeCombobox.
		/// </summary>
		private SortedDictionary<string, TeamMode> m_TeamModeMap;
		int fullHeight;
		/// <summary>
		/// Primary and secondary selections as last loaded from the instance, in combobox form
		/// ("None Selected" rather than "NotSet"). They are set by TeamInfo and
		/// UpdateTeamPriorityControls.
		/// </summary>
		string m_CachePrimaryComboboxValue;
		string m_CacheSecondaryComboboxValue;
		#endregion

		#region Global Variable Declarations
		/// <summary>
		/// Public flag that is set when ProcessErrorMessages reports that a change applied here
		/// needs a reboot. ApplyTeamInformation clears it, but RemoveTeam does not.
		/// </summary>
		public bool m_bTeamInfoRebootRequired;
		#endregion

		#region Dispose Method
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed components are released, and only on an explicit dispose.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Declaration
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label TeamNameLabel;
		private System.Windows.Forms.Label TeamTypeLabel;
		private System.Windows.Forms.Label TeamDriverNameLabel;
		private System.Windows.Forms.TextBox TeamNameTextbox;
		private System.Windows.Forms.ComboBox TeamTypeCombobox;
		private System.Windows.Forms.Label TeamDriverVersionLabel;
		private System.Windows.Forms.Label TeamEthernetAddressLabel;
		private System.Windows.Forms.Label TeamPrimaryAdapterLabel;
		private System.Windows.Forms.ComboBox SecondaryAdapterCombobox;
		private System.Windows.Forms.Label TeamSecondaryAdapterLabel;
		private System.Windows.Forms.Label TeamDriverName;
		private System.Windows.Forms.Label TeamDriverVersion;
		private System.Windows.Forms.Label TeamEthernetAddress;
		private System.Windows.Forms.ComboBox PrimaryAdapterCombobox;
		private System.Windows.Forms.Label TeamInfoLabel;
		private System.Windows.Forms.PictureBox TeamInfoArrow;
		private System.Windows.Forms.Panel TeamInfoHeader;
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Builds the controls and wires their events. All three comboboxes are DropDownList and
		/// Sorted, so their order is alphabetical rather than insertion order, and TeamInfo clears
		/// the placeholder item in the primary combobox.
		/// </summary>
		private void InitializeComponent()
		{
			this.TeamNameLabel = new System.Windows.Forms.Label();
			this.TeamTypeLabel = new System.Windows.Forms.Label();
			this.TeamDriverNameLabel = new System.Windows.Forms.Label();
			this.TeamNameTextbox = new System.Windows.Forms.TextBox();
			this.TeamTypeCombobox = new System.Windows.Forms.ComboBox();
			this.TeamDriverVersionLabel = new System.Windows.Forms.Label();
			this.TeamEthernetAddressLabel = new System.Windows.Forms.Label();
			this.TeamPrimaryAdapterLabel = new System.Windows.Forms.Label();
			this.SecondaryAdapterCombobox = new System.Windows.Forms.ComboBox();
			this.TeamSecondaryAdapterLabel = new System.Windows.Forms.Label();
			this.TeamDriverName = new System.Windows.Forms.Label();
			this.TeamDriverVersion = new System.Windows.Forms.Label();
			this.TeamEthernetAddress = new System.Windows.Forms.Label();
			this.PrimaryAdapterCombobox = new System.Windows.Forms.ComboBox();
			this.TeamInfoLabel = new System.Windows.Forms.Label();
			this.TeamInfoArrow = new System.Windows.Forms.PictureBox();
			this.TeamInfoHeader = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.TeamInfoArrow)).BeginInit();
			this.TeamInfoHeader.SuspendLayout();
			this.SuspendLayout();
			// 
			// TeamNameLabel
			// 
			this.TeamNameLabel.AutoSize = true;
			this.TeamNameLabel.Font = new System.Drawing.Font("Intel Clear", 9.5F);
			this.TeamNameLabel.Location = new System.Drawing.Point(4, 41);
			this.TeamNameLabel.Name = "TeamNameLabel";
			this.TeamNameLabel.Size = new System.Drawing.Size(46, 20);
			this.TeamNameLabel.TabIndex = 5;
			this.TeamNameLabel.Text = "Name:";
			// 
			// TeamTypeLabel
			// 
			this.TeamTypeLabel.AutoSize = true;
			this.TeamTypeLabel.Font = new System.Drawing.Font("Intel Clear", 9.5F);
			this.TeamTypeLabel.Location = new System.Drawing.Point(4, 73);
			this.TeamTypeLabel.Name = "TeamTypeLabel";
			this.TeamTypeLabel.Size = new System.Drawing.Size(41, 20);
			this.TeamTypeLabel.TabIndex = 6;
			this.TeamTypeLabel.Text = "Type:";
			// 
			// TeamDriverNameLabel
			// 
			this.TeamDriverNameLabel.AutoSize = true;
			this.TeamDriverNameLabel.Font = new System.Drawing.Font("Intel Clear", 9.5F);
			this.TeamDriverNameLabel.Location = new System.Drawing.Point(4, 101);
			this.TeamDriverNameLabel.Name = "TeamDriverNameLabel";
			this.TeamDriverNameLabel.Size = new System.Drawing.Size(85, 20);
			this.TeamDriverNameLabel.TabIndex = 7;
			this.TeamDriverNameLabel.Text = "Driver Name:";
			// 
			// TeamNameTextbox
			// 
			this.TeamNameTextbox.Font = new System.Drawing.Font("Intel Clear", 9.5F);
			this.TeamNameTextbox.Location = new System.Drawing.Point(121, 39);
			this.TeamNameTextbox.Name = "TeamNameTextbox";
			this.TeamNameTextbox.Size = new System.Drawing.Size(245, 24);
			this.TeamNameTextbox.TabIndex = 8;
			this.TeamNameTextbox.TextChanged += new System.EventHandler(this.TeamNameTextbox_TextChanged);
			// 
			// TeamTypeCombobox
			// 
			this.TeamTypeCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.TeamTypeCombobox.Font = new System.Drawing.Font("Intel Clear", 10F);
			this.TeamTypeCombobox.FormattingEnabled = true;
			this.TeamTypeCombobox.Location = new System.Drawing.Point(121, 69);
			this.TeamTypeCombobox.Name = "TeamTypeCombobox";
			this.TeamTypeCombobox.Size = new System.Drawing.Size(245, 28);
			this.TeamTypeCombobox.Sorted = true;
			this.TeamTypeCombobox.TabIndex = 9;
			this.TeamTypeCombobox.SelectedIndexChanged += new System.EventHandler(this.TeamTypeCombobox_SelectedIndexChanged);
			// 
			// TeamDriverVersionLabel
			// 
			this.TeamDriverVersionLabel.AutoSize = true;
			this.TeamDriverVersionLabel.Font = new System.Drawing.Font("Intel Clear", 9.5F);
			this.TeamDriverVersionLabel.Location = new System.Drawing.Point(4, 127);
			this.TeamDriverVersionLabel.Name = "TeamDriverVersionLabel";
			this.TeamDriverVersionLabel.Size = new System.Drawing.Size(95, 20);
			this.TeamDriverVersionLabel.TabIndex = 10;
			this.TeamDriverVersionLabel.Text = "Driver Version:";
			// 
			// TeamEthernetAddressLabel
			// 
			this.TeamEthernetAddressLabel.AutoSize = true;
			this.TeamEthernetAddressLabel.Font = new System.Drawing.Font("Intel Clear", 9.5F);
			this.TeamEthernetAddressLabel.Location = new System.Drawing.Point(4, 153);
			this.TeamEthernetAddressLabel.Name = "TeamEthernetAddressLabel";
			this.TeamEthernetAddressLabel.Size = new System.Drawing.Size(115, 20);
			this.TeamEthernetAddressLabel.TabIndex = 11;
			this.TeamEthernetAddressLabel.Text = "Ethernet Address:";
			// 
			// TeamPrimaryAdapterLabel
			// 
			this.TeamPrimaryAdapterLabel.AutoSize = true;
			this.TeamPrimaryAdapterLabel.Font = new System.Drawing.Font("Intel Clear", 9.5F);
			this.TeamPrimaryAdapterLabel.Location = new System.Drawing.Point(4, 187);
			this.TeamPrimaryAdapterLabel.Name = "TeamPrimaryAdapterLabel";
			this.TeamPrimaryAdapterLabel.Size = new System.Drawing.Size(110, 20);
			this.TeamPrimaryAdapterLabel.TabIndex = 12;
			this.TeamPrimaryAdapterLabel.Text = "Primary Adapter:";
			// 
			// SecondaryAdapterCombobox
			// 
			this.SecondaryAdapterCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.SecondaryAdapterCombobox.Font = new System.Drawing.Font("Intel Clear", 9F);
			this.SecondaryAdapterCombobox.FormattingEnabled = true;
			this.SecondaryAdapterCombobox.Location = new System.Drawing.Point(8, 267);
			this.SecondaryAdapterCombobox.Name = "SecondaryAdapterCombobox";
			this.SecondaryAdapterCombobox.Size = new System.Drawing.Size(358, 27);
			this.SecondaryAdapterCombobox.Sorted = true;
			this.SecondaryAdapterCombobox.TabIndex = 15;
			this.SecondaryAdapterCombobox.DropDown += new System.EventHandler(this.SecondaryAdapterCombobox_DropDown);
			this.SecondaryAdapterCombobox.SelectedIndexChanged += new System.EventHandler(this.SecondaryAdapterCombobox_SelectedIndexChanged);
			// 
			// TeamSecondaryAdapterLabel
			// 
			this.TeamSecondaryAdapterLabel.AutoSize = true;
			this.TeamSecondaryAdapterLabel.Font = new System.Drawing.Font("Intel Clear", 9.5F);
			this.TeamSecondaryAdapterLabel.Location = new System.Drawing.Point(4, 244);
			this.TeamSecondaryAdapterLabel.Name = "TeamSecondaryAdapterLabel";
			this.TeamSecondaryAdapterLabel.Size = new System.Drawing.Size(128, 20);
			this.TeamSecondaryAdapterLabel.TabIndex = 14;
			this.TeamSecondaryAdapterLabel.Text = "Secondary Adapter:";
			// 
			// TeamDriverName
			// 
			this.TeamDriverName.AutoSize = true;
			this.TeamDriverName.Font = new System.Drawing.Font("Intel Clear", 9F);
			this.TeamDriverName.Location = new System.Drawing.Point(121, 102);
			this.TeamDriverName.Name = "TeamDriverName";
			this.TeamDriverName.Size = new System.Drawing.Size(0, 19);
			this.TeamDriverName.TabIndex = 16;
			// 
			// TeamDriverVersion
			// 
			this.TeamDriverVersion.AutoSize = true;
			this.TeamDriverVersion.Font = new System.Drawing.Font("Intel Clear", 9F);
			this.TeamDriverVersion.Location = new System.Drawing.Point(121, 128);
			this.TeamDriverVersion.Name = "TeamDriverVersion";
			this.TeamDriverVersion.Size = new System.Drawing.Size(0, 19);
			this.TeamDriverVersion.TabIndex = 17;
			// 
			// TeamEthernetAddress
			// 
			this.TeamEthernetAddress.AutoSize = true;
			this.TeamEthernetAddress.Font = new System.Drawing.Font("Intel Clear", 9F);
			this.TeamEthernetAddress.Location = new System.Drawing.Point(121, 154);
			this.TeamEthernetAddress.Name = "TeamEthernetAddress";
			this.TeamEthernetAddress.Size = new System.Drawing.Size(0, 19);
			this.TeamEthernetAddress.TabIndex = 18;
			// 
			// PrimaryAdapterCombobox
			// 
			this.PrimaryAdapterCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PrimaryAdapterCombobox.Font = new System.Drawing.Font("Intel Clear", 9F);
			this.PrimaryAdapterCombobox.FormattingEnabled = true;
			this.PrimaryAdapterCombobox.Items.AddRange(new object[] {
			"Testing"});
			this.PrimaryAdapterCombobox.Location = new System.Drawing.Point(8, 211);
			this.PrimaryAdapterCombobox.Name = "PrimaryAdapterCombobox";
			this.PrimaryAdapterCombobox.Size = new System.Drawing.Size(358, 27);
			this.PrimaryAdapterCombobox.Sorted = true;
			this.PrimaryAdapterCombobox.TabIndex = 19;
			this.PrimaryAdapterCombobox.DropDown += new System.EventHandler(this.PrimaryAdapterCombobox_DropDown);
			this.PrimaryAdapterCombobox.SelectedIndexChanged += new System.EventHandler(this.PrimaryAdapterCombobox_SelectedIndexChanged);
			// 
			// TeamInfoLabel
			// 
			this.TeamInfoLabel.AutoSize = true;
			this.TeamInfoLabel.Font = new System.Drawing.Font("Intel Clear", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.TeamInfoLabel.Location = new System.Drawing.Point(4, 4);
			this.TeamInfoLabel.Name = "TeamInfoLabel";
			this.TeamInfoLabel.Size = new System.Drawing.Size(136, 23);
			this.TeamInfoLabel.TabIndex = 0;
			this.TeamInfoLabel.Text = "Team Information";
			// 
			// TeamInfoArrow
			// 
			this.TeamInfoArrow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.TeamInfoArrow.Image = Resources._076_up;
			this.TeamInfoArrow.Location = new System.Drawing.Point(346, 9);
			this.TeamInfoArrow.Name = "TeamInfoArrow";
			this.TeamInfoArrow.Size = new System.Drawing.Size(20, 12);
			this.TeamInfoArrow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.TeamInfoArrow.TabIndex = 2;
			this.TeamInfoArrow.TabStop = false;
			this.TeamInfoArrow.Click += new System.EventHandler(this.TeamInfoArrow_Click);
			this.TeamInfoArrow.MouseEnter += new System.EventHandler(this.TeamInfoArrow_MouseEnter);
			this.TeamInfoArrow.MouseLeave += new System.EventHandler(this.TeamInfoArrow_MouseLeave);
			// 
			// TeamInfoHeader
			// 
			this.TeamInfoHeader.BackColor = System.Drawing.Color.LightGray;
			this.TeamInfoHeader.Controls.Add(this.TeamInfoArrow);
			this.TeamInfoHeader.Controls.Add(this.TeamInfoLabel);
			this.TeamInfoHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.TeamInfoHeader.Location = new System.Drawing.Point(0, 0);
			this.TeamInfoHeader.Name = "TeamInfoHeader";
			this.TeamInfoHeader.Size = new System.Drawing.Size(375, 34);
			this.TeamInfoHeader.TabIndex = 4;
			// 
			// TeamInformation
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.PrimaryAdapterCombobox);
			this.Controls.Add(this.TeamEthernetAddress);
			this.Controls.Add(this.TeamDriverVersion);
			this.Controls.Add(this.TeamDriverName);
			this.Controls.Add(this.SecondaryAdapterCombobox);
			this.Controls.Add(this.TeamSecondaryAdapterLabel);
			this.Controls.Add(this.TeamPrimaryAdapterLabel);
			this.Controls.Add(this.TeamEthernetAddressLabel);
			this.Controls.Add(this.TeamDriverVersionLabel);
			this.Controls.Add(this.TeamTypeCombobox);
			this.Controls.Add(this.TeamNameTextbox);
			this.Controls.Add(this.TeamDriverNameLabel);
			this.Controls.Add(this.TeamTypeLabel);
			this.Controls.Add(this.TeamNameLabel);
			this.Controls.Add(this.TeamInfoHeader);
			this.Name = "TeamInformation";
			this.Size = new System.Drawing.Size(375, 336);
			((System.ComponentModel.ISupportInitialize)(this.TeamInfoArrow)).EndInit();
			this.TeamInfoHeader.ResumeLayout(false);
			this.TeamInfoHeader.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
