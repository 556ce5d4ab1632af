/*
 * Lets the user choose a primary and a secondary adapter for a new team, then validates and
 * applies that choice. SetPROSet and SetTeamWizard must be called first, because every action
 * reaches the shared PROSet query object and the earlier wizard panels through the references they
 * store. CreateTeam builds the team from the earlier panels' members, mode and name and keeps it.
 * CheckApplyTeamPriorities then checks the two combo box texts, and ApplyTeamPriorities validates
 * and sets the priorities on that kept team. The selection handlers stop both boxes from holding
 * the same adapter, and the text "None Selected" marks an empty choice everywhere.
 */
namespace PACU
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using System.Resources;
    using Microsoft.Management.Infrastructure;
    using Intel.PROSet.CommonInterface;

    public class TWStep3Panel : UserControl
    {
        private PROSet m_PROSet;
        private TeamWizard m_TeamWizard;
        /// <summary>
        /// Null until CreateTeam runs; ApplyTeamPriorities passes it to both ValidateTeamPrimaries
        /// and SetTeamPrimaries.
        /// </summary>
        private CimInstance m_NewTeam; // newly created team

        private IContainer components;
        private Panel Step3Panel;
        private Label DescriptionLabel1;
        private Label SecondaryAdapterLabel;
        private Label PrimaryAdapterLabel;
        public ComboBox SecondaryAdapterCombobox;
        /// <summary>
        /// ApplyTeamPriorities finds an adapter only when an item's text equals that adapter's
        /// OriginalDisplayName.
        /// </summary>
        public ComboBox PrimaryAdapterCombobox;

        public TWStep3Panel()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Saves main PROSet class to access methods and variables
        /// </summary>
        public void SetPROSet(PROSet proset)
        {
            m_PROSet = proset;
        }

        /// <summary>
        /// Saves main Team Wizard class to access methods and variables
        /// </summary>
        public void SetTeamWizard(TeamWizard teamWizard)
        {
            m_TeamWizard = teamWizard;
        }

        /// <summary>
        /// Verifies that the selected priority values are valid. Popup displayed if invalid.
        /// </summary>
        public bool CheckApplyTeamPriorities()
        {
            TraceObj Trace = new TraceObj();
            bool bResult = true;

            string PrimaryAdapterComboboxString = PrimaryAdapterCombobox.Text;
            string SecondaryAdapterComboboxString = SecondaryAdapterCombobox.Text;

            // Looks up the step 2 team type text in m_TeamModeMap, so a null SelectedItem or an
            // unmapped text throws here instead of returning false.
            uint teamMode = m_TeamWizard.WizardStep2Panel.m_TeamModeMap[m_TeamWizard.WizardStep2Panel.TeamTypeCombobox.SelectedItem.ToString()].TeamModeInt;

            //if a Priority: Secondary has been selected, a Priority: Primary must be selected
            if (!SecondaryAdapterComboboxString.Equals("None Selected") &&
                 PrimaryAdapterComboboxString.Equals("None Selected"))
            { 
                bResult = false;
                MessageBox.Show(this, "The Priority: Primary must be set before the Priority: Secondary can be configured.", "New Team Wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Each false return re-enables the wizard through SetControlEnabled, while the
                // true path leaves that state unchanged.
                PROSet.SetControlEnabled(m_TeamWizard, true);

                return bResult;
            }

            //Adaptive Load Balancing Teams require that one member be selected as Primary
            if (teamMode == 1 && PrimaryAdapterComboboxString.Equals("None Selected"))
            {                
                // Answering Yes returns true with Primary still "None Selected", and no adapter is
                // picked here. If Secondary is also "None Selected", ApplyTeamPriorities then does
                // nothing.
                DialogResult dialogResult = MessageBox.Show("A Priority: Primary is required for an Adaptive Load Balancing Team.\n\nDo you want one to be selected automatically?", "New Team Wizard", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                if (dialogResult == DialogResult.No)
                {
                    bResult = false;
                    PROSet.SetControlEnabled(m_TeamWizard, true);
                    return bResult;
                }
            }

            return bResult;
        }

        /// <summary>
        /// Call the SetTeamPrimaries method to modify the team's priorities
        /// </summary>
        public void ApplyTeamPriorities()
        {
            TraceObj Trace = new TraceObj();

            bool bSoftReboot = false;

            string PrimaryAdapterComboboxString = PrimaryAdapterCombobox.Text;
            string SecondaryAdapterComboboxString = SecondaryAdapterCombobox.Text;

            // Runs only when at least one box holds a real choice; with both on "None Selected" no
            // call reaches the query object.
            if (!PrimaryAdapterComboboxString.Equals("None Selected") || !SecondaryAdapterComboboxString.Equals("None Selected"))
            {
                try
                {
                    // Find yields null for "None Selected" or an unmatched name, so Primary or
                    // Secondary may reach ValidateTeamPrimaries as null. A missing property value
                    // throws instead, and the catch below handles it.
                    CimInstance Primary = m_PROSet.m_AdapterObjects.Find(x => x.CimInstanceProperties["OriginalDisplayName"].Value.ToString().Equals(PrimaryAdapterComboboxString));
                    CimInstance Secondary = m_PROSet.m_AdapterObjects.Find(x => x.CimInstanceProperties["OriginalDisplayName"].Value.ToString().Equals(SecondaryAdapterComboboxString));

                    if (Primary != null)
                    {
                        // The adapter is removed, refreshed by GetUpdatedObject and added back,
                        // which moves it to the end of m_AdapterObjects.
                        m_PROSet.m_AdapterObjects.Remove(Primary);
                        m_PROSet.m_IntelNetQueryObject.GetUpdatedObject(Primary);
                        m_PROSet.m_AdapterObjects.Add(Primary);
                    }

                    if (Secondary != null)
                    {
                        m_PROSet.m_AdapterObjects.Remove(Secondary);
                        m_PROSet.m_IntelNetQueryObject.GetUpdatedObject(Secondary);
                        m_PROSet.m_AdapterObjects.Add(Secondary);
                    }

                    // The team is validated before anything is set. ProcessErrorMessages turns the
                    // result into the acceptance and soft reboot flags.
                    CimMethodResult result = m_PROSet.m_IntelNetQueryObject.ValidateTeamPrimaries(m_NewTeam, Primary, Secondary);

                    bool bChangeAccepted = false;
                    m_PROSet.ProcessErrorMessages(result, "Team Information", out bChangeAccepted, out bSoftReboot);

                    if (bChangeAccepted)
                    {
                        // Runs only when validation was accepted; the result of SetTeamPrimaries
                        // is not checked.
                        m_PROSet.m_IntelNetQueryObject.SetTeamPrimaries(m_NewTeam, Primary, Secondary);
                    }

                    if (bSoftReboot)
                    {
                        // Only raises the wizard's flag; nothing in this method resets it to
                        // false.
                        m_TeamWizard.m_bRebootRequired = true;
                    }
                }
                catch
                {
                    // Any exception from the lookup, refresh, validation or set ends here, and the
                    // method still returns normally to its caller.
                    Trace.Error("Error occured applying Team priorities");

                    MessageBox.Show(this, "An error occurred setting Team priorities.\n\nPlease try again.", "New Team Wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // Runs after both success and failure.
                    m_PROSet.m_IntelNetQueryObject.CleanUp();
                }
            }
        }

        /// <summary>
        /// Call the CreateTeam method to generate the initial team
        /// </summary>
        public void CreateTeam()
        {
            // Uses the step 1 member list and the step 2 mode string and name, and must run before
            // ApplyTeamPriorities so that m_NewTeam is set.
            m_NewTeam = m_PROSet.m_IntelNetQueryObject.CreateTeam(m_TeamWizard.WizardStep1Panel.m_MemberAdapterList.ToArray(), m_TeamWizard.WizardStep2Panel.m_TeamModeAltString, m_TeamWizard.WizardStep2Panel.m_TeamName, (uint)0);
        }

        /// <summary>
        /// Ensure user can't select the same value for Primary and Secondary DADs
        /// </summary>
        private void PrimaryAdapterCombobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string PrimaryAdapterComboboxString = PrimaryAdapterCombobox.Text;
            string SecondaryAdapterComboboxString = SecondaryAdapterCombobox.Text;

            // Example: Secondary is "Adapter A" and the user picks "Adapter A" as Primary, so
            // Secondary is reset to "None Selected". The handler that change raises finds no match
            // and stops there.
            if (!SecondaryAdapterComboboxString.Equals("None Selected") && PrimaryAdapterComboboxString.Equals(SecondaryAdapterComboboxString))
            {
                PROSet.ComboboxSelectedIndex(SecondaryAdapterCombobox, SecondaryAdapterCombobox.FindStringExact("None Selected"));
            }
        }

        /// <summary>
        /// Ensure user can't select the same value for Primary and Secondary DADs
        /// </summary>
        private void SecondaryAdapterCombobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string PrimaryAdapterComboboxString = PrimaryAdapterCombobox.Text;
            string SecondaryAdapterComboboxString = SecondaryAdapterCombobox.Text;

            // Mirror of the primary handler: a secondary choice equal to the current primary
            // resets Primary to "None Selected".
            if (!PrimaryAdapterComboboxString.Equals("None Selected") && SecondaryAdapterComboboxString.Equals(PrimaryAdapterComboboxString))
            {
                PROSet.ComboboxSelectedIndex(PrimaryAdapterCombobox, PrimaryAdapterCombobox.FindStringExact("None Selected"));
            }
        }

        /// <summary>
        /// Recalculate and reset the drop down width to fit the longest string in the list
        /// </summary>
        private void PrimaryAdapterCombobox_DropDown(object sender, EventArgs e)
        {
            // Both DropDown handlers pass the sending box to the same PROSet helper.
            m_PROSet.ResetComboboxDropDownWidth(sender);
        }

        /// <summary>
        /// Recalculate and reset the drop down width to fit the longest string in the list
        /// </summary>
        private void SecondaryAdapterCombobox_DropDown(object sender, EventArgs e)
        {
            m_PROSet.ResetComboboxDropDownWidth(sender);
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
        /// Builds the layout and wires the DropDown and SelectedIndexChanged handlers, so the
        /// duplicate check works only after this has run in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Step3Panel = new Panel();
            this.DescriptionLabel1 = new Label();
            this.SecondaryAdapterCombobox = new ComboBox();
            this.SecondaryAdapterLabel = new Label();
            this.PrimaryAdapterCombobox = new ComboBox();
            this.PrimaryAdapterLabel = new Label();
            this.Step3Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Step3Panel
            // 
            this.Step3Panel.BackColor = Color.White;
            this.Step3Panel.Controls.Add(this.DescriptionLabel1);
            this.Step3Panel.Controls.Add(this.SecondaryAdapterCombobox);
            this.Step3Panel.Controls.Add(this.SecondaryAdapterLabel);
            this.Step3Panel.Controls.Add(this.PrimaryAdapterCombobox);
            this.Step3Panel.Controls.Add(this.PrimaryAdapterLabel);
            this.Step3Panel.Dock = DockStyle.Left;
            this.Step3Panel.Location = new Point(0, 0);
            this.Step3Panel.Name = "Step3Panel";
            this.Step3Panel.Size = new Size(600, 341);
            this.Step3Panel.TabIndex = 43;
            // 
            // DescriptionLabel1
            // 
            this.DescriptionLabel1.AutoSize = true;
            this.DescriptionLabel1.Font = new Font("Intel Clear", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.DescriptionLabel1.ForeColor = SystemColors.ControlDarkDark;
            this.DescriptionLabel1.Location = new Point(10, 20);
            this.DescriptionLabel1.Name = "DescriptionLabel1";
            this.DescriptionLabel1.Size = new Size(410, 23);
            this.DescriptionLabel1.TabIndex = 47;
            this.DescriptionLabel1.Text = "Select Primary and Secondary Adapters for the team";
            // 
            // SecondaryAdapterCombobox
            // 
            this.SecondaryAdapterCombobox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.SecondaryAdapterCombobox.Font = new Font("Intel Clear", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.SecondaryAdapterCombobox.FormattingEnabled = true;
            this.SecondaryAdapterCombobox.Location = new Point(190, 97);
            this.SecondaryAdapterCombobox.Name = "SecondaryAdapterCombobox";
            this.SecondaryAdapterCombobox.Size = new Size(363, 29);
            this.SecondaryAdapterCombobox.TabIndex = 36;
            this.SecondaryAdapterCombobox.DropDown += new EventHandler(this.SecondaryAdapterCombobox_DropDown);
            this.SecondaryAdapterCombobox.SelectedIndexChanged += new EventHandler(this.SecondaryAdapterCombobox_SelectedIndexChanged);
            // 
            // SecondaryAdapterLabel
            // 
            this.SecondaryAdapterLabel.AutoSize = true;
            this.SecondaryAdapterLabel.Font = new Font("Intel Clear", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.SecondaryAdapterLabel.Location = new Point(20, 100);
            this.SecondaryAdapterLabel.Name = "SecondaryAdapterLabel";
            this.SecondaryAdapterLabel.Size = new Size(146, 21);
            this.SecondaryAdapterLabel.TabIndex = 33;
            this.SecondaryAdapterLabel.Text = "Secondary Adapter:";
            // 
            // PrimaryAdapterCombobox
            // 
            this.PrimaryAdapterCombobox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.PrimaryAdapterCombobox.Font = new Font("Intel Clear", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.PrimaryAdapterCombobox.FormattingEnabled = true;
            this.PrimaryAdapterCombobox.Location = new Point(190, 59);
            this.PrimaryAdapterCombobox.Name = "PrimaryAdapterCombobox";
            this.PrimaryAdapterCombobox.Size = new Size(363, 29);
            this.PrimaryAdapterCombobox.TabIndex = 35;
            this.PrimaryAdapterCombobox.DropDown += new EventHandler(this.PrimaryAdapterCombobox_DropDown);
            this.PrimaryAdapterCombobox.SelectedIndexChanged += new EventHandler(this.PrimaryAdapterCombobox_SelectedIndexChanged);
            // 
            // PrimaryAdapterLabel
            // 
            this.PrimaryAdapterLabel.AutoSize = true;
            this.PrimaryAdapterLabel.Font = new Font("Intel Clear", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.PrimaryAdapterLabel.Location = new Point(20, 60);
            this.PrimaryAdapterLabel.Name = "PrimaryAdapterLabel";
            this.PrimaryAdapterLabel.Size = new Size(127, 21);
            this.PrimaryAdapterLabel.TabIndex = 34;
            this.PrimaryAdapterLabel.Text = "Primary Adapter:";
            // 
            // TWStep3Panel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.Step3Panel);
            this.Name = "TWStep3Panel";
            this.Size = new Size(600, 341);
            this.Step3Panel.ResumeLayout(false);
            this.Step3Panel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
