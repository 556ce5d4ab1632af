/*
 * Shows a checklist of adapters and changes the members of the selected team to match the checked
 * items. The Apply button starts ApplyChanges on a worker thread. ApplyChanges reads the checklist
 * on the form's thread and compares it with the team's current members, held by the TeamMembers
 * panel. It requires at least one current member to stay checked and validates the new set through
 * the PROSet query object. It then removes unchecked members and adds newly checked ones, replaces
 * each changed adapter in PROSet's adapter cache with a refreshed instance, and moves its tree
 * node. SetPROSet must be called before Apply, because ApplyChanges uses m_PROSet throughout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Management.Automation;
using System.IO.Compression;
using System.Threading;

namespace PACU
{
    public class ModifyMembers : Form
    {
        /// <summary>
        /// Its m_strChildNodesList holds the display names of the team's current members.
        /// ApplyChanges treats this list as the membership before any changes.
        /// </summary>
        private TeamMembers m_TeamMembersPanel = null;
        /// <summary>
        /// Supplies the adapter cache, query object, tree view and progress bar. It stays null
        /// until SetPROSet is called.
        /// </summary>
        private PROSet m_PROSet = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label ModifyMembersDescriptionLabel;
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.Button ApplyChangesButton;
        private System.Windows.Forms.ColumnHeader CheckBoxColumn;
        private System.Windows.Forms.ColumnHeader AdapterNamesColumn;
        /// <summary>
        /// Items are looked up by key using the adapter name, and each item's SubItems[1] holds
        /// that name.
        /// </summary>
        public Common.CheckListView ModifyMembersCheckListView;

        public ModifyMembers(TeamMembers teamMembers)
        {
            InitializeComponent();
            this.m_TeamMembersPanel = teamMembers;
        }

        public void SetPROSet(PROSet proset)
        {
            this.m_PROSet = proset;
        }

        private void ApplyChangesButton_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void ApplyChangesButton_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        private void CancelButton_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void CancelButton_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Runs on the worker thread started by ApplyChangesButton_Click. Every exit path
        /// re-enables the form unless the form has been closed.
        /// </summary>
        public void ApplyChanges()
        {
            Intel.PROSet.CommonInterface.TraceObj traceObj = new Intel.PROSet.CommonInterface.TraceObj();
            bool ErrorsOccurred = false;
            bool FormClosed = false;
            List<Microsoft.Management.Infrastructure.CimInstance> removeMembers = new List<Microsoft.Management.Infrastructure.CimInstance>();
            List<Microsoft.Management.Infrastructure.CimInstance> addMembers = new List<Microsoft.Management.Infrastructure.CimInstance>();
            List<string> addMemberNames = new List<string>();
            bool MatchingMemberName = false;

            PROSet.SetControlEnabled(this, false);
            this.UseWaitCursor = true;
            // Two ProgressBarRunning calls follow: one after the removals and one after the
            // additions.
            m_PROSet.ProgressBarStart(2);
            m_PROSet.ProgressUpdate("Applying Team changes");
            // The cursor and the list are set and read on the form's own thread.
            this.Invoke((MethodInvoker)delegate
            {
                this.Cursor = Cursors.WaitCursor;
                for (int i = 0; i < m_TeamMembersPanel.m_strChildNodesList.Count; i++)
                {
                    // Each current member that is now unchecked is queued for removal. Every
                    // current member's name goes into addMemberNames whatever its check state, so
                    // that list holds the original membership.
                    if (ModifyMembersCheckListView.Items[m_TeamMembersPanel.m_strChildNodesList[i]].Checked == false)
                    {
                        Microsoft.Management.Infrastructure.CimInstance FoundMember = m_PROSet.m_AdapterObjects.Find(x => x.CimInstanceProperties["OriginalDisplayName"].Value.ToString().Equals(m_TeamMembersPanel.m_strChildNodesList[i]));
                        removeMembers.Add(FoundMember);
                    }
                    addMemberNames.Add(m_TeamMembersPanel.m_strChildNodesList[i]);
                }
                for (int i = 0; i < ModifyMembersCheckListView.CheckedItems.Count; i++)
                {
                    // addMembers gets every checked adapter, including ones that are already
                    // members. Adapters are matched on OriginalDisplayName.
                    Microsoft.Management.Infrastructure.CimInstance FoundMember = m_PROSet.m_AdapterObjects.Find(x => x.CimInstanceProperties["OriginalDisplayName"].Value.ToString().Equals(ModifyMembersCheckListView.CheckedItems[i].SubItems[1].Text));
                    addMembers.Add(FoundMember);
                }
            });

            // For example, with current members {A,B} and checked {B,C}: removeMembers is {A},
            // addMembers is {B,C} and B matches, so the change goes ahead. With only {C} checked,
            // nothing matches and the error is shown.
            foreach (Microsoft.Management.Infrastructure.CimInstance adapter in addMembers)
            {
                string adapterOrgName = adapter.CimInstanceProperties["OriginalDisplayName"].Value.ToString();
                if (addMemberNames.Contains(adapterOrgName))
                {
                    MatchingMemberName = true;
                    break;
                }
            }

            if (MatchingMemberName == false)
            {
                // This return comes before the try block, so it restores the progress bar, the
                // controls and the cursor itself.
                PROSet.ShowMessageBox(this, "The team member configuration could not be modified. At least one team member of the original team must remain.", m_PROSet.m_strSelectedMiniport + " Member Adapters", MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_PROSet.ProgressBarFinished();
                PROSet.SetControlEnabled(this, true);
                this.UseWaitCursor = false;
                return;
            }

            try
            {
                // Validation receives the whole checked set, not only the new adapters.
                Microsoft.Management.Infrastructure.CimMethodResult result = m_PROSet.m_IntelNetQueryObject.ValidateModifyTeamMembers(m_PROSet.m_SelectedMiniport, addMembers.ToArray());
                string warningMessage = m_PROSet.RemoveAndGetWarningMessage(result, Teaming.WarningVlansAssignedToAdapter);
                bool success = false;
                // When success is false, the return still runs the finally block, which re-enables
                // the form and leaves it open.
                m_PROSet.ProcessErrorMessages(result, "Team Members", out success, out ErrorsOccurred);
                if (success == false)
                {
                    return;
                }

                // A warning is returned only when the result carried the assigned-VLANs warning;
                // CheckIfVLANsMoveToTeam then handles those VLANs for the checked adapters.
                if (warningMessage != null)
                {
                    m_PROSet.CheckIfVLANsMoveToTeam(addMembers, warningMessage);
                }

                // For each removed member, the cached instance is swapped for the refreshed one
                // from GetUpdatedObject. Its node is then taken out from under the team and added
                // again at the top level.
                for (int i = 0; i < removeMembers.Count; i++)
                {
                    string MemberName = removeMembers[i].CimInstanceProperties["OriginalDisplayName"].Value.ToString();
                    m_PROSet.m_IntelNetQueryObject.RemoveTeamMember(removeMembers[i]);
                    m_PROSet.m_AdapterObjects.Remove(removeMembers[i]);
                    Microsoft.Management.Infrastructure.CimInstance updatedObject = m_PROSet.m_IntelNetQueryObject.GetUpdatedObject(removeMembers[i]);
                    m_PROSet.m_AdapterObjects.Add(updatedObject);
                    m_PROSet.TreeViewRemoveChildNode(m_PROSet.MiniportTreeView, MemberName);
                    m_PROSet.TreeViewAddNodes(m_PROSet.MiniportTreeView, MemberName, false);
                }
                m_PROSet.ProgressBarRunning();
                for (int i = 0; i < addMembers.Count; i++)
                {
                    string MemberName = addMembers[i].CimInstanceProperties["OriginalDisplayName"].Value.ToString();
                    // Adapters that were already members are skipped, so only new ones get
                    // CreateTeamMember and move under the team node.
                    if (!addMemberNames.Contains(MemberName))
                    {
                        m_PROSet.m_IntelNetQueryObject.CreateTeamMember(m_PROSet.m_SelectedMiniport, addMembers[i]);
                        m_PROSet.m_AdapterObjects.Remove(addMembers[i]);
                        Microsoft.Management.Infrastructure.CimInstance updatedObject = m_PROSet.m_IntelNetQueryObject.GetUpdatedObject(addMembers[i]);
                        m_PROSet.m_AdapterObjects.Add(updatedObject);
                        m_PROSet.TreeViewRemoveNodeByKey(m_PROSet.MiniportTreeView, MemberName);
                        m_PROSet.TreeViewAddChildNodes(m_PROSet.MiniportTreeView, MemberName, m_PROSet.m_strSelectedMiniport);
                    }
                }
                m_PROSet.ProgressBarRunning();
                // Mono does not close a disabled form.
                PROSet.SetControlEnabled(this, true);
                // Close must run on the form's thread, hence Invoke. FormClosed stops the finally
                // block from re-enabling a closed form.
                this.Invoke((MethodInvoker)this.Close);
                FormClosed = true;
                if (ErrorsOccurred)
                {
                    // ErrorsOccurred comes from ProcessErrorMessages. The restart is requested
                    // only after a successful apply, once the form has closed.
                    Intel.PowerShell.Network.CommonCode.RestartMachine();
                }
            }
            catch (Exception)
            {
                // Any failure during validation, removal or addition ends here. The form stays
                // open, and the finally block re-enables it.
                PROSet.ShowMessageBox(this, "Unable to apply Team member changes to the selected Team.\n\nPlease try again.", m_PROSet.m_strSelectedMiniport + " Member Adapters", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every exit from the try, including the early return after a failed
                // validation.
                m_PROSet.m_IntelNetQueryObject.CleanUp();
                m_PROSet.ProgressBarFinished();
                this.UseWaitCursor = false;
                if (!FormClosed)
                {
                    PROSet.SetControlEnabled(this, true);
                }
                // Clearing the selection first means the team node is selected anew even if it was
                // already the selected node.
                PROSet.TreeviewSelectedNodeToNull(m_PROSet.MiniportTreeView);
                m_PROSet.TreeViewSelectedNodeKey(m_PROSet.MiniportTreeView, m_PROSet.m_strSelectedMiniport);
            }
        }

        private void ApplyChangesButton_Click(object sender, EventArgs e)
        {
            // The work runs on a separate thread so the click returns at once. The form is
            // disabled first, so a second click cannot start another apply; ApplyChanges enables
            // it again when it returns with the form open.
            PROSet.SetControlEnabled(this, false);
            var applyChanges = new System.Threading.Thread(new ThreadStart(this.ApplyChanges));
            applyChanges.Start();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Closes without touching the team; nothing is applied until ApplyChanges runs.
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ModifyMembersDescriptionLabel = new System.Windows.Forms.Label();
            this.CancelButton = new System.Windows.Forms.Button();
            this.ApplyChangesButton = new System.Windows.Forms.Button();
            this.ModifyMembersCheckListView = new Common.CheckListView();
            this.CheckBoxColumn = new System.Windows.Forms.ColumnHeader();
            this.AdapterNamesColumn = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // ModifyMembersDescriptionLabel
            // 
            this.ModifyMembersDescriptionLabel.AutoSize = true;
            this.ModifyMembersDescriptionLabel.Font = new System.Drawing.Font("Intel Clear", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ModifyMembersDescriptionLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ModifyMembersDescriptionLabel.Location = new System.Drawing.Point(12, 9);
            this.ModifyMembersDescriptionLabel.Name = "ModifyMembersDescriptionLabel";
            this.ModifyMembersDescriptionLabel.Size = new System.Drawing.Size(336, 23);
            this.ModifyMembersDescriptionLabel.TabIndex = 47;
            this.ModifyMembersDescriptionLabel.Text = "Select the adapters to include in this team:";
            // 
            // CancelButton
            // 
            this.CancelButton.Font = new System.Drawing.Font("Intel Clear", 9.749999F);
            this.CancelButton.Location = new System.Drawing.Point(304, 316);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(109, 29);
            this.CancelButton.TabIndex = 49;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            this.CancelButton.MouseEnter += new System.EventHandler(this.CancelButton_MouseEnter);
            this.CancelButton.MouseLeave += new System.EventHandler(this.CancelButton_MouseLeave);
            // 
            // ApplyChangesButton
            // 
            this.ApplyChangesButton.Font = new System.Drawing.Font("Intel Clear", 9.749999F);
            this.ApplyChangesButton.Location = new System.Drawing.Point(190, 316);
            this.ApplyChangesButton.Name = "ApplyChangesButton";
            this.ApplyChangesButton.Size = new System.Drawing.Size(109, 29);
            this.ApplyChangesButton.TabIndex = 50;
            this.ApplyChangesButton.Text = "Apply Changes";
            this.ApplyChangesButton.UseVisualStyleBackColor = true;
            this.ApplyChangesButton.Click += new System.EventHandler(this.ApplyChangesButton_Click);
            this.ApplyChangesButton.MouseEnter += new System.EventHandler(this.ApplyChangesButton_MouseEnter);
            this.ApplyChangesButton.MouseLeave += new System.EventHandler(this.ApplyChangesButton_MouseLeave);
            // 
            // ModifyMembersCheckListView
            // 
            this.ModifyMembersCheckListView.AllowManualSorting = true;
            this.ModifyMembersCheckListView.CheckBoxes = true;
            this.ModifyMembersCheckListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.CheckBoxColumn,
            this.AdapterNamesColumn});
            this.ModifyMembersCheckListView.Font = new System.Drawing.Font("Intel Clear", 8.999999F);
            this.ModifyMembersCheckListView.HeaderCheckbox = System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal;
            this.ModifyMembersCheckListView.Location = new System.Drawing.Point(16, 35);
            this.ModifyMembersCheckListView.Name = "ModifyMembersCheckListView";
            this.ModifyMembersCheckListView.OwnerDraw = true;
            this.ModifyMembersCheckListView.RemoveCaption = "";
            this.ModifyMembersCheckListView.RemoveMessage = "";
            this.ModifyMembersCheckListView.Size = new System.Drawing.Size(397, 258);
            this.ModifyMembersCheckListView.SortColumn = 1;
            this.ModifyMembersCheckListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.ModifyMembersCheckListView.TabIndex = 48;
            this.ModifyMembersCheckListView.UseCompatibleStateImageBehavior = false;
            this.ModifyMembersCheckListView.UseRemoveColumn = false;
            this.ModifyMembersCheckListView.View = System.Windows.Forms.View.Details;
            // 
            // CheckBoxColumn
            // 
            this.CheckBoxColumn.Text = "";
            this.CheckBoxColumn.Width = 23;
            // 
            // AdapterNamesColumn
            // 
            this.AdapterNamesColumn.Text = "Name";
            this.AdapterNamesColumn.Width = 319;
            // 
            // ModifyMembers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(424, 357);
            this.Controls.Add(this.ApplyChangesButton);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.ModifyMembersCheckListView);
            this.Controls.Add(this.ModifyMembersDescriptionLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ModifyMembers";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
