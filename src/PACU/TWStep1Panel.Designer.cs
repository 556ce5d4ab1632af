namespace PACU
{
    partial class TWStep1Panel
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.Step1Panel = new System.Windows.Forms.Panel();
            this.MemberAdaptersCheckListView = new Common.CheckListView();
            this.CheckboxColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.NameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.NoteDescriptionLabel = new System.Windows.Forms.Label();
            this.DescriptionLabel = new System.Windows.Forms.Label();
            this.Step1Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Step1Panel
            // 
            this.Step1Panel.Controls.Add(this.MemberAdaptersCheckListView);
            this.Step1Panel.Controls.Add(this.NoteDescriptionLabel);
            this.Step1Panel.Controls.Add(this.DescriptionLabel);
            this.Step1Panel.Dock = System.Windows.Forms.DockStyle.Left;
            this.Step1Panel.Font = new System.Drawing.Font("Intel Clear", 8.249999F);
            this.Step1Panel.Location = new System.Drawing.Point(0, 0);
            this.Step1Panel.Name = "Step1Panel";
            this.Step1Panel.Size = new System.Drawing.Size(600, 341);
            this.Step1Panel.TabIndex = 42;
            // 
            // MemberAdaptersCheckListView
            // 
            this.MemberAdaptersCheckListView.AllowManualSorting = true;
            this.MemberAdaptersCheckListView.CheckBoxes = true;
            this.MemberAdaptersCheckListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.CheckboxColumnHeader,
            this.NameColumnHeader});
            this.MemberAdaptersCheckListView.Font = new System.Drawing.Font("Intel Clear", 8.999999F);
            this.MemberAdaptersCheckListView.HeaderCheckbox = System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal;
            this.MemberAdaptersCheckListView.Location = new System.Drawing.Point(14, 56);
            this.MemberAdaptersCheckListView.Name = "MemberAdaptersCheckListView";
            this.MemberAdaptersCheckListView.OwnerDraw = true;
            this.MemberAdaptersCheckListView.Size = new System.Drawing.Size(580, 248);
            this.MemberAdaptersCheckListView.SortColumn = 1;
            this.MemberAdaptersCheckListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.MemberAdaptersCheckListView.TabIndex = 31;
            this.MemberAdaptersCheckListView.UseCompatibleStateImageBehavior = false;
            this.MemberAdaptersCheckListView.View = System.Windows.Forms.View.Details;
            this.MemberAdaptersCheckListView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.MemberAdaptersCheckListView_ItemCheck);
            this.MemberAdaptersCheckListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.MemberAdaptersCheckListView_ItemChecked);
            // 
            // CheckboxColumnHeader
            // 
            this.CheckboxColumnHeader.Text = "";
            this.CheckboxColumnHeader.Width = 23;
            // 
            // NameColumnHeader
            // 
            this.NameColumnHeader.Text = "Name";
            this.NameColumnHeader.Width = 378;
            // 
            // NoteDescriptionLabel
            // 
            this.NoteDescriptionLabel.AutoSize = true;
            this.NoteDescriptionLabel.Font = new System.Drawing.Font("Intel Clear", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NoteDescriptionLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.NoteDescriptionLabel.Location = new System.Drawing.Point(10, 315);
            this.NoteDescriptionLabel.Name = "NoteDescriptionLabel";
            this.NoteDescriptionLabel.Size = new System.Drawing.Size(529, 23);
            this.NoteDescriptionLabel.TabIndex = 30;
            this.NoteDescriptionLabel.Text = "Note: Teams must contain at least one Intel Adapter supporting ANS";
            // 
            // DescriptionLabel
            // 
            this.DescriptionLabel.AutoSize = true;
            this.DescriptionLabel.Font = new System.Drawing.Font("Intel Clear", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DescriptionLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.DescriptionLabel.Location = new System.Drawing.Point(10, 20);
            this.DescriptionLabel.Name = "DescriptionLabel";
            this.DescriptionLabel.Size = new System.Drawing.Size(336, 23);
            this.DescriptionLabel.TabIndex = 28;
            this.DescriptionLabel.Text = "Select the adapters to include in this team:";
            // 
            // TWStep1Panel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.Step1Panel);
            this.Name = "TWStep1Panel";
            this.Size = new System.Drawing.Size(600, 341);
            this.Step1Panel.ResumeLayout(false);
            this.Step1Panel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel Step1Panel;
        private System.Windows.Forms.Label NoteDescriptionLabel;
        private System.Windows.Forms.Label DescriptionLabel;
        public Common.CheckListView MemberAdaptersCheckListView;
        private System.Windows.Forms.ColumnHeader CheckboxColumnHeader;
        private System.Windows.Forms.ColumnHeader NameColumnHeader;
    }
}
