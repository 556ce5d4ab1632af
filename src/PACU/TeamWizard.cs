/*
 * A three-step wizard form for building an adapter team. Step 1 picks member adapters, step 2
 * takes a team name and mode, and step 3 picks primary and secondary adapters, after which the
 * team is created. The three step panels get this form through SetTeamWizard and the shared PROSet
 * through SetPROSet. SetPROSet is needed before Finish, because creation, VLAN handling and
 * cleanup go through m_PROSet. m_CurrentStep picks the branch for Next and Back. The first-time
 * flags and cached values decide whether a step's validation and list rebuilding run again or are
 * skipped.
 */
using Release_Manager;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PACU
{
    public class TeamWizard : Form
    {
        /// <summary>
        /// Shared with all three panels by SetPROSet; read only on the step 3 Finish path, for the
        /// VLAN move, cleanup, progress text and adapter list refresh.
        /// </summary>
        private PROSet m_PROSet;
        private Teaming m_teamingPanel;
        private TWStep1Panel m_twStep2Panel;
        /// <summary>
        /// Read only after the team and its priorities are applied; when true, the machine is
        /// restarted before the form closes.
        /// </summary>
        public bool m_bRebootRequired;

        /// <summary>
        /// Holds 1, 2 or 3 and is changed only by the StepNClick methods; Next and Back branch on
        /// it.
        /// </summary>
        private int m_CurrentStep = 1;
        public bool m_bFirstTimeOpeningStep1 = true;
        /// <summary>
        /// Cleared on the first showing of step 2; while still true, step 1 members are always
        /// validated on Next instead of being compared with the cache.
        /// </summary>
        public bool m_bFirstTimeOpeningStep2 = true;
        /// <summary>
        /// Cleared only inside Step3Click, which runs only after name and mode have been cached, so
        /// whenever this is false m_TeamName and m_TypeComboboxValue hold values and the Unchanged
        /// methods can compare against them.
        /// </summary>
        public bool m_bFirstTimeOpeningStep3 = true;

        /// <summary>
        /// True forces step 2 to revalidate before step 3, as after a member change; it is cleared
        /// once that validation passes.
        /// </summary>
        private bool m_bMembersChanged = true;
        private string m_TeamName;
        public string m_TypeComboboxValue;
        /// <summary>
        /// Primary and secondary texts saved when Back leaves step 3; step 1 can only be reached
        /// again through that Back, so they are set before ResetPrimaryAndSecondary reads them.
        /// </summary>
        private string m_PrimaryAdapterValue;
        private string m_SecondaryAdapterValue;

        Font SelectedHeadingFont = new Font("Intel Clear", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        Font UnselectedHeadingFont = new Font("Intel Clear", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        /// <summary>
        /// The two subheading fonts are identical, so only the colour tells a selected subheading
        /// from an unselected one.
        /// </summary>
        Font SelectedSubheadingFont = new Font("Intel Clear", 8.999999f, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        Font UnselectedSubheadingFont = new Font("Intel Clear", 8.999999f, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        Color SelectedFontColor = Color.White;
        Color UnselectedFontColor = Color.FromArgb(187, 187, 187);
        Color SelectedPanelBackgroundColor = Color.FromArgb(0, 174, 239);
        Color UnselectedPanelBackgroundColor = Color.FromArgb(243, 243, 243);

        #region Constructor

        /// <summary>
        /// InitializeComponent must run first, because it creates the three step panels that
        /// SetTeamWizard is then called on.
        /// </summary>
        public TeamWizard(Teaming teaming)
        {
            InitializeComponent();
            WizardStep1Panel.SetTeamWizard(this);
            WizardStep2Panel.SetTeamWizard(this);
            WizardStep3Panel.SetTeamWizard(this);

            m_teamingPanel = teaming;
        }

        #endregion Constructor

        #region Set Methods

        public void SetStep2Panel(TWStep1Panel Step2)
        {
            m_twStep2Panel = Step2;
        }

        public void SetPROSet(PROSet proset)
        {
            m_PROSet = proset;
            WizardStep1Panel.SetPROSet(m_PROSet);
            WizardStep2Panel.SetPROSet(m_PROSet);
            WizardStep3Panel.SetPROSet(m_PROSet);
        }

        #endregion Set Methods

        #region Windows Forms Events

        /// <summary>
        /// The wizard opens on step 1, which has no previous step, so Back starts disabled.
        /// </summary>
        private void TeamWizard_Load(object sender, EventArgs e)
        {
            PROSet.SetControlEnabled(BackButton, false);
        }

        #endregion Windows Forms Events

        #region Methods

        /// <summary>
        /// Shows only the step 1 panel and highlights its header; the Next and Back button states
        /// are left to the caller.
        /// </summary>
        private void Step1Click()
        {
            m_CurrentStep = 1;
            m_bFirstTimeOpeningStep1 = false;
            PROSet.SetControlVisible(WizardStep3Panel, false);
            PROSet.SetControlVisible(WizardStep2Panel, false);
            PROSet.SetControlVisible(WizardStep1Panel, true);

            SelectPanel(Step1Header, Step1Label, Step1SubLabel);
            UnselectPanel(Step2Header, Step2Label, Step2SubLabel);
            UnselectPanel(Step3Header, Step3Label, Step3SubLabel);
        }

        private void Step2Click()
        {
            m_CurrentStep = 2;
            // Next is held disabled on the first visit, or whenever the name box is empty;
            // otherwise it keeps the state the caller left it in.
            if (m_bFirstTimeOpeningStep2 == true || (m_bFirstTimeOpeningStep2 == false && WizardStep2Panel.TeamNameTextbox.Text.Equals("")))
            {
                PROSet.SetControlEnabled(NextButton, false);
            }
            m_bFirstTimeOpeningStep2 = false;
            PROSet.SetControlEnabled(BackButton, true);
            PROSet.SetControlVisible(WizardStep1Panel, false);
            PROSet.SetControlVisible(WizardStep3Panel, false);
            PROSet.SetControlVisible(WizardStep2Panel, true);

            SelectPanel(Step2Header, Step2Label, Step2SubLabel);
            UnselectPanel(Step1Header, Step1Label, Step1SubLabel);
            UnselectPanel(Step3Header, Step3Label, Step3SubLabel);
        }

        private void Step3Click()
        {
            m_CurrentStep = 3;
            m_bFirstTimeOpeningStep3 = false;
            // The same button becomes Finish on step 3; Back from step 3 restores the text "Next".
            PROSet.SetControlText(NextButton, "Finish");
            PROSet.SetControlVisible(WizardStep2Panel, false);
            PROSet.SetControlVisible(WizardStep1Panel, false);
            PROSet.SetControlVisible(WizardStep3Panel, true);

            SelectPanel(Step3Header, Step3Label, Step3SubLabel);
            UnselectPanel(Step2Header, Step2Label, Step2SubLabel);
            UnselectPanel(Step1Header, Step1Label, Step1SubLabel);
        }

        /// <summary>
        /// Applies the highlighted colours and fonts to one header; UnselectPanel applies the grey
        /// scheme, so each StepNClick calls one select and two unselects.
        /// </summary>
        private void SelectPanel(Panel StepPanel, Label StepLabel, Label StepSubLabel)
        {
            PROSet.SetControlBackColor(StepPanel, SelectedPanelBackgroundColor);
            PROSet.SetControlForeColor(StepLabel, SelectedFontColor);
            PROSet.SetControlForeColor(StepSubLabel, SelectedFontColor);
            PROSet.SetControlFont(StepLabel, SelectedHeadingFont);
            PROSet.SetControlFont(StepSubLabel, SelectedSubheadingFont);
        }

        private void UnselectPanel(Panel StepPanel, Label StepLabel, Label StepSubLabel)
        {
            PROSet.SetControlBackColor(StepPanel, UnselectedPanelBackgroundColor);
            PROSet.SetControlForeColor(StepLabel, UnselectedFontColor);
            PROSet.SetControlForeColor(StepSubLabel, UnselectedFontColor);
            PROSet.SetControlFont(StepLabel, UnselectedHeadingFont);
            PROSet.SetControlFont(StepSubLabel, UnselectedSubheadingFont);
        }

        /// <summary>
        /// Each branch validates only what changed since the last accepted move. A failed
        /// validation leaves the wizard on the current step with the form enabled again.
        /// </summary>
        private void NextButton_Click(object sender, EventArgs e)
        {
            // Go to Step 2 if on Step 1 and Next is clicked
            // Go to Step 3 if on Step 2 and Next is clicked
            // Go to CreateTeam if on Step 3 and Next is clicked
            if (m_CurrentStep == 1)
            {
                Cursor = Cursors.WaitCursor;
                PROSet.SetControlEnabled(this, false);
                // This reduces to "first visit to step 2, or members differ from the cache".
                // Short-circuiting means SelectedTeamMembersUnchanged is not called on the first
                // visit.
                if ((!m_bFirstTimeOpeningStep2 && !WizardStep1Panel.SelectedTeamMembersUnchanged()) || m_bFirstTimeOpeningStep2)
                {
                    if (WizardStep1Panel.ValidateTeamMembersModeUnknown() == true)
                    {
                        // The order matters. Members are cached first, step 2 modes are then
                        // initialised, and step 3 lists are rebuilt from the members. The changed
                        // flag is set so that step 2 must revalidate.
                        WizardStep1Panel.CacheSelectedTeamMembers();
                        WizardStep2Panel.InitializeTeamModes();
                        UpdatingPrioritiesForStep3();
                        m_bMembersChanged = true;
                        Step2Click();
                    }
                }
                else
                {
                    Step2Click();
                }
                PROSet.SetControlEnabled(this, true);
                Cursor = Cursors.Default;
            }
            else if (m_CurrentStep == 2)
            {
                Cursor = Cursors.WaitCursor;
                PROSet.SetControlEnabled(this, false);
                // This is true on the first visit to step 3, or when members, mode or name
                // changed. For example, returning with nothing edited and m_bMembersChanged false
                // goes straight to Step3Click.
                if ((!m_bFirstTimeOpeningStep3 && (m_bMembersChanged || !TeamModeValueUnchanged())) ||
                    (!m_bFirstTimeOpeningStep3 && !TeamNameValueUnchanged()) || m_bFirstTimeOpeningStep3)
                {
                    bool bValidationPassed = true;
                    // Mode validation runs when members or mode changed, and name validation runs
                    // when members or name changed. Both are called even if the first fails. For
                    // example, an edit to the name only runs just ValidateTeamName.
                    if ((!m_bFirstTimeOpeningStep3 && (m_bMembersChanged || !TeamModeValueUnchanged())) || m_bFirstTimeOpeningStep3)
                    {
                        if (!WizardStep2Panel.ValidateTeamMembersAndMode())
                            bValidationPassed = false;
                    }
                    if ((!m_bFirstTimeOpeningStep3 && (m_bMembersChanged || !TeamNameValueUnchanged())) || m_bFirstTimeOpeningStep3)
                    {
                        if (!WizardStep2Panel.ValidateTeamName())
                            bValidationPassed = false;
                    }

                    if (bValidationPassed)
                    {
                        // Saving the accepted name and mode and clearing the flag means an
                        // unchanged return to step 3 skips both validations.
                        CacheTeamNameAndModeValues();
                        m_bMembersChanged = false;
                        Step3Click();
                    }
                }
                else
                {
                    Step3Click();
                }
                PROSet.SetControlEnabled(this, true);
                Cursor = Cursors.Default;
            }
            else // m_CurrentStep == 3
            {
                // Read in finally to decide whether the form must be re-enabled; the success path
                // already re-enabled it before Close.
                bool bCreateTeamSucceeded = false;
                // If the priority check fails, nothing below runs and the wizard stays on step 3,
                // still enabled.
                if (WizardStep3Panel.CheckApplyTeamPriorities() == true)
                {
                    PROSet.SetControlEnabled(this, false);
                    Cursor = Cursors.WaitCursor;
                    try
                    {
                        // The VLAN move check runs only when the step 1 panel has produced a
                        // warning message.
                        if (WizardStep1Panel.VLANsWarningMsg != null)
                        {
                            // Check if any VLANs on the para-virtualized NIC needs to move to the Team
                            m_PROSet.CheckIfVLANsMoveToTeam(WizardStep1Panel.m_MemberAdapterList, WizardStep1Panel.VLANsWarningMsg);
                        }

                        // Any exception from the VLAN check, creation, priorities or restart lands
                        // in the catch; the form stays open on step 3 so the user can try again.
                        WizardStep3Panel.CreateTeam();
                        WizardStep3Panel.ApplyTeamPriorities();

                        // Reboot if needed
                        if (m_bRebootRequired)
                        {
                            Intel.PowerShell.Network.CommonCode.RestartMachine();
                        }

                        bCreateTeamSucceeded = true;
                        // Mono does not close a disabled form.
                        PROSet.SetControlEnabled(this, true);
                        Close();
                        // These run after Close: the progress text is shown, the new team's name
                        // is selected and the adapter list is reloaded.
                        m_PROSet.ProgressUpdate("Loading...");
                        m_PROSet.m_strSelectedMiniport = WizardStep2Panel.m_TeamName;
                        m_PROSet.RefreshAdapterList(false);
                    }
                    catch
                    {
                        MessageBox.Show(this, "An error occurred creating the Team.\n\nPlease try again.", "New Team Wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        // Runs after both success and failure.
                        m_PROSet.m_IntelNetQueryObject.CleanUp();

                        if (!bCreateTeamSucceeded)
                        {
                            PROSet.SetControlEnabled(this, true);
                        }
                        Cursor = Cursors.Default;
                    }
                }
            }
        }

        private void BackButton_Click(object sender, EventArgs e)
        {
            // Go to Step 1 if on Step 2
            // Go to Step 2 if on Step 3
            if (m_CurrentStep == 2)
            {
                // Step 1 has no input gating on Next, so Next is re-enabled; Back is disabled
                // because step 1 is the first step.
                PROSet.SetControlEnabled(NextButton, true);
                PROSet.SetControlEnabled(BackButton, false);
                // Name and mode are cached on the way back, so step 2 can restore the mode after
                // step 1 rebuilds the list. A name or mode that differs from the accepted one is
                // validated on the next step 2 to step 3 move, as after a member change.
                if (!m_bFirstTimeOpeningStep3 && (!TeamNameValueUnchanged() || !TeamModeValueUnchanged()))
                {
                    m_bMembersChanged = true;
                }
                CacheTeamNameAndModeValues();
                Step1Click();
            }
            else if (m_CurrentStep == 3)
            {
                // Primary and secondary are cached before leaving step 3. If the user then changes
                // members in step 1, the rebuilt lists can restore these choices.
                PROSet.SetControlText(NextButton, "Next");
                CachePrimarySecondaryAdapterValues();
                Step2Click();
            }
        }

        /// <summary>
        /// Closes without creating anything.
        /// </summary>
        private void Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Takes the current step 2 name and mode text as the accepted baseline for the Unchanged
        /// comparisons.
        /// </summary>
        public void CacheTeamNameAndModeValues()
        {
            m_TeamName = WizardStep2Panel.TeamNameTextbox.Text;
            m_TypeComboboxValue = WizardStep2Panel.TeamTypeCombobox.Text;
        }

        /// <summary>
        /// The comparison is an exact, case-sensitive string match. The cache must be set first,
        /// and every caller guards this with !m_bFirstTimeOpeningStep3.
        /// </summary>
        public bool TeamModeValueUnchanged()
        {
            bool bUnchanged = false;
            if (m_TypeComboboxValue.Equals(WizardStep2Panel.TeamTypeCombobox.Text))
            {
                bUnchanged = true;
            }
            return bUnchanged;
        }

        /// <summary>
        /// Same rule as TeamModeValueUnchanged; a name differing only in letter case counts as
        /// changed.
        /// </summary>
        public bool TeamNameValueUnchanged()
        {
            bool bUnchanged = false;
            if (m_TeamName.Equals(WizardStep2Panel.TeamNameTextbox.Text))
            {
                bUnchanged = true;
            }
            return bUnchanged;
        }

        private void CachePrimarySecondaryAdapterValues()
        {
            m_PrimaryAdapterValue = WizardStep3Panel.PrimaryAdapterCombobox.Text;
            m_SecondaryAdapterValue = WizardStep3Panel.SecondaryAdapterCombobox.Text;
        }

        /// <summary>
        /// Restores each cached choice only if that adapter is still a member; otherwise it falls
        /// back to "None Selected". For example, with a cached primary "A" and members now "B" and
        /// "C", primary becomes "None Selected".
        /// </summary>
        private void ResetPrimaryAndSecondary()
        {
            // Primary
            if (WizardStep1Panel.m_TeamMembersListStr.Contains(m_PrimaryAdapterValue))
            {
                PROSet.ComboboxSelectedIndex(WizardStep3Panel.PrimaryAdapterCombobox, WizardStep3Panel.PrimaryAdapterCombobox.FindStringExact(m_PrimaryAdapterValue));
            }
            else
            {
                PROSet.ComboboxSelectedIndex(WizardStep3Panel.PrimaryAdapterCombobox, WizardStep3Panel.PrimaryAdapterCombobox.FindStringExact("None Selected"));
            }

            // Secondary
            if (WizardStep1Panel.m_TeamMembersListStr.Contains(m_SecondaryAdapterValue))
            {
                PROSet.ComboboxSelectedIndex(WizardStep3Panel.SecondaryAdapterCombobox, WizardStep3Panel.SecondaryAdapterCombobox.FindStringExact(m_SecondaryAdapterValue));
            }
            else
            {
                PROSet.ComboboxSelectedIndex(WizardStep3Panel.SecondaryAdapterCombobox, WizardStep3Panel.SecondaryAdapterCombobox.FindStringExact("None Selected"));
            }
        }

        /// <summary>
        /// Rebuilds both step 3 lists as "None Selected" followed by every member, in member order.
        /// Earlier choices are restored only when step 3 has been shown before.
        /// </summary>
        private void UpdatingPrioritiesForStep3()
        {
            // The count comes from the checked items in the step 1 list view, not from the member
            // string list.
            int nMemberCount = WizardStep1Panel.MemberAdaptersCheckListView.CheckedItems.Count;

            // Rebuild comboboxes for primary and secondary
            PROSet.ClearCombobox(WizardStep3Panel.PrimaryAdapterCombobox);
            PROSet.ClearCombobox(WizardStep3Panel.SecondaryAdapterCombobox);
            PROSet.ComboBoxAddItems(WizardStep3Panel.PrimaryAdapterCombobox, "None Selected");
            PROSet.ComboBoxAddItems(WizardStep3Panel.SecondaryAdapterCombobox, "None Selected");
            foreach (string AdapterName in WizardStep1Panel.m_TeamMembersListStr)
            {
                PROSet.ComboBoxAddItems(WizardStep3Panel.PrimaryAdapterCombobox, AdapterName);
                PROSet.ComboBoxAddItems(WizardStep3Panel.SecondaryAdapterCombobox, AdapterName);
            }

            if (m_bFirstTimeOpeningStep3)
            {
                PROSet.ComboboxSelectedIndex(WizardStep3Panel.PrimaryAdapterCombobox, WizardStep3Panel.PrimaryAdapterCombobox.FindStringExact("None Selected"));
                PROSet.ComboboxSelectedIndex(WizardStep3Panel.SecondaryAdapterCombobox, WizardStep3Panel.SecondaryAdapterCombobox.FindStringExact("None Selected"));
                PROSet.SetControlEnabled(WizardStep3Panel.SecondaryAdapterCombobox, false);
            }
            else
            {
                ResetPrimaryAndSecondary();
            }

            // This runs after the first-visit branch, so the secondary list ends up enabled or
            // disabled purely by this count. With exactly one member it is disabled.
            if (nMemberCount == 1)
            {
                PROSet.SetControlEnabled(WizardStep3Panel.SecondaryAdapterCombobox, false);
            }
            else
            {
                PROSet.SetControlEnabled(WizardStep3Panel.SecondaryAdapterCombobox, true);
            }
        }

        #endregion Methods

        #region Dispose and InitializeComponent

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel Step1Header;
        private System.Windows.Forms.Panel BottomHorizontalBorder1;
        private System.Windows.Forms.Label Step1Label;
        private System.Windows.Forms.Label Step1SubLabel;
        private System.Windows.Forms.Panel Step2Header;
        private System.Windows.Forms.Label Step2Label;
        private System.Windows.Forms.Label Step2SubLabel;
        private System.Windows.Forms.Panel Step3Header;
        private System.Windows.Forms.Label Step3Label;
        private System.Windows.Forms.Label Step3SubLabel;
        private System.Windows.Forms.Panel VerticalBorder1;
        private System.Windows.Forms.Panel TopHorizontalBorder1;
        private System.Windows.Forms.Panel TopHorizontalBorder2;
        private System.Windows.Forms.Panel TopHorizontalBorder3;
        private System.Windows.Forms.Panel ButtonsPanel;
        private System.Windows.Forms.Panel TeamWizardBodyPanel;
        public TWStep2Panel WizardStep2Panel;
        public TWStep1Panel WizardStep1Panel;
        public TWStep3Panel WizardStep3Panel;
        private System.Windows.Forms.Panel BottomHorizontalBorder2;
        private System.Windows.Forms.Panel VerticalBorder3;
        private System.Windows.Forms.Panel BottomHorizontalBorder3;
        private Release_Manager.IntelButton BackButton;
        private Release_Manager.IntelButton CancelButton;
        private System.Windows.Forms.Panel VerticalBorder2;
        public Release_Manager.IntelButton NextButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is built here. The three headers sit side by side at x 0, 200 and 400, each 200
        /// wide. All three step panels share the rectangle at (0, 67). WizardStep1Panel is added to
        /// Controls first, so it is frontmost at start, and Step1Header starts in the selected
        /// colours to match m_CurrentStep = 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.Step1Header = new System.Windows.Forms.Panel();
            this.TopHorizontalBorder1 = new System.Windows.Forms.Panel();
            this.BottomHorizontalBorder1 = new System.Windows.Forms.Panel();
            this.TeamWizardBodyPanel = new System.Windows.Forms.Panel();
            this.Step1Label = new System.Windows.Forms.Label();
            this.Step1SubLabel = new System.Windows.Forms.Label();
            this.Step2Header = new System.Windows.Forms.Panel();
            this.BottomHorizontalBorder2 = new System.Windows.Forms.Panel();
            this.TopHorizontalBorder2 = new System.Windows.Forms.Panel();
            this.VerticalBorder1 = new System.Windows.Forms.Panel();
            this.Step2Label = new System.Windows.Forms.Label();
            this.Step2SubLabel = new System.Windows.Forms.Label();
            this.Step3Header = new System.Windows.Forms.Panel();
            this.VerticalBorder2 = new System.Windows.Forms.Panel();
            this.VerticalBorder3 = new System.Windows.Forms.Panel();
            this.BottomHorizontalBorder3 = new System.Windows.Forms.Panel();
            this.TopHorizontalBorder3 = new System.Windows.Forms.Panel();
            this.Step3Label = new System.Windows.Forms.Label();
            this.Step3SubLabel = new System.Windows.Forms.Label();
            this.ButtonsPanel = new System.Windows.Forms.Panel();
            this.NextButton = new Release_Manager.IntelButton();
            this.BackButton = new Release_Manager.IntelButton();
            this.CancelButton = new Release_Manager.IntelButton();
            this.WizardStep2Panel = new PACU.TWStep2Panel();
            this.WizardStep1Panel = new PACU.TWStep1Panel();
            this.WizardStep3Panel = new PACU.TWStep3Panel();
            this.Step1Header.SuspendLayout();
            this.BottomHorizontalBorder1.SuspendLayout();
            this.Step2Header.SuspendLayout();
            this.Step3Header.SuspendLayout();
            this.ButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Step1Header
            // 
            this.Step1Header.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(239)))));
            this.Step1Header.Controls.Add(this.TopHorizontalBorder1);
            this.Step1Header.Controls.Add(this.BottomHorizontalBorder1);
            this.Step1Header.Controls.Add(this.Step1Label);
            this.Step1Header.Controls.Add(this.Step1SubLabel);
            this.Step1Header.Location = new System.Drawing.Point(0, 0);
            this.Step1Header.Name = "Step1Header";
            this.Step1Header.Size = new System.Drawing.Size(200, 67);
            this.Step1Header.TabIndex = 40;
            // 
            // TopHorizontalBorder1
            // 
            this.TopHorizontalBorder1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.TopHorizontalBorder1.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopHorizontalBorder1.Location = new System.Drawing.Point(0, 0);
            this.TopHorizontalBorder1.Name = "TopHorizontalBorder1";
            this.TopHorizontalBorder1.Size = new System.Drawing.Size(200, 1);
            this.TopHorizontalBorder1.TabIndex = 48;
            // 
            // BottomHorizontalBorder1
            // 
            this.BottomHorizontalBorder1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.BottomHorizontalBorder1.Controls.Add(this.TeamWizardBodyPanel);
            this.BottomHorizontalBorder1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BottomHorizontalBorder1.Location = new System.Drawing.Point(0, 66);
            this.BottomHorizontalBorder1.Name = "BottomHorizontalBorder1";
            this.BottomHorizontalBorder1.Size = new System.Drawing.Size(200, 1);
            this.BottomHorizontalBorder1.TabIndex = 47;
            // 
            // TeamWizardBodyPanel
            // 
            this.TeamWizardBodyPanel.Location = new System.Drawing.Point(0, 4);
            this.TeamWizardBodyPanel.Name = "TeamWizardBodyPanel";
            this.TeamWizardBodyPanel.Size = new System.Drawing.Size(600, 341);
            this.TeamWizardBodyPanel.TabIndex = 43;
            // 
            // Step1Label
            // 
            this.Step1Label.AutoSize = true;
            this.Step1Label.Font = new System.Drawing.Font("Intel Clear", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Step1Label.ForeColor = System.Drawing.Color.White;
            this.Step1Label.Location = new System.Drawing.Point(10, 10);
            this.Step1Label.Name = "Step1Label";
            this.Step1Label.Size = new System.Drawing.Size(70, 26);
            this.Step1Label.TabIndex = 21;
            this.Step1Label.Text = "Step 1";
            // 
            // Step1SubLabel
            // 
            this.Step1SubLabel.AutoSize = true;
            this.Step1SubLabel.Font = new System.Drawing.Font("Intel Clear", 8.999999F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Step1SubLabel.ForeColor = System.Drawing.Color.White;
            this.Step1SubLabel.Location = new System.Drawing.Point(12, 36);
            this.Step1SubLabel.Name = "Step1SubLabel";
            this.Step1SubLabel.Size = new System.Drawing.Size(137, 18);
            this.Step1SubLabel.TabIndex = 34;
            this.Step1SubLabel.Text = "Select Member Adapters";
            // 
            // Step2Header
            // 
            this.Step2Header.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.Step2Header.Controls.Add(this.BottomHorizontalBorder2);
            this.Step2Header.Controls.Add(this.TopHorizontalBorder2);
            this.Step2Header.Controls.Add(this.VerticalBorder1);
            this.Step2Header.Controls.Add(this.Step2Label);
            this.Step2Header.Controls.Add(this.Step2SubLabel);
            this.Step2Header.Location = new System.Drawing.Point(200, 0);
            this.Step2Header.Name = "Step2Header";
            this.Step2Header.Size = new System.Drawing.Size(200, 67);
            this.Step2Header.TabIndex = 41;
            // 
            // BottomHorizontalBorder2
            // 
            this.BottomHorizontalBorder2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.BottomHorizontalBorder2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BottomHorizontalBorder2.Location = new System.Drawing.Point(1, 66);
            this.BottomHorizontalBorder2.Name = "BottomHorizontalBorder2";
            this.BottomHorizontalBorder2.Size = new System.Drawing.Size(199, 1);
            this.BottomHorizontalBorder2.TabIndex = 50;
            // 
            // TopHorizontalBorder2
            // 
            this.TopHorizontalBorder2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.TopHorizontalBorder2.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopHorizontalBorder2.Location = new System.Drawing.Point(1, 0);
            this.TopHorizontalBorder2.Name = "TopHorizontalBorder2";
            this.TopHorizontalBorder2.Size = new System.Drawing.Size(199, 1);
            this.TopHorizontalBorder2.TabIndex = 49;
            // 
            // VerticalBorder1
            // 
            this.VerticalBorder1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.VerticalBorder1.Dock = System.Windows.Forms.DockStyle.Left;
            this.VerticalBorder1.Location = new System.Drawing.Point(0, 0);
            this.VerticalBorder1.Name = "VerticalBorder1";
            this.VerticalBorder1.Size = new System.Drawing.Size(1, 67);
            this.VerticalBorder1.TabIndex = 48;
            // 
            // Step2Label
            // 
            this.Step2Label.AutoSize = true;
            this.Step2Label.Font = new System.Drawing.Font("Intel Clear", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Step2Label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.Step2Label.Location = new System.Drawing.Point(10, 10);
            this.Step2Label.Name = "Step2Label";
            this.Step2Label.Size = new System.Drawing.Size(67, 25);
            this.Step2Label.TabIndex = 35;
            this.Step2Label.Text = "Step 2";
            // 
            // Step2SubLabel
            // 
            this.Step2SubLabel.AutoSize = true;
            this.Step2SubLabel.Font = new System.Drawing.Font("Intel Clear", 8.999999F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Step2SubLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.Step2SubLabel.Location = new System.Drawing.Point(12, 36);
            this.Step2SubLabel.Name = "Step2SubLabel";
            this.Step2SubLabel.Size = new System.Drawing.Size(146, 18);
            this.Step2SubLabel.TabIndex = 36;
            this.Step2SubLabel.Text = "Provide Team Information";
            // 
            // Step3Header
            // 
            this.Step3Header.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.Step3Header.Controls.Add(this.VerticalBorder2);
            this.Step3Header.Controls.Add(this.VerticalBorder3);
            this.Step3Header.Controls.Add(this.BottomHorizontalBorder3);
            this.Step3Header.Controls.Add(this.TopHorizontalBorder3);
            this.Step3Header.Controls.Add(this.Step3Label);
            this.Step3Header.Controls.Add(this.Step3SubLabel);
            this.Step3Header.Location = new System.Drawing.Point(400, 0);
            this.Step3Header.Name = "Step3Header";
            this.Step3Header.Size = new System.Drawing.Size(200, 67);
            this.Step3Header.TabIndex = 42;
            // 
            // VerticalBorder2
            // 
            this.VerticalBorder2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.VerticalBorder2.Dock = System.Windows.Forms.DockStyle.Left;
            this.VerticalBorder2.Location = new System.Drawing.Point(0, 1);
            this.VerticalBorder2.Name = "VerticalBorder2";
            this.VerticalBorder2.Size = new System.Drawing.Size(1, 65);
            this.VerticalBorder2.TabIndex = 53;
            // 
            // VerticalBorder3
            // 
            this.VerticalBorder3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.VerticalBorder3.Dock = System.Windows.Forms.DockStyle.Right;
            this.VerticalBorder3.Location = new System.Drawing.Point(199, 1);
            this.VerticalBorder3.Name = "VerticalBorder3";
            this.VerticalBorder3.Size = new System.Drawing.Size(1, 65);
            this.VerticalBorder3.TabIndex = 52;
            // 
            // BottomHorizontalBorder3
            // 
            this.BottomHorizontalBorder3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.BottomHorizontalBorder3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BottomHorizontalBorder3.Location = new System.Drawing.Point(0, 66);
            this.BottomHorizontalBorder3.Name = "BottomHorizontalBorder3";
            this.BottomHorizontalBorder3.Size = new System.Drawing.Size(200, 1);
            this.BottomHorizontalBorder3.TabIndex = 51;
            // 
            // TopHorizontalBorder3
            // 
            this.TopHorizontalBorder3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.TopHorizontalBorder3.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopHorizontalBorder3.Location = new System.Drawing.Point(0, 0);
            this.TopHorizontalBorder3.Name = "TopHorizontalBorder3";
            this.TopHorizontalBorder3.Size = new System.Drawing.Size(200, 1);
            this.TopHorizontalBorder3.TabIndex = 50;
            // 
            // Step3Label
            // 
            this.Step3Label.AutoSize = true;
            this.Step3Label.Font = new System.Drawing.Font("Intel Clear", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Step3Label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.Step3Label.Location = new System.Drawing.Point(10, 10);
            this.Step3Label.Name = "Step3Label";
            this.Step3Label.Size = new System.Drawing.Size(67, 25);
            this.Step3Label.TabIndex = 37;
            this.Step3Label.Text = "Step 3";
            // 
            // Step3SubLabel
            // 
            this.Step3SubLabel.AutoSize = true;
            this.Step3SubLabel.Font = new System.Drawing.Font("Intel Clear", 8.999999F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Step3SubLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
            this.Step3SubLabel.Location = new System.Drawing.Point(12, 36);
            this.Step3SubLabel.Name = "Step3SubLabel";
            this.Step3SubLabel.Size = new System.Drawing.Size(158, 18);
            this.Step3SubLabel.TabIndex = 38;
            this.Step3SubLabel.Text = "Configure Member Adapters";
            // 
            // ButtonsPanel
            // 
            this.ButtonsPanel.BackColor = System.Drawing.Color.White;
            this.ButtonsPanel.Controls.Add(this.NextButton);
            this.ButtonsPanel.Controls.Add(this.BackButton);
            this.ButtonsPanel.Controls.Add(this.CancelButton);
            this.ButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ButtonsPanel.Font = new System.Drawing.Font("Intel Clear", 8.249999F);
            this.ButtonsPanel.Location = new System.Drawing.Point(0, 420);
            this.ButtonsPanel.Name = "ButtonsPanel";
            this.ButtonsPanel.Size = new System.Drawing.Size(599, 45);
            this.ButtonsPanel.TabIndex = 3;
            // 
            // NextButton
            // 
            this.NextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NextButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(197)))));
            this.NextButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.NextButton.FlatAppearance.BorderSize = 0;
            this.NextButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.NextButton.Font = new System.Drawing.Font("Intel Clear", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NextButton.ForeColor = System.Drawing.Color.White;
            this.NextButton.Location = new System.Drawing.Point(356, 6);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(115, 32);
            this.NextButton.TabIndex = 36;
            this.NextButton.Text = "Next";
            this.NextButton.UseVisualStyleBackColor = false;
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // BackButton
            // 
            this.BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BackButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(197)))));
            this.BackButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.BackButton.FlatAppearance.BorderSize = 0;
            this.BackButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BackButton.Font = new System.Drawing.Font("Intel Clear", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BackButton.ForeColor = System.Drawing.Color.White;
            this.BackButton.Location = new System.Drawing.Point(235, 6);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(115, 32);
            this.BackButton.TabIndex = 34;
            this.BackButton.Text = "Back";
            this.BackButton.UseVisualStyleBackColor = false;
            this.BackButton.Click += new System.EventHandler(this.BackButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(197)))));
            this.CancelButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.CancelButton.FlatAppearance.BorderSize = 0;
            this.CancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CancelButton.Font = new System.Drawing.Font("Intel Clear", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CancelButton.ForeColor = System.Drawing.Color.White;
            this.CancelButton.Location = new System.Drawing.Point(477, 6);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(115, 32);
            this.CancelButton.TabIndex = 35;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.UseVisualStyleBackColor = false;
            this.CancelButton.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // WizardStep2Panel
            // 
            this.WizardStep2Panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.WizardStep2Panel.BackColor = System.Drawing.Color.White;
            this.WizardStep2Panel.Location = new System.Drawing.Point(0, 67);
            this.WizardStep2Panel.Name = "WizardStep2Panel";
            this.WizardStep2Panel.Size = new System.Drawing.Size(597, 353);
            this.WizardStep2Panel.TabIndex = 44;
            // 
            // WizardStep1Panel
            // 
            this.WizardStep1Panel.BackColor = System.Drawing.Color.White;
            this.WizardStep1Panel.Location = new System.Drawing.Point(0, 67);
            this.WizardStep1Panel.Name = "WizardStep1Panel";
            this.WizardStep1Panel.Size = new System.Drawing.Size(597, 353);
            this.WizardStep1Panel.TabIndex = 43;
            // 
            // WizardStep3Panel
            // 
            this.WizardStep3Panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.WizardStep3Panel.Location = new System.Drawing.Point(0, 67);
            this.WizardStep3Panel.Name = "WizardStep3Panel";
            this.WizardStep3Panel.Size = new System.Drawing.Size(597, 353);
            this.WizardStep3Panel.TabIndex = 45;
            // 
            // TeamWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(599, 465);
            this.Controls.Add(this.WizardStep1Panel);
            this.Controls.Add(this.ButtonsPanel);
            this.Controls.Add(this.Step3Header);
            this.Controls.Add(this.Step2Header);
            this.Controls.Add(this.Step1Header);
            this.Controls.Add(this.WizardStep3Panel);
            this.Controls.Add(this.WizardStep2Panel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TeamWizard";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "New Team Wizard";
            this.Load += new System.EventHandler(this.TeamWizard_Load);
            this.Step1Header.ResumeLayout(false);
            this.Step1Header.PerformLayout();
            this.BottomHorizontalBorder1.ResumeLayout(false);
            this.Step2Header.ResumeLayout(false);
            this.Step2Header.PerformLayout();
            this.Step3Header.ResumeLayout(false);
            this.Step3Header.PerformLayout();
            this.ButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion Dispose and InitializeComponent
    }
}
