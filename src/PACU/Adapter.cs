/*
 * Shows a collapsible "Adapter Information" card for the miniport that PROSet has selected. The
 * card has a header with an arrow, speed and temperature strips, and a two-column table of
 * properties. The owner must call SetPROSet before InitializeAdapterInformation, which reads the
 * miniport's CIM properties into the table and labels. ClearAdapterInformation empties them again
 * for reuse. Clicking the arrow toggles the control between its full height and the header's
 * height.
 */
using Intel.PowerShell.Network;
using Microsoft.Management.Infrastructure;
using Release_Manager;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PACU
{
    /// <summary>
    /// Pairs the CimInstance of one setting as it was with the instance after it was changed.
    /// </summary>
    public class ModifiedSettingClass
    {
        public CimInstance OriginalSetting;
        public CimInstance ModifiedSetting;
    }
    /// <summary>
    /// This class holds all information regarding the Adapter Information portion of the adapter card
    /// </summary>
    public class Adapter : UserControl
    {
        /// <summary>
        /// Expanded height, taken right after InitializeComponent (389 from the designer size) and
        /// restored when the card is reopened.
        /// </summary>
        private int fullHeight;
        /// <summary>
        /// Supplies the selected miniport and the layout helpers. It stays null until SetPROSet
        /// runs, so both information methods depend on that call coming first.
        /// </summary>
        private PROSet m_PROSet;
        private IContainer components;
        private Panel AIHeader;
        private PictureBox AIArrow;
        private Label AILabel;
        public Label SpeedValue;
        public PictureBox SpeedPicture;
        public MyTableLayoutPanel AITable;
        public Panel SpeedPanel;
        public Panel TempPanel;
        public PictureBox TempPicture;
        public Label TemperatureValue;

        public Adapter()
        {
            InitializeComponent();
            fullHeight = this.Height;
        }

        public void SetPROSet(PROSet proset)
        {
            m_PROSet = proset;
        }

        //Adjusts the height of the panel when clicking on the arrow
        private void AIArrow_Click(object sender, EventArgs e)
        {
            // Collapsed means exactly the header's height (34). One click shrinks 389 to 34, the
            // next restores 389, and the arrow image follows the state.
            if (this.Height == AIHeader.Height)
            {
                this.Height = fullHeight;
                AIArrow.Image = Properties.Resources._076_up;
            }
            else
            {
                this.Height = AIHeader.Height;
                AIArrow.Image = Properties.Resources._078_down;
            }
        }

        //Mouse is hovering over arrow to adjust panel
        private void AIArrow_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        //Mouse if hovering away from arrow
        private void AIArrow_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Display all adapter information & speed/temp icons
        /// </summary>
        public void InitializeAdapterInformation()
        {
            // Sorted by key, so rows appear alphabetically rather than in the order added. The
            // fixed keys never collide, which Add requires.
            SortedDictionary<string, string> valueList = new SortedDictionary<string, string>();
            valueList.Add("Bus Type", (string)m_PROSet.m_SelectedMiniport.CimInstanceProperties["BusTypeString"].Value);
            valueList.Add("Driver Name", (string)m_PROSet.m_SelectedMiniport.CimInstanceProperties["MiniportName"].Value);
            valueList.Add("Driver Version", (string)m_PROSet.m_SelectedMiniport.CimInstanceProperties["DriverVersion"].Value);
            valueList.Add("ETrackID", (string)m_PROSet.m_SelectedMiniport.CimInstanceProperties["ETrackID"].Value);

            string tempLocation = (string)m_PROSet.m_SelectedMiniport.CimInstanceProperties["SlotID"].Value;
            char[] delimiterLocation = { ':' };
            
            // SlotID must hold at least three colon-separated fields; for example "0:3:1" becomes
            // "PCI Bus 0, device 3, function 1".
            string[] locationValues = tempLocation.Split(delimiterLocation);
            valueList.Add("Location", "PCI Bus " + locationValues[0] + ", device " + locationValues[1] + ", function " + locationValues[2]);
            valueList.Add("Media Type", (string)m_PROSet.m_SelectedMiniport.CimInstanceProperties["MediaTypeString"].Value);
            valueList.Add("Negotiated Link Speed", (string)m_PROSet.m_SelectedMiniport.CimInstanceProperties["NegotiatedLinkSpeedString"].Value);
            valueList.Add("Negotiated Link Width", (string)m_PROSet.m_SelectedMiniport.CimInstanceProperties["NegotiatedLinkWidthString"].Value);
            valueList.Add("Part Number", (string)m_PROSet.m_SelectedMiniport.CimInstanceProperties["PartNumber"].Value);
            valueList.Add("Permanent Ethernet Address", (string)m_PROSet.m_SelectedMiniport.CimInstanceProperties["PermanentAddress"].Value);
            valueList.Add("Port", (string)m_PROSet.m_SelectedMiniport.CimInstanceProperties["PortNumberString"].Value);

            // DDP Information
            if (CommonCode.IsCapabilityPresent(m_PROSet.m_SelectedMiniport, 84))
            {
                // The two package rows are added only when the miniport reports capability 84,
                // which makes the table 13 rows instead of 11.
                valueList.Add("DDP Package Name", (string)m_PROSet.m_SelectedMiniport.CimInstanceProperties["DDPPackageName"].Value);
                valueList.Add("DDP Package Version", (string)m_PROSet.m_SelectedMiniport.CimInstanceProperties["DDPPackageVersion"].Value);
            }


            // The loop below runs to AITable.RowCount, so it relies on this call leaving one row
            // per entry. Each row gets the key in column 0 and its value in column 1.
            PROSet.SetRowCountTableLayoutPanel(AITable, valueList.Keys.Count);
            int labelCol = 0;
            int valueCol = 1;
            for (int row = 0; row < AITable.RowCount; row++)
            {
                // The value label's name is the key plus " Value", keeping control names distinct
                // within the table.
                Label tempLabel = new Label() { Name = valueList.ElementAt(row).Key, Text = valueList.ElementAt(row).Key, Anchor = AnchorStyles.Left, AutoSize = true };
                Label tempLabelValue = new Label() { Name = valueList.ElementAt(row).Key + " Value", Text = valueList.ElementAt(row).Value, Anchor = AnchorStyles.Left, AutoSize = true };

                PROSet.AddControlToTableLayoutPanel(AITable, tempLabel, labelCol, row);
                PROSet.AddControlToTableLayoutPanel(AITable, tempLabelValue, valueCol, row);
            }

            PROSet.ModifyControlLabel(TemperatureValue, "Temperature: " + (string)m_PROSet.m_SelectedMiniport.CimInstanceProperties["TemperatureString"].Value);
            PROSet.ModifyControlLabel(SpeedValue, "Speed: " + (string)m_PROSet.m_SelectedMiniport.CimInstanceProperties["SpeedString"].Value);
            PROSet.SetControlVisible(TempPanel, true);


            // PROSet chooses the icons from the same miniport after the text labels are filled.
            m_PROSet.UpdateSpeedTempIcons(m_PROSet.m_SelectedMiniport);
        }

        /// <summary>
        /// Undoes InitializeAdapterInformation: it removes the table's labels, blanks both text
        /// labels and sets both icons to null, leaving the card ready to be filled for another
        /// adapter.
        /// </summary>
        public void ClearAdapterInformation()
        {
            PROSet.ClearTableLayoutPanelControls(AITable);
            PROSet.ModifyControlLabel(TemperatureValue, "");
            PROSet.ModifyControlLabel(SpeedValue, "");
            m_PROSet.SetSpeedTempIcon(SpeedPicture, null);
            m_PROSet.SetSpeedTempIcon(TempPicture, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The table is added first and the header last. Docking lays out the last-added control
        /// first, so the header takes the top, then the speed and temperature strips, and the table
        /// fills what is left.
        /// </summary>
        private void InitializeComponent()
        {
            this.AIHeader = new Panel();
            this.AIArrow = new PictureBox();
            this.AILabel = new Label();
            this.SpeedPanel = new Panel();
            this.SpeedPicture = new PictureBox();
            this.SpeedValue = new Label();
            this.TempPanel = new Panel();
            this.TempPicture = new PictureBox();
            this.TemperatureValue = new Label();
            this.AITable = new MyTableLayoutPanel();
            this.AIHeader.SuspendLayout();
            ((ISupportInitialize)(this.AIArrow)).BeginInit();
            this.SpeedPanel.SuspendLayout();
            ((ISupportInitialize)(this.SpeedPicture)).BeginInit();
            this.TempPanel.SuspendLayout();
            ((ISupportInitialize)(this.TempPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // AIHeader
            // 
            this.AIHeader.BackColor = Color.LightGray;
            this.AIHeader.Controls.Add(this.AIArrow);
            this.AIHeader.Controls.Add(this.AILabel);
            this.AIHeader.Dock = DockStyle.Top;
            this.AIHeader.Location = new Point(0, 0);
            this.AIHeader.Margin = new Padding(0);
            this.AIHeader.Name = "AIHeader";
            this.AIHeader.Size = new Size(414, 34);
            this.AIHeader.TabIndex = 0;
            // 
            // AIArrow
            // 
            this.AIArrow.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.AIArrow.Image = Properties.Resources._076_up;
            this.AIArrow.Location = new Point(388, 9);
            this.AIArrow.Name = "AIArrow";
            this.AIArrow.Size = new Size(20, 12);
            this.AIArrow.SizeMode = PictureBoxSizeMode.StretchImage;
            this.AIArrow.TabIndex = 1;
            this.AIArrow.TabStop = false;
            this.AIArrow.Click += new EventHandler(this.AIArrow_Click);
            this.AIArrow.MouseEnter += new EventHandler(this.AIArrow_MouseEnter);
            this.AIArrow.MouseLeave += new EventHandler(this.AIArrow_MouseLeave);
            // 
            // AILabel
            // 
            this.AILabel.AutoSize = true;
            this.AILabel.Font = new Font("Intel Clear", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.AILabel.Location = new Point(4, 4);
            this.AILabel.Name = "AILabel";
            this.AILabel.Size = new Size(156, 23);
            this.AILabel.TabIndex = 0;
            this.AILabel.Text = "Adapter Information";
            // 
            // SpeedPanel
            // 
            this.SpeedPanel.BackColor = Color.WhiteSmoke;
            this.SpeedPanel.Controls.Add(this.SpeedPicture);
            this.SpeedPanel.Controls.Add(this.SpeedValue);
            this.SpeedPanel.Dock = DockStyle.Top;
            this.SpeedPanel.Location = new Point(0, 34);
            this.SpeedPanel.Name = "SpeedPanel";
            this.SpeedPanel.Size = new Size(414, 20);
            this.SpeedPanel.TabIndex = 16;
            // 
            // SpeedPicture
            // 
            this.SpeedPicture.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.SpeedPicture.Location = new Point(11, 6);
            this.SpeedPicture.Name = "SpeedPicture";
            this.SpeedPicture.Size = new Size(18, 18);
            this.SpeedPicture.TabIndex = 5;
            this.SpeedPicture.TabStop = false;
            // 
            // SpeedValue
            // 
            this.SpeedValue.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.SpeedValue.AutoSize = true;
            this.SpeedValue.Font = new Font("Intel Clear", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.SpeedValue.Location = new Point(28, 2);
            this.SpeedValue.Name = "SpeedValue";
            this.SpeedValue.Size = new Size(0, 21);
            this.SpeedValue.TabIndex = 0;
            // 
            // TempPanel
            // 
            this.TempPanel.BackColor = Color.WhiteSmoke;
            this.TempPanel.Controls.Add(this.TempPicture);
            this.TempPanel.Controls.Add(this.TemperatureValue);
            this.TempPanel.Dock = DockStyle.Top;
            this.TempPanel.Location = new Point(0, 54);
            this.TempPanel.Name = "TempPanel";
            this.TempPanel.Size = new Size(414, 21);
            this.TempPanel.TabIndex = 17;
            // 
            // TempPicture
            // 
            this.TempPicture.Location = new Point(11, 5);
            this.TempPicture.Name = "TempPicture";
            this.TempPicture.Size = new Size(18, 18);
            this.TempPicture.TabIndex = 5;
            this.TempPicture.TabStop = false;
            // 
            // TemperatureValue
            // 
            this.TemperatureValue.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.TemperatureValue.AutoSize = true;
            this.TemperatureValue.Font = new Font("Intel Clear", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.TemperatureValue.Location = new Point(28, 1);
            this.TemperatureValue.Name = "TemperatureValue";
            this.TemperatureValue.Size = new Size(0, 21);
            this.TemperatureValue.TabIndex = 0;
            // 
            // AITable
            // 
            this.AITable.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.AITable.ColumnCount = 2;
            this.AITable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.25F));
            this.AITable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 49.75F));
            this.AITable.Dock = DockStyle.Fill;
            this.AITable.Location = new Point(0, 75);
            this.AITable.Margin = new Padding(0);
            this.AITable.Name = "AITable";
            this.AITable.RowCount = 13;
            this.AITable.RowStyles.Add(new RowStyle(SizeType.Percent, 7.694719F));
            this.AITable.RowStyles.Add(new RowStyle(SizeType.Percent, 7.691656F));
            this.AITable.RowStyles.Add(new RowStyle(SizeType.Percent, 7.691656F));
            this.AITable.RowStyles.Add(new RowStyle(SizeType.Percent, 7.694719F));
            this.AITable.RowStyles.Add(new RowStyle(SizeType.Percent, 7.682108F));
            this.AITable.RowStyles.Add(new RowStyle(SizeType.Percent, 7.682108F));
            this.AITable.RowStyles.Add(new RowStyle(SizeType.Percent, 7.694719F));
            this.AITable.RowStyles.Add(new RowStyle(SizeType.Percent, 7.694719F));
            this.AITable.RowStyles.Add(new RowStyle(SizeType.Percent, 7.694719F));
            this.AITable.RowStyles.Add(new RowStyle(SizeType.Percent, 7.694719F));
            this.AITable.RowStyles.Add(new RowStyle(SizeType.Percent, 7.694719F));
            this.AITable.RowStyles.Add(new RowStyle(SizeType.Percent, 7.694719F));
            this.AITable.RowStyles.Add(new RowStyle(SizeType.Percent, 7.694719F));
            this.AITable.ShowInnerBorder = true;
            this.AITable.ShowOuterBorder = false;
            this.AITable.Size = new Size(414, 314);
            this.AITable.TabIndex = 15;
            // 
            // Adapter
            // 
            this.AutoScaleDimensions = new SizeF(6F, 19F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.WhiteSmoke;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.AITable);
            this.Controls.Add(this.TempPanel);
            this.Controls.Add(this.SpeedPanel);
            this.Controls.Add(this.AIHeader);
            this.Font = new Font("Intel Clear", 8.249999F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "Adapter";
            this.Size = new Size(414, 389);
            this.AIHeader.ResumeLayout(false);
            this.AIHeader.PerformLayout();
            ((ISupportInitialize)(this.AIArrow)).EndInit();
            this.SpeedPanel.ResumeLayout(false);
            this.SpeedPanel.PerformLayout();
            ((ISupportInitialize)(this.SpeedPicture)).EndInit();
            this.TempPanel.ResumeLayout(false);
            this.TempPanel.PerformLayout();
            ((ISupportInitialize)(this.TempPicture)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
