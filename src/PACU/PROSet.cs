/*
 * Drives the main window of a network adapter configuration tool: a tree of adapters and teams on
 * the left, and detail panels for the selected entry on the right. The constructor wires the child
 * panels to this form and, once the window loads, starts PopulateAdapterList on a worker thread.
 * That thread fills the tree and selects a node, which raises AdapterTreeView_AfterSelect on the
 * UI thread. The handler starts TeamSelection or AdapterNamesBoxSelectionFunction on another
 * worker, and for adapters a 4-second timer then keeps temperature and speed current. The workers
 * share the selection fields and the single query object, and reach controls through the
 * Invoke-based helpers at the end of the class.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Management.Infrastructure;
using System.Timers;
using System.Drawing.Drawing2D;
using Intel.PowerShell;
using Intel.PowerShell.Network;
using Microsoft.Win32;
using Intel.PROSet;
using Intel.PROSet.Control;
using Intel.PROSet.CommonInterface;
using Release_Manager;

namespace PACU
{
    public partial class PROSet : Form
    {
        #region Contructors / Destructors

        /// <summary>
        /// Builds the designer controls and hands each child panel a back-reference to this form.
        /// It then hides or disables the content, buttons, tree, refresh icon and tabs until an
        /// adapter has loaded, and defers the first adapter scan to the Load event. The
        /// ErrorAdapter panel gets no back-reference here.
        /// </summary>
        public PROSet()
        {
            // Must come first: every field used below, including the panels that receive
            // SetPROSet, is created inside this call and is null before it.
            InitializeComponent();

            //Events
            this.adapterSettings.SetPROSet(this);
            this.diags.SetPROSet(this);
            this.VLANs.SetPROSet(this);
            this.TeamInfo.SetPROSet(this);
            this.teaming.SetPROSet(this);
            this.teamMembers.SetPROSet(this);
            this.teamSettings.SetPROSet(this);
            this.AdapterInformation.SetPROSet(this);

            //Initially disable some controls
            SetControlVisible(this.flowLayoutPanel1, false);
            SetControlVisible(this.ButtonsPanel, false);
            // The refresh icon, tree and tabs stay disabled until loading finishes;
            // ProgressBarFinished or one of the error branches in this class enables them again.
            SetControlEnabled(this.AdapterRefresh, false);

            SetControlEnabled(this.MiniportTreeView, false);

            SetControlEnabled(TabsPanel, false);

            //Timer Event Handler
            m_StatusUpdateTimer.Elapsed += new System.Timers.ElapsedEventHandler(StatusUpdateEventHandler);
            // System.Timers.Timer raises Elapsed on a thread-pool thread, not on the UI thread, so
            // the handler must use the Invoke helpers. The timer stays off until
            // AdapterNamesBoxSelectionFunction has finished loading an adapter.
            m_StatusUpdateTimer.Enabled = false;

            //Set system name
            TestSystemLabel.Text = System.Environment.MachineName;

            // Populate adapter list, select first item, once the window exists: the worker's
            // Invoke helpers need the form's handle.
            Thread populateAdapterList = new Thread(PopulateAdapterList);
            // The thread object is created in the constructor but started only from the Load
            // handler, after CreateHandles has walked the whole control tree.
            this.Load += delegate { CreateHandles(this); populateAdapterList.Start(); };
        }

        /// <summary>
        /// Makes the window of every control now, on the form's thread, hidden ones included.
        /// Otherwise a worker that shows a hidden control makes its window on the worker's thread,
        /// and under Mono every later Invoke on that control waits for the ended worker.
        /// </summary>
        private static void CreateHandles(Control control)
        {
            // Depth-first walk over the form's control tree; each child is handled before its own
            // children, so nested panels and the user controls inside them all get windows.
            foreach (Control child in control.Controls)
            {
                // Reading Handle creates the control's window if it has none yet; the value itself
                // is not used.
                IntPtr handle = child.Handle;
                CreateHandles(child);
            }
        }

        /// <summary>
        /// Runs on the finalizer thread when the form is collected. It releases the shared query
        /// object's resources and stops the status timer.
        /// </summary>
        ~PROSet()
        {
            m_IntelNetQueryObject.CleanUp();

            m_StatusUpdateTimer.Stop();
            m_StatusUpdateTimer.Enabled = false;
        }

        #endregion

        #region Variables

        /// <summary>
        /// The one query object shared by the form, its worker threads and the timer handler. Each
        /// query on it is usually followed by CleanUp, most often in a finally block. It is bound
        /// to the CIM namespace given here.
        /// </summary>
        public Intel.PowerShell.Network.IntelNetWMIQuery m_IntelNetQueryObject = new Intel.PowerShell.Network.IntelNetWMIQuery("root\\intelncs2");

        /// <summary>
        /// Adapter instances from the last scan. A selection removes the chosen entry and adds a
        /// refreshed copy at the end, so the order of this list changes after each adapter
        /// selection.
        /// </summary>
        public List<CimInstance> m_AdapterObjects = new List<CimInstance>();

        /// <summary>
        /// Team instances from the last scan. TeamSelection swaps the selected team for a refreshed
        /// copy, and AdapterANSSelection reloads the whole list.
        /// </summary>
        public List<CimInstance> m_TeamList = new List<CimInstance>();

        /// <summary>
        /// Hardware tests of the selected adapter: the entries of the diagnostics query whose
        /// TestCategoryId is 1.
        /// </summary>
        public List<CimInstance> m_HWDiag = new List<CimInstance>();

        /// <summary>
        /// Connection tests of the selected adapter: the entries whose TestCategoryId is 4.
        /// </summary>
        public List<CimInstance> m_ConnectionDiag = new List<CimInstance>();

        /// <summary>
        /// Cable tests of the selected adapter: the entries whose TestCategoryId is 2.
        /// </summary>
        public List<CimInstance> m_CableDiag = new List<CimInstance>();

        public List<CimInstance> m_TeamMembers = new List<CimInstance>();

        /// <summary>
        /// Settings of the selected adapter. It is set to null just before each query, so after a
        /// failed query it holds null rather than the previous adapter's settings.
        /// </summary>
        public CimInstance[] m_AdapterSettingObjects;

        /// <summary>
        /// The CimInstance of the current selection, an adapter or a team as m_strMiniportType
        /// says. Most loads replace it with a refreshed copy from GetUpdatedObject before reading
        /// its properties.
        /// </summary>
        public CimInstance m_SelectedMiniport;

        /// <summary>
        /// DeviceIDs whose rollback warning has already been shown. This class only adds to the
        /// list, so each device is warned about once for the life of the form.
        /// </summary>
        public List<string> m_RollbackAdapters = new List<string>();

        /// <summary>
        /// Set by the refresh icon so the reselection that follows the rebuild is loaded again even
        /// though its name has not changed; AfterSelect clears it after a load begins.
        /// </summary>
        private bool m_RefreshClick = false;

        /// <summary>
        /// Name of the current selection, or null before the first one. PopulateAdapterList uses it
        /// to reselect the same entry after a rebuild. For adapters it holds OriginalDisplayName
        /// without any status suffix.
        /// </summary>
        public string m_strSelectedMiniport = null;

        /// <summary>
        /// Fires every 4000 ms while enabled, driving StatusUpdateEventHandler.
        /// </summary>
        public System.Timers.Timer m_StatusUpdateTimer = new System.Timers.Timer(4000);

        /// <summary>
        /// True from ProgressBarStart to ProgressBarFinished. PROSet_Resize reads it to keep the
        /// close button disabled while a load or an apply is running.
        /// </summary>
        private bool m_bProgressBarRunning = false;

        /// <summary>
        /// True while PopulateAdapterList runs. A second call returns at once, and the timer
        /// handler skips its refresh while the list is being rebuilt.
        /// </summary>
        private bool m_bPopulatingAdapterList = false;

        /// <summary>
        /// ClearRichTextbox sets it to true; it is public so other panels can read and clear it.
        /// </summary>
        public bool m_bRichTextboxCleared = true;

        /// <summary>
        /// False only between a declined switch away from unsaved changes and the reselection of
        /// the old node that follows. While it is false, AfterSelect returns early for a node that
        /// is already selected.
        /// </summary>
        private bool m_bContinue = true;

        /// <summary>
        /// Whether settings loaded for the current adapter. AdapterTab_Click shows the settings
        /// panel only when this is true.
        /// </summary>
        private bool m_bAdapterSettingsFound = true;

        /// <summary>
        /// Whether diagnostics loaded for the current adapter. AdapterTab_Click shows the
        /// diagnostics panel only when this is true.
        /// </summary>
        private bool m_bAdapterDiagsFound = true;

        /// <summary>
        /// True once team and VLAN data are loaded for the current selection. The first click on
        /// the team tab starts AdapterANSSelection only while this is false, and the adapter apply
        /// path pushes teaming configuration only while it is true.
        /// </summary>
        private bool m_bANSTabLoaded = false;

        /// <summary>
        /// Number of StatusUpdateEventHandler calls in progress, changed only with Interlocked.
        /// AfterSelect waits for it to reach zero before clearing the adapter panels.
        /// </summary>
        public int TimerThreadCount = 0;

        /// <summary>
        /// When true, the next AfterSelect clears it and returns without loading, so one selection
        /// change can be made without a reload.
        /// </summary>
        public bool m_bDontSelect = false;

        /// <summary>
        /// Either "adapter" or "team"; it is set on each selection and inserted into the
        /// confirmation prompts.
        /// </summary>
        public string m_strMiniportType = "adapter";

        /// <summary>
        /// Text of the team node above the selection when a team member is selected, otherwise
        /// null. Member nodes live in their team's child collection, so reselecting them needs the
        /// parent key as well.
        /// </summary>
        public string m_strParentSelectedAdapter = null;

        #endregion

        #region Admin Functions

        /// <summary>
        /// Runs on a worker thread. It queries teams and adapters, adds them to the tree, then
        /// selects a node; the selection raises AfterSelect on the UI thread, and that starts the
        /// load of the details. It does not clear the tree itself: RefreshAdapterList clears it
        /// before starting this method, and on the first run the tree is still empty.
        /// </summary>
        private void PopulateAdapterList()
        {
            TraceObj trace = new TraceObj();

            bool bAdaptersFound = true;

            if (true == Intel.PowerShell.Network.CommonCode.ANSInstallCheck())
            {
                SetControlVisible(this.ANSTab, true);
            }
            else
            {
                //Don't show ANS Tab if not ANS installed
                SetControlVisible(this.ANSTab, false);
            }

            // Reentry guard: a call made while another is still running returns without touching
            // the tree. The team tab's visibility is still set above before this check.
            if (m_bPopulatingAdapterList == true)
            {
                return;
            }
            else
            {
                m_bPopulatingAdapterList = true;
            }

            try
            {
                this.UseWaitCursor = true;

                ProgressUpdate("Loading...");

                // Teams are queried only when the teaming component is installed; otherwise
                // m_TeamList keeps its previous contents, which is an empty list on the first run.
                if (true == Intel.PowerShell.Network.CommonCode.ANSInstallCheck())
                {
                    List<object> PropertyFilterListTeam = new List<object>();

                    m_TeamList = m_IntelNetQueryObject.GetTeamObjects(true, PropertyFilterListTeam);

                    // Forgets a remembered parent team that no longer exists, so the later
                    // selection looks the node up at the top level instead of under a parent that
                    // is no longer in the tree.
                    if (m_strParentSelectedAdapter != null)
                    {
                        if (m_TeamList.Find(x => x.CimInstanceProperties["Team"].Value.ToString().Equals(m_strParentSelectedAdapter)) == null)
                        {
                            m_strParentSelectedAdapter = null;
                        }
                    }
                }
                
                List<object> PropertyFilterList = new List<object>();

                m_AdapterObjects = m_IntelNetQueryObject.GetAdapterObjects(false, PropertyFilterList);

                if (m_AdapterObjects.Count == 0)
                {
                    bAdaptersFound = false;
                }
                else
                {
                    TreeViewSort(MiniportTreeView);

                    for (int i = 0; i < m_AdapterObjects.Count(); i++)
                    {
                        //don't display secondary team adapter instances
                        if (((UInt64)m_AdapterObjects[i].CimInstanceProperties["ExtendedStatus"].Value & 0x01) != 0x01)
                        {
                            TreeViewAddNodes(this.MiniportTreeView, m_AdapterObjects[i].CimInstanceProperties["Name"].Value.ToString());
                        }
                    }

                    // Each team becomes a top-level node tagged true, then its members become
                    // child nodes. TreeViewAddChildNodes finds the parent by key, so the team node
                    // has to be added before its members.
                    for (int i = 0; i < m_TeamList.Count(); i++)
                    {
                        bool bIsTeam = true;
                        TreeViewAddNodes(this.MiniportTreeView, m_TeamList[i].CimInstanceProperties["Team"].Value.ToString(), bIsTeam);

                        foreach(string team_member in (string[])m_TeamList[i].CimInstanceProperties["TeamMembers"].Value)
                        {
                            TreeViewAddChildNodes(this.MiniportTreeView, team_member, m_TeamList[i].CimInstanceProperties["Team"].Value.ToString());
                        }
                    }

                    // Expands the teams so their member nodes are shown and can be selected.
                    this.MiniportTreeView.ExpandAll();

                    // If no Miniport is selected, select the first Miniport
                    foreach (TreeNode node in this.MiniportTreeView.Nodes)
                    {
                        if (m_strSelectedMiniport != null)
                        {
                            break;
                        }

                        CimInstance AdapterObject = m_AdapterObjects.Find(x => x.CimInstanceProperties["Name"].Value.ToString().Equals(node.Text));
                        CimInstance TeamObject = m_TeamList.Find(x => x.CimInstanceProperties["Team"].Value.ToString().Equals(node.Text));

                        if (null != AdapterObject)
                        {
                            if (Intel.PowerShell.Network.CommonCode.IsCapabilityPresent(AdapterObject, (int)NdisDriver.OIDMFG_ANS_CAPABILITY) == true)
                            {
                                m_strSelectedMiniport = node.Text;
                            }
                        }

                        if (null != TeamObject)
                        {
                            m_strSelectedMiniport = node.Text;
                        }
                    }

                    // Selecting by key raises AfterSelect, which starts the load. A key that is
                    // not in the collection yields null, which leaves SelectedNode null, and the
                    // fallback below then selects the first top-level node.
                    if (MiniportTreeView.Nodes.Count > 0)
                    {
                        if (m_strParentSelectedAdapter != null)
                        {
                            TreeViewSelectedChildNodeKey(MiniportTreeView, m_strParentSelectedAdapter, m_strSelectedMiniport);
                        }
                        else
                        {
                            TreeViewSelectedNodeKey(MiniportTreeView, m_strSelectedMiniport);
                        }
                               

                        if (m_strSelectedMiniport == null || this.MiniportTreeView.SelectedNode == null)
                        {
                            //If the Selected Miniport was not found in the array,
                            //select the first element in the array
                            TreeViewSelectedNodeIndex(MiniportTreeView, 0);
                        }
                    }
                    else
                    {
                        // TeamDriver reports CSA as supported even though no teams exist. Use this case to just exit
                        bAdaptersFound = false;
                    }

                    // The wait cursor is cleared here only on the success path; the failure branch
                    // below clears it as well.
                    this.UseWaitCursor = false;
                }
            }

            catch 
            {
                // Any exception from the queries or from the tree updates is treated as an empty
                // adapter list. Debug.Assert stops only in debug builds.
                trace.Error("No adapters were found");
                bAdaptersFound = false;
                Debug.Assert(false);
            }

            finally
            {
                // Runs on both the success and the exception path, so the query object is released
                // before any message box appears.
                m_IntelNetQueryObject.CleanUp();
            }

            if (false == bAdaptersFound)
            {
                // Failure state: hides the detail area, tabs, buttons and progress display, but
                // enables the refresh icon so the user can scan again. The message box then blocks
                // this worker until it is closed.
                SetControlVisible(this.flowLayoutPanel1, false);
                SetControlVisible(this.TabsPanel, false);
                SetControlVisible(this.ButtonsPanel, false);
                SetControlVisible(this.progressBar, false);
                SetControlVisible(this.ProgressUpdateLabel, false);
                SetControlVisible(this.progressBar, false);
                SetControlEnabled(this.AdapterRefresh, true);

                this.UseWaitCursor = false;

                PROSetCloseButton.Enabled(this, true);

                MessageBox.Show(this, "No supported adapters were found.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Cleared only after the message box has closed, so while the box is open the timer
            // handler keeps skipping and another PopulateAdapterList call returns at once.
            m_bPopulatingAdapterList = false;
        }

        /// <summary>
        /// Shows or hides the adapter side bar and swaps the arrow image to match its new state.
        /// </summary>
        private void picSideBarToggle_Click(object sender, EventArgs e)
        {
            this.panSideBar.Visible = !this.panSideBar.Visible;

            if (this.panSideBar.Visible)
            {
                this.picSideBarToggle.Image = global::PACU.Properties.Resources._080_left_previous;
            }
            else
            {
                this.picSideBarToggle.Image = global::PACU.Properties.Resources._082_right_next_copy;
            }
        }

        //TreeView was clicked
        private void AdapterTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Runs on the UI thread for every selection change, including those made by the worker
            // helpers through Invoke. It asks before discarding unsaved edits, filters out repeat
            // selections, resets the detail panels, waits for running timer callbacks, then starts
            // TeamSelection or AdapterNamesBoxSelectionFunction on a new thread.
            TraceObj trace = new TraceObj();

            //Check if selection is team or adapter, display messages accordingly
            if ((bool)this.MiniportTreeView.SelectedNode.Tag)
            {
                // Team nodes carry true in Tag; adapter and team member nodes carry false. Both
                // tree add helpers always store a bool there.
                m_strMiniportType = "team";
            }
            else
            {
                m_strMiniportType = "adapter";
            }
            
            //Check to see if unsaved changes exist
            if (ApplyChanges.Enabled == true)
            {
                // An enabled Apply button is how the form records unsaved edits. Moving to a
                // different node asks first; reselecting the same name does not.
                if (this.MiniportTreeView.SelectedNode.Text != m_strSelectedMiniport)
                { 
                    DialogResult result = MessageBox.Show("The configuration on this " + m_strMiniportType + " has changed and will be lost if you continue.\n\nDo you want to continue?", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                    if (result == DialogResult.Yes)
                    {
                         // Discard the unsaved changes
                        adapterSettings.m_ModifiedSettingList.Clear();
                    }
                    else
                    {
                        // Reselecting the old node raises AfterSelect again, nested inside this
                        // call. With m_bContinue false, both that nested call and this one return
                        // at the already-selected check, so nothing is reloaded and the edits are
                        // kept.
                        SetControlEnabled(this.MiniportTreeView, true);

                        if (m_strParentSelectedAdapter != null)
                        {
                            m_bContinue = false;
                            TreeViewSelectedChildNodeKey(MiniportTreeView, m_strParentSelectedAdapter, m_strSelectedMiniport);
                        }
                        else
                        {
                            m_bContinue = false;
                            TreeViewSelectedNodeKey(MiniportTreeView, m_strSelectedMiniport);
                        }
                    }
                }
            }

            //Check to see if machine was restarted in last call for recovery
            if (MiniportTreeView.SelectedNode == null)
            {
                return;
            }

            if (m_bDontSelect == true)
            {
                m_bDontSelect = false;
                return;
            }

            //Check to see if this selection has already been selected
            if((m_strSelectedMiniport != null) && (m_strSelectedMiniport.Equals(this.MiniportTreeView.SelectedNode.Text) == true) && (m_RefreshClick == false) && (m_bContinue == false))
            {
                // A refresh sets m_RefreshClick, and every completed selection sets m_bContinue
                // back to true, so in practice only the reselection after a declined switch
                // returns here.
                return;
            }

            //Get selected adapter name
            m_strSelectedMiniport = MiniportTreeView.SelectedNode.Text;

            // Remembers the team above a member node, so later reselections can find the node
            // inside its parent's child collection.
            if (MiniportTreeView.SelectedNode.Parent != null)
            {
                m_strParentSelectedAdapter = MiniportTreeView.SelectedNode.Parent.Text;
            }
            else
            {
                m_strParentSelectedAdapter = null;
            }

            //Reset Adapter Tab
            ActivateAdapterTab();

            // Both flags are reset once the repeat-selection checks have passed, so the next
            // selection starts from the normal state.
            m_bContinue = true;
            m_RefreshClick = false;

            //Reset Diag tab
            ClearRichTextbox(this.diags.DiagResultTextBox);
            // Grey text marks the placeholder line as a status message rather than a test result.
            RichTextBoxForeColor(this.diags.DiagResultTextBox, SystemColors.ScrollBar);

            this.diags.RichTextBoxAppendText(diags.DiagResultTextBox, "  No tests have been run.");

            //Reset Adapter Settings
            ClearListbox(this.adapterSettings.ASList);
            ClearCombobox(this.adapterSettings.AScomboBox);

            // The timer is stopped, then the loop waits up to 100 × 100 ms (10 seconds) for
            // running timer callbacks to finish before the adapter panels are cleared below.
            m_StatusUpdateTimer.Stop();

            for (int i = 0; i < 100; i++)
            {
                if (i == 100 || TimerThreadCount == 0)
                {
                    break;
                }
                Thread.Sleep(100);
            }

            //Reset Adapter Info
            this.AdapterInformation.ClearAdapterInformation();

            ProgressUpdate("Loading...");

            // Team path: the status timer is also disabled, since it only polls adapters, and team
            // loading moves to a worker thread.
            if ((bool) this.MiniportTreeView.SelectedNode.Tag )
            {
                m_StatusUpdateTimer.Stop();
                m_StatusUpdateTimer.Enabled = false;

                Thread TeamSelectionThread = new Thread(TeamSelection);
                TeamSelectionThread.Start();
            }

            else
            {
                // The node text may carry one of the five status suffixes the code appends, so the
                // text is matched against Name or OriginalDisplayName, bare or with each suffix.
                // Example: the node "Port 1 (Disabled)" matches an adapter whose Name is "Port 1".
                // If nothing matches, no thread starts and the panels stay cleared.
                for (int i = 0; i < m_AdapterObjects.Count; i++)
                {
                    if (m_AdapterObjects[i].CimInstanceProperties["Name"].Value.ToString().Equals(m_strSelectedMiniport) ||
                        (m_AdapterObjects[i].CimInstanceProperties["Name"].Value.ToString() + " (Rollback Mode)").Equals(m_strSelectedMiniport) ||
                        (m_AdapterObjects[i].CimInstanceProperties["Name"].Value.ToString() + " (Recovery Mode)").Equals(m_strSelectedMiniport) ||
                        (m_AdapterObjects[i].CimInstanceProperties["Name"].Value.ToString() + " (Safe Mode)").Equals(m_strSelectedMiniport) ||
                        (m_AdapterObjects[i].CimInstanceProperties["Name"].Value.ToString() + " (Disabled)").Equals(m_strSelectedMiniport) ||
                        (m_AdapterObjects[i].CimInstanceProperties["Name"].Value.ToString() + " (Not Supported)").Equals(m_strSelectedMiniport) ||
                        m_AdapterObjects[i].CimInstanceProperties["OriginalDisplayName"].Value.ToString().Equals(m_strSelectedMiniport) ||
                        (m_AdapterObjects[i].CimInstanceProperties["OriginalDisplayName"].Value.ToString() + " (Rollback Mode)").Equals(m_strSelectedMiniport) ||
                        (m_AdapterObjects[i].CimInstanceProperties["OriginalDisplayName"].Value.ToString() + " (Recovery Mode)").Equals(m_strSelectedMiniport) ||
                        (m_AdapterObjects[i].CimInstanceProperties["OriginalDisplayName"].Value.ToString() + " (Safe Mode)").Equals(m_strSelectedMiniport) ||
                        (m_AdapterObjects[i].CimInstanceProperties["OriginalDisplayName"].Value.ToString() + " (Disabled)").Equals(m_strSelectedMiniport) ||
                        (m_AdapterObjects[i].CimInstanceProperties["OriginalDisplayName"].Value.ToString() + " (Not Supported)").Equals(m_strSelectedMiniport))
                    {
                        // Stored before the worker starts, because the worker reads
                        // m_SelectedMiniport as its input.
                        this.m_SelectedMiniport = m_AdapterObjects[i];

                        Thread AdapterSelectionThread = new Thread(AdapterNamesBoxSelectionFunction);
                        AdapterSelectionThread.Start();
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Runs on a worker thread for a team node. It refreshes the team's instance in m_TeamList,
        /// then runs the four team panel loaders on parallel threads and joins them all before
        /// ProgressBarFinished unlocks the window.
        /// </summary>
        public void TeamSelection()
        {
            SetControlVisible(this.flowLayoutPanel1, true);

            // Marks team data as loaded, so a later click on the team tab does not start
            // AdapterANSSelection for the same selection.
            m_bANSTabLoaded = true;
            ProgressBarStart(2);

            ProgressUpdate("Loading...");

            ModifyControlLabel(this.MiniportNameLabel, m_strSelectedMiniport);

            //Query for the selected object
            try
            {
                foreach(CimInstance TeamList in this.m_TeamList)
                {
                    if (TeamList.CimInstanceProperties["Team"].Value.ToString().Equals(m_strSelectedMiniport))
                    {
                        // The match is swapped for a refreshed copy. The break right after the
                        // Remove and Add keeps the foreach from advancing over the modified list,
                        // which would throw InvalidOperationException.
                        this.m_SelectedMiniport = TeamList;
 
                        this.m_TeamList.Remove(TeamList);

                        this.m_SelectedMiniport = m_IntelNetQueryObject.GetUpdatedObject(this.m_SelectedMiniport);

                        this.m_TeamList.Add(this.m_SelectedMiniport);

                        break;
                    }
                }
            }
            catch
            {
                // The query failed, for example because the team changed outside this window. The
                // whole tree is rebuilt, and the loaders below are skipped.
                MessageBox.Show(this, "A change outside of PROSet ACU has been detected. The device list will be refreshed now.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Error);

                RefreshAdapterList();
                return;
            }
            finally
            {
                m_IntelNetQueryObject.CleanUp();
            }

            // The four loaders run at the same time and all read this form's shared selection
            // fields and query object.
            Thread setTeamInformationThread = new Thread(this.TeamInfo.TeamInformationPopulation);
            setTeamInformationThread.Start();

            Thread teamMemberPopulation = new Thread(this.teamMembers.PopulateTeamMembers);
            teamMemberPopulation.Start();

            //SetTeamSettings

            teamSettings.m_ModifiedSettingList.Clear();

            // Pending team edits are cleared before the settings loader starts, so they are not
            // applied on top of the freshly read values.
            Thread setTeamSettingsThread = new Thread(this.teamSettings.GetTeamSettings);
            setTeamSettingsThread.Start();

            Thread setVlanInformationThread = new Thread(this.VLANs.VLANInformationPopulation);
            setVlanInformationThread.Start();

            // All four threads are joined, so the window is unlocked only after every panel has
            // loaded.
            setTeamInformationThread.Join();
            teamMemberPopulation.Join();
            setTeamSettingsThread.Join();
            setVlanInformationThread.Join();

            ProgressBarFinished();
        }

        private void StatusUpdateEventHandler(object eventObject, ElapsedEventArgs eventArgs)
        {
            // Counted before any check so AfterSelect's wait loop sees this callback; each of the
            // three exits below decrements again.
            Interlocked.Increment(ref TimerThreadCount);
            //Check for null pointers
            if(m_StatusUpdateTimer.Enabled == true)
            {
                // Adapter not present
                if ((AdapterStateCheck(m_SelectedMiniport) & 1L) == 1L)
                {
                    Interlocked.Decrement(ref TimerThreadCount);
                    return;
                }

                if ((AdapterStateCheck(m_SelectedMiniport) & 4L) == 4L)
                {
                    // Ignore this adapter
                    Interlocked.Decrement(ref TimerThreadCount);
                    return;
                }

                // Skipped while the adapter list is being rebuilt, since the rebuild replaces
                // m_AdapterObjects and the tree.
                if (m_bPopulatingAdapterList == false)
                {
                    try
                    {
                        m_SelectedMiniport = m_IntelNetQueryObject.GetUpdatedObject(m_SelectedMiniport);

                        // The properties are cast to string; a null value leaves only the
                        // "Temperature: " or "Speed: " prefix on the label.
                        ModifyControlLabel(AdapterInformation.TemperatureValue, "Temperature: " + (string)m_SelectedMiniport.CimInstanceProperties["TemperatureString"].Value);
                        ModifyControlLabel(AdapterInformation.SpeedValue, "Speed: " + (string)m_SelectedMiniport.CimInstanceProperties["SpeedString"].Value);

                        // Update speed/temperature graphics
                        UpdateSpeedTempIcons(m_SelectedMiniport);
                    }
                    catch
                    {
                        // The timer is stopped before the modal box is shown, so no further ticks
                        // reach the refresh while it is open; the tree is then rebuilt.
                        m_StatusUpdateTimer.Stop();
                        m_StatusUpdateTimer.Enabled = false;
                        MessageBox.Show(this, "A change outside of PROSet ACU has been detected. The device list will be refreshed now.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        RefreshAdapterList();
                    }
                }
            }
            Interlocked.Decrement(ref TimerThreadCount);
        }

        /// <summary>
        /// Puts the window into its loading state, stops the status timer, clears the tree and the
        /// settings lists, drops pending adapter edits, then starts PopulateAdapterList on a new
        /// thread and returns without waiting. m_strSelectedMiniport is kept, so the rebuilt tree
        /// reselects the same entry.
        /// </summary>
        public void RefreshAdapterList(bool bUseCurrentSelection=false)
        {
            TraceObj trace = new TraceObj();

            // A maximum of 0 leaves the bar empty; the call is made for its side effects, which
            // disable the tree, tabs, buttons and refresh icon until the next selection finishes.
            ProgressBarStart(0);

            ProgressUpdate("Loading...");

            m_StatusUpdateTimer.Stop();
            m_StatusUpdateTimer.Enabled = false;

            //Show the Wait Cursor
            this.UseWaitCursor = true;

            // Clearing the tree first is required: PopulateAdapterList only adds nodes and never
            // removes them.
            ClearTreeView(MiniportTreeView);

            ClearListbox(this.adapterSettings.ASList);
            ClearCombobox(this.adapterSettings.AScomboBox);

            //Hide main window controls
            SetControlVisible(this.flowLayoutPanel1, false);
            SetControlVisible(this.ButtonsPanel, false);

            SetControlEnabled(this.flowLayoutPanel1, false);
            SetControlEnabled(this.ButtonsPanel, false);
            SetControlEnabled(this.TabsPanel, false);

            // Pending adapter edits are dropped, since the settings list they refer to was just
            // cleared.
            adapterSettings.m_ModifiedSettingList.Clear();

            Thread populateAdapterList = new Thread(PopulateAdapterList);
            populateAdapterList.Start();
        }

        /// <summary>
        /// Runs on a worker thread for an adapter node. It locks the window, refreshes the adapter
        /// instance, then takes one of three paths: a disabled adapter or an unsupported one shows
        /// only the error panel and returns; a supported one loads information, settings and
        /// diagnostics, enables the test buttons by category and starts the status timer.
        /// </summary>
        public void AdapterNamesBoxSelectionFunction()
        {
            TraceObj trace = new TraceObj();

            // The detail area is shown but disabled, and every control that could start another
            // action is disabled until this load ends.
            SetControlVisible(this.flowLayoutPanel1, true);
            SetControlEnabled(this.flowLayoutPanel1, false);
            SetControlEnabled(this.MiniportTreeView, false);
            SetControlEnabled(this.ApplyChanges, false);
            SetControlEnabled(this.DiscardChanges, false);
            SetControlEnabled(this.IdentifyAdapterButton, false);
            SetControlEnabled(this.AdapterRefresh, false);
            SetControlEnabled(this.TabsPanel, false);

            this.Cursor = Cursors.WaitCursor;

            // Team-only panels and team buttons are hidden, since this path serves adapters.
            SetControlVisible(this.ErrorAdapter, false);
            SetControlVisible(this.VLANs, false);
            SetControlVisible(this.TeamInfo, false);
            SetControlVisible(this.teamMembers, false);
            SetControlVisible(this.teamSettings, false);
            SetControlVisible(this.teaming, false);
            SetControlVisible(this.RemoveTeamButtonPanel, false);
            SetControlVisible(this.RemoveFromTeamButtonPanel, false);

            string strOriginalName;

            List<CimInstance> CableDiags = new List<CimInstance>();

            //Store the selected adapter
            strOriginalName = m_SelectedMiniport.CimInstanceProperties["OriginalDisplayName"].Value.ToString();

            // The remembered name is the OriginalDisplayName, without any status suffix the node
            // text may carry.
            this.m_strSelectedMiniport = m_SelectedMiniport.CimInstanceProperties["OriginalDisplayName"].Value.ToString();
            ModifyControlLabel(this.MiniportNameLabel, m_strSelectedMiniport);

            //Query for the selected object
            try
            {
                // Swaps the entry for a refreshed copy. If GetUpdatedObject throws, the old entry
                // is already gone from m_AdapterObjects, and the refresh started in the catch
                // rebuilds the list.
                m_AdapterObjects.Remove(m_SelectedMiniport);

                m_SelectedMiniport = m_IntelNetQueryObject.GetUpdatedObject(m_SelectedMiniport);

                m_AdapterObjects.Add(m_SelectedMiniport);
            }
            catch
            {
                MessageBox.Show(this, "A change outside of PROSet ACU has been detected. The device list will be refreshed now.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Error);
                RefreshAdapterList();
                return;
            }
            finally
            {
                m_IntelNetQueryObject.CleanUp();
            }

            this.teaming.SetupRemoveFromTeamButton();

            //Check to see if the MiniportTreeSelection was changed
   
            if (null == MiniportTreeView.SelectedNode)
            {
                //Restore the TreeSelection
                TreeViewSelectedChildNodeKey(MiniportTreeView, m_strParentSelectedAdapter, m_strSelectedMiniport);
                // A null selection here means the tree changed while this load ran; reselecting
                // raises AfterSelect, which starts a new load, and this one stops.
                return;
            }

            // The ANS capability marks an adapter that this window can configure fully. Adapters
            // without it get one of the two "not supported" panels further down, depending on the
            // PROSET capability.
            if (null != m_SelectedMiniport)
            {
                //Check if adapter is supported by ACU
                if (true == Intel.PowerShell.Network.CommonCode.IsCapabilityPresent(m_SelectedMiniport, (int) NdisDriver.OIDMFG_ANS_CAPABILITY))
                {
                    // Check for a configuration mismatch error here. If returns, get out.
                    // Adapter not present
                    if ((AdapterStateCheck(m_SelectedMiniport) & 1L) == 1L)
                        return;

                    // A second call queries the state again. On either early return the UI is left
                    // as AdapterStateCheck set it, with the error panel shown.
                    if ((AdapterStateCheck(m_SelectedMiniport) & 4L) == 4L)
                    {
                        //Ignore this adapter
                        return;
                    }

                    // Disabled branch: only the error panel and the button bar without Apply,
                    // Discard or Identify are shown, the tree and refresh icon are usable, and the
                    // status timer is not started.
                    if (true == Intel.PowerShell.Network.CommonCode.IsDisabled(m_SelectedMiniport))
                    {
                        trace.Info("This adapter is disabled");

                        SetControlVisible(this.TabsPanel, false);
                        SetControlVisible(this.AdapterInformation, false);
                        SetControlVisible(this.adapterSettings, false);
                        SetControlVisible(this.diags, false);

                        SetControlVisible(this.progressBar, false);
                        SetControlVisible(this.ProgressUpdateLabel, false);

                        SetControlEnabled(this.flowLayoutPanel1, true);
                        SetControlEnabled(this.MiniportTreeView, true);
                        SetControlVisible(this.ButtonsPanel, true);
                        SetControlVisible(this.ApplyDiscardButtonsPanel, false);
                        SetControlVisible(this.IdentifyAdapterButtonPanel, false);

                        PROSetCloseButton.Enabled(this, true);

                        ModifyControlLabel(this.ErrorAdapter.ErrorAdapterLabel, "Adapter Disabled");
                        ModifyControlLabel(this.ErrorAdapter.ErrorAdapterLabelText, "This " + m_strMiniportType + " is currently disabled. You must enable the " + m_strMiniportType + " to configure it.");

                        //Add Disabled to Miniport TreeView Name if not already there.
                        if (strOriginalName.Contains(" (Disabled)") == false)
                        {
                            // The suffix is added only once. TreeViewNodeRename changes the text
                            // of the selected node only, and its key stays the same.
                            strOriginalName = strOriginalName + " (Disabled)";

                            TreeViewNodeRename(MiniportTreeView, strOriginalName);
                        }

                        SetControlVisible(this.ErrorAdapter, true);
                        SetControlEnabled(this.AdapterRefresh, true);

                        this.Cursor = Cursors.Default;

                        return;
                    }
                    else //If the adapter is enabled, make sure the tree is correct
                    {
                        // A node that was marked disabled, unsupported, in recovery or in safe
                        // mode is reset to the plain name once the adapter is usable again. "
                        // (Rollback Mode)" is not in this list, so that suffix stays.
                        if ((MiniportTreeView.SelectedNode.Text.Contains(" (Disabled)") == true) ||
                            (MiniportTreeView.SelectedNode.Text.Contains(" (Not Supported)") == true) ||
                            (MiniportTreeView.SelectedNode.Text.Contains(" (Recovery Mode)") == true) ||
                            (MiniportTreeView.SelectedNode.Text.Contains(" (Safe Mode)") == true))
                        {
                            TreeViewNodeRename(MiniportTreeView, m_strSelectedMiniport);
                        }
                    }

                    SetControlVisible(this.TabsPanel, true);
                    SetControlVisible(this.AdapterInformation, true);
                    SetControlVisible(this.adapterSettings, true);
                    SetControlVisible(this.diags, true);
                    SetControlVisible(this.ButtonsPanel, true);
                    SetControlVisible(this.progressBar, true);
                    SetControlVisible(this.ProgressUpdateLabel, true);

                    SetControlVisible(this.ApplyDiscardButtonsPanel, true);

                    // The Identify Adapter button is shown unless
                    // CommonCode.HideIdentifyAdapterCheck returns true.
                    if (CommonCode.HideIdentifyAdapterCheck() == true)
                    {
                        SetControlVisible(this.IdentifyAdapterButtonPanel, false);
                    }
                    else
                    {
                        SetControlVisible(this.IdentifyAdapterButtonPanel, true);
                    }

                    // A maximum of 3 matches the three stages: information, settings and
                    // diagnostics. Each stage steps once on success and once on failure, so the
                    // bar reaches 3 on every path that gets past this line.
                    ProgressBarStart(3);

                    // Update adapter information
                    AdapterInformation.InitializeAdapterInformation();

                    // Adapter Information is Updated
                    ProgressBarRunning();

                    //SetAdapterSettings

                    m_bAdapterSettingsFound = true;

                    try
                    {
                        // Reset first so that a failing query leaves null rather than the previous
                        // adapter's settings.
                        m_AdapterSettingObjects = null;

                        //Use the Adapter as the QueryFilter
                        m_AdapterSettingObjects = m_IntelNetQueryObject.GetAdapterSettings(m_SelectedMiniport);
                        // Edits made on an earlier adapter are dropped once the new settings have
                        // arrived.
                        adapterSettings.m_ModifiedSettingList.Clear();

                        if (m_AdapterSettingObjects.Length == 0)
                        {
                            m_bAdapterSettingsFound = false;
                        }
                        else
                        {
                            ClearListbox(this.adapterSettings.ASList);
                            foreach (CimInstance item in m_AdapterSettingObjects)
                            {
                                // The list box is cleared and then filled in array order, so list
                                // index i shows the DisplayName of m_AdapterSettingObjects[i].
                                ListBoxAddItems(this.adapterSettings.ASList, item.CimInstanceProperties["DisplayName"].Value.ToString());
                            }

                            SetControlEnabled(this.adapterSettings, true);

                            // Selects the first setting, so the settings panel opens with an item
                            // selected.
                            ListBoxSelectedIndex(this.adapterSettings.ASList, 0);

                            // Adapter Settings are Updated
                            ProgressBarRunning();
                        }
                    }
                    catch
                    {
                        trace.Error("No adapter settings were found");
                        m_bAdapterSettingsFound = false;
                        Debug.Assert(false);
                    }

                    if (false == m_bAdapterSettingsFound)
                    {
                        // Steps the bar for the settings stage even when the load failed, so the
                        // three-step total still comes out right.
                        ProgressBarRunning();

                        // Hide AdapterSettings
                        SetControlVisible(this.adapterSettings, false);
                        // The settings panel is hidden and m_bAdapterSettingsFound is false, so
                        // AdapterTab_Click keeps it hidden until the next successful load.
                        MessageBox.Show(this, "Error occurred getting Adapter Settings.\n\nPlease click the refresh button.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    //Set Diag Filter

                    m_bAdapterDiagsFound = true;

                    try
                    {
                        // One query returns every test for the adapter; after this branch it is
                        // split into the three categories by TestCategoryId.
                        CableDiags = m_IntelNetQueryObject.GetDiagnosticTests(m_SelectedMiniport, 10);

                        if (CableDiags.Count == 0)
                        {
                            m_bAdapterDiagsFound = false;
                        }
                        else
                        {
                            // Diagnostics are Updated
                            ProgressBarRunning();
                        }
                    }
                    catch
                    {
                        trace.Error("No adapter diagnostics found");
                        m_bAdapterDiagsFound = false;
                        Debug.Assert(false);
                    }

                    if (false == m_bAdapterDiagsFound)
                    {
                        // Same pattern as the settings stage: the bar steps, the diagnostics panel
                        // is hidden, and m_bAdapterDiagsFound keeps AdapterTab_Click from showing
                        // it again.
                        ProgressBarRunning();

                        //Hide Diag Tab
                        SetControlVisible(this.diags, false);
                        MessageBox.Show(this, "Error occurred loading diagnostics.\n\nPlease click the refresh button.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else //if not supported, then don't use
                {
                    // Unsupported adapter: the PROSET capability decides which of the two
                    // explanatory texts is shown. Both paths leave the tree and refresh icon
                    // usable and return without starting the timer.
                    trace.Info("ACU does not support this adapter");

                    //Check if Intel proprietary OID is present
                    if (true == Intel.PowerShell.Network.CommonCode.IsCapabilityPresent(m_SelectedMiniport, (int)NdisDriver.OIDMFG_PROSET_CAPABILITY))
                    {
                        SetControlVisible(this.TabsPanel, false);
                        SetControlVisible(this.AdapterInformation, false);
                        SetControlVisible(this.adapterSettings, false);
                        SetControlVisible(this.diags, false);

                        SetControlVisible(this.progressBar, false);
                        SetControlVisible(this.ProgressUpdateLabel, false);

                        SetControlEnabled(this.flowLayoutPanel1, true);
                        SetControlEnabled(this.MiniportTreeView, true);
                        SetControlVisible(this.ButtonsPanel, true);
                        SetControlVisible(this.ApplyDiscardButtonsPanel, false);
                        SetControlVisible(this.IdentifyAdapterButtonPanel, false);

                        PROSetCloseButton.Enabled(this, true);

                        ModifyControlLabel(this.ErrorAdapter.ErrorAdapterLabel, "Adapter Not Supported");
                        ModifyControlLabel(this.ErrorAdapter.ErrorAdapterLabelText, "This adapter cannot be configured by Intel® PROSet Adapter Configuration Utility. Use the Intel® PROSet Module for Microsoft Windows Powershell interface or Windows Device Manager to configure this adapter. Refer to the Intel® Ethernet Adapters and Devices User Guide for more information.");

                        //Add Not Supported to Miniport TreeView Name if not already there.
                        if (strOriginalName.Contains(" (Not Supported)") == false)
                        {
                            strOriginalName = strOriginalName + " (Not Supported)";

                            TreeViewNodeRename(MiniportTreeView, strOriginalName);
                        }

                        SetControlVisible(this.ErrorAdapter, true);
                        SetControlEnabled(this.AdapterRefresh, true);

                        this.Cursor = Cursors.Default;

                        return;
                    }
                    //If proprietary OID is not even present, it means IntelNet.sys is not bound at all to the adapter.
                    else 
                    {
                        trace.Info("This adapter is not supported by PROSet");

                        SetControlVisible(this.TabsPanel, false);
                        SetControlVisible(this.AdapterInformation, false);
                        SetControlVisible(this.adapterSettings, false);
                        SetControlVisible(this.diags, false);

                        SetControlVisible(this.progressBar, false);
                        SetControlVisible(this.ProgressUpdateLabel, false);

                        SetControlEnabled(this.flowLayoutPanel1, true);
                        SetControlEnabled(this.MiniportTreeView, true);
                        SetControlVisible(this.ButtonsPanel, true);
                        SetControlVisible(this.ApplyDiscardButtonsPanel, false);
                        SetControlVisible(this.IdentifyAdapterButtonPanel, false);

                        PROSetCloseButton.Enabled(this, true);

                        ModifyControlLabel(this.ErrorAdapter.ErrorAdapterLabel, "Adapter Not Supported");
                        ModifyControlLabel(this.ErrorAdapter.ErrorAdapterLabelText, "This adapter cannot be configured by Intel® PROSet Adapter Configuration Utility. Refer to the Intel® Ethernet Adapters and Devices User Guide for more information.");

                        //Add Not Supported to Miniport TreeView Name if not already there.
                        if (strOriginalName.Contains(" (Not Supported)") == false)
                        {
                            strOriginalName = strOriginalName + " (Not Supported)";

                            TreeViewNodeRename(MiniportTreeView, strOriginalName);
                        }

                        SetControlVisible(this.ErrorAdapter, true);
                        SetControlEnabled(this.AdapterRefresh, true);

                        this.Cursor = Cursors.Default;

                        return;
                    }
                }
            }

            // Reached on the supported path, or when m_SelectedMiniport was null, in which case
            // CableDiags is still empty.
            m_IntelNetQueryObject.CleanUp();

            //Ensure proper diag selections
            SetControlEnabled(diags.CableTestsButton, true);

            // TestCategoryId is compared as a string: "2" for cable, "4" for connection, "1" for
            // hardware. Each test button is enabled first and disabled again when its category is
            // empty. Example: tests with ids 1, 1 and 4 leave the hardware and connection buttons
            // enabled and the cable button disabled.
            m_CableDiag = CableDiags.FindAll(x => x.CimInstanceProperties["TestCategoryId"].Value.ToString().Equals("2"));

            if (m_CableDiag.Count == 0)
            {
                SetControlEnabled(diags.CableTestsButton, false);
            }

            SetControlEnabled(diags.ConnectionTestsButton, true);

            m_ConnectionDiag = CableDiags.FindAll(x => x.CimInstanceProperties["TestCategoryId"].Value.ToString().Equals("4"));

            if (m_ConnectionDiag.Count == 0)
            {
                SetControlEnabled(diags.ConnectionTestsButton, false);
            }

            SetControlEnabled(diags.HWTestButton, true);

            m_HWDiag = CableDiags.FindAll(x => x.CimInstanceProperties["TestCategoryId"].Value.ToString().Equals("1"));

            if (m_HWDiag.Count == 0)
            {
                SetControlEnabled(diags.HWTestButton, false);
            }

            SetControlEnabled(IdentifyAdapterButton, true);

            // Clears the wait cursor that PopulateAdapterList or RefreshAdapterList turned on.
            this.UseWaitCursor = false;

            ProgressBarFinished();

            // Ensure m_IntelNetQueryObject is selected adapter if ANS tab not used
            m_bANSTabLoaded = false;

            // Polling starts only when CommonCode.IsDebuggingEnabled reports that the
            // ACUTimerDisabled switch is not set.
            if (false == Intel.PowerShell.Network.CommonCode.IsDebuggingEnabled(@"ACUTimerDisabled", 1))
            {
                m_StatusUpdateTimer.Start();
                m_StatusUpdateTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Reloads m_AdapterSettingObjects for the current adapter without touching the list box;
        /// DiscardAdapterSettingChanges uses it to get back the values stored on the device. It
        /// does nothing when the adapter is not present or is in safe mode.
        /// </summary>
        public void GetAdapterSettings()
        {
            //Check for configuration mismatch
            long errorStatus = AdapterStateCheck(m_SelectedMiniport);

            // Adapter not present
            if ((errorStatus & 1L) == 1L)
            {
                return;
            }

            // A second state query; bit 4 means safe mode, and the settings are not read in that
            // state.
            if ((AdapterStateCheck(m_SelectedMiniport) & 4L) == 4L)
            {
                //Ignore this adapter
                return;
            }

            if (null != m_SelectedMiniport)
            {
                m_AdapterSettingObjects = null;

                //Get the Adapter Settings
                try
                {
                    m_AdapterSettingObjects = m_IntelNetQueryObject.GetAdapterSettings(m_SelectedMiniport);
                }
                catch
                {
                    // A failed query means the device changed outside this window.
                    // m_AdapterSettingObjects is left null and the whole list is rebuilt.
                    MessageBox.Show(this, "A change outside of PROSet ACU has been detected. The device list will be refreshed now.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    RefreshAdapterList();
                }
                finally
                {
                    m_IntelNetQueryObject.CleanUp();
                }
            }
        }
       
        private void ApplyChanges_Click(object sender, EventArgs e)
        {
            // Apply runs on a worker thread, which keeps the window responsive while the queries
            // run; the worker reaches controls through the Invoke helpers.
            Thread ApplyChangesThread = new Thread(ApplyChangesClickFunction);
            ApplyChangesThread.Start();
        }

        private void ApplyChangesClickFunction()
        {
            // Apply and Discard are disabled first, so a second click cannot start a second apply
            // while this one runs.
            SetControlEnabled(this.ApplyChanges, false);
            SetControlEnabled(this.DiscardChanges, false);

            if ((bool)this.MiniportTreeView.SelectedNode.Tag)
            {
                int iProgressBarSize = 0;

                //3 for apply, vlanbegin, vlanend
                //1 for each specific setting

                iProgressBarSize = 3 + teamSettings.m_ModifiedSettingList.Count;

                // Example: with 2 modified team settings, the maximum is 3 + 2 = 5 steps.
                ProgressBarStart(iProgressBarSize);

                // Team information is applied on every apply, whether or not any team setting was
                // edited.
                TeamInfo.ApplyTeamInformation();

                //Apply teamsettings only in case if they are modified
                if (teamSettings.m_ModifiedSettingList.Count != 0)
                {

                    // Team settings are not sent while every member or every VLAN of the team is
                    // disabled. Each check queries the devices again, and the second check runs
                    // only when the first one returns false.
                    if (CheckIfAllTeamMembersDisabled() || CheckIfAllTeamVLANsDisabled())
                    {
                        MessageBox.Show(this, "Team settings cannot be configured while all team VLANs or team members are disabled.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                            teamSettings.ApplyTeamSettings();
                    }
                }
         
                TeamInfo.UpdateApplyDiscardState();

                ProgressBarFinished();

                // The restart comes after ProgressBarFinished, once the team information and team
                // settings have been applied.
                if (TeamInfo.m_bTeamInfoRebootRequired || teamSettings.m_bTeamSettingsRebootRequired)
                {
                    CommonCode.RestartMachine();
                }
            }
            else
            {
                //Check for configuration mismatch
                long errorStatus = AdapterStateCheck(m_SelectedMiniport);

                // Adapter not present
                if ((errorStatus & 1L) == 1L)
                {
                    // An adapter that is not present or is in safe mode gets nothing applied;
                    // AdapterStateCheck has already switched the panels to its error view.
                    return;
                }

                if ((AdapterStateCheck(m_SelectedMiniport) & 4L) == 4L)
                {
                    //Ignore this adapter
                    return;
                }

                //Apply only if something to apply, otherwise network gets disabled.
                if(this.adapterSettings.m_ModifiedSettingList.Count() != 0)
                {
                    adapterSettings.ApplyAdapterSettings();
                }

                if (m_bANSTabLoaded)
                {
                    // Teaming configuration is applied only if the team tab's data was loaded for
                    // this adapter, since otherwise that panel holds no values for it.
                    teaming.ApplyTeamingConfiguration();
                }

                // A restart is requested when either the adapter settings or the teaming
                // configuration report that one is needed.
                if ((adapterSettings.m_bAdapterSettingsRebootRequired || teaming.m_bTeamingConfigurationRebootRequired))
                {
                    CommonCode.RestartMachine();
                }
            }
        }

        private void DiscardChanges_Click(object sender, EventArgs e)
        {
            // Runs on a worker thread; the confirmation box then blocks only that worker, not the
            // UI thread.
            Thread discardChangesThread = new Thread(DiscardChangesClickFunction);
            discardChangesThread.Start();
        }

        private void DiscardChangesClickFunction()
        {
            // Discarding needs a confirmation first; answering No returns without changing
            // anything.
            DialogResult result = MessageBox.Show("The changes you made to this " + m_strMiniportType + " will be discarded.\n\nDo you want to continue?", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

            if (result == DialogResult.Yes)
            {
                // Discard the unsaved changes
                SetControlEnabled(DiscardChanges, false);
                SetControlEnabled(ApplyChanges, false);

                // A single step, taken after whichever discard path runs.
                ProgressBarStart(1);

                ProgressUpdate("Discarding changes");

                if ((bool)this.MiniportTreeView.SelectedNode.Tag)
                {
                    TeamInfo.DiscardTeamInformation();

                    teamSettings.DiscardTeamSettingChanges();
                }

                else
                {
                    // For adapters, pending team priority edits are always discarded; adapter
                    // settings are re-read only when there are edits to throw away.
                    teaming.DiscardTeamPriority();

                    // Ensure there are modified settings on this adapter first
                    if (0 != adapterSettings.m_ModifiedSettingList.Count())
                    {
                        DiscardAdapterSettingChanges();
                    }
                }

                ProgressBarRunning();

                ProgressBarFinished();
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Restores the settings panel to the values stored on the device: it re-reads the
        /// settings, drops the pending edits, then redraws the controls of the selected setting.
        /// adapterSettings.m_bNoModify is raised only around the redraw and lowered right after it.
        /// </summary>
        public void DiscardAdapterSettingChanges()
        {
            TraceObj trace = new TraceObj();

            // Revert back to previously displayed settings that were queried
            GetAdapterSettings();

            // Clear out ModifiedSettings and disable Apply/Discard Changes
            adapterSettings.m_ModifiedSettingList.Clear();

            // Update the selected setting specific GUI controls, so that, the selected setting is wit its original content.
            adapterSettings.m_bNoModify = true;
            adapterSettings.UpdateSettingControlsForSelectedAdapter();
            adapterSettings.m_bNoModify = false;
        }

        /// <summary>
        /// Locks the window for a long operation: the content, tabs, buttons, tree, side bar toggle
        /// and refresh icon are disabled and the wait cursor is shown. The bar runs from 0 to
        /// iTotalTests in steps of 1; for example, 3 means three ProgressBarRunning calls fill it.
        /// </summary>
        public void ProgressBarStart(int iTotalTests)
        {
            SetControlEnabled(this.flowLayoutPanel1, false);
            SetControlEnabled(this.TabsPanel, false);
            SetControlEnabled(this.ButtonsPanel, false);     
            SetControlEnabled(this.MiniportTreeView, false);
            SetControlEnabled(this.picSideBarToggle, false);
            SetControlEnabled(this.AdapterRefresh, false);

            m_bProgressBarRunning = true;

            PROSetCloseButton.Enabled(this, false);

            this.Cursor = Cursors.WaitCursor;

            ProgressBarValue(progressBar, 0);
            ProgressBarMax(progressBar, iTotalTests);
            ProgressBarStep(progressBar, 1);
        }

        public void ProgressBarRunning()
        {
            // ProgressBar.PerformStep adds Step to Value and stops at Maximum, so extra calls
            // leave the bar full.
            ProgressBarPerformStep(progressBar);
        }

        /// <summary>
        /// Undoes ProgressBarStart. The full bar stays on screen for 100 ms before it is reset to
        /// 0. The tree is enabled last and the status text is cleared.
        /// </summary>
        public void ProgressBarFinished()
        {
            SetControlEnabled(this.flowLayoutPanel1, true);
            SetControlEnabled(this.TabsPanel, true);
            SetControlEnabled(this.ButtonsPanel, true);
            SetControlEnabled(this.picSideBarToggle, true);
            SetControlEnabled(this.AdapterRefresh, true);

            m_bProgressBarRunning = false;

            PROSetCloseButton.Enabled(this, true);

            Thread.Sleep(100);

            ProgressBarValue(progressBar, 0);

            SetControlEnabled(this.MiniportTreeView, true);
           
            this.Cursor = Cursors.Default;

            ProgressUpdate("");
        }

        private void AdapterRefresh_Click(object sender, EventArgs e)
        {
            TraceObj trace = new TraceObj();

            // A refresh keeps the current selection, since RefreshAdapterList leaves
            // m_strSelectedMiniport untouched.
            bool bUseCurrentSelection = true;

            // With unsaved edits the user must confirm first; declining leaves the tree as it is.
            // Either way, m_RefreshClick makes the reselection after the rebuild load again.
            if (ApplyChanges.Enabled == true)
            {
                DialogResult result = MessageBox.Show("The configuration on this " + m_strMiniportType + " has changed and will be lost if you continue.\n\nDo you want to continue?", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result == DialogResult.Yes)
                {
                    SetControlEnabled(this.AdapterRefresh, false);
                    SetControlEnabled(this.TabsPanel, false);
                    ActivateAdapterTab();

                    //Refresh MiniportTreeView
                    m_RefreshClick = true;
                    RefreshAdapterList(bUseCurrentSelection);
                }
            }
            else
            {
                SetControlEnabled(this.AdapterRefresh, false);
                SetControlEnabled(this.TabsPanel, false);
                ActivateAdapterTab();
                //Refresh MiniportTreeView
                m_RefreshClick = true;
                RefreshAdapterList(bUseCurrentSelection);
            }
        }

        private void AdapterRefresh_MouseEnter(object sender, EventArgs e)
        {
            // Hand cursor while the pointer is over the refresh icon.
            this.Cursor = Cursors.Hand;
        }

        private void AdapterRefresh_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// If called off the picture box's thread, Invoke runs this same method again on the UI
        /// thread, where InvokeRequired is false and the image is set. Invoke is synchronous, so
        /// the worker waits until the image is in place. Every helper below follows the same
        /// pattern.
        /// </summary>
        public void SetSpeedTempIcon(PictureBox picbox, Image image)
        {
            if (picbox.InvokeRequired)
            {
                picbox.Invoke(new SpeedTempIconDelegate(SetSpeedTempIcon), new object[] { picbox, image });
            }
            else
            {
                picbox.Image = image;
            }
        }

        public delegate void SpeedTempIconDelegate(PictureBox picbox, Image image);         

        /// <summary>
        /// Picks the indicator images from the adapter's numeric properties. Temperature 2 shows
        /// the green image; 0 or 1 hides the temperature panel; any other value shows the red
        /// image. Speed 0 shows the off image and any other value the link image. This method never
        /// shows a hidden temperature panel again.
        /// </summary>
        public void UpdateSpeedTempIcons(CimInstance AdapterName)
        {
            //Update Temp Icon
            if ((UInt32)AdapterName.CimInstanceProperties["Temperature"].Value == 2)
            {
                SetSpeedTempIcon(AdapterInformation.TempPicture, global::PACU.Properties.Resources.greenlink);
            }
            else if ((UInt32)AdapterName.CimInstanceProperties["Temperature"].Value == 0 || 
                     (UInt32)AdapterName.CimInstanceProperties["Temperature"].Value == 1)
            {
                SetControlVisible(AdapterInformation.TempPanel, false);
            }
            else
            {
                SetSpeedTempIcon(AdapterInformation.TempPicture, global::PACU.Properties.Resources.red_circle);
            }

            //Update Speed Icon
            if ((UInt64)AdapterName.CimInstanceProperties["Speed"].Value == 0)
            {
                SetSpeedTempIcon(AdapterInformation.SpeedPicture, global::PACU.Properties.Resources.off);
            }
            else
            {
                SetSpeedTempIcon(AdapterInformation.SpeedPicture, global::PACU.Properties.Resources.greenlink);
            }
        }

        // Returns a bitmask with the not present (1), rollback (2) or safe mode (4) bits, if found.
        // Returns 0 if none are found.
        public long AdapterStateCheck(CimInstance InputAdapter)
        {
            // AdapterStateCheck changes the UI only when the given adapter is the current
            // selection; otherwise it just returns the bits. Bit 1 excludes the safe-mode and
            // rollback handling, while bits 4 and 2 can both act. Example: status 6 shows the
            // safe-mode panel and appends " (Safe Mode)" to the local name, so the rollback branch
            // then skips the rename but still shows its one-time warning.
            TraceObj trace = new TraceObj();

            string strOriginalName = null;

            //Store the selected adapter
            strOriginalName = InputAdapter.CimInstanceProperties["OriginalDisplayName"].Value.ToString();

            long errorStatus = 0;

            errorStatus = CommonCode.GetAdapterStateBitmask(m_IntelNetQueryObject, InputAdapter);

            // Compares against the remembered selection; m_strSelectedMiniport has to be set
            // before this is called, or the Equals call throws NullReferenceException.
            if(m_strSelectedMiniport.Equals(strOriginalName))
            {
                // Adapter not present
                if ((errorStatus & 1L) == 1L)
                {
                    // For an instance with bit 0 of ExtendedStatus set, the Remove From Team
                    // button replaces Remove Team, so the member can still be taken out of its
                    // team while the panels are hidden.
                    if(((UInt64)InputAdapter.CimInstanceProperties["ExtendedStatus"].Value & 0x01) == 0x01)
                    {
                        SetControlVisible(RemoveTeamButtonPanel, false);
                        SetControlVisible(RemoveFromTeamButtonPanel, true);
                    }

                    SetControlVisible(VLANs, false);
                    SetControlVisible(teaming, false);
                    SetControlVisible(TabsPanel, false);
                    SetControlVisible(AdapterInformation, false);
                    SetControlVisible(adapterSettings, false);
                    SetControlVisible(diags, false);

                    SetControlVisible(progressBar, false);
                    SetControlVisible(ProgressUpdateLabel, false);

                    SetControlEnabled(flowLayoutPanel1, true);
                    SetControlEnabled(MiniportTreeView, true);
                    SetControlVisible(ButtonsPanel, true);
                    SetControlVisible(ApplyDiscardButtonsPanel, false);
                    SetControlVisible(IdentifyAdapterButtonPanel, false);

                    PROSetCloseButton.Enabled(this, true);

                    // The error panel replaces the detail panels for an adapter that is not
                    // present, with a recovery-mode message.
                    ModifyControlLabel(this.ErrorAdapter.ErrorAdapterLabel, "Recovery Mode Detected");
                    ModifyControlLabel(this.ErrorAdapter.ErrorAdapterLabelText, "Firmware recovery mode detected. The underlying hardware has been deactivated. Refer to the Intel® Ethernet Adapters and Devices User Guide for details on firmware recovery mode.");

                    //Add Recovery Mode to Miniport TreeView Name if not already there.
                    if (strOriginalName.Contains(" (Recovery Mode)") == false)
                    {
                        strOriginalName = strOriginalName + " (Recovery Mode)";

                        // TreeViewNodeRename renames whichever node is selected at the time of the
                        // call, so this relies on the adapter still being the selection.
                        TreeViewNodeRename(MiniportTreeView, strOriginalName);
                    }

                    SetControlVisible(this.ErrorAdapter, true);
                    SetControlEnabled(this.AdapterRefresh, true);

                    this.Cursor = Cursors.Default;
                }
                else
                {
                    // Safe mode
                    if ((errorStatus & 4L) == 4L)
                    {
                        // Safe mode uses the same layout as recovery mode, including the Remove
                        // From Team button for an instance with bit 0 of ExtendedStatus set.
                        if (((UInt64)InputAdapter.CimInstanceProperties["ExtendedStatus"].Value & 0x01) == 0x01)
                        {
                            SetControlVisible(RemoveTeamButtonPanel, false);
                            SetControlVisible(RemoveFromTeamButtonPanel, true);
                        }

                        SetControlVisible(VLANs, false);
                        SetControlVisible(teaming, false);
                        SetControlVisible(TabsPanel, false);
                        SetControlVisible(AdapterInformation, false);
                        SetControlVisible(adapterSettings, false);
                        SetControlVisible(diags, false);

                        SetControlVisible(progressBar, false);
                        SetControlVisible(ProgressUpdateLabel, false);

                        SetControlEnabled(flowLayoutPanel1, true);
                        SetControlEnabled(MiniportTreeView, true);
                        SetControlVisible(ButtonsPanel, true);
                        SetControlVisible(ApplyDiscardButtonsPanel, false);
                        SetControlVisible(IdentifyAdapterButtonPanel, false);

                        PROSetCloseButton.Enabled(this, true);

                        ModifyControlLabel(this.ErrorAdapter.ErrorAdapterLabel, "Safe Mode Detected");
                        ModifyControlLabel(this.ErrorAdapter.ErrorAdapterLabelText, "Safe mode detected. The underlying hardware has reduced functionality. Refer to the Intel(R) Ethernet Adapters and Devices User Guide for details on Safe mode.");

                        //Add Safe Mode to Miniport TreeView Name if not already there.
                        if (strOriginalName.Contains(" (Safe Mode)") == false)
                        {
                            strOriginalName = strOriginalName + " (Safe Mode)";

                            // Only the node's text changes; its key stays the plain name, so later
                            // key lookups still find it.
                            TreeViewNodeRename(MiniportTreeView, strOriginalName);
                        }

                        SetControlVisible(this.ErrorAdapter, true);
                        SetControlEnabled(this.AdapterRefresh, true);

                        this.Cursor = Cursors.Default;
                    }

                    // Rollback mode
                    if ((errorStatus & 2L) == 2L)
                    {
                         // Enable user to go into ACU, but change naming and show error

                         // Add to TreeView Name
                        if ((strOriginalName.Contains(" (Rollback Mode)") == false) && (strOriginalName.Contains(" (Safe Mode)") == false))
                        {
                            // Skipped when the name already carries " (Safe Mode)", which the
                            // branch above may have just appended to this local name.
                            strOriginalName = strOriginalName + " (Rollback Mode)";
                            TreeViewNodeRename(MiniportTreeView, strOriginalName);
                        }

                        // Show Error Message (only once per adapter selection)
                        if (m_RollbackAdapters.Contains((string)InputAdapter.CimInstanceProperties["DeviceID"].Value) == false)
                        {
                            var msg_caption = "Intel® PROSet Adapter Configuration Utility";
                            var msg_text = "Firmware rollback mode detected. Refer to the Intel® Ethernet Adapters and Devices User Guide for details on firmware rollback mode.";

                            // The DeviceID is recorded before the box is shown, so the warning is
                            // shown at most once per device.
                            m_RollbackAdapters.Add((string)InputAdapter.CimInstanceProperties["DeviceID"].Value);
                            MessageBox.Show(this, msg_text, msg_caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                        // Allow User to get into ACU for now
                        SetControlEnabled(this.AdapterRefresh, true);

                        this.Cursor = Cursors.Default;
                    }
                }
            }

            // Returns the raw bitmask, including any bits this method does not handle.
            return errorStatus;
        }

        public bool RecoveryModeCheck(CimInstance InputAdapter)
        {
            // Asks CommonCode.CheckForRecoveryMode about this one adapter. It returns true
            // whenever the helper reports the device, but switches the panels to the recovery view
            // only when the adapter is the current selection.
            TraceObj trace = new TraceObj();

            string strOriginalName = null;

            //Store the selected adapter
            strOriginalName = InputAdapter.CimInstanceProperties["OriginalDisplayName"].Value.ToString();

            bool isRecoveryMode = false;

            List<object> DeviceList = new List<object>();
            List<CimInstance> AdapterObjects = new List<CimInstance>();
            // The helper works on a list, so the one adapter is wrapped in a one-element list;
            // DeviceList comes back filled with the devices found in recovery.
            AdapterObjects.Add(InputAdapter);
            CommonCode.CheckForRecoveryMode(m_IntelNetQueryObject, DeviceList, AdapterObjects);

            if (DeviceList.Count() > 0)
            {
                if(m_strSelectedMiniport.Equals(strOriginalName))
                {
                    if (((UInt64)InputAdapter.CimInstanceProperties["ExtendedStatus"].Value & 0x01) == 0x01)
                    {
                        SetControlVisible(RemoveTeamButtonPanel, false);
                        SetControlVisible(RemoveFromTeamButtonPanel, true);
                    }

                    SetControlVisible(VLANs, false);
                    SetControlVisible(teaming, false);
                    SetControlVisible(TabsPanel, false);
                    SetControlVisible(AdapterInformation, false);
                    SetControlVisible(adapterSettings, false);
                    SetControlVisible(diags, false);

                    SetControlVisible(progressBar, false);
                    SetControlVisible(ProgressUpdateLabel, false);

                    SetControlEnabled(flowLayoutPanel1, true);
                    SetControlEnabled(MiniportTreeView, true);
                    SetControlVisible(ButtonsPanel, true);
                    SetControlVisible(ApplyDiscardButtonsPanel, false);
                    SetControlVisible(IdentifyAdapterButtonPanel, false);

                    ModifyControlLabel(this.ErrorAdapter.ErrorAdapterLabel, "Recovery Mode Detected");
                    ModifyControlLabel(this.ErrorAdapter.ErrorAdapterLabelText, "Firmware recovery mode detected. The underlying hardware has been deactivated. Refer to the Intel® Ethernet Adapters and Devices User Guide for details on firmware recovery mode.");

                    //Add Recovery Mode to Miniport TreeView Name if not already there.
                    if (strOriginalName.Contains(" (Recovery Mode)") == false)
                    {
                        strOriginalName = strOriginalName + " (Recovery Mode)";

                        TreeViewNodeRename(MiniportTreeView, strOriginalName);
                    }

                    SetControlVisible(this.ErrorAdapter, true);
                    SetControlEnabled(this.AdapterRefresh, true);

                    this.Cursor = Cursors.Default;
                }

                isRecoveryMode = true;
            }

            return isRecoveryMode;
        }

        public void IdentifyAdapterButton_Click(object sender, EventArgs e)
        {
            // If Intel PROSet supports Identify adapter, call the IdentifyAdapter dialog
            if (Intel.PowerShell.Network.CommonCode.IsCapabilityPresent(this.m_SelectedMiniport, (int) NdisDriver.OIDMFG_LED_INDICATORS_CONFIG)  == true)
            {
                IdentifyAdapter identifyAdapter = new IdentifyAdapter(this);

                identifyAdapter.ShowDialog();
            }
            else
            {
                //should not reach here
                Debug.Assert(false);
                MessageBox.Show(this, "The selected adapter does not support blinking the indicator lights on the backplate.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void picSideBarToggle_MouseEnter(object sender, EventArgs e)
        {
            // Hand cursor while the pointer is over the side bar toggle.
            this.Cursor = Cursors.Hand;
        }

        private void picSideBarToggle_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        public delegate void ModifyControlLabelDelegate(Label label, string NewString);

        /// <summary>
        /// Static, so the child panels can call it without an instance of this form. Like the other
        /// helpers, when called from a worker it blocks until the UI thread has set the text.
        /// </summary>
        public static void ModifyControlLabel(Label label, string NewString)
        {
            if (label.InvokeRequired)
            {
                label.Invoke(new ModifyControlLabelDelegate(ModifyControlLabel), new object[] { label, NewString });
            }
            else
            {
                label.Text = NewString;
            }
        }

        /// <summary>
        /// Writes the status text shown to the left of the progress bar.
        /// </summary>
        public void ProgressUpdate(string UpdateValue)
        {
            ModifyControlLabel(ProgressUpdateLabel, UpdateValue);
        }

        public delegate void SetControlEnableDelegate(Control control, bool isEnabled);

        /// <summary>
        /// Because Invoke waits for the UI thread, a worker's sequence of enable and visible calls
        /// takes effect in the order it was made.
        /// </summary>
        public static void SetControlEnabled(Control control, bool enabled)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new SetControlEnableDelegate(SetControlEnabled), new object[] { control, enabled });
            }
            else
            {
                control.Enabled = enabled;
            }
        }

        public delegate void SetControlVisibleDelegate(Control control, bool isVisible);

        public static void SetControlVisible(Control control, bool visible)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new SetControlVisibleDelegate(SetControlVisible), new object[] { control, visible });
            }
            else
            {
                control.Visible = visible;
            }
        }

        public delegate void SetControlTextDelegate(Control control, string NewString);

        public static void SetControlText(Control control, string NewString)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new SetControlTextDelegate(SetControlText), new object[] { control, NewString });
            }
            else
            {
                control.Text = NewString;
            }
        }

        public delegate void SetNumericUpDownReadOnlyDelegate(NumericUpDown numUpDown, bool isReadOnly);

        /// <summary>
        /// These NumericUpDown setters are called in the order minimum, maximum, value by
        /// UpdateForSettingInt, because setting Value outside the current range throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void SetNumericUpDownReadOnly(NumericUpDown numUpDown, bool isReadOnly)
        {
            if (numUpDown.InvokeRequired)
            {
                numUpDown.Invoke(new SetNumericUpDownReadOnlyDelegate(SetNumericUpDownReadOnly), new object[] { numUpDown, isReadOnly });
            }
            else
            {
                numUpDown.ReadOnly = isReadOnly;
            }
        }

        public delegate void SetNumericUpDownMinDelegate(NumericUpDown numUpDown, decimal value);

        public void SetNumericUpDownMin(NumericUpDown numUpDown, decimal value)
        {
            if (numUpDown.InvokeRequired)
            {
                numUpDown.Invoke(new SetNumericUpDownMinDelegate(SetNumericUpDownMin), new object[] { numUpDown, value });
            }
            else
            {
                numUpDown.Minimum = value;
            }
        }

        public delegate void SetNumericUpDownMaxDelegate(NumericUpDown numUpDown, decimal value);

        public void SetNumericUpDownMax(NumericUpDown numUpDown, decimal value)
        {
            if (numUpDown.InvokeRequired)
            {
                numUpDown.Invoke(new SetNumericUpDownMaxDelegate(SetNumericUpDownMax), new object[] { numUpDown, value });
            }
            else
            {
                numUpDown.Maximum = value;
            }
        }

        public delegate void SetNumericUpDownValueDelegate(NumericUpDown numUpDown, decimal value);

        public void SetNumericUpDownValue(NumericUpDown numUpDown, decimal value)
        {
            if (numUpDown.InvokeRequired)
            {
                numUpDown.Invoke(new SetNumericUpDownValueDelegate(SetNumericUpDownValue), new object[] { numUpDown, value });
            }
            else
            {
                numUpDown.Value = value;
            }
        }

        public delegate void SetNumericUpDownIncrementDelegate(NumericUpDown numUpDown, decimal value);

        public void SetNumericUpDownIncrement(NumericUpDown numUpDown, decimal value)
        {
            if (numUpDown.InvokeRequired)
            {
                numUpDown.Invoke(new SetNumericUpDownIncrementDelegate(SetNumericUpDownIncrement), new object[] { numUpDown, value });
            }
            else
            {
                numUpDown.Increment = value;
            }
        }

        public delegate void ListBoxAddItemsDelegate(ListBox listbox, object item);

        /// <summary>
        /// Items are appended in call order; PopulateAdapterList and the settings load rely on this
        /// order.
        /// </summary>
        public static void ListBoxAddItems(ListBox listbox, object item)
        {
            if (listbox.InvokeRequired)
            {
                listbox.Invoke(new ListBoxAddItemsDelegate(ListBoxAddItems), new object[] { listbox, item });
            }
            else
            {
                listbox.Items.Add(item);
            }
        }

        public delegate void TreeViewAddNodesDelegate(TreeView treeview, string Name, bool bTeam = false);

        /// <summary>
        /// The name is used both as the node's key and as its text. Tag holds whether the node is a
        /// team, which AfterSelect and the apply and discard paths read back. With duplicate names,
        /// key lookups return the first match.
        /// </summary>
        public void TreeViewAddNodes(TreeView treeview, string Name, bool bTeam = false)
        {
            if (treeview.InvokeRequired)
            {
                treeview.Invoke(new TreeViewAddNodesDelegate(TreeViewAddNodes), new object[] { treeview, Name, bTeam });
            }
            else
            {
                TreeNode node = new TreeNode();

                node.Name = Name;
                node.Text = Name;
                node.Tag = bTeam;

                treeview.Nodes.Add(node);
            }
        }
        public delegate void TreeViewAddChildNodesDelegate(TreeView treeview, string Name, string ParentKey);

        /// <summary>
        /// The parent is looked up by key among the top-level nodes; the team node has to be added
        /// before its members, or Nodes[ParentKey] is null and the Add call throws.
        /// </summary>
        public void TreeViewAddChildNodes(TreeView treeview, string Name, string ParentKey)
        {
            if (treeview.InvokeRequired)
            {
                treeview.Invoke(new TreeViewAddChildNodesDelegate(TreeViewAddChildNodes), new object[] { treeview, Name, ParentKey });
            }
            else
            {
                TreeNode node = new TreeNode();

                node.Name = Name;
                node.Text = Name;
                node.Tag = false;

                treeview.Nodes[ParentKey].Nodes.Add(node);
            }
        }

        public delegate void TreeViewRemoveNodeByKeyDelegate(TreeView treeview, string name);

        /// <summary>
        /// RemoveByKey searches only the top-level nodes and does nothing when the key is not
        /// there.
        /// </summary>
        public void TreeViewRemoveNodeByKey(TreeView treeview, string name)
        {
            if (treeview.InvokeRequired)
            {
                treeview.Invoke(new TreeViewRemoveNodeByKeyDelegate(TreeViewRemoveNodeByKey), new object[] { treeview, name });
            }
            else
            {
                treeview.Nodes.RemoveByKey(name);
            }
        }

        public delegate void TreeViewRemoveChildNodeByKeyDelegate(TreeView treeview, string Name);

        /// <summary>
        /// Find with true searches every level, so members under a team are found as well. At least
        /// one node with the name must exist, since the first match is removed.
        /// </summary>
        public void TreeViewRemoveChildNode(TreeView treeview, string Name)
        {
            if (treeview.InvokeRequired)
            {
                treeview.Invoke(new TreeViewRemoveChildNodeByKeyDelegate(TreeViewRemoveChildNode), new object[] { treeview, Name });
            }
            else
            {
                TreeNode node = new TreeNode();

                node.Name = Name;
                node.Text = Name;

                TreeNode[] nodeArray = treeview.Nodes.Find(Name, true);

                // Removed from its own parent's collection: the node may be a team member.
                nodeArray[0].Remove();
            }
        }

        public delegate void TreeViewSortDelegate(TreeView treeview);

        /// <summary>
        /// Sorts the nodes currently in the tree alphabetically by text.
        /// </summary>
        public static void TreeViewSort(TreeView treeview)
        {
            if (treeview.InvokeRequired)
            {
                treeview.Invoke(new TreeViewSortDelegate(TreeViewSort), new object[] { treeview });
            }
            else
            {
                treeview.Sort();
            }
        }

        public delegate void ProgressBarValueDelegate(ProgressBar progressbar, int value);

        /// <summary>
        /// Sets the bar's current value directly; ProgressBarStart and ProgressBarFinished use it
        /// to reset the bar to 0.
        /// </summary>
        public void ProgressBarValue(ProgressBar progressbar, int value)
        {
            if (progressbar.InvokeRequired)
            {
                progressbar.Invoke(new ProgressBarValueDelegate(ProgressBarValue), new object[] { progressbar, value });
            }
            else
            {
                progressbar.Value = value;
            }
        }

        public delegate void ProgressBarMaxDelegate(ProgressBar progressbar, int value);

        public void ProgressBarMax(ProgressBar progressbar, int value)
        {
            if (progressbar.InvokeRequired)
            {
                progressbar.Invoke(new ProgressBarMaxDelegate(ProgressBarMax), new object[] { progressbar, value });
            }
            else
            {
                progressbar.Maximum = value;
            }
        }

        public delegate void ProgressBarStepDelegate(ProgressBar progressbar, int step);

        public void ProgressBarStep(ProgressBar progressbar, int step)
        {
            if (progressbar.InvokeRequired)
            {
                progressbar.Invoke(new ProgressBarStepDelegate(ProgressBarStep), new object[] { progressbar, step });
            }
            else
            {
                progressbar.Step = step;
            }
        }

        public delegate void ProgressBarPerformStepDelegate(ProgressBar progressbar);

        public void ProgressBarPerformStep(ProgressBar progressbar)
        {
            if (progressbar.InvokeRequired)
            {
                progressbar.Invoke(new ProgressBarPerformStepDelegate(ProgressBarPerformStep), new object[] { progressbar });
            }
            else
            {
                progressbar.PerformStep();
            }
        }

        public delegate void ClearRichTextboxDelegate(RichTextBox textbox);

        public void ClearRichTextbox(RichTextBox textbox)
        {
            // The flag is set before the thread check, so a call from a worker sets it once on the
            // worker and again on the UI thread.
            m_bRichTextboxCleared = true;

            if (textbox.InvokeRequired)
            {
                textbox.Invoke(new ClearRichTextboxDelegate(ClearRichTextbox), new object[] { textbox });
            }
            else
            {
                textbox.Clear();
            }
        }

        public delegate void ClearListboxDelegate(ListBox listbox);

        /// <summary>
        /// Removes every item; the callers use it before the list is filled again.
        /// </summary>
        public static void ClearListbox(ListBox listbox)
        {
            if (listbox.InvokeRequired)
            {
                listbox.Invoke(new ClearListboxDelegate(ClearListbox), new object[] { listbox });
            }
            else
            {
                listbox.Items.Clear();
            }
        }

        public delegate void ClearTreeViewDelegate(TreeView treeview);

        public void ClearTreeView(TreeView treeview)
        {
            if (treeview.InvokeRequired)
            {
                treeview.Invoke(new ClearTreeViewDelegate(ClearTreeView), new object[] { treeview });
            }
            else
            {
                // Without a selection, removing the nodes selects none of them on the way (Mono
                // selects the next node when the selected one is removed).
                treeview.SelectedNode = null;
                treeview.Nodes.Clear();
            }
        }

        public delegate void ClearComboboxDelegate(ComboBox combobox);

        public static void ClearCombobox(ComboBox combobox)
        {
            if (combobox.InvokeRequired)
            {
                combobox.Invoke(new ClearComboboxDelegate(ClearCombobox), new object[] { combobox });
            }
            else
            {
                combobox.Items.Clear();
            }
        }

        public delegate void ListBoxSelectedIndexDelegate(ListBox listbox, int index);

        public static void ListBoxSelectedIndex(ListBox listbox, int index)
        {
            if (listbox.InvokeRequired)
            {
                listbox.Invoke(new ListBoxSelectedIndexDelegate(ListBoxSelectedIndex), new object[] { listbox, index });
            }
            else
            {
                listbox.SelectedIndex = index;
            }
        }

        public delegate void ListBoxSelectedItemDelegate(ListBox listbox, string item);

        public void ListBoxSelectedItem(ListBox listbox, string item)
        {
            if (listbox.InvokeRequired)
            {
                listbox.Invoke(new ListBoxSelectedItemDelegate(ListBoxSelectedItem), new object[] { listbox, item });
            }
            else
            {
                listbox.SelectedItem = item;
            }
        }

        public delegate void TreeviewSelectedNodeKeyDelegate(TreeView treeview, string key);

        /// <summary>
        /// Looks up the key among the top-level nodes only. Setting a node raises AfterSelect on
        /// the UI thread, which is how worker code starts a load.
        /// </summary>
        public void TreeViewSelectedNodeKey(TreeView treeview, string key)
        {
            if (treeview.InvokeRequired)
            {
                treeview.Invoke(new TreeviewSelectedNodeKeyDelegate(TreeViewSelectedNodeKey), new object[] { treeview, key });
            }
            else
            {
                treeview.SelectedNode = treeview.Nodes[key];
            }
        }

        public delegate void TreeviewSelectedChildNodeKeyDelegate(TreeView treeview, string ParentIndex, string ChildIndex);

        /// <summary>
        /// Reaches a team member: the parent key must name an existing top-level node, since its
        /// child collection is indexed next.
        /// </summary>
        public void TreeViewSelectedChildNodeKey(TreeView treeview, string ParentKey, string ChildKey)
        {
            if (treeview.InvokeRequired)
            {
                treeview.Invoke(new TreeviewSelectedChildNodeKeyDelegate(TreeViewSelectedChildNodeKey), new object[] { treeview, ParentKey, ChildKey });
            }
            else
            {
                treeview.SelectedNode = treeview.Nodes[ParentKey].Nodes[ChildKey];
            }
        }

        public delegate void TreeviewSelectedNodeIndexDelegate(TreeView treeview, int index);

        /// <summary>
        /// The index must be below the number of top-level nodes; PopulateAdapterList calls it only
        /// after checking that there is at least one node.
        /// </summary>
        public void TreeViewSelectedNodeIndex(TreeView treeview, int index)
        {
            if (treeview.InvokeRequired)
            {
                treeview.Invoke(new TreeviewSelectedNodeIndexDelegate(TreeViewSelectedNodeIndex), new object[] { treeview, index });
            }
            else
            {
                treeview.SelectedNode = treeview.Nodes[index];
            }
        }

        public delegate void TreeviewNodeRenameDelegate(TreeView treeview, string text);

        /// <summary>
        /// Changes only the Text of the selected node; its Name, which serves as the key, stays the
        /// same.
        /// </summary>
        public void TreeViewNodeRename(TreeView treeview, string text)
        {
            if (treeview.InvokeRequired)
            {
                treeview.Invoke(new TreeviewNodeRenameDelegate(TreeViewNodeRename), new object[] { treeview, text });
            }
            else
            {
                treeview.SelectedNode.Text = text;
            }
        }

        public delegate void TreeviewSelectedNodeToNullDelegate(TreeView treeview);

        /// <summary>
        /// Clears the selection without removing any node.
        /// </summary>
        public static void TreeviewSelectedNodeToNull(TreeView treeview)
        {
            if (treeview.InvokeRequired)
            {
                treeview.Invoke(new TreeviewSelectedNodeToNullDelegate(TreeviewSelectedNodeToNull), new object[] { treeview });
            }
            else
            {
                treeview.SelectedNode = null;
            }
        }

        public delegate void RichTextBoxForeColorDelegate(RichTextBox textbox, Color forecolor);

        public void RichTextBoxForeColor(RichTextBox textbox, Color forecolor)
        {
            if (textbox.InvokeRequired)
            {
                textbox.Invoke(new RichTextBoxForeColorDelegate(RichTextBoxForeColor), new object[] { textbox, forecolor });
            }
            else
            {
                // Sets the text color of the whole box; the selection reset uses grey for its
                // placeholder line.
                textbox.ForeColor = forecolor;
            }
        }

        public delegate void ControlBackColorDelegate(Control control, Color backcolor);

        public static void SetControlBackColor(Control control, Color backcolor)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new ControlBackColorDelegate(SetControlBackColor), new object[] { control, backcolor });
            }
            else
            {
                control.BackColor = backcolor;
            }
        }

        public delegate DialogResult ShowMessageBoxDelegate(Control owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);

        /// <summary>
        /// Shows a message box owned by the control on the control's own thread, so a worker's
        /// box is modal to its window.
        /// </summary>
        public static DialogResult ShowMessageBox(Control owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if (owner.InvokeRequired)
            {
                // Invoke returns the dialog result as object, so it is unboxed before being handed
                // back to the worker.
                return (DialogResult)owner.Invoke(new ShowMessageBoxDelegate(ShowMessageBox), new object[] { owner, text, caption, buttons, icon });
            }
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }

        public delegate void ControlForeColorDelegate(Control control, Color forecolor);

        public static void SetControlForeColor(Control control, Color forecolor)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new ControlForeColorDelegate(SetControlForeColor), new object[] { control, forecolor });
            }
            else
            {
                control.ForeColor = forecolor;
            }
        }

        public delegate void ControlFontDelegate(Control control, Font font);

        public static void SetControlFont(Control control, Font font)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new ControlFontDelegate(SetControlFont), new object[] { control, font });
            }
            else
            {
                control.Font = font;
            }
        }

        public delegate void ControlHeightDelegate(Control control, int height);

        public static void SetControlHeight(Control control, int height)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new ControlHeightDelegate(SetControlHeight), new object[] { control, height });
            }
            else
            {
                control.Height = height;
            }
        }

        public delegate void ControlTopDelegate(Control control, int top);

        public static void SetControlTop(Control control, int top)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new ControlTopDelegate(SetControlTop), new object[] { control, top });
            }
            else
            {
                control.Top = top;
            }
        }

         public delegate void ListViewSubItemsDelgate(ListView listview, string text, int i);        

         /// <summary>
         /// Writes column index 4 (the fifth column) of row i, so the row must already have at
         /// least five subitems.
         /// </summary>
         public void ListViewSubItems(ListView listview, string text, int i)
         {
             if (listview.InvokeRequired)
             {
                 listview.Invoke(new ListViewSubItemsDelgate(ListViewSubItems), new object[] { listview, text, i });
             }
             else
             {
                 listview.Items[i].SubItems[4].Text = text; 
              
             }
         }

         public delegate void CheckListViewAddItemsDelegate(ListView listview, ListViewItem value);

         public static void CheckListViewAddItems(ListView listview, ListViewItem value)
         {
             if (listview.InvokeRequired)
             {
                 listview.Invoke(new CheckListViewAddItemsDelegate(CheckListViewAddItems), new object[] { listview, value });
             }
             else
             {
                 listview.Items.Add(value);
             }

         }

         public delegate void ClearCheckListviewDelegate(ListView listview);

         public static void ClearCheckListview(ListView listview)
         {
             if (listview.InvokeRequired)
             {
                 listview.Invoke(new ClearCheckListviewDelegate(ClearCheckListview), new object[] { listview });
             }
             else if (listview is Common.CheckListView)
             {
                 // Clears through the CheckListView's own collection, which resets its header box.
                 ((Common.CheckListView)listview).Items.Clear();
             }
             else
             {
                 listview.Items.Clear();
             }
         }

         public delegate void TextBoxAddTextDelegate(TextBox textbox, string text);

         /// <summary>
         /// Replaces the box's text rather than appending to it.
         /// </summary>
         public static void TextBoxAddText(TextBox textbox, string text)
         {
             if (textbox.InvokeRequired)
             {
                 textbox.Invoke(new TextBoxAddTextDelegate(TextBoxAddText), new object[] { textbox, text });
             }
             else
             {
                 textbox.Text = text;
             }

         }

         public delegate Int32 ComboBoxAddItemsDelegate(ComboBox combobox, object item);

         /// <summary>
         /// Returns the index of the new item from Items.Add; when marshalled, the result comes
         /// back through Invoke.
         /// </summary>
         public static Int32 ComboBoxAddItems(ComboBox combobox, object item)
         {
             if (combobox.InvokeRequired)
             {
                 return (Int32)combobox.Invoke(new ComboBoxAddItemsDelegate(ComboBoxAddItems), new object[] { combobox, item });
             }
             else
             {
                 return combobox.Items.Add(item);
             }
         }

         public delegate void ComboboxSelectedIndexDelegate(ComboBox combobox, int index);

         /// <summary>
         /// Setting SelectedIndex raises the combo box's selection change event, on the UI thread.
         /// </summary>
         public static void ComboboxSelectedIndex(ComboBox combobox, int index)
         {
             if (combobox.InvokeRequired)
             {
                 combobox.Invoke(new ComboboxSelectedIndexDelegate(ComboboxSelectedIndex), new object[] { combobox, index });
             }
             else
             {
                 combobox.SelectedIndex = index;
             }
         }

         public delegate void AddToTableLayoutPanelDelegate(TableLayoutPanel tableLayoutPanel, Control ControlToAdd, int column, int row);

         /// <summary>
         /// Places the control in the given cell of the table.
         /// </summary>
         public static void AddControlToTableLayoutPanel(TableLayoutPanel tableLayoutPanel, Control ControlToAdd, int column, int row)
         {
             if (tableLayoutPanel.InvokeRequired)
             {
                 tableLayoutPanel.Invoke(new AddToTableLayoutPanelDelegate(AddControlToTableLayoutPanel), new object[] { tableLayoutPanel, ControlToAdd, column, row });
             }
             else
             {
                 tableLayoutPanel.Controls.Add(ControlToAdd, column, row);
             }
         }

         public delegate void SetRowCountTableLayoutPanelDelegate(TableLayoutPanel tableLayoutPanel, int NumberOfRows);

         /// <summary>
         /// Sets the number of rows the table layout uses.
         /// </summary>
         public static void SetRowCountTableLayoutPanel(TableLayoutPanel tableLayoutPanel, int NumberOfRows)
         {
             if (tableLayoutPanel.InvokeRequired)
             {
                 tableLayoutPanel.Invoke(new SetRowCountTableLayoutPanelDelegate(SetRowCountTableLayoutPanel), new object[] { tableLayoutPanel, NumberOfRows });
             }
             else
             {
                 tableLayoutPanel.RowCount = NumberOfRows;
             }
         }

         public delegate void ClearTableLayoutPanelDelegate(TableLayoutPanel tableLayoutPanel);

         /// <summary>
         /// Removes every child control from the table.
         /// </summary>
         public static void ClearTableLayoutPanelControls(TableLayoutPanel tableLayoutPanel)
         {
             if (tableLayoutPanel.InvokeRequired)
             {
                 tableLayoutPanel.Invoke(new ClearTableLayoutPanelDelegate(ClearTableLayoutPanelControls), new object[] { tableLayoutPanel });
             }
             else
             {
                 tableLayoutPanel.Controls.Clear();
             }
         }

        /// <summary>
        /// While a progress run is active, restoring or maximizing the window calls
        /// PROSetCloseButton.Enabled with false again.
        /// </summary>
        private void PROSet_Resize(object sender, EventArgs e)
        {
            if (FormWindowState.Maximized == this.WindowState || FormWindowState.Normal == this.WindowState)
            {
                if (true == m_bProgressBarRunning)
                {
                    PROSetCloseButton.Enabled(this, false);
                }
            }
        }

        /// <summary>
        /// Turns the messages in a method result into dialogs, in this order: a stop message ends
        /// processing at once; question messages are asked one by one; informative messages are
        /// shown last. Cancel or No on a question sets bContinue to false and skips the remaining
        /// questions, but the informative messages are still shown. A null result leaves bContinue
        /// true and bRebootRequired false.
        /// </summary>
        public void ProcessErrorMessages(CimMethodResult Result, string Name, out bool bContinue, out bool bRebootRequired)
        {
            TraceObj trace = new TraceObj();
            bContinue = true;
            bRebootRequired = false;

            if (null != Result)
            {

                // A stop message ends processing at once, without asking any questions.
                CimInstance StopMessage = CommonCode.GetStopMessage(Result);

                if (null != StopMessage)
                {
                    ShowMessageBox(this, StopMessage.CimInstanceProperties["MessageText"].Value.ToString(), "Error Setting " + Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    bContinue = false;
                    return;
                }

                var question_instances = CommonCode.GetQuestionMessages(Result);

                foreach (var q in question_instances)
                {
                    UInt32 message_type = (UInt32)q.CimInstanceProperties["MessageType"].Value;
                    MessageBoxButtons okcancel = MessageBoxButtons.OKCancel;

                    // MessageType is a bit field; any value with the MessageYesNo bit set gets Yes
                    // and No buttons, and the others get OK and Cancel.
                    if ((message_type & (UInt32)MessageBoxFlags.MessageYesNo) == (UInt32)MessageBoxFlags.MessageYesNo)
                    {
                        okcancel = MessageBoxButtons.YesNo;
                    }

                    DialogResult dialog_result = ShowMessageBox(this, q.CimInstanceProperties["MessageText"].Value.ToString(), "Warning Setting " + Name, okcancel, MessageBoxIcon.Warning);

                    if ((dialog_result == DialogResult.Cancel) || (dialog_result == DialogResult.No))
                    {
                        bContinue = false;
                        break;
                    }
                    else
                    {
                        // The error code of the accepted question is compared as a string with the
                        // decimal forms of two fixed codes; a match sets the restart flag.
                        string strMessage = q.CimInstanceProperties["ErrorCode"].Value.ToString();

                        //Check for restart (jumbo frame 8k or low speed codes)
                        if (strMessage.Equals(872415240.ToString()) ||
                            strMessage.Equals(872415455.ToString()))
                        {
                            bRebootRequired = true;
                        }
                    }
                }

                // Reached after the question loop, including after a break on Cancel or No.
                var informative_instances = CommonCode.GetInformativeMessages(Result);

                foreach (var q in informative_instances)
                {
                    ShowMessageBox(this, q.CimInstanceProperties["MessageText"].Value.ToString(), "Warning Setting " + Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void ANSTab_Click(object sender, EventArgs e)
        {
            //Show ANS Tabs if clicked twice
            if (this.ANSTab.Height != 44)
            {
                SetControlVisible(this.AdapterInformation, false);
                SetControlVisible(this.adapterSettings, false);
                SetControlVisible(this.diags, false);

                SetControlBackColor(this.ANSTab, Color.FromArgb(0, 0x71, 0xC5));
                SetControlBackColor(this.AdapterTab, Color.FromArgb(187, 187, 187));

                SetControlHeight(this.ANSTab, 44);
                SetControlTop(this.ANSTab, 33);

                SetControlHeight(this.AdapterTab, 40);
                SetControlTop(this.AdapterTab, 9);
                this.AdapterTab.Location = new System.Drawing.Point(3, 37);

                SetControlVisible(this.VLANs, true);

               // The teaming panel is shown only for adapter and member nodes; the VLAN panel is
               // shown for both kinds of node.
               if(!(bool)MiniportTreeView.SelectedNode.Tag)
               {
                   SetControlVisible(this.teaming, true);
               }

               // Team and VLAN data are loaded on the first click after each adapter selection,
               // since adapter loading sets m_bANSTabLoaded back to false.
               if (m_bANSTabLoaded == false)
               {
                   m_bANSTabLoaded = true;

                   Thread adapterSelectionThread = new Thread(AdapterANSSelection);
                   adapterSelectionThread.Start();
               }
            }
        }

        public void AdapterANSSelection()
        {
            // Runs on a worker thread when the team tab is opened for an adapter. It reloads the
            // team list, points m_SelectedMiniport at a team only when the selected name is a
            // team, then loads team priority and VLANs on two parallel threads and joins them.
            ProgressBarStart(2);

            ProgressUpdate("Loading...");

            //Query for the selected object
            try
            {
                List<object> PropertyFilterListTeam = new List<object>();

                // The old list is emptied before the reference is replaced with the new query
                // result.
                m_TeamList.Clear();
                m_TeamList = m_IntelNetQueryObject.GetTeamObjects(true, PropertyFilterListTeam);

                foreach(CimInstance TeamList in this.m_TeamList)
                {
                    if (TeamList.CimInstanceProperties["Team"].Value.ToString().Equals(m_strSelectedMiniport))
                    {
                        this.m_SelectedMiniport = TeamList;

                        break;
                    }
                }
            }
            catch
            {
                MessageBox.Show(this, "A change outside of PROSet ACU has been detected. The device list will be refreshed now.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Error);
                RefreshAdapterList();
                return;
            }

            // The two loaders run at the same time; both are joined before the window is unlocked.
            Thread setTeamPriorityThread = new Thread(this.teaming.GetTeamPriority);
            setTeamPriorityThread.Start();

            Thread setVlanInformationThread = new Thread(this.VLANs.VLANInformationPopulation);
            setVlanInformationThread.Start();

            setTeamPriorityThread.Join();
            setVlanInformationThread.Join();

            this.ProgressBarFinished();

            // If adapter setting edits are still pending, Apply and Discard are enabled again
            // after the load.
            if (this.adapterSettings.m_ModifiedSettingList.Count() != 0)
            {
                SetControlEnabled(this.ApplyChanges, true);
                SetControlEnabled(this.DiscardChanges, true);
            }
        }
        
        private void AdapterTab_Click(object sender, EventArgs e)
        {
            //Show Adapter Tabs
            if (this.AdapterTab.Height != 44)
            {
                SetControlVisible(this.VLANs, false);
                SetControlVisible(this.teaming, false);

                ActivateAdapterTab();

                SetControlVisible(this.AdapterInformation, true);
                if (m_bAdapterSettingsFound == true)
                {
                    SetControlVisible(this.adapterSettings, true);
                }

                if (m_bAdapterDiagsFound == true)
                {
                    SetControlVisible(this.diags, true);
                }
            }
        }

        
        /// <summary>
        /// Marks the adapter tab as active: it gets the blue color, height 44 and top 33, while the
        /// team tab drops back to grey and height 40. The click and mouse-leave handlers test these
        /// heights to tell which tab is active.
        /// </summary>
        private void ActivateAdapterTab()
        {
            SetControlVisible(this.AdapterTab, true);

            SetControlBackColor(this.AdapterTab, Color.FromArgb(0, 0x71, 0xC5));
            SetControlBackColor(this.ANSTab, Color.FromArgb(187, 187, 187));

            SetControlHeight(this.AdapterTab, 44);
            SetControlTop(this.AdapterTab, 33);

            SetControlHeight(this.ANSTab, 40);
            SetControlTop(this.ANSTab, 9);
            this.ANSTab.Location = new System.Drawing.Point(156, 37);
        }

        
        private void ANSTab_MouseEnter(object sender, EventArgs e)
        {
            // The hover color is used only when the other tab is shown too, so a single visible
            // tab gets no hover effect.
            if (this.AdapterTab.Visible == true)
            {
                this.Cursor = Cursors.Hand;

                SetControlBackColor(this.ANSTab, Color.FromArgb(0, 0x5A, 0x9D));
            }
        }

        private void AdapterTab_MouseEnter(object sender, EventArgs e)
        {
            // Same hover rule for the adapter tab: the darker blue appears only while the team tab
            // is visible.
            if (this.ANSTab.Visible == true)
            {
                this.Cursor = Cursors.Hand;

                SetControlBackColor(this.AdapterTab, Color.FromArgb(0, 0x5A, 0x9D));
            }
        }

        private void AdapterTab_MouseLeave(object sender, EventArgs e)
        {
            // On leave, the tab's color is taken from its height: the active tab (44) goes back to
            // blue, the inactive one to grey.
            this.Cursor = Cursors.Default;

            if (this.AdapterTab.Height == 44)
            {
                SetControlBackColor(this.AdapterTab, Color.FromArgb(0, 0x71, 0xC5));
            }
            else
            {
                SetControlBackColor(this.AdapterTab, Color.FromArgb(187, 187, 187));
            }
        }

        private void ANSTab_MouseLeave(object sender, EventArgs e)
        {
            // Same restore rule for the team tab, based on its height.
            this.Cursor = Cursors.Default;

            if (this.ANSTab.Height == 44)
            {
                SetControlBackColor(this.ANSTab, Color.FromArgb(0, 0x71, 0xC5));
            }
            else
            {
                SetControlBackColor(this.ANSTab, Color.FromArgb(187, 187, 187));
            }
        }

        private void RemoveFromTeamButton_Click(object sender, EventArgs e)
        {
            // Removing a member runs on a worker thread in the teaming panel.
            Thread RemoveTeamMemberThread = new Thread(teaming.RemoveTeamMember);
            RemoveTeamMemberThread.Start();
        }

        private void RemoveTeamButton_Click(object sender, EventArgs e)
        {
            // Removing the whole team runs on a worker thread in the team information panel.
            Thread RemoveTeamMemberThread = new Thread(this.TeamInfo.RemoveTeam);
            RemoveTeamMemberThread.Start();
        }

        /// <summary>
        /// Removes every warning with the given error code from the result and reports whether any
        /// was removed. Example: codes [5, 7, 5] with 5 leave [7] and return true. If the result
        /// has no warning array, nothing changes and the method returns false.
        /// </summary>
        public bool RemoveWarningMessage(CimMethodResult MethodResult, UInt32 WarningMessage)
        {
            bool bWarningRemoved = false;

            Object WarningMessagesValue = MethodResult.OutParameters["WarningMessages"].Value;

            // No warning messages present
            if (null != WarningMessagesValue)
            {
                CimInstance[] MethodResultInstance = (CimInstance[])WarningMessagesValue;

                List<CimInstance> spliced_warnings = new List<CimInstance>();

                foreach (CimInstance Warning in MethodResultInstance)
                {
                    if (((UInt32)Warning.CimInstanceProperties["ErrorCode"].Value).Equals(WarningMessage))
                    {
                        bWarningRemoved = true;
                    }
                    else
                    {
                        spliced_warnings.Add(Warning);
                    }
                }
                
                //Changes to the array do not reflect in the CimMethodResult object.
                //We need to explicitly replace the array with the changed array.
                MethodResult.OutParameters["WarningMessages"].Value = spliced_warnings.ToArray();
            }

            return bWarningRemoved;
        }

        /// <summary>
        /// Widens the drop-down to the widest item, measured in the combo box's own font; it never
        /// narrows it below the current width. The Graphics object is disposed at the end.
        /// </summary>
        public void ResetComboboxDropDownWidth(object sender)
        {
            ComboBox senderComboBox = (ComboBox)sender;

            int width = senderComboBox.DropDownWidth;

            Graphics g = senderComboBox.CreateGraphics();

            Font font = senderComboBox.Font;

            foreach (string s in senderComboBox.Items.Cast<object>().Select(item => item.ToString()))
            {
                int newWidth = (int)g.MeasureString(s, font).Width;

                if (width < newWidth)
                {
                    width = newWidth;
                }
            }

            senderComboBox.DropDownWidth = width;
            g.Dispose();
        }

        /// <summary>
        /// Sets up a NumericUpDown for an integer setting. For a setting that is not writable, the
        /// range collapses to the current value, the first child control is hidden and the button
        /// is disabled, so a button must be passed in that case. For a writable setting the range
        /// is widened to include the current value: for example min 0, max 100 and a value of 150
        /// give a maximum of 150.
        /// </summary>
        public void UpdateForSettingInt(CimInstance Setting, NumericUpDown NumUpDown, System.Windows.Forms.Button button = null)
        {
            long settingInt = (long)Setting.CimInstanceProperties["RegistryValue"].Value;

            if ((bool)Setting.CimInstanceProperties["Writable"].Value == false)
            {
                SetNumericUpDownMin(NumUpDown, (decimal)settingInt);
                SetNumericUpDownMax(NumUpDown, (decimal)settingInt);
                SetNumericUpDownValue(NumUpDown, (decimal)settingInt);

                SetControlVisible(NumUpDown.Controls[0], false);

                SetControlEnabled(button, false);
            }
            else
            {
                long lMin = (long)Setting.CimInstanceProperties["min"].Value;
                long lMax = (long)Setting.CimInstanceProperties["max"].Value;
                long lStep = (long)Setting.CimInstanceProperties["step"].Value;

                if (settingInt < lMin)
                {
                    SetNumericUpDownMin(NumUpDown, (decimal)settingInt);
                }
                else
                {
                    SetNumericUpDownMin(NumUpDown, (decimal) lMin); 
                }

                if (settingInt > lMax)
                {
                    SetNumericUpDownMax(NumUpDown, (decimal)settingInt);
                }
                else
                {
                    SetNumericUpDownMax(NumUpDown, (decimal) lMax);
                }

                SetNumericUpDownValue(NumUpDown, (decimal) settingInt);
                SetNumericUpDownIncrement(NumUpDown, (decimal) lStep);

                SetControlVisible(NumUpDown.Controls[0], true);

                SetNumericUpDownReadOnly(NumUpDown, false);

                // Make read-only if step value is not 1
                if (lStep != 1)
                {
                    SetNumericUpDownReadOnly(NumUpDown, true);
                }
            }
        }

        /// <summary>
        /// Uses the same filter as RemoveWarningMessage, but returns the text of the last matching
        /// warning, or null if none matched.
        /// </summary>
        public string RemoveAndGetWarningMessage(CimMethodResult MethodResult, UInt32 WarningMessage)
        {
            string strWarning = null;

            Object WarningMessagesValue = MethodResult.OutParameters["WarningMessages"].Value;

            // No warning messages present
            if (null != WarningMessagesValue)
            {
                CimInstance[] MethodResultInstance = (CimInstance[])WarningMessagesValue;

                List<CimInstance> spliced_warnings = new List<CimInstance>();

                foreach (CimInstance Warning in MethodResultInstance)
                {
                    if (((UInt32)Warning.CimInstanceProperties["ErrorCode"].Value).Equals(WarningMessage))
                    {
                        strWarning = Warning.CimInstanceProperties["MessageText"].Value.ToString();
                    }
                    else
                    {
                        spliced_warnings.Add(Warning);
                    }
                }
                //Changes to the array do not reflect in the CimMethodResult object.
                //We need to explicitly replace the array with the changed array.
                MethodResult.OutParameters["WarningMessages"].Value = spliced_warnings.ToArray();
            }

            return strWarning;
        }

        public void CheckIfVLANsMoveToTeam(List<CimInstance> AdapterArray, string WarningMessage)
        {
            // The question is shown on the UI thread through ShowMessageBox, so it is modal to
            // this window.
            DialogResult message_result = ShowMessageBox(this, WarningMessage, "Warning Setting VLANs", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

            // Only "No" removes the VLANs on the given adapters. "Yes" leaves them. A query or
            // removal error goes on to the caller, which reports it and stops.
            if (message_result == DialogResult.No)
            {
                List<CimInstance> LocalVlanList;
                try
                {
                    // VLANs are queried for every adapter in the array and removed one at a time;
                    // CleanUp runs even when a removal throws.
                    LocalVlanList = m_IntelNetQueryObject.GetVlans(AdapterArray); 
                    foreach (CimInstance Vlan in LocalVlanList )
                    {
                        m_IntelNetQueryObject.RemoveObject(Vlan);
                    }
                    
                }
                catch
                {
                    throw;
                }
                finally
                {
                    m_IntelNetQueryObject.CleanUp();
                }
            }
        }

        /// <summary>
        /// Applies only to a team selection; for other nodes it returns false. Each member name is
        /// looked up by OriginalDisplayName in m_AdapterObjects and refreshed, and the loop stops
        /// at the first member that is not disabled. An empty member list returns true, and any
        /// exception returns false.
        /// </summary>
        public bool CheckIfAllTeamMembersDisabled()
        {
            bool all_disabled = true;

            if ((bool)this.MiniportTreeView.SelectedNode.Tag)
            {
             
                 try
                    {
                        string[] TeamMembers = (string[])this.m_SelectedMiniport.CimInstanceProperties["TeamMembers"].Value;

                        for (int i=0;i<TeamMembers.Length;i++)
                        {
                            string str_TeamMember = TeamMembers[i];
                            // The name is copied into a local variable inside the loop, so the
                            // lambda compares against this iteration's member.
                            CimInstance SelectedMiniport = m_AdapterObjects.Find(x => x.CimInstanceProperties["OriginalDisplayName"].Value.ToString().Equals(str_TeamMember));
                            SelectedMiniport = m_IntelNetQueryObject.GetUpdatedObject(SelectedMiniport);

                            if (false == Intel.PowerShell.Network.CommonCode.IsDisabled(SelectedMiniport))
                            {
                                all_disabled = false;

                                break;
                            }
                        }
                    }
                    catch
                    {
                        all_disabled = false;
                    }
                    finally
                    {
                        m_IntelNetQueryObject.CleanUp();
                    }
                    
                }
                else
                {
                    all_disabled = false;
                }

            return all_disabled;
        }

        /// <summary>
        /// Applies only to a team selection. It queries the team's VLANs and returns true only when
        /// at least one exists and all are disabled; no VLANs or any exception gives false.
        /// </summary>
        public bool CheckIfAllTeamVLANsDisabled()
        {
            bool all_disabled = true;

            if ((bool)this.MiniportTreeView.SelectedNode.Tag)
            {
                List<CimInstance> SelectedMiniportList = new List<CimInstance>();

                List<CimInstance> VlanList = new List<CimInstance>();

                try
                {
                    SelectedMiniportList.Add(m_SelectedMiniport);

                    VlanList = m_IntelNetQueryObject.GetVlans(SelectedMiniportList);

                    if (VlanList.Any())
                    {
                        foreach (var Vlan in VlanList)
                        {
                            //All adapters must be disabled
                            if (false == Intel.PowerShell.Network.CommonCode.IsDisabled(Vlan))
                            {
                                all_disabled = false;

                                break;
                            }
                        }
                    }
                    else
                    {
                        all_disabled = false;
                    }
                }
                catch
                {
                    all_disabled = false;
                }
                finally
                {
                    m_IntelNetQueryObject.CleanUp();
                }

            }
            else
            {
                all_disabled = false;
            }

            return all_disabled;
        }

        /// <summary>
        /// Finds the VLAN in the VLAN panel's list by comparing VLANID as a string, refreshes it
        /// and reports whether it is disabled. A VLAN that is missing or fails to refresh gives
        /// false, since the exception is caught.
        /// </summary>
        public bool CheckIfIndividualVLANDisabled(string strVLANID)
        {
            bool bRetVal = false;

            try
            {
                CimInstance SelectedVLAN = VLANs.m_VlanList.Find(x => x.CimInstanceProperties["VLANID"].Value.ToString().Equals(strVLANID));

                SelectedVLAN = m_IntelNetQueryObject.GetUpdatedObject(SelectedVLAN);

                if (true == Intel.PowerShell.Network.CommonCode.IsDisabled(SelectedVLAN))
                {
                    bRetVal = true;
                }
            }
            catch
            {
            }
            finally
            {
                m_IntelNetQueryObject.CleanUp();
            }

            return bRetVal;
        }
        
        #endregion              
    }

}
