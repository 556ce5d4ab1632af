/*
 * Shows the member adapters of the team selected in m_PROSet's MiniportTreeView as a collapsible
 * panel with a name and status list. PopulateTeamMembers reads the selected tree node's children
 * and strips a status suffix from each name. It then matches each name to an adapter in
 * m_AdapterObjects and gets its status through a references query. The cleaned names stay in
 * m_strChildNodesList, which ModifyMembersButton_Click reuses to fill a ModifyMembers dialog, so
 * SetPROSet and PopulateTeamMembers must run before the button is used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using Intel.PowerShell.Network;
using Microsoft.Management.Infrastructure;
using Intel.PROSet.CommonInterface;

namespace PACU
{
    public class TeamMembers : UserControl
    {
        //  Local variables
        PROSet m_PROSet;
        // Variables
        int fullHeight;
        /// <summary>
        /// Names of the current team members without their status suffix; each PopulateTeamMembers
        /// call clears and rebuilds it, and ModifyMembersButton_Click reads it, so it always
        /// reflects the last populated team.
        /// </summary>
        public List<string> m_strChildNodesList = new List<string>();

        private IContainer components = null;
        private Panel TeamMembersHeader;
        private PictureBox TeamMembersArrow;
        private Label TeamMembersLabel;
        private Label TeamMemDescriptionLabel;
        private Button ModifyMembersButton;
        public ColumnHeader AdapterNameColumnHeader;
        public ColumnHeader AdapterStatusColumnHeader;
        public ListView TeamMembersListView;

        public TeamMembers()
        {
            InitializeComponent();
            // Records the expanded height just after the designer sets it (336 px there), because
            // the arrow handler later toggles Height between this value and the header's 34 px.
            fullHeight = Height;
        }

        // Client passes in PROSet
        public void SetPROSet(PROSet proset)
        {
            m_PROSet = proset;
        }

        private void TeamMembersArrow_Click(object sender, EventArgs e)
        {
            // A height equal to the header's means the panel is collapsed: with the designer
            // sizes, 34 == 34 restores 336 and shows the up arrow, while any other height
            // collapses to 34 and shows the down arrow.
            if (Height == TeamMembersHeader.Height)
            {
                Height = fullHeight;
                TeamMembersArrow.Image = Properties.Resources._076_up;
            }
            else
            {
                Height = TeamMembersHeader.Height;
                TeamMembersArrow.Image = Properties.Resources._078_down;
            }
        }

        private void TeamMembersArrow_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void TeamMembersArrow_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        public void PopulateTeamMembers()
        {
            TraceObj trace = new TraceObj();
            try
            {
                // Both the list view and the name list are emptied first so repeated calls don't
                // pile up rows from a team selected earlier.
                PROSet.ClearCheckListview(TeamMembersListView);
                m_strChildNodesList.Clear();
                // Populate member adapter list from treeview
                TreeNodeCollection childNodes = m_PROSet.MiniportTreeView.SelectedNode.Nodes;

                for (int i = 0; i < childNodes.Count; i++)
                {
                    string strName = childNodes[i].Text;
                    // Only the first matching suffix is removed, tested in the order Disabled, Not
                    // Supported, Recovery Mode, so the name can equal OriginalDisplayName below;
                    // e.g. "Adapter X (Disabled)" becomes "Adapter X".
                    if (childNodes[i].Text.Contains(" (Disabled)"))
                    {
                        strName = strName.Replace(" (Disabled)", "").Replace("  ", "  ");
                    }
                    else if (childNodes[i].Text.Contains(" (Not Supported)"))
                    {
                        strName = strName.Replace(" (Not Supported)", "").Replace("  ", "  ");
                    }
                    else if (childNodes[i].Text.Contains(" (Recovery Mode)"))
                    {
                        strName = strName.Replace(" (Recovery Mode)", "").Replace("  ", "  ");
                    }
                    m_strChildNodesList.Add(strName);
                }

                for (int i = 0; i < m_strChildNodesList.Count; i++)
                {
                    // Matching is exact, case-sensitive string equality on OriginalDisplayName;
                    // Find returns null when no adapter has that name.
                    CimInstance adapter = m_PROSet.m_AdapterObjects.Find(x => x.CimInstanceProperties["OriginalDisplayName"].Value.ToString().Equals(m_strChildNodesList[i]));

                    // The status shown comes from the IANet_TeamedMemberAdapter object associated
                    // with the adapter, not from the adapter instance itself.
                    CimInstance memberAdapter = CommonCode.First(m_PROSet.m_IntelNetQueryObject.ReferencesQuery(adapter, "IANet_TeamedMemberAdapter"));

                    PROSet.CheckListViewAddItems(TeamMembersListView, new ListViewItem(new string[] { m_strChildNodesList[i], memberAdapter.CimInstanceProperties["AdapterStatusString"].Value.ToString() }));
                }
            }
            catch
            {
                // Any exception, such as no selected tree node or an unmatched adapter, hides the
                // whole panel and asks the user to refresh rather than leaving a partial list on
                // screen.
                PROSet.SetControlVisible(m_PROSet.teamMembers, false);
                MessageBox.Show(this, "Error occurred getting Team Members.\n\nPlease click the refresh button.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Error);
                trace.Error("Error occured populating Team Members panel.");
            }
            finally
            {
                m_PROSet.m_IntelNetQueryObject.CleanUp();
            }
        }

        /////////////////////////////////////// Modify Member Adapter control
        private void ModifyMembersButton_Click(object sender, EventArgs e)
        {
            TraceObj trace = new TraceObj();

            ModifyMembers modifyMembers = new ModifyMembers(this);
            modifyMembers.SetPROSet(m_PROSet);
            modifyMembers.Text = m_PROSet.m_strSelectedMiniport + " Member Adapters";

            for (int i = 0; i < m_strChildNodesList.Count; i++)
            {
                // The first column stays blank and the name goes in the second; Name is set to the
                // adapter name so the item can be looked up by key, and current members start
                // checked.
                ListViewItem memberItem = new ListViewItem(new string[] { "", m_strChildNodesList[i] });
                memberItem.Name = m_strChildNodesList[i];
                memberItem.Checked = true;
                PROSet.CheckListViewAddItems(modifyMembers.ModifyMembersCheckListView, memberItem);
            }

            for (int i = 0; i < m_PROSet.m_AdapterObjects.Count; i++)
            {
                // Other adapters are added unchecked, but only those whose ExtendedStatus has bit
                // 0 clear and for which RecoveryModeCheck returns false.
                if (((ulong)m_PROSet.m_AdapterObjects[i].CimInstanceProperties["ExtendedStatus"].Value & 0x0000000001) != 0x0000000001 && (!m_PROSet.RecoveryModeCheck(m_PROSet.m_AdapterObjects[i])))
                {
                    PROSet.CheckListViewAddItems(modifyMembers.ModifyMembersCheckListView, new ListViewItem(new string[] { "", m_PROSet.m_AdapterObjects[i].CimInstanceProperties["OriginalDisplayName"].Value.ToString() }));
                }
            }
            modifyMembers.ShowDialog();
            modifyMembers.Dispose();
        }
        private void ModifyMembersButton_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
        }
        private void ModifyMembersButton_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The header panel is docked at the top and is 34 px tall, which is the collapsed height;
        /// the 336 px control height becomes fullHeight; and the list view sorts rows ascending by
        /// their first column.
        /// </summary>
        private void InitializeComponent()
        {
            this.TeamMembersListView = new System.Windows.Forms.ListView();
            this.AdapterNameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.AdapterStatusColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.TeamMembersHeader = new System.Windows.Forms.Panel();
            this.TeamMembersArrow = new System.Windows.Forms.PictureBox();
            this.TeamMembersLabel = new System.Windows.Forms.Label();
            this.TeamMemDescriptionLabel = new System.Windows.Forms.Label();
            this.ModifyMembersButton = new System.Windows.Forms.Button();
            this.TeamMembersHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TeamMembersArrow)).BeginInit();
            this.SuspendLayout();
            // 
            // TeamMembersListView
            // 
            this.TeamMembersListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TeamMembersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.AdapterNameColumnHeader,
            this.AdapterStatusColumnHeader});
            this.TeamMembersListView.Font = new System.Drawing.Font("Intel Clear", 8.249999F);
            this.TeamMembersListView.Location = new System.Drawing.Point(7, 60);
            this.TeamMembersListView.Name = "TeamMembersListView";
            this.TeamMembersListView.Size = new System.Drawing.Size(359, 231);
            this.TeamMembersListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.TeamMembersListView.TabIndex = 0;
            this.TeamMembersListView.UseCompatibleStateImageBehavior = false;
            this.TeamMembersListView.View = System.Windows.Forms.View.Details;
            // 
            // AdapterNameColumnHeader
            // 
            this.AdapterNameColumnHeader.Text = "Adapter Name";
            this.AdapterNameColumnHeader.Width = 278;
            // 
            // AdapterStatusColumnHeader
            // 
            this.AdapterStatusColumnHeader.Text = "Status";
            // 
            // TeamMembersHeader
            // 
            this.TeamMembersHeader.BackColor = System.Drawing.Color.LightGray;
            this.TeamMembersHeader.Controls.Add(this.TeamMembersArrow);
            this.TeamMembersHeader.Controls.Add(this.TeamMembersLabel);
            this.TeamMembersHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.TeamMembersHeader.Location = new System.Drawing.Point(0, 0);
            this.TeamMembersHeader.Name = "TeamMembersHeader";
            this.TeamMembersHeader.Size = new System.Drawing.Size(375, 34);
            this.TeamMembersHeader.TabIndex = 5;
            // 
            // TeamMembersArrow
            // 
            this.TeamMembersArrow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.TeamMembersArrow.Image = global::PACU.Properties.Resources._076_up;
            this.TeamMembersArrow.Location = new System.Drawing.Point(346, 9);
            this.TeamMembersArrow.Name = "TeamMembersArrow";
            this.TeamMembersArrow.Size = new System.Drawing.Size(20, 12);
            this.TeamMembersArrow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.TeamMembersArrow.TabIndex = 2;
            this.TeamMembersArrow.TabStop = false;
            this.TeamMembersArrow.Click += new System.EventHandler(this.TeamMembersArrow_Click);
            this.TeamMembersArrow.MouseEnter += new System.EventHandler(this.TeamMembersArrow_MouseEnter);
            this.TeamMembersArrow.MouseLeave += new System.EventHandler(this.TeamMembersArrow_MouseLeave);
            // 
            // TeamMembersLabel
            // 
            this.TeamMembersLabel.AutoSize = true;
            this.TeamMembersLabel.Font = new System.Drawing.Font("Intel Clear", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TeamMembersLabel.Location = new System.Drawing.Point(4, 4);
            this.TeamMembersLabel.Name = "TeamMembersLabel";
            this.TeamMembersLabel.Size = new System.Drawing.Size(121, 23);
            this.TeamMembersLabel.TabIndex = 0;
            this.TeamMembersLabel.Text = "Team Members";
            // 
            // TeamMemDescriptionLabel
            // 
            this.TeamMemDescriptionLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.TeamMemDescriptionLabel.AutoSize = true;
            this.TeamMemDescriptionLabel.Font = new System.Drawing.Font("Intel Clear", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TeamMemDescriptionLabel.Location = new System.Drawing.Point(3, 37);
            this.TeamMemDescriptionLabel.Name = "TeamMemDescriptionLabel";
            this.TeamMemDescriptionLabel.Size = new System.Drawing.Size(138, 20);
            this.TeamMemDescriptionLabel.TabIndex = 14;
            this.TeamMemDescriptionLabel.Text = "Adapters in this team:";
            // 
            // ModifyMembersButton
            // 
            this.ModifyMembersButton.Font = new System.Drawing.Font("Intel Clear", 9.749999F);
            this.ModifyMembersButton.Location = new System.Drawing.Point(7, 296);
            this.ModifyMembersButton.Name = "ModifyMembersButton";
            this.ModifyMembersButton.Size = new System.Drawing.Size(126, 32);
            this.ModifyMembersButton.TabIndex = 15;
            this.ModifyMembersButton.Text = "Modify Members";
            this.ModifyMembersButton.UseVisualStyleBackColor = true;
            this.ModifyMembersButton.Click += new System.EventHandler(this.ModifyMembersButton_Click);
            this.ModifyMembersButton.MouseEnter += new System.EventHandler(this.ModifyMembersButton_MouseEnter);
            this.ModifyMembersButton.MouseLeave += new System.EventHandler(this.ModifyMembersButton_MouseLeave);
            // 
            // TeamMembers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.ModifyMembersButton);
            this.Controls.Add(this.TeamMemDescriptionLabel);
            this.Controls.Add(this.TeamMembersHeader);
            this.Controls.Add(this.TeamMembersListView);
            this.Name = "TeamMembers";
            this.Size = new System.Drawing.Size(375, 336);
            this.TeamMembersHeader.ResumeLayout(false);
            this.TeamMembersHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TeamMembersArrow)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }   // end class TeamMembers
}   // end namespace PACU
