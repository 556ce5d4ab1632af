/*
 * Shows a collapsible panel that lists the VLANs of the adapter selected in the PROSet main
 * window, and lets the user add, modify or remove them. SetPROSet must be called before anything
 * else, because every action reads the selected node, the miniport and the query object from that
 * instance. VLANInformationPopulation chooses between a warning view and the list, and GetVLANs
 * queries, sorts and fills the check list view. Removal runs on a worker thread: it validates the
 * checked IDs as one batch, removes each VLAN, then reloads the list.
 */
using Intel.PROSet.CommonInterface;
using Intel.PowerShell.Network;
using Microsoft.Management.Infrastructure;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace PACU
{
	public class VLAN : UserControl
	{
		/// <summary>
		/// Holds the instances from the last GetVLANs. RemoveVLANs finds entries by matching their
		/// VLANID text to the list view's second column, so this list and the rows must stay in
		/// step.
		/// </summary>
		public List<CimInstance> m_VlanList = new List<CimInstance>();

		private PROSet m_PROSet;

		/// <summary>
		/// Expanded height, restored when the arrow expands the panel again.
		/// </summary>
		private int fullHeight;

		/// <summary>
		/// Holds only the selected miniport; it is rebuilt on every GetVLANs call because GetVlans
		/// takes a list.
		/// </summary>
		private List<CimInstance> m_AdapterArray = new List<CimInstance>();

		private IContainer components;

		private Panel VLANHeader;

		private Label VLANLabel;

		private Label VLANDescriptionLabel;

		private PictureBox VLANArrow;

		private ColumnHeader CheckBoxColumnHeader;

		private ColumnHeader IDColumnHeader;

		private ColumnHeader NameColumnHeader;

		private ColumnHeader StatusColumnHeader;

		public Common.CheckListView VLANListview;

		public Button VLANNewButton;

		public Button VLANRemoveButton;

		public Button VLANModifyButton;

		private Label LoadingVLANInfoLabel;

		public Panel VLANBodyPanel;

		public PictureBox VLANWarningImage;

		public Label VLANWarningMessage;

		public VLAN()
		{
			InitializeComponent();
			// Read after InitializeComponent has set the size to 375x336, so this stores 336.
			fullHeight = base.Height;
		}

		public void SetPROSet(PROSet proset)
		{
			m_PROSet = proset;
		}

		private void VLANArrow_Click(object sender, EventArgs e)
		{
			// The panel counts as collapsed when its height equals the header's (34). Clicking
			// then restores fullHeight; otherwise it shrinks to the header, which hides the body.
			if (base.Height == VLANHeader.Height)
			{
				base.Height = fullHeight;
				VLANArrow.Image = PACU.Properties.Resources._076_up;
			}
			else
			{
				base.Height = VLANHeader.Height;
				VLANArrow.Image = PACU.Properties.Resources._078_down;
			}
		}

		private void VLANNewButton_Click(object sender, EventArgs e)
		{
			VLANNewButtonClickFunction();
		}

		private void VLANNewButtonClickFunction()
		{
			// Adding is refused when every team member or every team VLAN is disabled.
			if (m_PROSet.CheckIfAllTeamMembersDisabled() || m_PROSet.CheckIfAllTeamVLANsDisabled())
			{
				MessageBox.Show(this, "VLANs cannot be configured while all team VLANs or team members are disabled.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else
			{
				NewVLANs newVLANs = new NewVLANs(this);
				newVLANs.SetPROSet(m_PROSet);
				newVLANs.ShowDialog();
			}
		}

		public void VLANInformationPopulation()
		{
			bool bShowWarning = false;
			// The warning view is chosen when the node's Tag is false and bit 0 of ExtendedStatus
			// is set. For example, 5 & 1 = 1 shows the warning, while 4 & 1 = 0 shows the list.
			if (!(bool)m_PROSet.MiniportTreeView.SelectedNode.Tag && (((ulong)m_PROSet.m_SelectedMiniport.CimInstanceProperties["ExtendedStatus"].Value & 1L) == 1))
			{
				bShowWarning = true;
			}
			if (bShowWarning)
			{
				PROSet.SetControlVisible(VLANBodyPanel, visible: false);
				VLANWarningImage.Image = SystemIcons.Warning.ToBitmap();
				PROSet.SetControlVisible(VLANWarningImage, visible: true);
				PROSet.SetControlVisible(VLANWarningMessage, visible: true);
				// Called here because this path skips GetVLANs, which makes the same call on
				// success.
				m_PROSet.ProgressBarRunning();
			}
			else
			{
				PROSet.SetControlVisible(VLANWarningImage, visible: false);
				PROSet.SetControlVisible(VLANWarningMessage, visible: false);
				PROSet.SetControlVisible(VLANBodyPanel, visible: true);
				// The list is about to be cleared, so no row stays checked and these buttons have
				// nothing to act on.
				PROSet.SetControlEnabled(VLANRemoveButton, enabled: false);
				PROSet.SetControlEnabled(VLANModifyButton, enabled: false);
				GetVLANs();
			}
		}

		public void GetVLANs()
		{
			TraceObj traceObj = new TraceObj();
			PROSet.SetControlVisible(VLANNewButton, visible: true);
			PROSet.SetControlVisible(LoadingVLANInfoLabel, visible: true);
			// Cleared before the query, so a failing GetVlans leaves both the list and the view
			// empty.
			m_AdapterArray.Clear();
			m_VlanList.Clear();
			PROSet.ClearCheckListview(VLANListview);
			m_AdapterArray.Add(m_PROSet.m_SelectedMiniport);
			try
			{
				m_VlanList = m_PROSet.m_IntelNetQueryObject.GetVlans(m_AdapterArray, null);
				// Rows are ordered by the VLANNumber property, not by the VLANID text shown. The
				// query is deferred and runs in the foreach.
				IOrderedEnumerable<CimInstance> sortedVlans = from vlan in m_VlanList
					orderby vlan.CimInstanceProperties["VLANNumber"].Value
					select vlan;
				PROSet.SetControlVisible(LoadingVLANInfoLabel, visible: false);
				foreach (CimInstance item in sortedVlans)
				{
					// The cells follow the column order checkbox, ID, Name, Status. Index 1 is the
					// VLANID that removal and modify read back.
					ListViewItem listViewItem = new ListViewItem(new string[4]
					{
						"",
						item.CimInstanceProperties["VLANID"].Value.ToString(),
						item.CimInstanceProperties["VLANName"].Value.ToString(),
						item.CimInstanceProperties["DeviceStatusString"].Value.ToString()
					});
					// Keying the row by VLANID is what lets CheckListViewRemoveItemByKey find it.
					listViewItem.Name = item.CimInstanceProperties["VLANID"].Value.ToString();
					PROSet.CheckListViewAddItems(VLANListview, listViewItem);
				}
				m_PROSet.ProgressBarRunning();
			}
			catch
			{
				// On failure the main window's VLANs control is hidden as a whole, not just this
				// list.
				PROSet.SetControlVisible(m_PROSet.VLANs, visible: false);
				MessageBox.Show(this, "Error occurred getting VLANs.\n\nPlease click the refresh button.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				traceObj.Error("No VLANs were found");
			}
			finally
			{
				// Runs after both success and failure.
				m_PROSet.m_IntelNetQueryObject.CleanUp();
			}
		}

		private void VLANRemoveButton_Click(object sender, EventArgs e)
		{
			// Removal runs on a worker thread, so list view edits go through
			// CheckListViewRemoveItem, which marshals to the UI thread, as do its reads and
			// messages.
			Thread thread = new Thread(RemoveVLANs);
			thread.Start();
		}

		public void RemoveVLANs()
		{
			TraceObj traceObj = new TraceObj();
			// Returns without a prompt when the node's Tag is false and RecoveryModeCheck reports
			// true.
			if (!(bool)m_PROSet.MiniportTreeView.SelectedNode.Tag && m_PROSet.RecoveryModeCheck(m_PROSet.m_SelectedMiniport))
			{
				return;
			}
			// The checked rows are read, and the messages shown, on the list's own thread; this
			// worker goes on with the copy.
			ListViewItem[] checkedItems = null;
			Invoke((MethodInvoker)delegate
			{
				checkedItems = VLANListview.CheckedItems.Cast<ListViewItem>().ToArray();
			});
			// Answering No returns before the progress bar starts, so nothing changes.
			if ((DialogResult)Invoke(new Func<DialogResult>(() => MessageBox.Show("You marked " + checkedItems.Length + " VLAN(s) for removal.\n\nDo you want to continue?", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))) == DialogResult.No)
			{
				return;
			}
			// The bar is sized to the checked count; each removal advances it through
			// ProgressBarRunning in its finally block.
			m_PROSet.ProgressBarStart(checkedItems.Length);
			m_PROSet.ProgressUpdate("Removing VLAN(s)");
			List<string> RemoveVlanList = new List<string>();
			CimInstance vlanInstance = null;
			string VLANID = null;
			bool proceed = false;
			try
			{
				foreach (ListViewItem checkedItem in checkedItems)
				{
					RemoveVlanList.Add(checkedItem.SubItems[1].Text);
				}
				// Validation runs once for the whole batch: the first checked ID's instance goes
				// in with every ID. For checked rows 10 and 20, that is instance 10 plus
				// ["10","20"]. With no checked row, RemoveVlanList[0] throws and the catch shows
				// the failure message.
				vlanInstance = m_VlanList.Find((CimInstance x) => x.CimInstanceProperties["VLANID"].Value.ToString().Equals(RemoveVlanList[0]));
				CimMethodResult validationResult = m_PROSet.m_IntelNetQueryObject.ValidateRemoveVLANs(vlanInstance, RemoveVlanList.ToArray());
				bool bRestartRequired = false;
				// Removal goes ahead only when responseToMessage comes back true. A restart
				// request from the same call is acted on first.
				m_PROSet.ProcessErrorMessages(validationResult, "VLANs", out var responseToMessage, out bRestartRequired);
				if (responseToMessage)
				{
					if (bRestartRequired)
					{
						Intel.PowerShell.Network.CommonCode.RestartMachine();
					}
					proceed = true;
				}
			}
			catch
			{
				PROSet.ShowMessageBox(this, "Failed to remove VLAN(s).\n\nPlease try again.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				m_PROSet.m_IntelNetQueryObject.CleanUp();
			}
			// proceed stays false after a refused validation, a declined prompt or an exception,
			// yet the list is still reloaded below.
			if (proceed)
			{
				foreach (ListViewItem checkedItem in checkedItems)
				{
					VLANID = checkedItem.SubItems[1].Text;
					// VLANID is assigned just before Find, so the captured variable holds this
					// row's ID.
					vlanInstance = m_VlanList.Find((CimInstance x) => x.CimInstanceProperties["VLANID"].Value.ToString().Equals(VLANID));
					try
					{
						m_PROSet.m_IntelNetQueryObject.RemoveObject(vlanInstance);
					}
					catch
					{
						// If RemoveObject throws and GetUpdatedObject succeeds, the message is
						// shown and continue keeps the row. If GetUpdatedObject throws too, that
						// exception is swallowed and the row is removed as if the removal had
						// worked. The finally block runs on both paths.
						try
						{
							m_PROSet.m_IntelNetQueryObject.GetUpdatedObject(vlanInstance);
							PROSet.ShowMessageBox(this, "Failed to remove VLAN(s).\n\nPlease try again.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							traceObj.Error("Error occured trying to remove VLAN" + vlanInstance.CimInstanceProperties["VLANName"].Value.ToString());
							continue;
						}
						catch
						{
						}
					}
					finally
					{
						m_PROSet.m_IntelNetQueryObject.CleanUp();
						m_PROSet.ProgressBarRunning();
					}
					// This call marshals to the list's thread, because this loop runs on the
					// worker.
					CheckListViewRemoveItem(VLANListview, checkedItem);
					m_VlanList.Remove(vlanInstance);
				}
			}
			// Rebuilds the view from a fresh query, so the rows end up matching the adapter's
			// VLANs whatever happened above.
			GetVLANs();
			m_PROSet.ProgressBarFinished();
			// No rows are checked after the reload.
			PROSet.SetControlEnabled(VLANRemoveButton, enabled: false);
			PROSet.SetControlEnabled(VLANModifyButton, enabled: false);
		}

		private void VLANNewButton_MouseEnter(object sender, EventArgs e)
		{
			base.Cursor = Cursors.Hand;
		}

		private void VLANNewButton_MouseLeave(object sender, EventArgs e)
		{
			base.Cursor = Cursors.Default;
		}

		private void VLANRemoveButton_MouseEnter(object sender, EventArgs e)
		{
			base.Cursor = Cursors.Hand;
		}

		private void VLANRemoveButton_MouseLeave(object sender, EventArgs e)
		{
			base.Cursor = Cursors.Default;
		}

		private void VLANModifyButton_MouseEnter(object sender, EventArgs e)
		{
			base.Cursor = Cursors.Hand;
		}

		private void VLANModifyButton_MouseLeave(object sender, EventArgs e)
		{
			base.Cursor = Cursors.Default;
		}

		private void VLANArrow_MouseEnter(object sender, EventArgs e)
		{
			base.Cursor = Cursors.Hand;
		}

		private void VLANArrow_MouseLeave(object sender, EventArgs e)
		{
			base.Cursor = Cursors.Default;
		}

		private void VLANListview_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// ItemCheck fires before the change, so CurrentValue is the old state. Checking any
			// row enables both buttons.
			if (e.CurrentValue == CheckState.Unchecked)
			{
				PROSet.SetControlEnabled(VLANRemoveButton, enabled: true);
				PROSet.SetControlEnabled(VLANModifyButton, enabled: true);
			}
			// Unchecking disables the buttons only when the row being unchecked is the last
			// checked one. With two checked, unchecking one leaves the count at 2 and the buttons
			// stay on.
			if (e.CurrentValue == CheckState.Checked && VLANListview.CheckedItems.Count.Equals(1))
			{
				PROSet.SetControlEnabled(VLANRemoveButton, enabled: false);
				PROSet.SetControlEnabled(VLANModifyButton, enabled: false);
			}
		}

		private void VLANModifyButton_Click(object sender, EventArgs e)
		{
			VLANModifyButtonClickFunction();
		}

		private void VLANModifyButtonClickFunction()
		{
			// Modify works on exactly one VLAN; with a single checked row, the loop below takes
			// its ID.
			if (VLANListview.CheckedItems.Count > 1)
			{
				MessageBox.Show(this, "Only one VLAN can be modified at a time, please try again with only one VLAN checked.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			string vlanID = "";
			foreach (ListViewItem checkedItem in VLANListview.CheckedItems)
			{
				vlanID = checkedItem.SubItems[1].Text;
			}
			// The single-VLAN check comes before the team-wide checks, so its message wins when
			// both apply.
			if (m_PROSet.CheckIfIndividualVLANDisabled(vlanID))
			{
				MessageBox.Show(this, "This VLAN cannot be configured while it is disabled.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else if (m_PROSet.CheckIfAllTeamMembersDisabled() || m_PROSet.CheckIfAllTeamVLANsDisabled())
			{
				MessageBox.Show(this, "VLANs cannot be configured while all team members or all VLANs on the team are disabled.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else
			{
				ModifyVLAN modifyVLAN = new ModifyVLAN(this);
				modifyVLAN.SetPROSet(m_PROSet);
				modifyVLAN.ShowDialog();
			}
		}

		/// <summary>
		/// Called off the list's thread, it re-invokes itself on that thread through the delegate,
		/// and there it removes the row directly.
		/// </summary>
		public void CheckListViewRemoveItem(ListView listview, ListViewItem item)
		{
			if (listview.InvokeRequired)
			{
				listview.Invoke((CheckListViewRemoveItemDelegate)CheckListViewRemoveItem, listview, item);
			}
			else
			{
				listview.Items.Remove(item);
			}
		}

		/// <summary>
		/// The key matches the Name that GetVLANs gives each row, which is the VLANID.
		/// </summary>
		public void CheckListViewRemoveItemByKey(ListView listview, string key)
		{
			if (listview.InvokeRequired)
			{
				listview.Invoke((CheckListViewRemoveItemByKeyDelegate)CheckListViewRemoveItemByKey, listview, key);
			}
			else
			{
				listview.Items.RemoveByKey(key);
			}
		}

		public delegate void CheckListViewRemoveItemDelegate(ListView listview, ListViewItem item);

		public delegate void CheckListViewRemoveItemByKeyDelegate(ListView listview, string key);

		private void VLANListview_ColumnClick(object sender, ColumnClickEventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds a 34-pixel header docked at the top and a body panel at y=34 with the list and
		/// buttons. The warning image and message cover the same area but start hidden. Remove and
		/// Modify start disabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.VLANHeader = new System.Windows.Forms.Panel();
			this.VLANArrow = new System.Windows.Forms.PictureBox();
			this.VLANLabel = new System.Windows.Forms.Label();
			this.VLANDescriptionLabel = new System.Windows.Forms.Label();
			this.VLANNewButton = new System.Windows.Forms.Button();
			this.VLANRemoveButton = new System.Windows.Forms.Button();
			this.VLANModifyButton = new System.Windows.Forms.Button();
			this.VLANListview = new Common.CheckListView();
			this.CheckBoxColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.IDColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.NameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.StatusColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.LoadingVLANInfoLabel = new System.Windows.Forms.Label();
			this.VLANBodyPanel = new System.Windows.Forms.Panel();
			this.VLANWarningImage = new System.Windows.Forms.PictureBox();
			this.VLANWarningMessage = new System.Windows.Forms.Label();
			this.VLANHeader.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.VLANArrow)).BeginInit();
			this.VLANBodyPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.VLANWarningImage)).BeginInit();
			this.SuspendLayout();
			// 
			// VLANHeader
			// 
			this.VLANHeader.BackColor = System.Drawing.Color.LightGray;
			this.VLANHeader.Controls.Add(this.VLANArrow);
			this.VLANHeader.Controls.Add(this.VLANLabel);
			this.VLANHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.VLANHeader.Location = new System.Drawing.Point(0, 0);
			this.VLANHeader.Name = "VLANHeader";
			this.VLANHeader.Size = new System.Drawing.Size(375, 34);
			this.VLANHeader.TabIndex = 3;
			// 
			// VLANArrow
			// 
			this.VLANArrow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.VLANArrow.Image = global::PACU.Properties.Resources._076_up;
			this.VLANArrow.Location = new System.Drawing.Point(346, 9);
			this.VLANArrow.Name = "VLANArrow";
			this.VLANArrow.Size = new System.Drawing.Size(20, 12);
			this.VLANArrow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.VLANArrow.TabIndex = 2;
			this.VLANArrow.TabStop = false;
			this.VLANArrow.Click += new System.EventHandler(VLANArrow_Click);
			this.VLANArrow.MouseEnter += new System.EventHandler(VLANArrow_MouseEnter);
			this.VLANArrow.MouseLeave += new System.EventHandler(VLANArrow_MouseLeave);
			// 
			// VLANLabel
			// 
			this.VLANLabel.AutoSize = true;
			this.VLANLabel.Font = new System.Drawing.Font("Intel Clear", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.VLANLabel.Location = new System.Drawing.Point(4, 4);
			this.VLANLabel.Name = "VLANLabel";
			this.VLANLabel.Size = new System.Drawing.Size(57, 23);
			this.VLANLabel.TabIndex = 0;
			this.VLANLabel.Text = "VLANs";
			// 
			// VLANDescriptionLabel
			// 
			this.VLANDescriptionLabel.AutoSize = true;
			this.VLANDescriptionLabel.Font = new System.Drawing.Font("Intel Clear", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.VLANDescriptionLabel.Location = new System.Drawing.Point(3, 3);
			this.VLANDescriptionLabel.Name = "VLANDescriptionLabel";
			this.VLANDescriptionLabel.Size = new System.Drawing.Size(271, 20);
			this.VLANDescriptionLabel.TabIndex = 4;
			this.VLANDescriptionLabel.Text = "VLANs associated with the selected adapter:";
			// 
			// VLANNewButton
			// 
			this.VLANNewButton.Font = new System.Drawing.Font("Intel Clear", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.VLANNewButton.Location = new System.Drawing.Point(7, 263);
			this.VLANNewButton.Name = "VLANNewButton";
			this.VLANNewButton.Size = new System.Drawing.Size(107, 29);
			this.VLANNewButton.TabIndex = 6;
			this.VLANNewButton.Text = "New";
			this.VLANNewButton.UseVisualStyleBackColor = true;
			this.VLANNewButton.Click += new System.EventHandler(this.VLANNewButton_Click);
			this.VLANNewButton.MouseEnter += new System.EventHandler(this.VLANNewButton_MouseEnter);
			this.VLANNewButton.MouseLeave += new System.EventHandler(this.VLANNewButton_MouseLeave);
			// 
			// VLANRemoveButton
			// 
			this.VLANRemoveButton.Enabled = false;
			this.VLANRemoveButton.Font = new System.Drawing.Font("Intel Clear", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.VLANRemoveButton.Location = new System.Drawing.Point(133, 263);
			this.VLANRemoveButton.Name = "VLANRemoveButton";
			this.VLANRemoveButton.Size = new System.Drawing.Size(107, 29);
			this.VLANRemoveButton.TabIndex = 7;
			this.VLANRemoveButton.Text = "Remove";
			this.VLANRemoveButton.UseVisualStyleBackColor = true;
			this.VLANRemoveButton.Click += new System.EventHandler(VLANRemoveButton_Click);
			this.VLANRemoveButton.MouseEnter += new System.EventHandler(this.VLANRemoveButton_MouseEnter);
			this.VLANRemoveButton.MouseLeave += new System.EventHandler(this.VLANRemoveButton_MouseLeave);
			// 
			// VLANModifyButton
			// 
			this.VLANModifyButton.Enabled = false;
			this.VLANModifyButton.Font = new System.Drawing.Font("Intel Clear", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.VLANModifyButton.Location = new System.Drawing.Point(259, 263);
			this.VLANModifyButton.Name = "VLANModifyButton";
			this.VLANModifyButton.Size = new System.Drawing.Size(107, 29);
			this.VLANModifyButton.TabIndex = 8;
			this.VLANModifyButton.Text = "Modify";
			this.VLANModifyButton.UseVisualStyleBackColor = true;
			this.VLANModifyButton.Click += new System.EventHandler(this.VLANModifyButton_Click);
			this.VLANModifyButton.MouseEnter += new System.EventHandler(this.VLANModifyButton_MouseEnter);
			this.VLANModifyButton.MouseLeave += new System.EventHandler(this.VLANModifyButton_MouseLeave);
			// 
			// VLANListview
			// 
			this.VLANListview.AllowManualSorting = true;
			this.VLANListview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.VLANListview.CheckBoxes = true;
			this.VLANListview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.CheckBoxColumnHeader,
            this.IDColumnHeader,
            this.NameColumnHeader,
            this.StatusColumnHeader});
			this.VLANListview.Font = new System.Drawing.Font("Intel Clear", 8.25F);
			this.VLANListview.FullRowSelect = true;
			this.VLANListview.HeaderCheckbox = System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal;
			this.VLANListview.HideSelection = false;
			this.VLANListview.Location = new System.Drawing.Point(7, 26);
			this.VLANListview.Name = "VLANListview";
			this.VLANListview.OwnerDraw = true;
			this.VLANListview.RemoveCaption = "";
			this.VLANListview.RemoveMessage = "";
			this.VLANListview.Size = new System.Drawing.Size(359, 231);
			this.VLANListview.SortColumn = 1;
			this.VLANListview.TabIndex = 9;
			this.VLANListview.UseCompatibleStateImageBehavior = false;
			this.VLANListview.UseRemoveColumn = false;
			this.VLANListview.View = System.Windows.Forms.View.Details;
			this.VLANListview.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.VLANListview_ColumnClick);
			this.VLANListview.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(VLANListview_ItemCheck);
			// 
			// CheckBoxColumnHeader
			// 
			this.CheckBoxColumnHeader.Text = "";
			this.CheckBoxColumnHeader.Width = 25;
			// 
			// IDColumnHeader
			// 
			this.IDColumnHeader.Text = " ID";
			this.IDColumnHeader.Width = 75;
			// 
			// NameColumnHeader
			// 
			this.NameColumnHeader.Text = " Name";
			this.NameColumnHeader.Width = 125;
			// 
			// StatusColumnHeader
			// 
			this.StatusColumnHeader.Text = " Status";
			this.StatusColumnHeader.Width = 100;
			// 
			// LoadingVLANInfoLabel
			// 
			this.LoadingVLANInfoLabel.AutoSize = true;
			this.LoadingVLANInfoLabel.BackColor = System.Drawing.SystemColors.Menu;
			this.LoadingVLANInfoLabel.Enabled = false;
			this.LoadingVLANInfoLabel.Font = new System.Drawing.Font("Intel Clear", 8.999999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LoadingVLANInfoLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.LoadingVLANInfoLabel.Location = new System.Drawing.Point(17, 61);
			this.LoadingVLANInfoLabel.Name = "LoadingVLANInfoLabel";
			this.LoadingVLANInfoLabel.Size = new System.Drawing.Size(232, 19);
			this.LoadingVLANInfoLabel.TabIndex = 10;
			this.LoadingVLANInfoLabel.Text = "Loading VLAN information, please wait...";
			// 
			// VLANBodyPanel
			// 
			this.VLANBodyPanel.Controls.Add(this.VLANModifyButton);
			this.VLANBodyPanel.Controls.Add(this.LoadingVLANInfoLabel);
			this.VLANBodyPanel.Controls.Add(this.VLANRemoveButton);
			this.VLANBodyPanel.Controls.Add(this.VLANDescriptionLabel);
			this.VLANBodyPanel.Controls.Add(this.VLANNewButton);
			this.VLANBodyPanel.Controls.Add(this.VLANListview);
			this.VLANBodyPanel.Location = new System.Drawing.Point(0, 34);
			this.VLANBodyPanel.Name = "VLANBodyPanel";
			this.VLANBodyPanel.Size = new System.Drawing.Size(375, 306);
			this.VLANBodyPanel.TabIndex = 11;
			// 
			// VLANWarningImage
			// 
			this.VLANWarningImage.Location = new System.Drawing.Point(16, 40);
			this.VLANWarningImage.Name = "VLANWarningImage";
			this.VLANWarningImage.Size = new System.Drawing.Size(44, 46);
			this.VLANWarningImage.TabIndex = 12;
			this.VLANWarningImage.TabStop = false;
			this.VLANWarningImage.Visible = false;
			// 
			// VLANWarningMessage
			// 
			this.VLANWarningMessage.Font = new System.Drawing.Font("Intel Clear", 9F);
			this.VLANWarningMessage.Location = new System.Drawing.Point(61, 43);
			this.VLANWarningMessage.Name = "VLANWarningMessage";
			this.VLANWarningMessage.Size = new System.Drawing.Size(289, 40);
			this.VLANWarningMessage.TabIndex = 13;
			this.VLANWarningMessage.Text = "This adapter is a member of a team. To add VLANs, use the team\'s VLAN panel.";
			this.VLANWarningMessage.Visible = false;
			// 
			// VLAN
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.VLANWarningMessage);
			this.Controls.Add(this.VLANWarningImage);
			this.Controls.Add(this.VLANHeader);
			this.Controls.Add(this.VLANBodyPanel);
			this.Name = "VLAN";
			this.Size = new System.Drawing.Size(375, 336);
			this.VLANHeader.ResumeLayout(false);
			this.VLANHeader.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.VLANArrow)).EndInit();
			this.VLANBodyPanel.ResumeLayout(false);
			this.VLANBodyPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.VLANWarningImage)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
