namespace PACU
{
    partial class PROSet
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PROSet));
            this.panBanner = new System.Windows.Forms.Panel();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.ContentAreaPanel = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.AdapterInformation = new PACU.Adapter();
            this.adapterSettings = new PACU.AdapterSettings();
            this.diags = new PACU.Diags();
            this.ErrorAdapter = new PACU.ErrorAdapter();
            this.TeamInfo = new PACU.TeamInformation();
            this.teaming = new PACU.Teaming();
            this.teamMembers = new PACU.TeamMembers();
            this.teamSettings = new PACU.TeamSettings();
            this.VLANs = new PACU.VLAN();
            this.ButtonsPanel = new System.Windows.Forms.Panel();
            this.RemoveFromTeamButtonPanel = new System.Windows.Forms.Panel();
            this.RemoveFromTeamButton = new Release_Manager.IntelButton();
            this.RemoveTeamButtonPanel = new System.Windows.Forms.Panel();
            this.RemoveTeamButton = new Release_Manager.IntelButton();
            this.IdentifyAdapterButtonPanel = new System.Windows.Forms.Panel();
            this.IdentifyAdapterButton = new Release_Manager.IntelButton();
            this.ApplyDiscardButtonsPanel = new System.Windows.Forms.Panel();
            this.ApplyChanges = new Release_Manager.IntelButton();
            this.DiscardChanges = new Release_Manager.IntelButton();
            this.TabsPanel = new System.Windows.Forms.Panel();
            this.MiniportNameLabel = new System.Windows.Forms.Label();
            this.AdapterTab = new System.Windows.Forms.Label();
            this.ANSTab = new System.Windows.Forms.Label();
            this.TabsBorder = new System.Windows.Forms.Panel();
            this.RightVerticalPanelBorder = new System.Windows.Forms.Panel();
            this.MiddleVerticalPanelBorder = new System.Windows.Forms.Panel();
            this.picSideBarToggle = new System.Windows.Forms.PictureBox();
            this.LeftVerticalPanelBorder = new System.Windows.Forms.Panel();
            this.panSideBar = new System.Windows.Forms.Panel();
            this.AdapterNames = new System.Windows.Forms.Panel();
            this.MiniportTreeView = new System.Windows.Forms.TreeView();
            this.AdapterNamesHeader = new System.Windows.Forms.Panel();
            this.AdapterRefresh = new System.Windows.Forms.PictureBox();
            this.TestSystemLabel = new System.Windows.Forms.Label();
            this.BottomPanel = new System.Windows.Forms.Panel();
            this.BottomHorizontalPanelBorder = new System.Windows.Forms.Panel();
            this.ProgressUpdateLabel = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.panBanner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.ContentAreaPanel.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.ButtonsPanel.SuspendLayout();
            this.RemoveFromTeamButtonPanel.SuspendLayout();
            this.RemoveTeamButtonPanel.SuspendLayout();
            this.IdentifyAdapterButtonPanel.SuspendLayout();
            this.ApplyDiscardButtonsPanel.SuspendLayout();
            this.TabsPanel.SuspendLayout();
            this.MiddleVerticalPanelBorder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSideBarToggle)).BeginInit();
            this.panSideBar.SuspendLayout();
            this.AdapterNames.SuspendLayout();
            this.AdapterNamesHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AdapterRefresh)).BeginInit();
            this.BottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panBanner
            // 
            this.panBanner.BackColor = System.Drawing.Color.FromArgb(0, 113, 197);
            this.panBanner.Controls.Add(this.picLogo);
            this.panBanner.Dock = System.Windows.Forms.DockStyle.Top;
            this.panBanner.Location = new System.Drawing.Point(0, 0);
            this.panBanner.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panBanner.Name = "panBanner";
            this.panBanner.Size = new System.Drawing.Size(1530, 67);
            this.panBanner.TabIndex = 4;
            // 
            // picLogo
            // 
            this.picLogo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.picLogo.Image = ((System.Drawing.Image)(resources.GetObject("picLogo.Image")));
            this.picLogo.Location = new System.Drawing.Point(741, 12);
            this.picLogo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(64, 42);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picLogo.TabIndex = 0;
            this.picLogo.TabStop = false;
            // 
            // ContentAreaPanel
            // 
            this.ContentAreaPanel.Controls.Add(this.flowLayoutPanel1);
            this.ContentAreaPanel.Controls.Add(this.ButtonsPanel);
            this.ContentAreaPanel.Controls.Add(this.TabsPanel);
            this.ContentAreaPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContentAreaPanel.Location = new System.Drawing.Point(401, 67);
            this.ContentAreaPanel.Name = "ContentAreaPanel";
            this.ContentAreaPanel.Size = new System.Drawing.Size(1129, 722);
            this.ContentAreaPanel.TabIndex = 19;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.Controls.Add(this.AdapterInformation);
            this.flowLayoutPanel1.Controls.Add(this.adapterSettings);
            this.flowLayoutPanel1.Controls.Add(this.diags);
            this.flowLayoutPanel1.Controls.Add(this.ErrorAdapter);
            this.flowLayoutPanel1.Controls.Add(this.TeamInfo);
            this.flowLayoutPanel1.Controls.Add(this.teaming);
            this.flowLayoutPanel1.Controls.Add(this.teamMembers);
            this.flowLayoutPanel1.Controls.Add(this.teamSettings);
            this.flowLayoutPanel1.Controls.Add(this.VLANs);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 77);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(1129, 605);
            this.flowLayoutPanel1.TabIndex = 18;
            // 
            // AdapterInformation
            // 
            this.AdapterInformation.BackColor = System.Drawing.Color.WhiteSmoke;
            this.AdapterInformation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AdapterInformation.Font = new System.Drawing.Font("Intel Clear", 8.249999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AdapterInformation.Location = new System.Drawing.Point(3, 4);
            this.AdapterInformation.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.AdapterInformation.Name = "AdapterInformation";
            this.AdapterInformation.Size = new System.Drawing.Size(414, 389);
            this.AdapterInformation.TabIndex = 0;
            this.AdapterInformation.Visible = false;
            // 
            // adapterSettings
            // 
            this.adapterSettings.BackColor = System.Drawing.Color.WhiteSmoke;
            this.adapterSettings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.adapterSettings.Font = new System.Drawing.Font("Intel Clear", 8.249999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.adapterSettings.Location = new System.Drawing.Point(423, 4);
            this.adapterSettings.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.adapterSettings.Name = "adapterSettings";
            this.adapterSettings.Size = new System.Drawing.Size(414, 389);
            this.adapterSettings.TabIndex = 1;
            this.adapterSettings.Visible = false;
            // 
            // diags
            // 
            this.diags.BackColor = System.Drawing.Color.WhiteSmoke;
            this.diags.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.diags.Font = new System.Drawing.Font("Intel Clear", 8.249999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.diags.Location = new System.Drawing.Point(3, 401);
            this.diags.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.diags.Name = "diags";
            this.diags.Size = new System.Drawing.Size(414, 389);
            this.diags.TabIndex = 2;
            this.diags.Visible = false;
            // 
            // ErrorAdapter
            // 
            this.ErrorAdapter.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ErrorAdapter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ErrorAdapter.Font = new System.Drawing.Font("Intel Clear", 8.249999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ErrorAdapter.Location = new System.Drawing.Point(423, 401);
            this.ErrorAdapter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ErrorAdapter.Name = "ErrorAdapter";
            this.ErrorAdapter.Size = new System.Drawing.Size(400, 117);
            this.ErrorAdapter.TabIndex = 3;
            this.ErrorAdapter.Visible = false;
            // 
            // TeamInfo
            // 
            this.TeamInfo.BackColor = System.Drawing.Color.WhiteSmoke;
            this.TeamInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TeamInfo.Location = new System.Drawing.Point(3, 797);
            this.TeamInfo.Name = "TeamInfo";
            this.TeamInfo.Size = new System.Drawing.Size(375, 336);
            this.TeamInfo.TabIndex = 5;
            this.TeamInfo.Visible = false;
            // 
            // teaming
            // 
            this.teaming.BackColor = System.Drawing.Color.WhiteSmoke;
            this.teaming.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.teaming.Location = new System.Drawing.Point(384, 797);
            this.teaming.Name = "teaming";
            this.teaming.Size = new System.Drawing.Size(375, 336);
            this.teaming.TabIndex = 6;
            this.teaming.Visible = false;
            // 
            // teamMembers
            // 
            this.teamMembers.BackColor = System.Drawing.Color.WhiteSmoke;
            this.teamMembers.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.teamMembers.Location = new System.Drawing.Point(3, 1139);
            this.teamMembers.Name = "teamMembers";
            this.teamMembers.Size = new System.Drawing.Size(375, 336);
            this.teamMembers.TabIndex = 7;
            // 
            // teamSettings
            // 
            this.teamSettings.BackColor = System.Drawing.Color.WhiteSmoke;
            this.teamSettings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.teamSettings.Location = new System.Drawing.Point(384, 1139);
            this.teamSettings.Name = "teamSettings";
            this.teamSettings.Size = new System.Drawing.Size(375, 336);
            this.teamSettings.TabIndex = 9;
            // 
            // VLANs
            // 
            this.VLANs.BackColor = System.Drawing.Color.WhiteSmoke;
            this.VLANs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.VLANs.Location = new System.Drawing.Point(3, 1481);
            this.VLANs.Name = "VLANs";
            this.VLANs.Size = new System.Drawing.Size(375, 336);
            this.VLANs.TabIndex = 10;
            // 
            // ButtonsPanel
            // 
            this.ButtonsPanel.Controls.Add(this.RemoveFromTeamButtonPanel);
            this.ButtonsPanel.Controls.Add(this.RemoveTeamButtonPanel);
            this.ButtonsPanel.Controls.Add(this.IdentifyAdapterButtonPanel);
            this.ButtonsPanel.Controls.Add(this.ApplyDiscardButtonsPanel);
            this.ButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ButtonsPanel.Location = new System.Drawing.Point(0, 682);
            this.ButtonsPanel.Name = "ButtonsPanel";
            this.ButtonsPanel.Size = new System.Drawing.Size(1129, 40);
            this.ButtonsPanel.TabIndex = 19;
            // 
            // RemoveFromTeamButtonPanel
            // 
            this.RemoveFromTeamButtonPanel.Controls.Add(this.RemoveFromTeamButton);
            this.RemoveFromTeamButtonPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.RemoveFromTeamButtonPanel.Location = new System.Drawing.Point(607, 0);
            this.RemoveFromTeamButtonPanel.Name = "RemoveFromTeamButtonPanel";
            this.RemoveFromTeamButtonPanel.Size = new System.Drawing.Size(152, 40);
            this.RemoveFromTeamButtonPanel.TabIndex = 36;
            // 
            // RemoveFromTeamButton
            // 
            this.RemoveFromTeamButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RemoveFromTeamButton.BackColor = System.Drawing.Color.FromArgb(0, 113, 197);
            this.RemoveFromTeamButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.RemoveFromTeamButton.FlatAppearance.BorderSize = 0;
            this.RemoveFromTeamButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.RemoveFromTeamButton.Font = new System.Drawing.Font("Intel Clear", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RemoveFromTeamButton.ForeColor = System.Drawing.Color.White;
            this.RemoveFromTeamButton.Location = new System.Drawing.Point(3, 5);
            this.RemoveFromTeamButton.Name = "RemoveFromTeamButton";
            this.RemoveFromTeamButton.Size = new System.Drawing.Size(145, 30);
            this.RemoveFromTeamButton.TabIndex = 31;
            this.RemoveFromTeamButton.Text = "Remove From Team";
            this.RemoveFromTeamButton.UseVisualStyleBackColor = false;
            this.RemoveFromTeamButton.Click += new System.EventHandler(this.RemoveFromTeamButton_Click);
            // 
            // RemoveTeamButtonPanel
            // 
            this.RemoveTeamButtonPanel.Controls.Add(this.RemoveTeamButton);
            this.RemoveTeamButtonPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.RemoveTeamButtonPanel.Location = new System.Drawing.Point(455, 0);
            this.RemoveTeamButtonPanel.Name = "RemoveTeamButtonPanel";
            this.RemoveTeamButtonPanel.Size = new System.Drawing.Size(152, 40);
            this.RemoveTeamButtonPanel.TabIndex = 35;
            // 
            // RemoveTeamButton
            // 
            this.RemoveTeamButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RemoveTeamButton.BackColor = System.Drawing.Color.FromArgb(0, 113, 197);
            this.RemoveTeamButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.RemoveTeamButton.FlatAppearance.BorderSize = 0;
            this.RemoveTeamButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.RemoveTeamButton.Font = new System.Drawing.Font("Intel Clear", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RemoveTeamButton.ForeColor = System.Drawing.Color.White;
            this.RemoveTeamButton.Location = new System.Drawing.Point(3, 5);
            this.RemoveTeamButton.Name = "RemoveTeamButton";
            this.RemoveTeamButton.Size = new System.Drawing.Size(145, 30);
            this.RemoveTeamButton.TabIndex = 33;
            this.RemoveTeamButton.Text = "Remove Team";
            this.RemoveTeamButton.UseVisualStyleBackColor = false;
            this.RemoveTeamButton.Click += new System.EventHandler(this.RemoveTeamButton_Click);
            // 
            // IdentifyAdapterButtonPanel
            // 
            this.IdentifyAdapterButtonPanel.Controls.Add(this.IdentifyAdapterButton);
            this.IdentifyAdapterButtonPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.IdentifyAdapterButtonPanel.Location = new System.Drawing.Point(303, 0);
            this.IdentifyAdapterButtonPanel.Name = "IdentifyAdapterButtonPanel";
            this.IdentifyAdapterButtonPanel.Size = new System.Drawing.Size(152, 40);
            this.IdentifyAdapterButtonPanel.TabIndex = 34;
            // 
            // IdentifyAdapterButton
            // 
            this.IdentifyAdapterButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.IdentifyAdapterButton.BackColor = System.Drawing.Color.FromArgb(0, 113, 197);
            this.IdentifyAdapterButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.IdentifyAdapterButton.FlatAppearance.BorderSize = 0;
            this.IdentifyAdapterButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.IdentifyAdapterButton.Font = new System.Drawing.Font("Intel Clear", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.IdentifyAdapterButton.ForeColor = System.Drawing.Color.White;
            this.IdentifyAdapterButton.Location = new System.Drawing.Point(3, 5);
            this.IdentifyAdapterButton.Name = "IdentifyAdapterButton";
            this.IdentifyAdapterButton.Size = new System.Drawing.Size(145, 30);
            this.IdentifyAdapterButton.TabIndex = 30;
            this.IdentifyAdapterButton.Text = "Identify Adapter";
            this.IdentifyAdapterButton.UseVisualStyleBackColor = false;
            this.IdentifyAdapterButton.Click += new System.EventHandler(this.IdentifyAdapterButton_Click);
            // 
            // ApplyDiscardButtonsPanel
            // 
            this.ApplyDiscardButtonsPanel.Controls.Add(this.ApplyChanges);
            this.ApplyDiscardButtonsPanel.Controls.Add(this.DiscardChanges);
            this.ApplyDiscardButtonsPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.ApplyDiscardButtonsPanel.Location = new System.Drawing.Point(0, 0);
            this.ApplyDiscardButtonsPanel.Name = "ApplyDiscardButtonsPanel";
            this.ApplyDiscardButtonsPanel.Size = new System.Drawing.Size(303, 40);
            this.ApplyDiscardButtonsPanel.TabIndex = 32;
            // 
            // ApplyChanges
            // 
            this.ApplyChanges.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ApplyChanges.BackColor = System.Drawing.Color.FromArgb(0, 113, 197);
            this.ApplyChanges.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.ApplyChanges.FlatAppearance.BorderSize = 0;
            this.ApplyChanges.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ApplyChanges.Font = new System.Drawing.Font("Intel Clear", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ApplyChanges.ForeColor = System.Drawing.Color.White;
            this.ApplyChanges.Location = new System.Drawing.Point(4, 5);
            this.ApplyChanges.Name = "ApplyChanges";
            this.ApplyChanges.Size = new System.Drawing.Size(145, 30);
            this.ApplyChanges.TabIndex = 28;
            this.ApplyChanges.Text = "Apply Changes";
            this.ApplyChanges.UseVisualStyleBackColor = false;
            this.ApplyChanges.Click += new System.EventHandler(this.ApplyChanges_Click);
            // 
            // DiscardChanges
            // 
            this.DiscardChanges.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.DiscardChanges.BackColor = System.Drawing.Color.FromArgb(0, 113, 197);
            this.DiscardChanges.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            this.DiscardChanges.FlatAppearance.BorderSize = 0;
            this.DiscardChanges.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.DiscardChanges.Font = new System.Drawing.Font("Intel Clear", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DiscardChanges.ForeColor = System.Drawing.Color.White;
            this.DiscardChanges.Location = new System.Drawing.Point(155, 5);
            this.DiscardChanges.Name = "DiscardChanges";
            this.DiscardChanges.Size = new System.Drawing.Size(145, 30);
            this.DiscardChanges.TabIndex = 29;
            this.DiscardChanges.Text = "Discard Changes";
            this.DiscardChanges.UseVisualStyleBackColor = false;
            this.DiscardChanges.Click += new System.EventHandler(this.DiscardChanges_Click);
            // 
            // TabsPanel
            // 
            this.TabsPanel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.TabsPanel.Controls.Add(this.MiniportNameLabel);
            this.TabsPanel.Controls.Add(this.AdapterTab);
            this.TabsPanel.Controls.Add(this.ANSTab);
            this.TabsPanel.Controls.Add(this.TabsBorder);
            this.TabsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TabsPanel.Location = new System.Drawing.Point(0, 0);
            this.TabsPanel.Name = "TabsPanel";
            this.TabsPanel.Size = new System.Drawing.Size(1129, 77);
            this.TabsPanel.TabIndex = 4;
            // 
            // MiniportNameLabel
            // 
            this.MiniportNameLabel.AutoSize = true;
            this.MiniportNameLabel.Font = new System.Drawing.Font("Intel Clear", 12F, System.Drawing.FontStyle.Bold);
            this.MiniportNameLabel.Location = new System.Drawing.Point(4, 6);
            this.MiniportNameLabel.Name = "MiniportNameLabel";
            this.MiniportNameLabel.Size = new System.Drawing.Size(0, 23);
            this.MiniportNameLabel.TabIndex = 30;
            // 
            // AdapterTab
            // 
            this.AdapterTab.BackColor = System.Drawing.Color.FromArgb(0, 113, 197);
            this.AdapterTab.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AdapterTab.Font = new System.Drawing.Font("Intel Clear", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AdapterTab.ForeColor = System.Drawing.Color.White;
            this.AdapterTab.Location = new System.Drawing.Point(3, 32);
            this.AdapterTab.Name = "AdapterTab";
            this.AdapterTab.Size = new System.Drawing.Size(154, 44);
            this.AdapterTab.TabIndex = 29;
            this.AdapterTab.Tag = "";
            this.AdapterTab.Text = "Adapter";
            this.AdapterTab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.AdapterTab.Click += new System.EventHandler(this.AdapterTab_Click);
            this.AdapterTab.MouseEnter += new System.EventHandler(this.AdapterTab_MouseEnter);
            this.AdapterTab.MouseLeave += new System.EventHandler(this.AdapterTab_MouseLeave);
            // 
            // ANSTab
            // 
            this.ANSTab.BackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.ANSTab.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ANSTab.Font = new System.Drawing.Font("Intel Clear", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ANSTab.ForeColor = System.Drawing.Color.White;
            this.ANSTab.Location = new System.Drawing.Point(156, 37);
            this.ANSTab.Name = "ANSTab";
            this.ANSTab.Size = new System.Drawing.Size(176, 40);
            this.ANSTab.TabIndex = 27;
            this.ANSTab.Tag = "";
            this.ANSTab.Text = "Teaming/VLANs";
            this.ANSTab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ANSTab.Click += new System.EventHandler(this.ANSTab_Click);
            this.ANSTab.MouseEnter += new System.EventHandler(this.ANSTab_MouseEnter);
            this.ANSTab.MouseLeave += new System.EventHandler(this.ANSTab_MouseLeave);
            // 
            // TabsBorder
            // 
            this.TabsBorder.BackColor = System.Drawing.Color.LightGray;
            this.TabsBorder.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.TabsBorder.Location = new System.Drawing.Point(0, 75);
            this.TabsBorder.Name = "TabsBorder";
            this.TabsBorder.Size = new System.Drawing.Size(1129, 2);
            this.TabsBorder.TabIndex = 5;
            // 
            // RightVerticalPanelBorder
            // 
            this.RightVerticalPanelBorder.BackColor = System.Drawing.Color.LightGray;
            this.RightVerticalPanelBorder.Dock = System.Windows.Forms.DockStyle.Left;
            this.RightVerticalPanelBorder.Location = new System.Drawing.Point(399, 67);
            this.RightVerticalPanelBorder.Name = "RightVerticalPanelBorder";
            this.RightVerticalPanelBorder.Size = new System.Drawing.Size(2, 722);
            this.RightVerticalPanelBorder.TabIndex = 12;
            // 
            // MiddleVerticalPanelBorder
            // 
            this.MiddleVerticalPanelBorder.BackColor = System.Drawing.Color.WhiteSmoke;
            this.MiddleVerticalPanelBorder.Controls.Add(this.picSideBarToggle);
            this.MiddleVerticalPanelBorder.Dock = System.Windows.Forms.DockStyle.Left;
            this.MiddleVerticalPanelBorder.Location = new System.Drawing.Point(366, 67);
            this.MiddleVerticalPanelBorder.Name = "MiddleVerticalPanelBorder";
            this.MiddleVerticalPanelBorder.Size = new System.Drawing.Size(33, 722);
            this.MiddleVerticalPanelBorder.TabIndex = 6;
            // 
            // picSideBarToggle
            // 
            this.picSideBarToggle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picSideBarToggle.Image = ((System.Drawing.Image)(resources.GetObject("picSideBarToggle.Image")));
            this.picSideBarToggle.Location = new System.Drawing.Point(10, 6);
            this.picSideBarToggle.Name = "picSideBarToggle";
            this.picSideBarToggle.Size = new System.Drawing.Size(12, 20);
            this.picSideBarToggle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picSideBarToggle.TabIndex = 7;
            this.picSideBarToggle.TabStop = false;
            this.picSideBarToggle.Click += new System.EventHandler(this.picSideBarToggle_Click);
            this.picSideBarToggle.MouseEnter += new System.EventHandler(this.picSideBarToggle_MouseEnter);
            this.picSideBarToggle.MouseLeave += new System.EventHandler(this.picSideBarToggle_MouseLeave);
            // 
            // LeftVerticalPanelBorder
            // 
            this.LeftVerticalPanelBorder.BackColor = System.Drawing.Color.LightGray;
            this.LeftVerticalPanelBorder.Dock = System.Windows.Forms.DockStyle.Left;
            this.LeftVerticalPanelBorder.Location = new System.Drawing.Point(364, 67);
            this.LeftVerticalPanelBorder.Name = "LeftVerticalPanelBorder";
            this.LeftVerticalPanelBorder.Size = new System.Drawing.Size(2, 722);
            this.LeftVerticalPanelBorder.TabIndex = 11;
            // 
            // panSideBar
            // 
            this.panSideBar.Controls.Add(this.AdapterNames);
            this.panSideBar.Dock = System.Windows.Forms.DockStyle.Left;
            this.panSideBar.Location = new System.Drawing.Point(0, 67);
            this.panSideBar.Name = "panSideBar";
            this.panSideBar.Size = new System.Drawing.Size(364, 722);
            this.panSideBar.TabIndex = 5;
            // 
            // AdapterNames
            // 
            this.AdapterNames.AutoScroll = true;
            this.AdapterNames.AutoSize = true;
            this.AdapterNames.Controls.Add(this.MiniportTreeView);
            this.AdapterNames.Controls.Add(this.AdapterNamesHeader);
            this.AdapterNames.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AdapterNames.Location = new System.Drawing.Point(0, 0);
            this.AdapterNames.Margin = new System.Windows.Forms.Padding(0);
            this.AdapterNames.Name = "AdapterNames";
            this.AdapterNames.Size = new System.Drawing.Size(364, 722);
            this.AdapterNames.TabIndex = 1;
            // 
            // MiniportTreeView
            // 
            this.MiniportTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MiniportTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.MiniportTreeView.HideSelection = false;
            this.MiniportTreeView.Location = new System.Drawing.Point(0, 33);
            this.MiniportTreeView.Name = "MiniportTreeView";
            this.MiniportTreeView.Size = new System.Drawing.Size(366, 686);
            this.MiniportTreeView.TabIndex = 1;
            this.MiniportTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.AdapterTreeView_AfterSelect);
            // 
            // AdapterNamesHeader
            // 
            this.AdapterNamesHeader.BackColor = System.Drawing.Color.WhiteSmoke;
            this.AdapterNamesHeader.Controls.Add(this.AdapterRefresh);
            this.AdapterNamesHeader.Controls.Add(this.TestSystemLabel);
            this.AdapterNamesHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.AdapterNamesHeader.Location = new System.Drawing.Point(0, 0);
            this.AdapterNamesHeader.Margin = new System.Windows.Forms.Padding(0);
            this.AdapterNamesHeader.Name = "AdapterNamesHeader";
            this.AdapterNamesHeader.Size = new System.Drawing.Size(364, 34);
            this.AdapterNamesHeader.TabIndex = 2;
            // 
            // AdapterRefresh
            // 
            this.AdapterRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AdapterRefresh.Image = ((System.Drawing.Image)(resources.GetObject("AdapterRefresh.Image")));
            this.AdapterRefresh.Location = new System.Drawing.Point(338, 6);
            this.AdapterRefresh.Name = "AdapterRefresh";
            this.AdapterRefresh.Size = new System.Drawing.Size(20, 20);
            this.AdapterRefresh.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.AdapterRefresh.TabIndex = 2;
            this.AdapterRefresh.TabStop = false;
            this.AdapterRefresh.Click += new System.EventHandler(this.AdapterRefresh_Click);
            this.AdapterRefresh.MouseEnter += new System.EventHandler(this.AdapterRefresh_MouseEnter);
            this.AdapterRefresh.MouseLeave += new System.EventHandler(this.AdapterRefresh_MouseLeave);
            // 
            // TestSystemLabel
            // 
            this.TestSystemLabel.AutoSize = true;
            this.TestSystemLabel.Font = new System.Drawing.Font("Intel Clear", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TestSystemLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TestSystemLabel.Location = new System.Drawing.Point(3, 6);
            this.TestSystemLabel.Name = "TestSystemLabel";
            this.TestSystemLabel.Size = new System.Drawing.Size(0, 23);
            this.TestSystemLabel.TabIndex = 0;
            // 
            // BottomPanel
            // 
            this.BottomPanel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BottomPanel.Controls.Add(this.BottomHorizontalPanelBorder);
            this.BottomPanel.Controls.Add(this.ProgressUpdateLabel);
            this.BottomPanel.Controls.Add(this.progressBar);
            this.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BottomPanel.Location = new System.Drawing.Point(0, 789);
            this.BottomPanel.Name = "BottomPanel";
            this.BottomPanel.Size = new System.Drawing.Size(1530, 33);
            this.BottomPanel.TabIndex = 6;
            // 
            // BottomHorizontalPanelBorder
            // 
            this.BottomHorizontalPanelBorder.BackColor = System.Drawing.Color.LightGray;
            this.BottomHorizontalPanelBorder.Dock = System.Windows.Forms.DockStyle.Top;
            this.BottomHorizontalPanelBorder.Location = new System.Drawing.Point(0, 0);
            this.BottomHorizontalPanelBorder.Name = "BottomHorizontalPanelBorder";
            this.BottomHorizontalPanelBorder.Size = new System.Drawing.Size(1530, 2);
            this.BottomHorizontalPanelBorder.TabIndex = 13;
            // 
            // ProgressUpdateLabel
            // 
            this.ProgressUpdateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ProgressUpdateLabel.Location = new System.Drawing.Point(603, 7);
            this.ProgressUpdateLabel.Name = "ProgressUpdateLabel";
            this.ProgressUpdateLabel.Size = new System.Drawing.Size(629, 19);
            this.ProgressUpdateLabel.TabIndex = 2;
            this.ProgressUpdateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(1238, 6);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(289, 22);
            this.progressBar.TabIndex = 0;
            // 
            // PROSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1530, 822);
            this.Controls.Add(this.ContentAreaPanel);
            this.Controls.Add(this.RightVerticalPanelBorder);
            this.Controls.Add(this.MiddleVerticalPanelBorder);
            this.Controls.Add(this.LeftVerticalPanelBorder);
            this.Controls.Add(this.panSideBar);
            this.Controls.Add(this.BottomPanel);
            this.Controls.Add(this.panBanner);
            this.Font = new System.Drawing.Font("Intel Clear", 8.249999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "PROSet";
            this.Text = "Intel® PROSet Adapter Configuration Utility";
            this.Resize += new System.EventHandler(this.PROSet_Resize);
            this.panBanner.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.ContentAreaPanel.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ButtonsPanel.ResumeLayout(false);
            this.RemoveFromTeamButtonPanel.ResumeLayout(false);
            this.RemoveTeamButtonPanel.ResumeLayout(false);
            this.IdentifyAdapterButtonPanel.ResumeLayout(false);
            this.ApplyDiscardButtonsPanel.ResumeLayout(false);
            this.TabsPanel.ResumeLayout(false);
            this.TabsPanel.PerformLayout();
            this.MiddleVerticalPanelBorder.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picSideBarToggle)).EndInit();
            this.panSideBar.ResumeLayout(false);
            this.panSideBar.PerformLayout();
            this.AdapterNames.ResumeLayout(false);
            this.AdapterNamesHeader.ResumeLayout(false);
            this.AdapterNamesHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AdapterRefresh)).EndInit();
            this.BottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox picLogo;
        private System.Windows.Forms.Panel panBanner;
        private System.Windows.Forms.PictureBox picSideBarToggle;
        private System.Windows.Forms.Panel MiddleVerticalPanelBorder;
        private System.Windows.Forms.Panel LeftVerticalPanelBorder;
        private System.Windows.Forms.Panel RightVerticalPanelBorder;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        public Diags diags;
        private System.Windows.Forms.Panel BottomPanel;
        public AdapterSettings adapterSettings;
        private System.Windows.Forms.Panel panSideBar;
        private System.Windows.Forms.Panel AdapterNames;
        public Adapter AdapterInformation;
        private System.Windows.Forms.Panel ContentAreaPanel;
        private System.Windows.Forms.ProgressBar progressBar;
        public System.Windows.Forms.Label ProgressUpdateLabel;
        private System.Windows.Forms.Panel BottomHorizontalPanelBorder;
        public Release_Manager.IntelButton DiscardChanges;
        public Release_Manager.IntelButton ApplyChanges;
        private System.Windows.Forms.Panel AdapterNamesHeader;
        private System.Windows.Forms.Label TestSystemLabel;
        private System.Windows.Forms.PictureBox AdapterRefresh;
        public ErrorAdapter ErrorAdapter;
        public Release_Manager.IntelButton IdentifyAdapterButton;
        private System.Windows.Forms.Panel TabsBorder;
        public System.Windows.Forms.Panel TabsPanel;
        public TeamInformation TeamInfo;
        public Teaming teaming;
        public System.Windows.Forms.Label ANSTab;
        public System.Windows.Forms.Label AdapterTab;
        public System.Windows.Forms.TreeView MiniportTreeView;
        public System.Windows.Forms.Panel ButtonsPanel;
        public Release_Manager.IntelButton RemoveFromTeamButton;
        public Release_Manager.IntelButton RemoveTeamButton;
        public System.Windows.Forms.Panel ApplyDiscardButtonsPanel;
        public System.Windows.Forms.Panel RemoveFromTeamButtonPanel;
        public System.Windows.Forms.Panel RemoveTeamButtonPanel;
        public System.Windows.Forms.Panel IdentifyAdapterButtonPanel;
        public TeamMembers teamMembers;
        public TeamSettings teamSettings;
        public VLAN VLANs;
        public System.Windows.Forms.Label MiniportNameLabel;
    }
}
