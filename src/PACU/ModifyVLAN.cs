/*
 * A dialog that edits the ID, name and untagged state of the VLAN checked in the VLAN panel's list
 * view, then writes the change through the PROSet CIM query object. SetPROSet must be called
 * before the form loads, because Load runs VLANInfo, which reads the selected miniport and the
 * first checked list item. Apply runs ModifyingVLAN on a worker thread. That method validates the
 * input, edits a copy of the cached CIM instance, writes it with SetObject, and swaps the
 * refreshed instance into both the panel's cached list and its list view. The text-change handlers
 * enable Apply when the fields differ from the loaded values.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Management.Infrastructure;
using Intel.PROSet;
using Intel.PowerShell.Network;
using Intel.PROSet.CommonInterface;

namespace PACU
{
    public class ModifyVLAN : Form
	{
		private PROSet m_PROSet;
		/// <summary>
		/// Owning panel: it supplies the checked row and the cached m_VlanList, and both are
		/// updated after a successful change.
		/// </summary>
		private VLAN m_vlanPanel;
		/// <summary>
		/// Name and ID as first loaded; the ID is the lookup key into the cache and list view, and
		/// both detect edits.
		/// </summary>
		private string m_VLANName;
		private string m_VLANID;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label ModifyVLANDescriptionLabel;
		private System.Windows.Forms.Label VLANAdapterName;
		private System.Windows.Forms.Label VLANInformationLabel;
		private System.Windows.Forms.Label VLANIDLabel;
		private System.Windows.Forms.Label VLANNameLabel;
		private System.Windows.Forms.CheckBox VLANModifyUntaggedCheckBox;
		private System.Windows.Forms.TextBox ModifyIDTextbox;
		private System.Windows.Forms.TextBox ModifyNameTextbox;
		private System.Windows.Forms.Button CancelButton;
		private System.Windows.Forms.Button ApplyChangesButton;

		public ModifyVLAN(VLAN VlanPanel)
		{
			InitializeComponent();
			m_vlanPanel = VlanPanel;
		}

		public void SetPROSet(PROSet proset)
		{
			m_PROSet = proset;
		}

		public void VLANInfo()
		{
			VLANAdapterName.Text = m_PROSet.m_strSelectedMiniport;
			// Widens the dialog so the adapter name fits with a 45 pixel margin.
			if (Width < VLANAdapterName.DisplayRectangle.Right + 45)
			{
				this.Width = VLANAdapterName.DisplayRectangle.Right + 45;
			}

			// Needs at least one checked item; column 1 holds the ID and column 2 the name.
			m_VLANName = m_vlanPanel.VLANListview.CheckedItems[0].SubItems[2].Text;
			m_VLANID = m_vlanPanel.VLANListview.CheckedItems[0].SubItems[1].Text;

			PROSet.TextBoxAddText(ModifyIDTextbox, m_VLANID);

			// ID "0" is the untagged VLAN; checking the box fires its handler, which writes
			// "[Untagged]" and a name into the text boxes.
			if (m_VLANID == "0")
			{
				VLANModifyUntaggedCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			}
			// Filled after the checkbox is set, since the checkbox handler writes a name into this
			// box.
			PROSet.TextBoxAddText(ModifyNameTextbox, m_VLANName);
		}

		private void ModifyVLAN_Load(object sender, EventArgs e)
		{
			VLANInfo();
		}

		private void ApplyChangesButton_Click(object sender, EventArgs e)
		{
			// ModifyingVLAN touches controls from this worker thread and closes the form through
			// Invoke.
			Thread modifyVLANThread = new Thread(new ThreadStart(ModifyingVLAN));
			modifyVLANThread.Start();
		}

		public void ModifyingVLAN()
		{
			TraceObj traceObj = new TraceObj();
			bool bNeedReboot = false;
			bool bSucceeded = false;

			// Stops before any UI change when the selected tree node's tag is false and the
			// miniport is reported in recovery mode; the tag must be a boxed bool.
			if (!(bool)m_PROSet.MiniportTreeView.SelectedNode.Tag && m_PROSet.RecoveryModeCheck(m_PROSet.m_SelectedMiniport))
				return;

			// The finally block restores these unless the change succeeded, in which case the form
			// has closed.
			PROSet.SetControlEnabled(this, false);
			this.Cursor = Cursors.WaitCursor;

			try
			{
				if (m_PROSet.CheckIfIndividualVLANDisabled(m_VLANID))
				{
					MessageBox.Show(this, "This VLAN cannot be configured while it is disabled.", "Modify an existing VLAN",
							MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}

				if (m_PROSet.CheckIfAllTeamMembersDisabled() || m_PROSet.CheckIfAllTeamVLANsDisabled())
				{
					MessageBox.Show(this, "VLANs cannot be configured while all team VLANs or team members are disabled.", "Modify an existing VLAN",
							MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}

				CimInstance modifyVlan = null;
				// Looks up by the original ID, not the edited one, and edits a copy, so a change
				// that validation refuses stays out of the cached list.
				modifyVlan = new CimInstance(m_vlanPanel.m_VlanList.Find(x => x.CimInstanceProperties["VLANID"].Value.ToString().Equals(m_VLANID)));
				CimMethodResult rc = null;
				string modName = ModifyNameTextbox.Text;
				string modID = ModifyIDTextbox.Text;

				m_PROSet.ProgressUpdate("Modifying VLAN");
				m_PROSet.ProgressBarStart(1);

				// Untagged validates with number 0, because the ID box then holds "[Untagged]",
				// which Convert.ToInt64 would reject.
				if (VLANModifyUntaggedCheckBox.Checked)
				{
					// Validation gets the instance before the edits below, with the new values
					// passed separately.
					rc = m_PROSet.m_IntelNetQueryObject.ValidateModifyVLAN(modifyVlan, Convert.ToInt64(0), modName);
				}
				else
				{
					rc = m_PROSet.m_IntelNetQueryObject.ValidateModifyVLAN(modifyVlan, Convert.ToInt64(modID), modName);
				}

				// Changes only the local copy. Nothing is written until SetObject.
				if (modName != null && modName != m_VLANName)
				{
					modifyVlan.CimInstanceProperties["VLANName"].Value = modName;
				}

				// Example: original "10", text "20" sets VLANNumber 20; with Untagged checked the
				// text "[Untagged]" differs from "10", so VLANNumber becomes 0.
				if (modID != null && modID != m_VLANID)
				{
					if (VLANModifyUntaggedCheckBox.Checked)
					{
						modifyVlan.CimInstanceProperties["VLANNumber"].Value = Convert.ToInt64(0);
					}
					else
					{
						modifyVlan.CimInstanceProperties["VLANNumber"].Value = Convert.ToInt64(modID);
					}
				}

				bool bReturnValue = false;
				// A false result stops before anything is written; the return still runs the
				// finally block, which re-enables the form.
				m_PROSet.ProcessErrorMessages(rc, "VLAN", out bReturnValue, out bNeedReboot);

				if (!bReturnValue)
				{
					return;
				}

				m_PROSet.m_IntelNetQueryObject.SetObject(modifyVlan);
				// The list and the new row are built from this returned instance, not from the
				// text box values.
				CimInstance updatedVlan = m_PROSet.m_IntelNetQueryObject.GetUpdatedObject(modifyVlan);

				// The cache is matched on the old ID, so at most the edited entry is replaced.
				m_vlanPanel.m_VlanList.RemoveAll(x => x.CimInstanceProperties["VLANID"].Value.ToString().Equals(m_VLANID));
				m_vlanPanel.m_VlanList.Add(updatedVlan);

				m_PROSet.ProgressBarRunning();

				m_vlanPanel.CheckListViewRemoveItemByKey(m_vlanPanel.VLANListview, m_VLANID);

				// The empty first column puts the ID and name in columns 1 and 2, where VLANInfo
				// reads them.
				ListViewItem keyItem = new ListViewItem(new String[] {"",
										updatedVlan.CimInstanceProperties["VLANID"].Value.ToString(),
										updatedVlan.CimInstanceProperties["VLANName"].Value.ToString(),
										updatedVlan.CimInstanceProperties["DeviceStatusString"].Value.ToString(),
								});
				// Keyed by the new ID so a later removal by key finds this row.
				keyItem.Name = updatedVlan.CimInstanceProperties["VLANID"].Value.ToString();
				PROSet.CheckListViewAddItems(m_vlanPanel.VLANListview, keyItem);

				PROSet.SetControlEnabled(m_vlanPanel.VLANModifyButton, false);
				PROSet.SetControlEnabled(m_vlanPanel.VLANRemoveButton, false);
				bSucceeded = true;
				// Mono does not close a disabled form.
				PROSet.SetControlEnabled(this, true);
				// Closed on the dialog's own thread, as this runs on a worker.
				Invoke((MethodInvoker)Close);
				// Runs after the close request, only when error processing asked for a restart.
				if (bNeedReboot)
				{
					CommonCode.RestartMachine();
				}

			}
			catch
			{
				MessageBox.Show(this, "Failed to modify the specified VLAN.\n\nPlease try again.", "Modify an existing VLAN",
						MessageBoxButtons.OK, MessageBoxIcon.Hand);
				traceObj.Error("Error occured trying to modify a VLAN");
			}
			finally
			{
				m_PROSet.m_IntelNetQueryObject.CleanUp();
				m_PROSet.ProgressBarFinished();

				// On success the form is already closed, so the controls and cursor are left
				// alone.
				if (!bSucceeded)
				{
					PROSet.SetControlEnabled(this, true);
					this.Cursor = Cursors.Default;
				}
			}
		}

		private void CancelButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void ModifyIDTextbox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Only digits and control keys such as Backspace reach the box.
			if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
			{
				e.Handled = true;
			}
		}

		private void ModifyIDTextbox_TextChanged(object sender, EventArgs e)
		{
			string modVLANID = ModifyIDTextbox.Text;

			// Clearing the ID also clears a name that contains "VLAN".
			if (string.IsNullOrEmpty(modVLANID) && ModifyNameTextbox.Text.Contains("VLAN"))
			{
				ModifyNameTextbox.ResetText();
			}
			else if ((ModifyNameTextbox.Text.Contains("VLAN")) || (ModifyNameTextbox.Text == ""))
			{
				try
				{
					// Regenerates the name: "0042" gives "VLAN42". Text that is not a number in
					// Int32 range, such as "[Untagged]", throws and is ignored, which leaves the
					// name unchanged.
					ModifyNameTextbox.Text = "VLAN" + Convert.ToInt32(modVLANID);
					ModifyNameTextbox.Enabled = true;
				}
				catch { }
			}

			if ((ModifyIDTextbox.Text == m_VLANID) && (ModifyNameTextbox.Text == m_VLANName))
			{
				PROSet.SetControlEnabled(ApplyChangesButton, false);
			}
			else
			{
				PROSet.SetControlEnabled(ApplyChangesButton, true);
			}
		}

		private void VLANModifyUntaggedCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (VLANModifyUntaggedCheckBox.Checked)
			{
				PROSet.SetControlEnabled(ModifyIDTextbox, false);
				ModifyIDTextbox.Text = "[Untagged]";
				ModifyNameTextbox.Text = "Untagged VLAN";
			}
			else
			{
				PROSet.SetControlEnabled(ModifyIDTextbox, true);

				// An untagged original has no numeric ID to restore, so both boxes are emptied.
				if (m_VLANID == "0")
				{
					ModifyIDTextbox.Clear();
					ModifyNameTextbox.Clear();
				}
				else
				{
					ModifyIDTextbox.Text = m_VLANID;
					ModifyNameTextbox.Text = m_VLANName;
				}
			}
		}

		private void ModifyNameTextbox_TextChanged(object sender, EventArgs e)
		{
			string id = "";
			// Mirrors the ID handler, but compares against the "[Untagged]" text that the box
			// shows for ID 0.
			if (m_VLANID == "0")
			{
				id = "[Untagged]";
			}
			else
			{
				id = m_VLANID;
			}

			if ((ModifyIDTextbox.Text == id) && (ModifyNameTextbox.Text == m_VLANName))
			{
				PROSet.SetControlEnabled(ApplyChangesButton, false);
			}
			else
			{
				PROSet.SetControlEnabled(ApplyChangesButton, true);
			}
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

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Layout and event wiring; the Load handler runs VLANInfo before the dialog first appears.
		/// </summary>
		private void InitializeComponent()
		{
			this.ModifyVLANDescriptionLabel = new System.Windows.Forms.Label();
			this.VLANAdapterName = new System.Windows.Forms.Label();
			this.VLANInformationLabel = new System.Windows.Forms.Label();
			this.VLANIDLabel = new System.Windows.Forms.Label();
			this.VLANNameLabel = new System.Windows.Forms.Label();
			this.VLANModifyUntaggedCheckBox = new System.Windows.Forms.CheckBox();
			this.ModifyIDTextbox = new System.Windows.Forms.TextBox();
			this.ModifyNameTextbox = new System.Windows.Forms.TextBox();
			this.CancelButton = new System.Windows.Forms.Button();
			this.ApplyChangesButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// ModifyVLANDescriptionLabel
			//
			this.ModifyVLANDescriptionLabel.AutoSize = true;
			this.ModifyVLANDescriptionLabel.Font = new System.Drawing.Font("Intel Clear", 10.25F, System.Drawing.FontStyle.Bold);

			this.ModifyVLANDescriptionLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.ModifyVLANDescriptionLabel.Location = new System.Drawing.Point(12, 9);
			this.ModifyVLANDescriptionLabel.Name = "ModifyVLANDescriptionLabel";
			this.ModifyVLANDescriptionLabel.Size = new System.Drawing.Size(206, 22);
			this.ModifyVLANDescriptionLabel.TabIndex = 1;
			this.ModifyVLANDescriptionLabel.Text = "Modifying the following VLAN:";
			//
			// VLANAdapterName
			//
			this.VLANAdapterName.AutoSize = true;
			this.VLANAdapterName.Font = new System.Drawing.Font("Intel Clear", 9.5F);

			this.VLANAdapterName.Location = new System.Drawing.Point(22, 35);
			this.VLANAdapterName.Name = "VLANAdapterName";
			this.VLANAdapterName.Size = new System.Drawing.Size(0, 20);
			this.VLANAdapterName.TabIndex = 2;
			//
			// VLANInformationLabel
			//
			this.VLANInformationLabel.AutoSize = true;
			this.VLANInformationLabel.Font = new System.Drawing.Font("Intel Clear", 10.25F, System.Drawing.FontStyle.Bold);

			this.VLANInformationLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.VLANInformationLabel.Location = new System.Drawing.Point(12, 71);
			this.VLANInformationLabel.Name = "VLANInformationLabel";
			this.VLANInformationLabel.Size = new System.Drawing.Size(128, 22);
			this.VLANInformationLabel.TabIndex = 3;
			this.VLANInformationLabel.Text = "VLAN Information:";
			//
			// VLANIDLabel
			//
			this.VLANIDLabel.AutoSize = true;
			this.VLANIDLabel.Font = new System.Drawing.Font("Intel Clear", 9.5F);

			this.VLANIDLabel.Location = new System.Drawing.Point(25, 99);
			this.VLANIDLabel.Name = "VLANIDLabel";
			this.VLANIDLabel.Size = new System.Drawing.Size(25, 20);
			this.VLANIDLabel.TabIndex = 4;
			this.VLANIDLabel.Text = "ID:";
			//
			// VLANNameLabel
			//
			this.VLANNameLabel.AutoSize = true;
			this.VLANNameLabel.Font = new System.Drawing.Font("Intel Clear", 9.5F);

			this.VLANNameLabel.Location = new System.Drawing.Point(25, 132);
			this.VLANNameLabel.Name = "VLANNameLabel";
			this.VLANNameLabel.Size = new System.Drawing.Size(46, 20);
			this.VLANNameLabel.TabIndex = 5;
			this.VLANNameLabel.Text = "Name:";
			//
			// VLANModifyUntaggedCheckBox
			//
			this.VLANModifyUntaggedCheckBox.AutoSize = true;
			this.VLANModifyUntaggedCheckBox.Font = new System.Drawing.Font("Intel Clear", 9F);

			this.VLANModifyUntaggedCheckBox.Location = new System.Drawing.Point(252, 98);
			this.VLANModifyUntaggedCheckBox.Name = "VLANModifyUntaggedCheckBox";
			this.VLANModifyUntaggedCheckBox.Size = new System.Drawing.Size(80, 23);
			this.VLANModifyUntaggedCheckBox.TabIndex = 14;
			this.VLANModifyUntaggedCheckBox.Text = "Untagged";
			this.VLANModifyUntaggedCheckBox.UseVisualStyleBackColor = true;
			this.VLANModifyUntaggedCheckBox.CheckedChanged += new System.EventHandler(this.VLANModifyUntaggedCheckBox_CheckedChanged);
			//
			// ModifyIDTextbox
			//
			this.ModifyIDTextbox.Anchor = ((AnchorStyles)(AnchorStyles.Left));
			this.ModifyIDTextbox.Font = new System.Drawing.Font("Intel Clear", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

			this.ModifyIDTextbox.Location = new System.Drawing.Point(112, 98);
			this.ModifyIDTextbox.MaxLength = 32;
			this.ModifyIDTextbox.Name = "ModifyIDTextbox";
			this.ModifyIDTextbox.Size = new System.Drawing.Size(131, 23);
			this.ModifyIDTextbox.TabIndex = 12;
			this.ModifyIDTextbox.TextChanged += new System.EventHandler(this.ModifyIDTextbox_TextChanged);
			this.ModifyIDTextbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ModifyIDTextbox_KeyPress);
			//
			// ModifyNameTextbox
			//
			this.ModifyNameTextbox.Anchor = ((AnchorStyles)(AnchorStyles.Left));
			this.ModifyNameTextbox.Font = new System.Drawing.Font("Intel Clear", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

			this.ModifyNameTextbox.Location = new System.Drawing.Point(112, 131);
			this.ModifyNameTextbox.MaxLength = 32;
			this.ModifyNameTextbox.Name = "ModifyNameTextbox";
			this.ModifyNameTextbox.Size = new System.Drawing.Size(131, 23);
			this.ModifyNameTextbox.TabIndex = 13;
			this.ModifyNameTextbox.TextChanged += new System.EventHandler(this.ModifyNameTextbox_TextChanged);
			//
			// CancelButton
			//
			this.CancelButton.Anchor = ((AnchorStyles)((AnchorStyles.Right)));
			this.CancelButton.Font = new System.Drawing.Font("Intel Clear", 9F);

			this.CancelButton.Location = new System.Drawing.Point(287, 197);
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.Size = new System.Drawing.Size(104, 28);
			this.CancelButton.TabIndex = 16;
			this.CancelButton.Text = "Cancel";
			this.CancelButton.UseVisualStyleBackColor = true;
			this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
			this.CancelButton.MouseEnter += new System.EventHandler(this.CancelButton_MouseEnter);
			this.CancelButton.MouseLeave += new System.EventHandler(this.CancelButton_MouseLeave);
			//
			// ApplyChangesButton
			//
			this.ApplyChangesButton.Anchor = ((AnchorStyles)((AnchorStyles.Right)));
			this.ApplyChangesButton.Font = new System.Drawing.Font("Intel Clear", 9F);

			this.ApplyChangesButton.Location = new System.Drawing.Point(177, 197);
			this.ApplyChangesButton.Name = "ApplyChangesButton";
			this.ApplyChangesButton.Size = new System.Drawing.Size(104, 28);
			this.ApplyChangesButton.TabIndex = 15;
			this.ApplyChangesButton.Text = "Apply Changes";
			this.ApplyChangesButton.UseVisualStyleBackColor = true;
			this.ApplyChangesButton.Click += new System.EventHandler(this.ApplyChangesButton_Click);
			this.ApplyChangesButton.MouseEnter += new System.EventHandler(this.ApplyChangesButton_MouseEnter);
			this.ApplyChangesButton.MouseLeave += new System.EventHandler(this.ApplyChangesButton_MouseLeave);
			//
			// ModifyVLAN
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(403, 237);
			this.Controls.Add(this.CancelButton);
			this.Controls.Add(this.ApplyChangesButton);
			this.Controls.Add(this.VLANModifyUntaggedCheckBox);
			this.Controls.Add(this.ModifyIDTextbox);
			this.Controls.Add(this.ModifyNameTextbox);
			this.Controls.Add(this.VLANNameLabel);
			this.Controls.Add(this.VLANIDLabel);
			this.Controls.Add(this.VLANInformationLabel);
			this.Controls.Add(this.VLANAdapterName);
			this.Controls.Add(this.ModifyVLANDescriptionLabel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ModifyVLAN";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Modify an existing VLAN";
			this.Load += new System.EventHandler(this.ModifyVLAN_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
