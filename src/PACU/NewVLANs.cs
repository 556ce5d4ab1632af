/*
 * Dialog that creates one VLAN, an untagged VLAN, or a list or range of VLANs on the miniport
 * selected in the main PROSet form, then shows the results in the VLAN panel. The caller passes
 * the panel to the constructor and must call SetPROSet before the form loads, because Load reads
 * m_PROSet. As the user types, the ID box filters keys and proposes a name, and the Untagged box
 * swaps both fields to fixed values. Create starts a worker thread that validates and creates
 * through m_IntelNetQueryObject, appends the results to the panel, and closes the dialog.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.Management.Infrastructure;
using Microsoft.Management.Infrastructure.Generic;
using Intel.PowerShell.Network;
using System.Resources;
using System.Threading;
using Intel.PROSet.CommonInterface;

namespace PACU
{
    public partial class NewVLANs : Form
    {
        /// <summary>
        /// Shared with the main form and read by VLANInfo and CreateVLANs; it stays null until
        /// SetPROSet runs.
        /// </summary>
        PROSet m_PROSet;

        public void SetPROSet(PROSet proset)
        {
            m_PROSet = proset;
        }

        /// <summary>
        /// Its VLANListview and m_VlanList receive each created VLAN, and its row count limits
        /// creation.
        /// </summary>
        VLAN vlanPanel;
        public NewVLANs(VLAN Vlan)
        {
            InitializeComponent();
            vlanPanel = Vlan;
        }

        /// <summary>
        /// The form is widened only when it is narrower than the label's right edge plus 45 pixels,
        /// so a label ending at 400 gives a width of at least 445.
        /// </summary>
        public void VLANInfo()
        {
            VLANAdapterName.Text = m_PROSet.m_strSelectedMiniport;
            if (this.Width < VLANAdapterName.DisplayRectangle.Right + 45)
            {
                this.Width = VLANAdapterName.DisplayRectangle.Right + 45;
            }
        }

        private void NewVLANs_Load(object sender, EventArgs e)
        {
            VLANInfo();
        }

        private void CreateVLANsButton_Click(object sender, EventArgs e)
        {
            // The CIM work runs off the UI thread; closing the form is passed back to the form's
            // thread with Invoke.
            Thread createVLANThread = new Thread(CreateVLANs);
            createVLANThread.Start();
        }

        /// <summary>
        /// Steps run in this order: gate checks, disable the dialog, validate, create, add rows,
        /// close. Every return inside the try passes through finally, which cleans up the query
        /// object, finishes the progress bar and, unless the success path already did so,
        /// re-enables the controls and resets the cursor.
        /// </summary>
        public void CreateVLANs()
        {
            TraceObj trace = new TraceObj();
            bool promptRestart = false;
            bool bEnabled = false;

            // When the selected tree node's Tag is false, RecoveryModeCheck runs on the selected
            // miniport, and a true result ends the call before anything is disabled.
            if (!(bool)m_PROSet.MiniportTreeView.SelectedNode.Tag)
            {
                if (m_PROSet.RecoveryModeCheck(m_PROSet.m_SelectedMiniport))
                {
                    return;
                }
            }

            // Creation stops once the panel holds 64 rows. With 63 rows a request still goes
            // ahead, even a range that adds several VLANs.
            if (vlanPanel.VLANListview.Items.Count > 63)
            {
                MessageBox.Show(this, "The maximum number of VLANs has been reached.", "Create a new VLAN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            PROSet.SetControlEnabled(this, false);
            this.Cursor = Cursors.WaitCursor;
            
            try
            {
                if (m_PROSet.CheckIfAllTeamMembersDisabled() || m_PROSet.CheckIfAllTeamVLANsDisabled())
                {
                    MessageBox.Show(this, "VLANs cannot be configured while all team VLANs or team members are disabled.",
                                         "Create a new VLAN", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return;
                }

                List<CimInstance> vList = new List<CimInstance>();
                CimInstance newVLAN = null;
                CimMethodResult validationMethodResult = null;
                String name = NameTextbox.Text;
                String id = IDTextbox.Text;
                m_PROSet.ProgressUpdate("Creating VLAN(s)");
                m_PROSet.ProgressBarStart(1);
                CimInstance createVLANObject = m_PROSet.m_IntelNetQueryObject.GetCreateVLANObject(m_PROSet.m_SelectedMiniport);
                if (createVLANObject == null)
                {
                    MessageBox.Show(this, "Failed to create the specified VLAN(s)", "Create a new VLAN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // A comma or dash marks a list or range, which is validated with a fixed name
                // argument instead of the typed name. An untagged VLAN is validated as ID "0" with
                // the typed name.
                if (IDTextbox.Text.Contains(",") || IDTextbox.Text.Contains("-"))
                {
                    validationMethodResult = m_PROSet.m_IntelNetQueryObject.ValidateCreateVLAN(createVLANObject, m_PROSet.m_SelectedMiniport, id, "AutoGenerateVlanNames");
                }
                else if (VLANUntaggedCheckBox.Checked)
                {
                    validationMethodResult = m_PROSet.m_IntelNetQueryObject.ValidateCreateVLAN(createVLANObject, m_PROSet.m_SelectedMiniport, "0", name);
                }
                else
                {
                    validationMethodResult = m_PROSet.m_IntelNetQueryObject.ValidateCreateVLAN(createVLANObject, m_PROSet.m_SelectedMiniport, id, name);
                }

                // ProcessErrorMessages reports any validation error itself and sets pass.
                // promptRestart is kept so it can be acted on after the dialog closes.
                bool pass = false;
                m_PROSet.ProcessErrorMessages(validationMethodResult, "VLAN", out pass, out promptRestart);
                if (!pass)
                {
                    return;
                }

                // Creation repeats the same three-way choice as validation, and m_VlanList is
                // extended before any rows are built.
                if (IDTextbox.Text.Contains(",") || IDTextbox.Text.Contains("-"))
                {
                    vList.AddRange(m_PROSet.m_IntelNetQueryObject.CreateVLANs(createVLANObject, id, null));

                    vlanPanel.m_VlanList.AddRange(vList);
                }
                else
                {
                    if (VLANUntaggedCheckBox.Checked)
                    {
                        newVLAN = m_PROSet.m_IntelNetQueryObject.CreateSingleVLAN(createVLANObject, "0", name);
                    }
                    else
                    {
                        newVLAN = m_PROSet.m_IntelNetQueryObject.CreateSingleVLAN(createVLANObject, id, name);
                    }
                    vlanPanel.m_VlanList.Add(newVLAN);
                    vList.Add(newVLAN);
                }

                

                // Each row has a blank first column followed by ID, name and status, and the ID
                // string is the row's key. A property whose value is null throws, and control
                // passes to the catch.
                foreach (CimInstance createdVLAN in vList)
                {
                    m_PROSet.ProgressBarRunning();
                    ListViewItem newItem = new ListViewItem(new[] { "",
                                                    createdVLAN.CimInstanceProperties["VLANID"].Value.ToString(), 
                                                    createdVLAN.CimInstanceProperties["VLANName"].Value.ToString(), 
                                                    createdVLAN.CimInstanceProperties["DeviceStatusString"].Value.ToString() 
                    });
                    newItem.Name = createdVLAN.CimInstanceProperties["VLANID"].Value.ToString();
                    PROSet.CheckListViewAddItems(vlanPanel.VLANListview, newItem);
                }
                // Setting bEnabled here tells finally that the controls are already re-enabled.
                bEnabled = true;
                // Mono does not close a disabled form.
                PROSet.SetControlEnabled(this, true);
                // Closed on the dialog's own thread, as this runs on a worker.
                Invoke((MethodInvoker)Close);

                if (promptRestart)
                {
                    Intel.PowerShell.Network.CommonCode.RestartMachine();
                }
            }
            catch
            {
                // Instances added to m_VlanList before the exception stay there.
                MessageBox.Show(this, "Failed to create the specified VLAN(s).\n\nPlease try again.", "Create a new VLAN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                trace.Error("Error occured trying to create a new VLAN");
            }
            finally
            {
                m_PROSet.m_IntelNetQueryObject.CleanUp();

                if (!bEnabled)
                {
                    PROSet.SetControlEnabled(this, true);
                    Cursor = Cursors.Default;
                }

                m_PROSet.ProgressBarFinished();
            }
        }

        /// <summary>
        /// Only digits, '-', ',' and control keys such as Backspace get through; every other key is
        /// swallowed by setting Handled.
        /// </summary>
        private void IDTextbox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!(char.IsControl(e.KeyChar) || (char.IsDigit(e.KeyChar))
                || (e.KeyChar == '-') || (e.KeyChar == ',')))
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Keeps the name in step with the ID. Empty text clears the name, a list or range disables
        /// the name box with a placeholder, and a single number proposes "VLAN" plus the parsed
        /// value, so "007" gives "VLAN7".
        /// </summary>
        private void IDTextbox_TextChanged(object sender, EventArgs e)
        {
            String id = IDTextbox.Text;

            if (String.IsNullOrEmpty(id))
            {
                NameTextbox.ResetText();
                return;
            }

            if (id.Contains(",") || id.Contains("-"))
            {
                NameTextbox.Text = "Unavailable";
                NameTextbox.Enabled = false;
                return;
            }

            // Text that is not a 32-bit integer, such as "99999999999" or the "[Untagged]" written
            // by the check box, throws here and leaves the name unchanged.
            try
            {
                NameTextbox.Text = "VLAN" + Convert.ToInt32(id);
                NameTextbox.Enabled = true;
            }
            catch
            {
                return;
            }
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Setting IDTextbox.Text fires IDTextbox_TextChanged first. "[Untagged]" fails to parse
        /// there, so the name written afterwards survives. The name box is re-enabled because an
        /// earlier list entry may have disabled it. Unchecking clears the ID, and its TextChanged
        /// then clears the name.
        /// </summary>
        private void VLANUntaggedCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (VLANUntaggedCheckBox.Checked)
            {
                PROSet.SetControlEnabled(IDTextbox, false);
                PROSet.SetControlEnabled(NameTextbox, true);
                IDTextbox.Text = "[Untagged]";
                NameTextbox.Text = "Untagged VLAN";
            }
            else
            {
                PROSet.SetControlEnabled(IDTextbox, true);
                IDTextbox.ResetText();
                NameTextbox.ResetText();
            }
        }

        #region Mouse Events

        /// <summary>
        /// These cursor handlers set the whole dialog's cursor, not just the button's.
        /// </summary>
        private void CreateVLANsButton_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
        }

        private void CreateVLANsButton_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void CancelButton_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
        }

        private void CancelButton_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        #endregion
    }
}
