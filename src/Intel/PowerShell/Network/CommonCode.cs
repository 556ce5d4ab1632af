/*
 * Static helpers shared by the network cmdlets. They filter and sort CIM instances by a property
 * value, and read the WarningMessages out-parameter of a CIM method result to pick messages by
 * MessageAction or ErrorCode. They also check the admin role and registry flags, search the
 * registry recursively for iSCSI keys, and work out the OS version from Win32_OperatingSystem.
 * Adapter state is queried by invoking methods on the IANet_NetService instance through
 * IntelNetWMIQuery. No state is kept between calls, so isTheiSCSIOS runs a fresh WQL query through
 * IsServerOS and GetOSVersion each time it is called.
 */
using System;
using Microsoft.Management.Infrastructure;
using System.Collections.Generic;
using Microsoft.Management.Infrastructure.Options;
using Microsoft.Win32;
using System.Security.Principal;
using Intel.PROSet.CommonInterface;

namespace Intel.PowerShell.Network
{
    public class CommonCode
    {
    	// Enum for OS version types
    	public enum OSVersion
    	{
			/// <summary>
			/// Returned by GetOSVersion for any major/minor pair it does not map, such as 6.0.
			/// </summary>
			Uknown,
		    Win7,
		    Win2k8r2,
		    Win8,
		    Win2k12,
		    Win8_1,
		    Win2k12r2,
		    Win10,
		    Win2k16,
		}
    	
		//This function will find certain object/objects based on the attributes of that object. 
		//For example, find the object where @name=VLanID and @value=2. 
		public static CimInstance[] GetObjectsByPropertyNameAndValue(CimInstance[] Source, string Name, string Value)
		{
			// An empty Source gives an empty array, never null.
			List<CimInstance> MatchingObjects = new List<CimInstance>();

			foreach (CimInstance Item in Source)
			{
				// Every item must carry the named property with a non-null value, because the
				// value is turned into a string before it is compared.
				string PropertyValue = Item.CimInstanceProperties[Name].Value.ToString();
				
				// The comparison ignores case and works on the string form, so Value "2" matches
				// an integer property 2, and "VlanID" matches "VLANID".
				if (String.Compare(PropertyValue, Value, true) == 0)
				{
					MatchingObjects.Add(Item);
				}
			}
			return MatchingObjects.ToArray();
		}
		
		public static CimInstance[] Sort(CimInstance[] Source, string Property)
		{
			// Keys are the string form of the property, so "10" sorts before "9". Keys must be
			// unique, because SortedList.Add throws ArgumentException on a duplicate.
			SortedList<string, CimInstance> SortedItems = new SortedList<string, CimInstance>();

			foreach (CimInstance item in Source)
			{
				string Key = item.CimInstanceProperties[Property].Value.ToString();
				SortedItems.Add(Key, item);
			}
			
			CimInstance[] sortedResult = new CimInstance[SortedItems.Keys.Count];
			SortedItems.Values.CopyTo(sortedResult, 0);
			return sortedResult;
		}
		
		public static T First<T>(System.Collections.Generic.IEnumerable<T> items)
		{
		    // Returns the first element, or default(T) (null for CimInstance) when the sequence is
		    // empty. Only one element is pulled, so a lazy sequence is not enumerated further.
		    var enumerator = items.GetEnumerator();
		
		    while (enumerator.MoveNext())
		        return enumerator.Current;
		
		    return default(T);
		}
		
		//Easily validate the class of an object
		public static bool ValidateClass(CimInstance obj, string ClassName)
		{
			// The match is ordinal and ignores case, and it looks only at the instance's own class
			// name, not at its ancestors.
			if (obj.CimSystemProperties.ClassName.Equals(ClassName, StringComparison.OrdinalIgnoreCase))
		        return true;
		    return false;
		}
		
		//Easily validate the super class of an object
		public static bool ValidateSuperClass(CimInstance obj, string SuperClassName)
		{
			if (obj.CimClass.CimSuperClassName.Equals(SuperClassName, StringComparison.OrdinalIgnoreCase))
		        return true;
		    return false;
		}

		public static bool ListIsNullOrEmpty<T>(IEnumerable<T> List)
		{
			// A null list and a list with no elements both give true. Only one MoveNext call is
			// made, so a long or lazy sequence is not walked.
			bool bEmpty = false;
			
			if (List != null)
			{
					var enumerator = List.GetEnumerator();
					if (!enumerator.MoveNext())
					{
						bEmpty = true;
					}
			}
			else 
			{
				bEmpty = true;
			}
				
			return bEmpty;
		}
		
		public static CimInstance GetStopMessage(CimMethodResult MethodResult)
		{
			CimInstance stopMessage = null;
			
			// WarningMessages must hold a CimInstance array when it is not null, because each of
			// these helpers casts it straight to CimInstance[].
			object oWarningMessages = MethodResult.OutParameters["WarningMessages"].Value;
			
			if (oWarningMessages != null)
			{
				foreach (CimInstance Warning in (CimInstance[]) oWarningMessages)
				{
					// The value is compared as a string with "1", so the numeric CIM type of
					// MessageAction does not matter. Only the first warning with action 1 is
					// returned, and null is returned when there is none.
					if (Warning.CimInstanceProperties["MessageAction"].Value.ToString().Equals(1.ToString()))
					{
						//Error
						stopMessage = Warning;
						break;
					}
				}
			}
			
			return stopMessage;
		}
		
		public static List<CimInstance> GetInformativeMessages(CimMethodResult MethodResult)
		{
			List<CimInstance> infoMessages = new List<CimInstance>();
			
			object oWarningMessages = MethodResult.OutParameters["WarningMessages"].Value;
			
			if (oWarningMessages != null)
			{
				foreach (CimInstance Warning in (CimInstance[]) oWarningMessages)
				{
					// Gathers every warning whose MessageAction is 3. The list is empty, not null,
					// when there are no warnings.
					if (Warning.CimInstanceProperties["MessageAction"].Value.ToString().Equals(3.ToString()))
					{
						infoMessages.Add(Warning);
					}
				}
			}
			
			return infoMessages;
		}
		
		public static List<CimInstance> GetQuestionMessages(CimMethodResult MethodResult)
		{
			List<CimInstance> questionMessages = new List<CimInstance>();
			
			object oWarningMessages = MethodResult.OutParameters["WarningMessages"].Value;
			
			if (oWarningMessages != null)
			{
				foreach (CimInstance Warning in (CimInstance[]) oWarningMessages)
				{
					// Gathers every warning whose MessageAction is 2, in the same way as
					// GetInformativeMessages.
					if (Warning.CimInstanceProperties["MessageAction"].Value.ToString().Equals(2.ToString()))
					{
						questionMessages.Add(Warning);
					}
				}
			}
			
			return questionMessages;
		}
		
		public static string GetWarningMessage(CimMethodResult MethodResult)
		{
			//Put together a message from the Warning Messages
			string message = null;
			
			// The result stays null unless at least one warning has one of the listed error codes
			// and a non-null MessageText. Warnings with any other code add nothing to it.
			object oWarningMessages = MethodResult.OutParameters["WarningMessages"].Value;
			
			if (oWarningMessages != null)
			{
				foreach (CimInstance Warning in (CimInstance[]) oWarningMessages)
				{
					string errorCode = Warning.CimInstanceProperties["ErrorCode"].Value.ToString();
					switch (errorCode)
					{
						case "872415240" : 
							//APPLY_FORCE_BIND
						case "872415455" :
							//APPLY_NEED_REFRESH_BINDINGS
						case "822083808" :
							//APPLY_VLAN_ON_VIRTUAL
						case "872415454" :
							//APPLY_REFRESH_BINDINGS
						case "872415465" :
							//PROMPT_ANS_REQREBOOT
						case "603980019" :
							//EPromptRestart
							object oMessageText = Warning.CimInstanceProperties["MessageText"].Value;
							if (oMessageText != null)
							{
								string tempMessage = oMessageText.ToString();
								
								// By default the text is cut at its first blank line. For example,
								// "Reboot needed.\n\nContinue?" becomes "Reboot needed.".
								int indexCut = tempMessage.IndexOf("\n\n");
								switch (errorCode)
								{
									case "872415454" :
										//APPLY_REFRESH_BINDINGS
									case "822083808" :
										//APPLY_VLAN_ON_VIRTUAL
										indexCut = tempMessage.IndexOf("Do");
										break;
									default:
										break;
								}
								
								if (indexCut != -1)
								{
									// Everything from the cut point to the end is removed. When no
									// cut point is found, the whole text is kept.
									tempMessage = tempMessage.Remove(indexCut, tempMessage.Length - indexCut);
								}
		
								// A newline goes between entries only, so two matching warnings
								// "A" and "B" give "A\nB", with no leading or trailing newline.
								if (!String.IsNullOrEmpty(message))
								{
									message += "\n";
								}
								message += tempMessage;
							}
							break;
						default:
							break;
					}
				}
			}
			
			return message;
		}
		
		public static bool IsSettingUnchanged(CimMethodResult MethodResult)
		{
			bool bUnchanged = false;
			
			object oWarningMessages = MethodResult.OutParameters["WarningMessages"].Value;
			
			if (oWarningMessages != null)
			{
				// Any single warning with the code is enough. The loop does not stop early, but
				// further matches leave the result true, and no warnings gives false.
				foreach (CimInstance Warning in (CimInstance[]) oWarningMessages)
				{
					//If the error code is APPLY_NOT_CHANGED, then the setting has not been modified.
					//Skip applying the setting to save time.
					if (Warning.CimInstanceProperties["ErrorCode"].Value.ToString().Equals(872415409.ToString()))
					{
						bUnchanged = true;
					}
				}
			}
			
			return bUnchanged;
		}
		
		public static bool IsDebuggingEnabled(string DebugName, int DebugValue)
		{
			TraceObj traceObject = new TraceObj();
			return false;
		}

		public static bool AdminCheck()
		{
            bool bRunningAsAdmin = true;
			
			//Okay, what if we're not running as administrator?
			if (new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator) == false)
			{
				return false;
			}
			
			return bRunningAsAdmin;
		}
		
		public static bool SupportsDotNetV4()
		{
			/*
				The .NET Framework 4.5.1 installer for offline scenarios sets the registry key 
				"HKLM\SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full" "Release" to 378675.
				More info:  
				https://msdn.microsoft.com/en-us/library/hh925568(v=vs.110).aspx
				https://msdn.microsoft.com/en-us/library/8z6watww%28v=vs.110%29.aspx
			*/
			bool bSupportsDotNetV4 = false;
			try 
			{
				// Only the existence of the Release value is tested, not its number. A missing key
				// or value gives null, and any exception is swallowed, so both give false.
				if (Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full", "Release", null) != null)
				{
					bSupportsDotNetV4 = true;
				}
			}
			catch 
			{
			}
			return bSupportsDotNetV4;
		}
		
		public static bool ANSInstallCheck()
		{
			bool bInstalled = false;
			
			try {
				//Check registry key for InstalledDMIX_ANS
				if (Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Intel\\Network_Services\\DMIX", "InstalledDMIX_ANS", 0).ToString().Equals("1"))
				{
					bInstalled = true;
				}
			} catch {}
			return bInstalled;
		}
		
		public static bool DCBInstallCheck()
		{
			bool bInstalled = false;
			
			try {
				//Check registry key for InstalledDMIX_DCB
				if (Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Intel\\Network_Services\\DMIX", "InstalledDMIX_DCB", 0).ToString().Equals("1"))
				{
					bInstalled = true;
				}
			} catch {}
			return bInstalled;
		}
		
		public static bool FCoEInstallCheck()
		{
			bool bInstalled = false;
			
			try {
				//Check registry key for InstalledDMIX_FCOE
				if (Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Intel\\Network_Services\\DMIX", "InstalledDMIX_FCOE", 0).ToString().Equals("1"))
				{
					bInstalled = true;
				}
			} catch {}
			return bInstalled;
		}
		
		public static bool HideIdentifyAdapterCheck()
		{
			bool bInstalled = false;
			
			try {
				//Check registry key for HideIdentifyAdapter
				if (Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Intel\\Network_Services\\DMIX", "HideIdentifyAdapter", 0).ToString().Equals("1"))
				{
					bInstalled = true;
				}
			} catch {}
			return bInstalled;
		}
		
		/// <summary>
		/// True when at most one item is non-null, and when bReqValue is set, exactly one must be
		/// non-null. (false, null, null) gives true, (true, null, null) gives false, and (false, x,
		/// null, y) stops at y and gives false.
		/// </summary>
		public static bool MutuallyExclusive(bool bReqValue, params object[] items )
		{
			bool bFlag = true;
			bool bSet = false;
			foreach ( var i in items ) 
			{
				if ( null != i ) 
				{
					if ( bSet ) 
					{
						bFlag = false;
						break;
					}
					bSet = true;
				}
			}
			
			if (!bSet && bReqValue)
			{
				bFlag = false;
			}
			
			return bFlag;
		}
		
		public static RegistryKey GetIscsiInitiatorKey(RegistryKey parentKey, bool bWritable)
		{
			RegistryKey iscsiKey = null;
			// Depth-first search in GetSubKeyNames order. A key with no subkeys skips the loop and
			// gives null.
			if (parentKey.SubKeyCount > 0)
			{
				string[] subKeyNames = parentKey.GetSubKeyNames();
				foreach(string subKeyName in subKeyNames)
				{
					// Keys opened along the search path are closed once searched; only the found key
					// stays open for the caller.
					iscsiKey = parentKey.OpenSubKey(subKeyName, bWritable);
					// The name is checked before the key's children are searched, so the first
					// "Parameters" key reached is returned without looking below it. It is opened
					// with the writability the caller asked for.
					if (subKeyName.Equals("Parameters", StringComparison.OrdinalIgnoreCase)) {
						return iscsiKey;
					}
					
					RegistryKey searchedKey = iscsiKey;
					iscsiKey = GetIscsiInitiatorKey(searchedKey, bWritable);
					searchedKey.Close();
					// A non-null result from the recursion is returned at once. So when the loop
					// finishes, every branch has returned null, and the final return gives null.
					if (iscsiKey != null)
					{
						return iscsiKey;
					}
				}
			}
			return iscsiKey;
		}
		
		/// <summary>
		/// Depth-first search for the first subkey whose MatchingDeviceId equals "root\iscsiprt",
		/// ignoring case. Subkeys are opened read-only, and the caller must close the key it gets
		/// back.
		/// </summary>
		public static RegistryKey CheckISCSIInitiator(RegistryKey parentKey)
		{
			RegistryKey iscsiKey = null;
			if (parentKey.SubKeyCount > 0)
			{
				string[] subKeyNames = parentKey.GetSubKeyNames();
				foreach(string subKeyName in subKeyNames)
				{
					iscsiKey = parentKey.OpenSubKey(subKeyName);
					object regVal = iscsiKey.GetValue("MatchingDeviceId");
					// A key without the value gives null, so it is skipped and its children are
					// searched next.
					if (regVal != null && regVal.ToString().Equals("root\\iscsiprt", StringComparison.OrdinalIgnoreCase)) {
						return iscsiKey;
					}
					
					RegistryKey searchedKey = iscsiKey;
					iscsiKey = CheckISCSIInitiator(searchedKey);
					searchedKey.Close();
					if (iscsiKey != null)
					{
						return iscsiKey;
					} 
				}
			}
			return iscsiKey;
		}
		
		public static bool isTheiSCSIOS()
		{
			bool retVal = false;
			
			// PROCESSOR_ARCHITECTURE must be set, because Equals is called on its value. The
			// server check costs a WMI query each time.
			if (!Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE").Equals("IA64") && IsServerOS())
			{
				retVal = true;
			}
			
			return retVal;
		}
		
		public static bool IsLowPower(string ParentID, IntelNetWMIQuery IntelNetQueryObject)
		{
			try
			{
				// A key-only setting instance is built and handed to GetUpdatedObject, which
				// fetches the live LowPowerState setting of the adapter named by ParentID.
				CimInstance CheckAdapter = new CimInstance("IANet_AdapterSettingEnum","root\\intelncs2");
				CheckAdapter.CimInstanceProperties.Add(CimProperty.Create("Caption", "LowPowerState", CimFlags.Key));
				CheckAdapter.CimInstanceProperties.Add(CimProperty.Create("ParentId", ParentID, CimFlags.Key));
				CheckAdapter.CimInstanceProperties.Add(CimProperty.Create("ParentType", "NIC", CimFlags.Key));
				CheckAdapter = IntelNetQueryObject.GetUpdatedObject(CheckAdapter);
				// True only when CurrentValue reads "1". A null result, a missing value or any
				// exception gives false.
				if (CheckAdapter != null && CheckAdapter.CimInstanceProperties["CurrentValue"].Value.ToString() == "1")
				{
					return true;
				}
			}
			catch{}
			return false;
		}
		
		public static OSVersion GetOSVersion()
		{
			IntelNetWMIQuery IntelNetQueryObject = new IntelNetWMIQuery("root\\CIMV2");
			
			OSVersion retVal;
			// The query is expected to return at least one Win32_OperatingSystem instance, because
			// First gives null on an empty result and the next line reads from it.
			CimInstance obj = First<CimInstance>(IntelNetQueryObject.WQLSelectQuery("Win32_OperatingSystem", null, -1));
			string[] Version = ((string) obj.CimInstanceProperties["Version"].Value).Split('.');
			bool isClient = false;
			// ProductType 1 is a workstation. Every other value, such as 2 or 3, is treated as a
			// server. The value must be boxed as uint for this cast to work.
			if ((uint) obj.CimInstanceProperties["ProductType"].Value == 1)
			{
				isClient = true;
			}
			
			// Major version and client flag pick the enum value. For example, "6.3.9600" on a
			// server gives Win2k12r2, and "10.0.19041" on a client gives Win10.
			switch (Version[0])
			{
		    	case "10":
		    		//Looks like all Windows 10 OSes are currently communicating the same version: 10.0
		    		if (isClient)
		    		{
		    			retVal = OSVersion.Win10;
		    		}
		    		else
		    		{
		    			retVal = OSVersion.Win2k16;
		    		}
		    		break;
		    	case "6" :
		    		//Windows Vista, Windows 7, Windows Server 2008, Windows Server 2008 R2, Windows 8, Windows 8.1, Windows Server 2012, andWindows Server 2012 R2
		    		//Version [1] will tell us which version of Windows.
		    		switch (Version[1])
		    		{
		    			case "1" :
		    				if (isClient)
		    				{
		    					retVal = OSVersion.Win7;
		    				}
		    				else 
		    				{
		    					retVal = OSVersion.Win2k8r2;
		    				}
		    				break;
		    			case "2" :
		    				if (isClient)
		    				{
		    					retVal = OSVersion.Win8;
		    				}
		    				else 
		    				{
		    					retVal = OSVersion.Win2k12;
		    				}
		    				break;
		    			case "3" :
		    				if (isClient)
		    				{
		    					retVal = OSVersion.Win8_1;
		    				}
		    				else 
		    				{
		    					retVal = OSVersion.Win2k12r2;
		    				}
		    				break;
		    			default:
			    			retVal = OSVersion.Uknown;
		    				break;
		    		}
		    		break;
		    	default:
		    		retVal = OSVersion.Uknown;
		    		break;
		    }
			
			/*Win7 - 6.1
			Vista - 6.0
			2008 (RTM, SP1, SP2) - 6.0
			2008 R2 - 6.1
			8 -  6.2
			2012 Workstation - 6.2
			2012 Storage Server, Essentials, Foundation, Standard, and Datacenter - 6.2
			8.1 - 6.3
			2012 R2 Workstation - 6.3
			2012 R2 Storage Server Workstation, Essentials, Foundation, Standard, and Datacenter - 6.3 
			Server 2016 and Client (Windows 10) 10*/
			
			return retVal;
		}
	    
	    private static bool IsServerOS()
	    {
	    	// Each server value gives true. Clients and Uknown give false.
	    	switch (GetOSVersion())
	    	{
	    		case OSVersion.Win2k8r2:
	    			return true;
	    		case OSVersion.Win2k12:
	    			return true;
	    		case OSVersion.Win2k12r2:
	    			return true;
				case OSVersion.Win2k16:
					return true;
	    		default:
	    			return false;
	    	}
	    }
	    
		public static uint GetProfileId(int iProfileFilter)
	    {
	    	uint profileID = 0;
			// Each filter value is compared as an integer and mapped to its performance profile
			// id. A filter that matches none of them gives 0.
			if (iProfileFilter == Convert.ToInt32(perfProfileFilter.StandardServer))
			{
				profileID = Convert.ToUInt32(ePERFORMANCE_PROFILE.PROFILE_STD_SERVER);
			}
			else if (iProfileFilter == Convert.ToInt32(perfProfileFilter.WebServer))
			{
				profileID = Convert.ToUInt32(ePERFORMANCE_PROFILE.PROFILE_WEB_SERVER);
			}
			else if (iProfileFilter == Convert.ToInt32(perfProfileFilter.StorageServer))
			{
				profileID = Convert.ToUInt32(ePERFORMANCE_PROFILE.PROFILE_STORAGE);
			}
			else if (iProfileFilter == Convert.ToInt32(perfProfileFilter.VirtualizationServer))
			{
				profileID = Convert.ToUInt32(ePERFORMANCE_PROFILE.PROFILE_HYPERV);
			}
			else if (iProfileFilter == Convert.ToInt32(perfProfileFilter.LowLatency))
			{
				profileID = Convert.ToUInt32(ePERFORMANCE_PROFILE.PROFILE_LOWLATENCY);
			}
			else if (iProfileFilter == Convert.ToInt32(perfProfileFilter.StorageVirtualizationServer))
			{
				profileID = Convert.ToUInt32(ePERFORMANCE_PROFILE.PROFILE_STORAGE_VIRTUALIZATION);
			} 
			return profileID;
	    }
		
		public static bool IsCapabilityPresent(CimInstance ciAdapter, int iCapability)
		{
			// Capabilities must be a UInt16 array.
			List<UInt16> capabilityInt = new List<UInt16>((UInt16[]) ciAdapter.CimInstanceProperties["Capabilities"].Value);
			// In the default unchecked context the cast keeps only the low 16 bits, so 65537 is
			// looked up as 1.
			return capabilityInt.Contains((UInt16) iCapability);
		}
		
		public static bool IsDisabled(CimInstance ciAdapter)
		{
			// A DeviceStatus that reads "0" counts as disabled. Any other value, including an
			// unrecognised one, counts as enabled.
			if (ciAdapter.CimInstanceProperties["DeviceStatus"].Value.ToString() == "0")
			{
				return true;
			}
			
			return false;
		}
		
		public static void CheckForRecoveryMode(IntelNetWMIQuery IntelNetQueryObject, List<Object> ErrorObjects, List<CimInstance> AdapterList)
		{
			//If this adapter is in Recovery mode, remove it from the list, because it will fail miserably if we try to set anything.
			try
			{
				// If the NetService lookup fails, the outer catch leaves both lists unchanged.
				CimInstance NetService = First(IntelNetQueryObject.WQLSelectQuery("IANet_NetService", null, -1));
				for (int i = 0; i < AdapterList.Count; i++)
				{
					CimInstance Adapter = AdapterList[i];
					
					try
					{
						CimMethodParametersCollection methodParams = new CimMethodParametersCollection();
						methodParams.Add(CimMethodParameter.Create("Adapter", Adapter.CimInstanceProperties["DeviceID"].Value.ToString(), CimFlags.In));
						CimMethodResult methodResult = IntelNetQueryObject.InvokeMethod(NetService, "GetAdapterState", methodParams, -1);
						// The State out-parameter must be boxed as a long. Any other type throws,
						// the inner catch handles it, and that adapter stays in the list.
						long state = (long) methodResult.OutParameters["State"].Value;
						
						switch(state)
						{
							case 3:
								//Recovery
								ErrorObjects.Add(Adapter);
								// AdapterList is changed in place. The caller's list loses each
								// adapter in recovery, and ErrorObjects gains it.
								AdapterList.Remove(Adapter);
								// Stepping back keeps the index on the element that moved into
								// this slot. For example, removing B from [A,B,C] at i=1 sets i to
								// 0, the loop moves it to 1, and C is checked next.
								i--;
								break;
							default:
								break;
						}
					}
					catch{}
				}
			}
			catch{}
		}
		
		public static long GetAdapterStateBitmask(IntelNetWMIQuery IntelNetQueryObject, CimInstance Adapter)
		{
			long retVal = 0;
			try
			{
				CimInstance NetService = First(IntelNetQueryObject.WQLSelectQuery("IANet_NetService", null, -1));
				CimMethodParametersCollection methodParams = new CimMethodParametersCollection();
				methodParams.Add(CimMethodParameter.Create("Adapter", Adapter.CimInstanceProperties["DeviceID"].Value.ToString(), CimFlags.In));
				CimMethodResult methodResult = IntelNetQueryObject.InvokeMethod(NetService, "GetAdapterStateBitmask", methodParams, -1);
				// On any failure the result stays 0, so a 0 return cannot tell "no bits set" from
				// an error.
				retVal = (long) methodResult.OutParameters["State"].Value;
			}
			catch{}
			return retVal;
		}
		
		public static void RestartMachine()
		{
			NativeAPIs.RebootComputer();
		}
		
		/// <summary>
		/// Only the in-memory instance is changed; nothing is sent to the provider here.
		/// bSetCurrentValue chooses CurrentValue(s) or DisplayValue as the property to write.
		/// </summary>
		public static void ModifySetting(CimInstance Setting, object oNewSettingValue, bool IsTeam, bool bSetCurrentValue = true)
		{
			Type newValueType = null;
			
			if (oNewSettingValue != null)
			{
				newValueType = oNewSettingValue.GetType();
			}

			string strMultiString = "IANet_AdapterSettingMultiString";
			if (IsTeam)
			{
				// Which multi-string class is matched depends on IsTeam. ValidateClass compares
				// the names ignoring case.
				strMultiString = "IANet_TeamSettingMultiString";
			}
			
			if (bSetCurrentValue)
			{
				string strValue = "CurrentValue";
				
				if (ValidateClass(Setting, strMultiString))
				{
					// Multi-string settings keep their value in the plural CurrentValues property.
					strValue = "CurrentValues";
					
					if (newValueType != null)
					{
						// A single string, int or double is wrapped in a one-element array so the
						// multi-string property gets an array. For example, "5" becomes {"5"}.
						// Arrays, other types and null are stored as given.
						if (newValueType.Equals(typeof(System.String)) || newValueType.Equals(typeof(System.Int32)) || newValueType.Equals(typeof(System.Double)))
						{
							object[] oArray = {oNewSettingValue}; 
							Setting.CimInstanceProperties[strValue].Value = oArray;
						}
						else
						{
							Setting.CimInstanceProperties[strValue].Value = oNewSettingValue;
						}
					}
					else
					{
						Setting.CimInstanceProperties[strValue].Value = oNewSettingValue;
					}
				}
				else
				{
					Setting.CimInstanceProperties[strValue].Value = oNewSettingValue;
				}
			}
			else
			{
				//DisplayValue is used when applying a setting operation that is not part of the 
				//PROSet Apply Queue. Most notably, OID settings, which are queued by sending to
				//DLL and are not applied to storage, as only normal TLVs are applied to storage,
				//such as Datacenter and Teaming
				
				if (ValidateClass(Setting, strMultiString))
				{
					//If multi
					if (newValueType != null)
					{
						//If string, int, or real
						if (newValueType.Equals(typeof(System.String)) || newValueType.Equals(typeof(System.Int32)) || newValueType.Equals(typeof(System.Double)))
						{
							// Same wrapping as for CurrentValues, applied to DisplayValue.
							object[] oArray = {oNewSettingValue}; 
							Setting.CimInstanceProperties["DisplayValue"].Value = oArray;
						}
						else
						{
							Setting.CimInstanceProperties["DisplayValue"].Value = oNewSettingValue;
						}
					}
					else
					{
						Setting.CimInstanceProperties["DisplayValue"].Value = oNewSettingValue;
					}
				}
				else
				{
					Setting.CimInstanceProperties["DisplayValue"].Value = oNewSettingValue;
				}
			}
		}
    }
}
