using Microsoft.Management.Infrastructure;
using System;
using System.Windows.Forms;

namespace PACU
{
  public partial class TeamSettingProbe : UserControl
  {
    #region Form Controls
    private TeamSettings m_TeamSettings = null;     //Class containing all PROSet teaming settings
    private string m_strValueSelected = null;       //Stores the most recently selected combo box value for Probe Packet Type
    private string m_strNumericValueSelected = null;//Stores the most recently selected number to send value

    //This will be the initial Probe value that is loaded and will be used to compare against if the selection is changed
    public string m_strProbePacketTypeInitialValue = null;

    #endregion
    public TeamSettingProbe()
    {
      InitializeComponent();
    }

    //Sets TeamSettings object
    public void SetTeamSettings(TeamSettings teamSettings)
    {
      m_TeamSettings = teamSettings;
    }

    #region Form Events

    //This method handles the Probe combo box Selected Index Changed event
    private void ProbesCombobox_SelectedIndexChanged(object sender, EventArgs e)
    {
      String strValue = ProbesCombobox.SelectedItem.ToString();

      //Value has not changed
      if (m_strValueSelected == strValue)
        return;

      // Previous selection. It is null on the first event, and then no edit is recorded, so the
      // first selection only loads the current value.
      String strModifiedValue = m_strValueSelected;
      PROSet.SetControlEnabled(ProbesOptionsGroupBox, true);
      
      // Expects a setting with keyword ProbePacketType; Array.Find returns null otherwise and the
      // next lines throw.
      CimInstance ProbePacketTypeSetting = Array.Find(m_TeamSettings.m_TeamSettings, setting => ((setting.CimInstanceProperties["RegistryKeyword"].Value).ToString().Equals("ProbePacketType")));

      // Captured only once, so it stays the first loaded value rather than the previous pick.
      if (m_strProbePacketTypeInitialValue == null)
        m_strProbePacketTypeInitialValue = (ProbePacketTypeSetting.CimInstanceProperties["RegistryValue"].Value).ToString();
      CimInstance SelectedSetting = m_TeamSettings.m_SelectedTeamSetting;

      // Parallel arrays: description i names value i, and the same holds for the ProbePacketType
      // pair below.
      String[] DescriptionMap = (string[])SelectedSetting.CimInstanceProperties["DescriptionMap"].Value;
      long[] PossibleValues = (long[])SelectedSetting.CimInstanceProperties["PossibleValues"].Value;

      long[] ProbePacketTypeValues = (long[])ProbePacketTypeSetting.CimInstanceProperties["PossibleValues"].Value;
      String[] ProbePacketTypeDescriptions = (string[])ProbePacketTypeSetting.CimInstanceProperties["DescriptionMap"].Value;

      for (int count = 0; count < DescriptionMap.Length; count++)
      {
        if ((strModifiedValue != null) && (!(strModifiedValue.Equals(DescriptionMap[count]))) && (strValue.Equals(DescriptionMap[count])))
        {
          m_TeamSettings.UpdateModifiedSettingList("RegistryValue", PossibleValues[count], SelectedSetting);
          // Picking an entry of the selected team setting's map resets ProbePacketType to its
          // first loaded value.
          m_TeamSettings.UpdateModifiedSettingList("RegistryValue", m_strProbePacketTypeInitialValue, ProbePacketTypeSetting);
          break;
        }
        else if ((strModifiedValue != null) && (strModifiedValue.Equals(DescriptionMap[count])) && (!strValue.Equals(DescriptionMap[count])))
        {
          //Checking for off...and assigning the original initial value if this value is off so that it returns back to the original value
          for (int count2 = 0; count2 < PossibleValues.Length; count2++)
          {
            if (PossibleValues[count2].Equals(1))
              m_TeamSettings.UpdateModifiedSettingList("RegistryValue", PossibleValues[count2], SelectedSetting);
          }

          // Leaving that entry: if no description matches the new text, no ProbePacketType edit is
          // recorded.
          for (int count2 = 0; count2 < ProbePacketTypeValues.Length; count2++)
          {
            if (ProbePacketTypeDescriptions[count2].Equals(strValue))
            {
              m_TeamSettings.UpdateModifiedSettingList("RegistryValue", ProbePacketTypeValues[count2], ProbePacketTypeSetting);
              break;
            }
          }
          break;
        }
        // Only once no entry of the map matched: a switch between two ProbePacketType entries.
        else if (strModifiedValue != null && count == DescriptionMap.Length - 1)
        {
          for (int count2 = 0; count2 < ProbePacketTypeValues.Length; count2++)
          {
            if (ProbePacketTypeDescriptions[count2].Equals(strValue))
            {
              m_TeamSettings.UpdateModifiedSettingList("RegistryValue", ProbePacketTypeValues[count2], ProbePacketTypeSetting);
              break;
            }
          }
          break;
        }
      }
      // Stored after the edits so the next event knows which option is being left.
      m_strValueSelected = strValue;
      m_TeamSettings.ProbeSettingDependency();
    }

    //This method handles the Probe numeric up down Value Changed event for the Number to Send box
    private void ProbesNumericUpDown_ValueChanged(object sender, EventArgs e)
    {
      if (m_strNumericValueSelected != null)
      {
        //Value has not changed
        if (m_strNumericValueSelected.Equals(ProbesNumericUpDown.Value.ToString()))
          return;
      }

      // Unlike the combo box, a change with an empty cache is still recorded.
      m_strNumericValueSelected = ProbesNumericUpDown.Value.ToString();
      CimInstance Setting = Array.Find(m_TeamSettings.m_TeamSettings, setting => ((setting.CimInstanceProperties["RegistryKeyword"].Value).ToString().Equals("MaxNumProbeRetry")));
      m_TeamSettings.UpdateModifiedSettingList("RegistryValue", ProbesNumericUpDown.Value, Setting);
    }

    //This method handles the Probe numeric up down Key Up event for the Number to Send box
    private void ProbesNumericUpDown_KeyUp(object sender, KeyEventArgs e)
    {
      //Value has not changed
      if (m_strNumericValueSelected != null && m_strNumericValueSelected.Equals(ProbesNumericUpDown.Value.ToString()))
        return;

      // Only syncs the cache and records no edit, so a later ValueChanged for this same value is
      // skipped.
      m_strNumericValueSelected = ProbesNumericUpDown.Value.ToString();
    }

    #endregion


    //This method handles the Probes Use Default button click event
    private void ProbesUseDefaultButton_Click(object sender, EventArgs e)
    {
      if (m_TeamSettings.m_ProbeDefaultValue1 == null)
        return;

      // In a DropDownList this selects the matching item and raises SelectedIndexChanged, so the
      // default is recorded like a user pick.
      ProbesCombobox.Text = m_TeamSettings.m_ProbeDefaultValue1;

      if (m_TeamSettings.m_ProbeDefaultValue2 == null)
        return;

      // Must be an integer string within Minimum to Maximum (0 to 100, left unset in the
      // designer), or this throws.
      ProbesNumericUpDown.Value = Convert.ToInt32(m_TeamSettings.m_ProbeDefaultValue2);
    }

    #region Form Events

    //This method handles the mouse enter event of "Use Default"
    private void ProbesUseDefaultButton_MouseEnter(object sender, EventArgs e)
    {
      this.Cursor = System.Windows.Forms.Cursors.Hand;
    }

    //This method handles the mouse leave event of "Use Default"
    private void ProbesUseDefaultButton_MouseLeave(object sender, EventArgs e)
    {
      this.Cursor = System.Windows.Forms.Cursors.Default;
    }
    #endregion
  }
}
