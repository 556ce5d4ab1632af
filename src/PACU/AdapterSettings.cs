/*
 * A collapsible Windows Forms panel that lists a network adapter's settings, held as CIM instances
 * in the owning PROSet object's m_AdapterSettingObjects, and shows an editor for the one picked in
 * ASList. A selection runs UpdateSettingControlsForSelectedAdapter with m_bNoModify raised, so
 * filling the editors records no edit, and then SettingDependencies, which disables editors that
 * another setting's value locks. The editors' change handlers write the new value straight into
 * the selected CimInstance and track it in m_ModifiedSettingList through UpdateModifedSettingList,
 * which also switches the owner's Apply and Discard buttons. ApplyAdapterSettings validates and
 * writes each pending entry, reloads the settings, puts back the entries that did not apply, and
 * redraws the editor. SetPROSet must be called before any of this, because nearly every method
 * reads m_PROSet without a null check.
 */
using Common;
using Intel.PROSet.CommonInterface;
using Microsoft.Management.Infrastructure;
using PACU.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PACU
{
    public class AdapterSettings : UserControl
    {
        /// <summary>
        /// Owner that supplies the setting instances, the static control helpers, the query object
        /// used to write settings, and the Apply and Discard buttons.
        /// </summary>
        private PROSet m_PROSet;

        /// <summary>
        /// Setting now shown in the editor. It is the same object held in
        /// m_PROSet.m_AdapterSettingObjects, so writing its properties changes that array's entry
        /// directly.
        /// </summary>
        private CimInstance m_AdapterSetting;

        /// <summary>
        /// CIM class name of m_AdapterSetting. It chooses the editor kind, the default text format
        /// and the comparison used when an edit is undone.
        /// </summary>
        private string m_SettingClassName;

        /// <summary>
        /// Parallel to m_PossibleValueArray: entry i is the display text for possible value i. Only
        /// enum settings fill it.
        /// </summary>
        private string[] m_AdapterSettingDescriptionMap;

        private long[] m_PossibleValueArray;

        private List<CimInstance> m_AdapterObjects = new List<CimInstance>();

        /// <summary>
        /// Pending edits, at most one per setting DisplayName. OriginalSetting is a copy taken
        /// before the first edit, and ModifiedSetting is the live instance that holds the new
        /// value.
        /// </summary>
        public List<ModifiedSettingClass> m_ModifiedSettingList = new List<ModifiedSettingClass>();

        /// <summary>
        /// While true, UpdateModifedSettingList returns at once. Callers raise it around
        /// programmatic refills so that control events fired by the refill are not stored as user
        /// edits.
        /// </summary>
        public bool m_bNoModify;

        /// <summary>
        /// Last value text seen by the combo box, text box and numeric handlers. Because the three
        /// share it, a repeated event carrying the same text is ignored whichever editor fired it.
        /// </summary>
        private string m_strValueSelected;

        /// <summary>
        /// Cleared at the start of ApplyAdapterSettings and set when any setting written in that
        /// pass reports that a reboot is needed.
        /// </summary>
        public bool m_bAdapterSettingsRebootRequired;

        /// <summary>
        /// Expanded height, captured once so that a collapsed panel can be restored.
        /// </summary>
        private int m_fullHeight;

        private IContainer components;

        private Panel ASHeader;

        private PictureBox ASArrow;

        private Label ASTitleLabel;

        private Label CurrentValueLabel;

        private Button ASUseDefault;

        private Label ASDefaultValueLabel;

        private Panel ASBody;

        private Label ASDefaultValue;

        private Panel ASValueBody;

        /// <summary>
        /// Sorted list of setting display names. Its selection decides which setting the editor
        /// shows.
        /// </summary>
        public ListBox ASList;

        public ComboBox AScomboBox;

        public TextBox ASTextBox;

        public NumericUpDown ASnumUpDown;

        private CheckListView checkListView;

        private ColumnHeader columnHeader1;

        private ColumnHeader columnHeader2;

        private PictureBox LLIPortAdd;

        private NumericUpDown LLINumUpDown;

        private Button LLIPortRemoveButton;

        public AdapterSettings()
        {
            InitializeComponent();
            // Read after InitializeComponent has set the designed size of 389, and before any
            // collapse can happen.
            m_fullHeight = Height;
        }

        public void SetPROSet(PROSet proset)
        {
            // Must run before a setting is selected or edited, since those paths dereference
            // m_PROSet.
            m_PROSet = proset;
        }

        private void ASArrow_Click(object sender, EventArgs e)
        {
            // The panel counts as collapsed when its height equals the header's. A click then
            // expands it to m_fullHeight; otherwise it shrinks to the 34-pixel header, and the
            // arrow image changes to match.
            if (Height == ASHeader.Height)
            {
                Height = m_fullHeight;
                ASArrow.Image = Resources._076_up;
            }
            else
            {
                Height = ASHeader.Height;
                ASArrow.Image = Resources._078_down;
            }
        }

        private void ASArrow_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void ASArrow_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Finds the setting whose DisplayName equals the selected list text, hides every editor,
        /// then shows and fills only the editor for that setting's class and finally shows its
        /// default. It returns without changes when nothing is selected. Filling the editors fires
        /// their change events, so callers wrap this call in m_bNoModify.
        /// </summary>
        public void UpdateSettingControlsForSelectedAdapter()
        {
            new TraceObj();
            string settingToUpdate = null;
            string DefaultStr = null;
            if (ASList.SelectedItem != null)
            {
                settingToUpdate = ASList.SelectedItem.ToString();
            }
            if (settingToUpdate == null)
            {
                return;
            }
            CimInstance[] m_AdapterSettingObjects = m_PROSet.m_AdapterSettingObjects;
            // The loop does not stop at the first match, so if two settings share a display name
            // the later one in the array is shown.
            foreach (CimInstance setting in m_AdapterSettingObjects)
            {
                if (setting.CimInstanceProperties["DisplayName"].Value.ToString().Equals(settingToUpdate))
                {
                    m_AdapterSetting = setting;
                }
            }
            if (m_AdapterSetting == null)
            {
                return;
            }
            m_SettingClassName = m_AdapterSetting.CimSystemProperties.ClassName.ToString();
            // Every editor is reset to enabled and hidden, with the default button and labels
            // visible, so that nothing left over from the previously shown setting carries across.
            // The switch below turns the needed editors back on.
            PROSet.ClearCombobox(AScomboBox);
            PROSet.SetControlEnabled(AScomboBox, true);
            PROSet.SetControlVisible(AScomboBox, false);
            PROSet.SetControlEnabled(ASnumUpDown, true);
            PROSet.SetControlVisible(ASnumUpDown, false);
            m_PROSet.SetNumericUpDownReadOnly(ASnumUpDown, true);
            PROSet.SetControlEnabled(ASTextBox, true);
            PROSet.SetControlVisible(ASTextBox, false);
            PROSet.SetControlEnabled(ASUseDefault, true);
            PROSet.SetControlVisible(ASUseDefault, true);
            PROSet.SetControlVisible(ASDefaultValueLabel, true);
            PROSet.SetControlVisible(CurrentValueLabel, true);
            PROSet.SetControlVisible(checkListView, false);
            PROSet.SetControlVisible(LLINumUpDown, false);
            PROSet.SetControlVisible(LLIPortAdd, false);
            PROSet.SetControlVisible(LLIPortRemoveButton, false);
            PROSet.ClearCheckListview(checkListView);
            CimInstance maxRssProcessors = Array.Find(m_PROSet.m_AdapterSettingObjects, (CimInstance rssp) => rssp.CimInstanceProperties["RegistryKeyword"].Value.ToString() == "*MaxRssProcessors");
            // The combo box keeps the order of PossibleValues, instead of sorting alphabetically,
            // only when the shown setting is *NumRssQueues or *MaxRssProcessors. Every other enum
            // list is sorted.
            if (Array.Find(m_PROSet.m_AdapterSettingObjects, (CimInstance rssq) => rssq.CimInstanceProperties["RegistryKeyword"].Value.ToString() == "*NumRssQueues") != null && m_AdapterSetting.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals("*NumRssQueues") || maxRssProcessors != null && m_AdapterSetting.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals("*MaxRssProcessors"))
            {
                AScomboBox.Sorted = false;
            }
            else
            {
                AScomboBox.Sorted = true;
            }
            string settingClass = m_SettingClassName;
            int i;
            switch (settingClass)
            {
                case "IANet_AdapterSettingEnum":
                    {
                        PROSet.SetControlVisible(AScomboBox, true);
                        m_AdapterSettingDescriptionMap = (string[])m_AdapterSetting.CimInstanceProperties["DescriptionMap"].Value;
                        m_PossibleValueArray = (long[])m_AdapterSetting.CimInstanceProperties["PossibleValues"].Value;
                        // Each possible value adds its description to the combo box. The entry
                        // whose value equals RegistryValue is selected, using the index
                        // ComboBoxAddItems returns, which accounts for sorting.
                        for (i = 0; i < m_PossibleValueArray.Count(); i++)
                        {
                            long AdapterSettingValue = (long)m_AdapterSetting.CimInstanceProperties["RegistryValue"].Value;
                            // For PerformanceProfile, the values 1 and 99 are listed only when
                            // they are the current value. With a current value of 2 neither
                            // appears; with 99, the 99 entry appears and is selected, and 1 stays
                            // hidden.
                            if (m_AdapterSetting.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals("PerformanceProfile") && (m_PossibleValueArray[i] == 1L && AdapterSettingValue != 1 || m_PossibleValueArray[i] == 99L && AdapterSettingValue != 99))
                            {
                                continue;
                            }
                            int index = PROSet.ComboBoxAddItems(AScomboBox, m_AdapterSettingDescriptionMap[i]);
                            if (m_PossibleValueArray[i] == AdapterSettingValue)
                            {
                                PROSet.ComboboxSelectedIndex(AScomboBox, index);
                            }
                        }
                        // The enum editor and its default button are locked when there are no
                        // descriptions or when Writable is false.
                        if (m_AdapterSettingDescriptionMap.Count() == 0 || !(bool)m_AdapterSetting.CimInstanceProperties["Writable"].Value)
                        {
                            PROSet.SetControlEnabled(ASUseDefault, false);
                            PROSet.SetControlEnabled(AScomboBox, false);
                        }
                        break;
                    }
                case "IANet_AdapterSettingInt":
                    {
                        PROSet.SetControlVisible(ASnumUpDown, true);
                        // The owner fills the numeric editor's value and state and decides whether
                        // the default button stays usable.
                        m_PROSet.UpdateForSettingInt(m_AdapterSetting, (ASnumUpDown), ASUseDefault);
                        break;
                    }
                case "IANet_AdapterSettingString":
                    {
                        // String settings show RegistryValue as text, with no default label or
                        // default button, and are editable only when Writable is true.
                        PROSet.SetControlVisible(ASTextBox, true);
                        PROSet.TextBoxAddText(ASTextBox, (string)m_AdapterSetting.CimInstanceProperties["RegistryValue"].Value);
                        PROSet.SetControlVisible(ASDefaultValueLabel, false);
                        PROSet.SetControlVisible(ASUseDefault, false);
                        if ((bool)m_AdapterSetting.CimInstanceProperties["Writable"].Value)
                        {
                            PROSet.SetControlEnabled(ASTextBox, true);
                        }
                        else
                        {
                            PROSet.SetControlEnabled(ASTextBox, false);
                        }
                        break;
                    }
                case "IANet_AdapterSettingMultiString":
                    {
                        // Multi-string settings use the port list editor. Each RegistryValue
                        // string becomes a row with an empty check column and the port text. All
                        // four port controls are enabled or disabled together, following Writable.
                        PROSet.SetControlVisible(checkListView, true);
                        PROSet.SetControlVisible(LLINumUpDown, true);
                        PROSet.SetControlVisible(LLIPortAdd, true);
                        PROSet.SetControlVisible(LLIPortRemoveButton, true);
                        PROSet.SetControlVisible(CurrentValueLabel, false);
                        PROSet.SetControlVisible(ASDefaultValueLabel, false);
                        PROSet.SetControlVisible(ASUseDefault, false);
                        if ((bool)m_AdapterSetting.CimInstanceProperties["Writable"].Value)
                        {
                            PROSet.SetControlEnabled(LLINumUpDown, true);
                            PROSet.SetControlEnabled(checkListView, true);
                            PROSet.SetControlEnabled(LLIPortAdd, true);
                            PROSet.SetControlEnabled(LLIPortRemoveButton, true);
                        }
                        else
                        {
                            PROSet.SetControlEnabled(LLINumUpDown, false);
                            PROSet.SetControlEnabled(checkListView, false);
                            PROSet.SetControlEnabled(LLIPortAdd, false);
                            PROSet.SetControlEnabled(LLIPortRemoveButton, false);
                        }
                        string[] ports = (string[])m_AdapterSetting.CimInstanceProperties["RegistryValue"].Value;
                        foreach (string port in ports)
                        {
                            PROSet.CheckListViewAddItems(checkListView, new ListViewItem(new string[2]
                            {
                                        "",
                                        port
                            }));
                        }
                        break;
                    }
            }
            // The default label is cleared first, so a setting with no default shows a blank label
            // instead of the previous setting's default.
            PROSet.ModifyControlLabel(ASDefaultValue, "");
            DefaultStr = StringedDefaultValue();
            if (DefaultStr != null)
            {
                PROSet.ModifyControlLabel(ASDefaultValue, DefaultStr);
            }
        }

        private void ASList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The refill runs with edits suppressed. SettingDependencies comes after it, so its
            // locks apply on top of the enabling the refill did. The drop-down width goes back to
            // 171, the combo box's own width.
            m_bNoModify = true;
            UpdateSettingControlsForSelectedAdapter();
            m_bNoModify = false;
            SettingDependencies();
            AScomboBox.DropDownWidth = 171;
        }

        /// <summary>
        /// Locks the shown editor when another setting gates it. DCB set to 1 locks *FlowControl
        /// and *PriorityVLANTag. EnableLLI set to anything but 1 locks the LLIPorts controls. *VMQ
        /// set to 0 locks *SRIOV. *SRIOV set to 0 locks *NumVFs and VMQueues. Each rule applies
        /// only when the gating setting exists. This method only disables controls and never
        /// re-enables them.
        /// </summary>
        private void SettingDependencies()
        {
            TraceObj trace = new TraceObj();
            CimInstance DCBEnable = Array.Find(m_PROSet.m_AdapterSettingObjects, (CimInstance dcb) => dcb.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals("DCB"));
            if (DCBEnable != null && (long)DCBEnable.CimInstanceProperties["RegistryValue"].Value == 1L && (m_AdapterSetting.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals("*FlowControl") || m_AdapterSetting.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals("*PriorityVLANTag")))
            {
                PROSet.SetControlEnabled(AScomboBox, false);
                PROSet.SetControlEnabled(ASUseDefault, false);
            }
            CimInstance lliEnable = Array.Find(m_PROSet.m_AdapterSettingObjects, (CimInstance lli) => lli.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals("EnableLLI"));
            if (lliEnable != null && (long)lliEnable.CimInstanceProperties["RegistryValue"].Value != 1L && m_AdapterSetting.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals("LLIPorts"))
            {
                PROSet.SetControlEnabled(LLINumUpDown, false);
                PROSet.SetControlEnabled(checkListView, false);
                PROSet.SetControlEnabled(LLIPortAdd, false);
                PROSet.SetControlEnabled(LLIPortRemoveButton, false);
            }
            CimInstance vmqEnable = Array.Find(m_PROSet.m_AdapterSettingObjects, (CimInstance vmq) => vmq.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals("*VMQ"));
            if (vmqEnable != null && (long)vmqEnable.CimInstanceProperties["RegistryValue"].Value == 0L && m_AdapterSetting.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals("*SRIOV"))
            {
                PROSet.SetControlEnabled(AScomboBox, false);
                PROSet.SetControlEnabled(ASUseDefault, false);
            }
            CimInstance sriovEnabled = Array.Find(m_PROSet.m_AdapterSettingObjects, (CimInstance srv) => srv.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals("*SRIOV"));
            if (sriovEnabled != null && (long)sriovEnabled.CimInstanceProperties["RegistryValue"].Value == 0L && (m_AdapterSetting.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals("*NumVFs") || m_AdapterSetting.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals("VMQueues")))
            {
                PROSet.SetControlEnabled(ASnumUpDown, false);
                PROSet.SetControlEnabled(ASUseDefault, false);
            }
        }

        /// <summary>
        /// Wired to SelectedValueChanged. The selected description is mapped back to its possible
        /// value by index and recorded. For example, with descriptions {"Off","On"} and values
        /// {0,1}, choosing "On" records 1.
        /// </summary>
        private void AScomboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_strValueSelected != null && m_strValueSelected.Equals(AScomboBox.SelectedItem.ToString()))
            {
                return;
            }
            m_strValueSelected = AScomboBox.SelectedItem.ToString();
            for (int i = 0; i < m_PossibleValueArray.Count(); i++)
            {
                if (m_AdapterSettingDescriptionMap[i].Equals(AScomboBox.SelectedItem.ToString()))
                {
                    UpdateModifedSettingList("RegistryValue", m_PossibleValueArray[i]);
                    break;
                }
            }
        }

        /// <summary>
        /// Every text change that differs from the last seen text is recorded as the new string
        /// value, so each keystroke updates the pending entry.
        /// </summary>
        private void ASTextBox_TextChanged(object sender, EventArgs e)
        {
            if (m_strValueSelected != null && m_strValueSelected.Equals(ASTextBox.Text))
            {
                return;
            }
            m_strValueSelected = ASTextBox.Text;
            UpdateModifedSettingList("RegistryValue", ASTextBox.Text);
        }

        /// <summary>
        /// Turns DefaultValue into display text. Enum settings yield the description whose possible
        /// value equals the default; int settings yield the number's decimal string; string
        /// settings yield the value unchanged. The result is null when DefaultValue is null, when
        /// the setting is multi-string, or when an enum default is missing from PossibleValues.
        /// </summary>
        public string StringedDefaultValue()
        {
            string result = null;
            if (m_AdapterSetting.CimInstanceProperties["DefaultValue"].Value != null)
            {
                string settingClass = m_SettingClassName;
                if (!(settingClass == "IANet_AdapterSettingEnum"))
                {
                    if (settingClass == "IANet_AdapterSettingInt")
                    {
                        long intDefault = (long)m_AdapterSetting.CimInstanceProperties["DefaultValue"].Value;
                        result = intDefault.ToString();
                    }
                    else if (settingClass == "IANet_AdapterSettingString")
                    {
                        result = (string)m_AdapterSetting.CimInstanceProperties["DefaultValue"].Value;
                    }
                }
                else
                {
                    long enumDefault = (long)m_AdapterSetting.CimInstanceProperties["DefaultValue"].Value;
                    long[] possibleValues = (long[])m_AdapterSetting.CimInstanceProperties["PossibleValues"].Value;
                    // The enum branch reads m_AdapterSettingDescriptionMap, so it relies on
                    // UpdateSettingControlsForSelectedAdapter having filled that array for this
                    // same setting. With defaults {10,20}, descriptions {"A","B"} and a default of
                    // 20, the result is "B".
                    for (int i = 0; i < possibleValues.Length; i++)
                    {
                        if (possibleValues[i] == enumDefault)
                        {
                            result = m_AdapterSettingDescriptionMap[i];
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Puts the default into the visible editor. That editor's change handler then records it,
        /// so no list update happens here. Nothing happens when there is no default text.
        /// </summary>
        private void ASUseDefault_Click(object sender, EventArgs e)
        {
            string DefaultStr = null;
            DefaultStr = StringedDefaultValue();
            if (DefaultStr == null)
            {
                return;
            }
            string settingClass = m_SettingClassName;
            if (!(settingClass == "IANet_AdapterSettingEnum"))
            {
                if (settingClass != "IANet_AdapterSettingInt")
                {
                    if (settingClass == "IANet_AdapterSettingString")
                    {
                        ASTextBox.Text = DefaultStr;
                    }
                }
                else
                {
                    // The int default string is parsed back to a number, so a default above the
                    // Int32 range would throw here.
                    ASnumUpDown.Value = Convert.ToInt32(DefaultStr);
                }
            }
            else
            {
                // On a drop-down-list combo box, setting Text selects the item with that text,
                // which raises the selection handler.
                AScomboBox.Text = DefaultStr;
            }
        }

        /// <summary>
        /// Records the numeric value as a decimal; UpdateModifedSettingList converts it with
        /// Convert.ToInt64 before comparing. Changing *NumVFs or VMQueues then rebalances the other
        /// one of the pair.
        /// </summary>
        private void ASnumUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (m_strValueSelected != null && m_strValueSelected.Equals(ASnumUpDown.Value.ToString()))
            {
                return;
            }
            m_strValueSelected = ASnumUpDown.Value.ToString();
            UpdateModifedSettingList("RegistryValue", ASnumUpDown.Value);
            bool bVMQVPortsModified = true;
            if (m_AdapterSetting.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals("*NumVFs"))
            {
                UpdateVPortsSettingDependency();
            }
            else if (m_AdapterSetting.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals("VMQueues"))
            {
                UpdateVPortsSettingDependency(bVMQVPortsModified);
            }
        }

        /// <summary>
        /// Treats the sum of the two settings' defaults as a fixed total and gives the setting not
        /// being edited whatever remains. With defaults of 8 and 24 (total 32), setting *NumVFs to
        /// 10 makes VMQueues 22. The counterpart's value is written straight into its instance and
        /// is not added to m_ModifiedSettingList. Both settings must exist in the array.
        /// </summary>
        private void UpdateVPortsSettingDependency(bool bVMQVPortsModified = false)
        {
            CimInstance numVF = null;
            CimInstance VMQueue = null;
            CimInstance[] m_AdapterSettingObjects = m_PROSet.m_AdapterSettingObjects;
            foreach (CimInstance setting in m_AdapterSettingObjects)
            {
                if (setting.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals("*NumVFs"))
                {
                    numVF = setting;
                }
                else if (setting.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals("VMQueues"))
                {
                    VMQueue = setting;
                }
            }
            long max = (long)numVF.CimInstanceProperties["DefaultValue"].Value + (long)VMQueue.CimInstanceProperties["DefaultValue"].Value;
            if (bVMQVPortsModified)
            {
                // The edited setting's RegistryValue already holds the new value, because
                // UpdateModifedSettingList wrote it before this call.
                long numVFValue = max - (long)VMQueue.CimInstanceProperties["RegistryValue"].Value;
                numVF.CimInstanceProperties["RegistryValue"].Value = numVFValue;
            }
            else
            {
                long VMQVPortsValue = max - (long)numVF.CimInstanceProperties["RegistryValue"].Value;
                VMQueue.CimInstanceProperties["RegistryValue"].Value = VMQVPortsValue;
            }
        }

        /// <summary>
        /// Only refreshes the shared last-value text after a key press and records nothing. A
        /// following ValueChanged that carries the same value is therefore skipped.
        /// </summary>
        private void ASnumUpDown_KeyUp(object sender, KeyEventArgs e)
        {
            if (m_strValueSelected != null && m_strValueSelected.Equals(ASnumUpDown.Value.ToString()))
            {
                return;
            }
            m_strValueSelected = ASnumUpDown.Value.ToString();
        }

        /// <summary>
        /// On the first edit of a setting, its pre-edit state is copied into OriginalSetting before
        /// the new value is written. On later edits, an enum, string or int entry is dropped once
        /// the value matches the original again, so changing a value back clears the pending state.
        /// Multi-string entries are never dropped here. In every case the live instance receives
        /// the value.
        /// </summary>
        public void UpdateModifedSettingList(string ValueProperty, object value)
        {
            new TraceObj();
            if (m_bNoModify)
            {
                return;
            }
            string DisplayName = m_AdapterSetting.CimInstanceProperties["DisplayName"].Value.ToString();
            ModifiedSettingClass modifiedEntry = null;
            if (m_ModifiedSettingList.Count != 0)
            {
                modifiedEntry = m_ModifiedSettingList.Find((ModifiedSettingClass x) => x.OriginalSetting.CimInstanceProperties["DisplayName"].Value.ToString().Equals(DisplayName));
            }
            if (modifiedEntry == null)
            {
                modifiedEntry = new ModifiedSettingClass();
                modifiedEntry.OriginalSetting = new CimInstance(m_AdapterSetting);
                m_AdapterSetting.CimInstanceProperties[ValueProperty].Value = value;
                modifiedEntry.ModifiedSetting = m_AdapterSetting;
                m_ModifiedSettingList.Add(modifiedEntry);
            }
            else
            {
                bool validmodify = false;
                switch (m_SettingClassName)
                {
                    case "IANet_AdapterSettingEnum":
                    case "IANet_AdapterSettingString":
                        {
                            // Enum values arrive as boxed longs and string values as strings, so
                            // Equals compares like with like against the stored original.
                            if (modifiedEntry.OriginalSetting.CimInstanceProperties["RegistryValue"].Value.Equals(value))
                            {
                                m_ModifiedSettingList.Remove(modifiedEntry);
                                break;
                            }
                            validmodify = true;
                            break;
                        }
                    case "IANet_AdapterSettingInt":
                        {
                            // Numeric editor values are decimals; converting them to Int64 makes,
                            // for example, 16m equal an original of 16, which removes the entry.
                            if ((long)modifiedEntry.OriginalSetting.CimInstanceProperties["RegistryValue"].Value == Convert.ToInt64(value))
                            {
                                m_ModifiedSettingList.Remove(modifiedEntry);
                                break;
                            }
                            validmodify = true;
                            break;
                        }
                    case "IANet_AdapterSettingMultiString":
                        validmodify = true;
                        break;
                }
                m_AdapterSetting.CimInstanceProperties[ValueProperty].Value = value;
                if (validmodify)
                {
                    modifiedEntry.ModifiedSetting = m_AdapterSetting;
                }
            }
            // The buttons also stay enabled while the owner's teaming has pending priority or team
            // changes, even when no adapter setting is pending.
            if (m_ModifiedSettingList.Count() != 0 || m_PROSet.teaming.m_bPriorityChanged || m_PROSet.teaming.m_bTeamChanged)
            {
                PROSet.SetControlEnabled(m_PROSet.ApplyChanges, true);
                PROSet.SetControlEnabled(m_PROSet.DiscardChanges, true);
            }
            else
            {
                PROSet.SetControlEnabled(m_PROSet.ApplyChanges, false);
                PROSet.SetControlEnabled(m_PROSet.DiscardChanges, false);
            }
        }

        /// <summary>
        /// Validates and writes each pending entry; an entry leaves the list only when
        /// ProcessErrorMessages reports success. Afterwards the settings are reloaded and the
        /// unapplied edits are laid back over the fresh data, so the user can retry them.
        /// </summary>
        public void ApplyAdapterSettings()
        {
            TraceObj trace = new TraceObj();
            bool bAdapterRebootRequiredFlag = false;
            m_bAdapterSettingsRebootRequired = false;
            m_PROSet.ProgressBarStart(m_ModifiedSettingList.Count());
            // The loop walks a copy because successful entries are removed from
            // m_ModifiedSettingList while it runs.
            foreach (ModifiedSettingClass SettingClass in m_ModifiedSettingList.ToList())
            {
                CimMethodResult result = null;
                string settingname = SettingClass.ModifiedSetting.CimInstanceProperties["DisplayName"].Value.ToString();
                try
                {
                    bool bValue = false;
                    string className = SettingClass.ModifiedSetting.CimSystemProperties.ClassName.ToString();
                    switch (className)
                    {
                        case "IANet_AdapterSettingEnum":
                        case "IANet_AdapterSettingString":
                        case "IANet_AdapterSettingMultiString":
                            {
                                m_PROSet.ProgressUpdate("Applying setting(s)");
                                bool bSetCurrentValue = false;
                                bool bSetRegistryValue = true;
                                // Both class branches make the same validate call: registry value
                                // only, current value not. A class outside these four cases leaves
                                // bValue false, so its entry stays pending.
                                result = m_PROSet.m_IntelNetQueryObject.ValidateAdapterSetting(SettingClass.ModifiedSetting, bSetCurrentValue, bSetRegistryValue);
                                m_PROSet.ProcessErrorMessages(result, settingname, out bValue, out bAdapterRebootRequiredFlag);
                                break;
                            }
                        case "IANet_AdapterSettingInt":
                            {
                                m_PROSet.ProgressUpdate("Applying setting(s)");
                                bool bSetCurrentValue = false;
                                bool bSetRegistryValue = true;
                                result = m_PROSet.m_IntelNetQueryObject.ValidateAdapterSetting(SettingClass.ModifiedSetting, bSetCurrentValue, bSetRegistryValue);
                                m_PROSet.ProcessErrorMessages(result, settingname, out bValue, out bAdapterRebootRequiredFlag);
                                break;
                            }
                    }
                    if (bValue)
                    {
                        m_PROSet.m_IntelNetQueryObject.SetObject(SettingClass.ModifiedSetting);
                        m_ModifiedSettingList.Remove(SettingClass);
                        // The per-setting flag is overwritten on each pass, while the field only
                        // accumulates. One setting that needs a reboot is enough to set it for the
                        // whole apply.
                        if (bAdapterRebootRequiredFlag)
                        {
                            m_bAdapterSettingsRebootRequired = true;
                        }
                    }
                }
                catch
                {
                    trace.Error("Error occured applying the adapter setting " + settingname);
                    MessageBox.Show(this, "Error modifying " + settingname + ".\n\nPlease try again.", "Error Setting " + settingname, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    PROSet.SetControlEnabled(m_PROSet.ApplyChanges, true);
                    PROSet.SetControlEnabled(m_PROSet.DiscardChanges, true);
                }
                finally
                {
                    // Runs after every entry, whether it succeeded or threw.
                    m_PROSet.m_IntelNetQueryObject.CleanUp();
                }
                m_PROSet.ProgressBarRunning();
            }
            // The reload replaces m_AdapterSettingObjects with fresh instances.
            m_PROSet.GetAdapterSettings();
            foreach (ModifiedSettingClass SettingClass in m_ModifiedSettingList)
            {
                // Each still-pending edit is matched to its fresh instance by RegistryKeyword and
                // swapped for the edited instance. The swapped instance goes to the end of the
                // array, not back to its old position.
                CimInstance adapterSetting = Array.Find(m_PROSet.m_AdapterSettingObjects, (CimInstance x) => x.CimInstanceProperties["RegistryKeyword"].Value.ToString().Equals(SettingClass.OriginalSetting.CimInstanceProperties["RegistryKeyword"].Value.ToString()));
                List<CimInstance> tempList = m_PROSet.m_AdapterSettingObjects.ToList();
                tempList.Remove(adapterSetting);
                adapterSetting = SettingClass.ModifiedSetting;
                tempList.Add(adapterSetting);
                m_PROSet.m_AdapterSettingObjects = tempList.ToArray();
                PROSet.SetControlEnabled(m_PROSet.ApplyChanges, true);
                PROSet.SetControlEnabled(m_PROSet.DiscardChanges, true);
            }
            // The editor is rebuilt from the reloaded array with edits suppressed, so the redraw
            // does not add entries.
            m_bNoModify = true;
            UpdateSettingControlsForSelectedAdapter();
            m_bNoModify = false;
            m_PROSet.ProgressBarFinished();
        }

        /// <summary>
        /// Adds the port shown in LLINumUpDown, which the designer limits to 1–65535. There can be
        /// at most 8 rows, and a port already present in RegistryValue is refused before anything
        /// changes. Existing {"80","443"} plus 8080 records {"80","443","8080"}.
        /// </summary>
        private void LLIPortAdd_Click(object sender, EventArgs e)
        {
            new TraceObj();
            if (checkListView.Items.Count == 8)
            {
                MessageBox.Show(this, "No more than 8 port numbers are allowed.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            string[] existingPorts = (string[])m_AdapterSetting.CimInstanceProperties["RegistryValue"].Value;
            string[] LLIPorts = new string[existingPorts.Count() + 1];
            for (int j = 0; j < existingPorts.Count(); j++)
            {
                if (existingPorts[j] == LLINumUpDown.Value.ToString())
                {
                    MessageBox.Show(this, "The port number already exists.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                LLIPorts[j] = existingPorts[j];
            }
            PROSet.CheckListViewAddItems(checkListView, new ListViewItem(new string[2]
            {
                        "",
                        LLINumUpDown.Value.ToString()
            }));
            int appendIndex = LLIPorts.Count() - 1;
            LLIPorts[appendIndex] = LLINumUpDown.Value.ToString();
            UpdateModifedSettingList("RegistryValue", LLIPorts);
        }

        /// <summary>
        /// Removes the checked rows, then rebuilds the value from the remaining rows' port column
        /// in list order and records it. An empty list does nothing.
        /// </summary>
        private void LLIPortRemoveButton_Click(object sender, EventArgs e)
        {
            new TraceObj();
            if (checkListView.Items.Count > 0)
            {
                foreach (ListViewItem ckViewItem in checkListView.CheckedItems)
                {
                    checkListView.Items.Remove(ckViewItem);
                }
                string[] LLIPorts = new string[checkListView.Items.Count];
                for (int j = 0; j < checkListView.Items.Count; j++)
                {
                    LLIPorts[j] = checkListView.Items[j].SubItems[1].Text;
                }
                UpdateModifedSettingList("RegistryValue", LLIPorts);
            }
        }

        private void LLIPortAdd_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void LLIPortAdd_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        private void LLIPortRemoveButton_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void LLIPortRemoveButton_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        private void AScomboBox_DropDown(object sender, EventArgs e)
        {
            // The owner resizes the drop-down for its items; ASList_SelectedIndexChanged sets it
            // back to 171 on the next selection.
            m_PROSet.ResetComboboxDropDownWidth(sender);
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed explicitly; child controls are released
            // through base.Dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a 34-pixel header holding the title and the collapse arrow is docked at
        /// the top, and a body below it holds the sorted setting list on the left and a value panel
        /// on the right. The combo box, text box and numeric editor share nearly the same position,
        /// so only one is shown at a time. The text box accepts at most 12 characters, and the port
        /// picker ranges from 1 to 65535.
        /// </summary>
        private void InitializeComponent()
        {
            ASBody = new Panel();
            ASList = new ListBox();
            ASValueBody = new Panel();
            AScomboBox = new ComboBox();
            LLIPortRemoveButton = new Button();
            LLIPortAdd = new PictureBox();
            LLINumUpDown = new NumericUpDown();
            checkListView = new CheckListView();
            columnHeader1 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            ASTextBox = new TextBox();
            ASnumUpDown = new NumericUpDown();
            CurrentValueLabel = new Label();
            ASDefaultValue = new Label();
            ASUseDefault = new Button();
            ASDefaultValueLabel = new Label();
            ASHeader = new Panel();
            ASArrow = new PictureBox();
            ASTitleLabel = new Label();
            ASBody.SuspendLayout();
            ASValueBody.SuspendLayout();
            ((ISupportInitialize)LLIPortAdd).BeginInit();
            ((ISupportInitialize)LLINumUpDown).BeginInit();
            ((ISupportInitialize)ASnumUpDown).BeginInit();
            ASHeader.SuspendLayout();
            ((ISupportInitialize)ASArrow).BeginInit();
            SuspendLayout();
            ASBody.Controls.Add(ASList);
            ASBody.Controls.Add(ASValueBody);
            ASBody.Dock = DockStyle.Fill;
            ASBody.Location = new Point(0, 34);
            ASBody.Margin = new Padding(0);
            ASBody.Name = "ASBody";
            ASBody.Size = new Size(414, 355);
            ASBody.TabIndex = 1;
            ASList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            ASList.BorderStyle = BorderStyle.FixedSingle;
            ASList.FormattingEnabled = true;
            ASList.HorizontalScrollbar = true;
            ASList.IntegralHeight = false;
            ASList.ItemHeight = 19;
            ASList.Location = new Point(3, 8);
            ASList.Name = "ASList";
            ASList.ScrollAlwaysVisible = true;
            ASList.Size = new Size(210, 344);
            ASList.Sorted = true;
            ASList.TabIndex = 19;
            ASList.SelectedIndexChanged += new EventHandler(ASList_SelectedIndexChanged);
            ASValueBody.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            ASValueBody.Controls.Add(AScomboBox);
            ASValueBody.Controls.Add(LLIPortRemoveButton);
            ASValueBody.Controls.Add(LLIPortAdd);
            ASValueBody.Controls.Add(LLINumUpDown);
            ASValueBody.Controls.Add(checkListView);
            ASValueBody.Controls.Add(ASTextBox);
            ASValueBody.Controls.Add(ASnumUpDown);
            ASValueBody.Controls.Add(CurrentValueLabel);
            ASValueBody.Controls.Add(ASDefaultValue);
            ASValueBody.Controls.Add(ASUseDefault);
            ASValueBody.Controls.Add(ASDefaultValueLabel);
            ASValueBody.Location = new Point(221, 5);
            ASValueBody.Name = "ASValueBody";
            ASValueBody.Size = new Size(187, 337);
            ASValueBody.TabIndex = 26;
            AScomboBox.AccessibleRole = AccessibleRole.None;
            AScomboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            AScomboBox.Font = new Font("Intel Clear", 8.999999f, FontStyle.Regular, GraphicsUnit.Point, 0);
            AScomboBox.FormattingEnabled = true;
            AScomboBox.Location = new Point(5, 25);
            AScomboBox.Name = "AScomboBox";
            AScomboBox.Size = new Size(171, 27);
            AScomboBox.Sorted = true;
            AScomboBox.TabIndex = 24;
            AScomboBox.DropDown += new EventHandler(AScomboBox_DropDown);
            AScomboBox.SelectedValueChanged += new EventHandler(AScomboBox_SelectedIndexChanged);
            LLIPortRemoveButton.Location = new Point(5, 256);
            LLIPortRemoveButton.Name = "LLIPortRemoveButton";
            LLIPortRemoveButton.Size = new Size(171, 27);
            LLIPortRemoveButton.TabIndex = 31;
            LLIPortRemoveButton.Text = "Remove Selected";
            LLIPortRemoveButton.UseVisualStyleBackColor = true;
            LLIPortRemoveButton.Visible = false;
            LLIPortRemoveButton.Click += new EventHandler(LLIPortRemoveButton_Click);
            LLIPortRemoveButton.MouseEnter += new EventHandler(LLIPortRemoveButton_MouseEnter);
            LLIPortRemoveButton.MouseLeave += new EventHandler(LLIPortRemoveButton_MouseLeave);
            LLIPortAdd.Image = PACU.Properties.Resources._008b_plus_outlined;
            LLIPortAdd.Location = new Point(147, 26);
            LLIPortAdd.Name = "LLIPortAdd";
            LLIPortAdd.Size = new Size(29, 23);
            LLIPortAdd.SizeMode = PictureBoxSizeMode.StretchImage;
            LLIPortAdd.TabIndex = 30;
            LLIPortAdd.TabStop = false;
            LLIPortAdd.Click += new EventHandler(LLIPortAdd_Click);
            LLIPortAdd.MouseEnter += new EventHandler(LLIPortAdd_MouseEnter);
            LLIPortAdd.MouseLeave += new EventHandler(LLIPortAdd_MouseLeave);
            LLINumUpDown.Location = new Point(5, 27);
            LLINumUpDown.Maximum = new decimal(new int[4]
            {
                65535,
                0,
                0,
                0
            });
            LLINumUpDown.Minimum = new decimal(new int[4]
            {
                1,
                0,
                0,
                0
            });
            LLINumUpDown.Name = "LLINumUpDown";
            LLINumUpDown.Size = new Size(136, 22);
            LLINumUpDown.TabIndex = 30;
            LLINumUpDown.Value = new decimal(new int[4]
            {
                1,
                0,
                0,
                0
            });
            checkListView.AllowManualSorting = true;
            checkListView.BorderStyle = BorderStyle.FixedSingle;
            checkListView.CheckBoxes = true;
            checkListView.Columns.AddRange(new ColumnHeader[2]
            {
                columnHeader1,
                columnHeader2
            });
            checkListView.Font = new Font("Intel Clear", 9.749999f, FontStyle.Regular, GraphicsUnit.Point, 0);
            checkListView.HeaderCheckbox = System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal;
            checkListView.Location = new Point(5, 56);
            checkListView.Name = "checkListView";
            checkListView.OwnerDraw = true;
            checkListView.Size = new Size(171, 194);
            checkListView.SortColumn = 1;
            checkListView.TabIndex = 29;
            checkListView.UseCompatibleStateImageBehavior = false;
            checkListView.View = System.Windows.Forms.View.Details;
            checkListView.Visible = false;
            columnHeader1.Text = "";
            columnHeader1.Width = 25;
            columnHeader2.Text = "Ports";
            columnHeader2.Width = 50;
            ASTextBox.Location = new Point(5, 26);
            ASTextBox.MaxLength = 12;
            ASTextBox.Name = "ASTextBox";
            ASTextBox.Size = new Size(171, 22);
            ASTextBox.TabIndex = 28;
            ASTextBox.TextChanged += new EventHandler(ASTextBox_TextChanged);
            ASnumUpDown.Location = new Point(5, 26);
            ASnumUpDown.Name = "ASnumUpDown";
            ASnumUpDown.Size = new Size(168, 22);
            ASnumUpDown.TabIndex = 26;
            ASnumUpDown.ValueChanged += new EventHandler(ASnumUpDown_ValueChanged);
            ASnumUpDown.KeyUp += new KeyEventHandler(ASnumUpDown_KeyUp);
            CurrentValueLabel.AutoSize = true;
            CurrentValueLabel.Font = new Font("Intel Clear", 9.749999f, FontStyle.Regular, GraphicsUnit.Point, 0);
            CurrentValueLabel.Location = new Point(3, 3);
            CurrentValueLabel.Name = "CurrentValueLabel";
            CurrentValueLabel.Size = new Size(94, 20);
            CurrentValueLabel.TabIndex = 20;
            CurrentValueLabel.Text = "Current Value:";
            ASDefaultValue.AutoSize = true;
            ASDefaultValue.Location = new Point(9, 83);
            ASDefaultValue.Name = "ASDefaultValue";
            ASDefaultValue.Size = new Size(0, 19);
            ASDefaultValue.TabIndex = 25;
            ASUseDefault.Cursor = Cursors.Hand;
            ASUseDefault.Font = new Font("Intel Clear", 9.749999f, FontStyle.Regular, GraphicsUnit.Point, 0);
            ASUseDefault.Location = new Point(5, 118);
            ASUseDefault.Name = "ASUseDefault";
            ASUseDefault.Size = new Size(171, 31);
            ASUseDefault.TabIndex = 22;
            ASUseDefault.Text = "Use Default";
            ASUseDefault.UseVisualStyleBackColor = true;
            ASUseDefault.Click += new EventHandler(ASUseDefault_Click);
            ASDefaultValueLabel.AutoSize = true;
            ASDefaultValueLabel.Font = new Font("Intel Clear", 9.749999f, FontStyle.Regular, GraphicsUnit.Point, 0);
            ASDefaultValueLabel.Location = new Point(3, 64);
            ASDefaultValueLabel.Name = "ASDefaultValueLabel";
            ASDefaultValueLabel.Size = new Size(92, 20);
            ASDefaultValueLabel.TabIndex = 23;
            ASDefaultValueLabel.Text = "Default Value:";
            ASHeader.BackColor = Color.LightGray;
            ASHeader.Controls.Add(ASArrow);
            ASHeader.Controls.Add(ASTitleLabel);
            ASHeader.Dock = DockStyle.Top;
            ASHeader.Location = new Point(0, 0);
            ASHeader.Name = "ASHeader";
            ASHeader.Size = new Size(414, 34);
            ASHeader.TabIndex = 0;
            ASArrow.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            ASArrow.Image = PACU.Properties.Resources._076_up;
            ASArrow.Location = new Point(388, 9);
            ASArrow.Name = "ASArrow";
            ASArrow.Size = new Size(20, 12);
            ASArrow.SizeMode = PictureBoxSizeMode.StretchImage;
            ASArrow.TabIndex = 1;
            ASArrow.TabStop = false;
            ASArrow.Click += new EventHandler(ASArrow_Click);
            ASArrow.MouseEnter += new EventHandler(ASArrow_MouseEnter);
            ASArrow.MouseLeave += new EventHandler(ASArrow_MouseLeave);
            ASTitleLabel.AutoSize = true;
            ASTitleLabel.Font = new Font("Intel Clear", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            ASTitleLabel.Location = new Point(4, 4);
            ASTitleLabel.Name = "ASTitleLabel";
            ASTitleLabel.Size = new Size(133, 23);
            ASTitleLabel.TabIndex = 0;
            ASTitleLabel.Text = "Adapter Settings";
            base.AutoScaleDimensions = new SizeF(6f, 19f);
            base.AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.WhiteSmoke;
            base.BorderStyle = BorderStyle.FixedSingle;
            base.Controls.Add(ASBody);
            base.Controls.Add(ASHeader);
            base.Font = new Font("Intel Clear", 8.249999f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.Margin = new Padding(3, 4, 3, 4);
            base.Name = "AdapterSettings";
            base.Size = new Size(414, 389);
            ASBody.ResumeLayout(false);
            ASValueBody.ResumeLayout(false);
            ASValueBody.PerformLayout();
            ((ISupportInitialize)LLIPortAdd).EndInit();
            ((ISupportInitialize)LLINumUpDown).EndInit();
            ((ISupportInitialize)ASnumUpDown).EndInit();
            ASHeader.ResumeLayout(false);
            ASHeader.PerformLayout();
            ((ISupportInitialize)ASArrow).EndInit();
            ResumeLayout(false);
        }
    }
}
