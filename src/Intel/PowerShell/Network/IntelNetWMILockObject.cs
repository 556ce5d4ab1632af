using System;
using Microsoft.Management.Infrastructure;
using Microsoft.Management.Infrastructure.Options;

namespace Intel.PowerShell.Network
{
    /// <summary>
    /// Holds the client-set handle of a change session, from beginApply, and stamps it onto
    /// operation options so changes join that session.
    /// </summary>
    public class IntelNetWMILockObject 
    {
    	private uint ClientSetHandle;
    	private CimInstance IntelNetService;
    	
    	public IntelNetWMILockObject() {}
    	
		public void BeginLock(IntelNetWMIQuery IntelNetQueryObject)
		{
			// BeginLock must run before any other member; until then the handle is 0 and the
			// service reference is null.
			IntelNetService = CommonCode.First<CimInstance>(IntelNetQueryObject.WQLSelectQuery("IANet_NetService", null, -1));
			CimMethodResult result = IntelNetQueryObject.Session.InvokeMethod(IntelNetService, "beginApply", null);
			// The handle comes back as text and is trimmed before conversion; a non-numeric value
			// throws.
			ClientSetHandle = Convert.ToUInt32(result.OutParameters["ClientSetHandle"].Value.ToString().Trim());
		}
		
		/// <summary>
		/// Commits the session by calling Apply with the handle; it must use the same service
		/// instance that BeginLock found.
		/// </summary>
		public void RemoveLock(IntelNetWMIQuery IntelNetQueryObject)
		{
			CimMethodParametersCollection applyParams = new CimMethodParametersCollection();
			applyParams.Add(CimMethodParameter.Create("ClientSetHandle", ClientSetHandle, CimFlags.In));
			IntelNetQueryObject.InvokeMethod(IntelNetService, "Apply", applyParams, -1);
		}
		
		//Returns a CimOperationOptions object with the 'ClientSetId' custom flag set to the client set handle
		//Can be used when creating, modifying, or deleting instances
		public CimOperationOptions GetPutOptions()
		{
			CimOperationOptions options = new CimOperationOptions();
			options.SetCustomOption("ClientSetId", ClientSetHandle, false);
			return options;
		}
		
		public CimOperationOptions GetDeleteOptions()
		{
			CimOperationOptions options = new CimOperationOptions();
			options.SetCustomOption("ClientSetId", ClientSetHandle, false);
			return options;
		}
		
		//Returns a CimOperationOptions object with the 'ClientSetId' custom flag set to the client set handle
		//If the context value is defined, the the flags GET_EXT_CLIENT_REQUEST, GET_EXTENSIONS, and IANet_PartialData are added and set to the appropriate values
		//Can be used with invokemethod methods to get an instance or enumeration
		public CimOperationOptions GetInvokeMethodOptions(int context = -1)
		{
			CimOperationOptions options = new CimOperationOptions();
			options.SetCustomOption("ClientSetId", ClientSetHandle, false);
			
			// The extension flags are added only when a context is given; -1 means none.
			if (context != -1)
			{
				options.SetCustomOption("GET_EXT_CLIENT_REQUEST", true, false);
				options.SetCustomOption("GET_EXTENSIONS", true, false);
				options.SetCustomOption("IANet_PartialData", context, false);
			}
			
			return options;
		}
		
		//If bLocked is true, sets ClientSetId to the locked client
		//Always sets GET_EXTENSIONS to true and IANet_PartialData to the context value
		public CimOperationOptions GetEnumerationOptions(bool bLocked, int context = -1)
		{
			CimOperationOptions options = new CimOperationOptions();
			if (bLocked)
			{
				options.SetCustomOption("ClientSetId", ClientSetHandle, false);
			}
			// GET_EXTENSIONS and IANet_PartialData are always set here, even when context is -1.
			options.SetCustomOption("GET_EXTENSIONS", true, false);
			options.SetCustomOption("IANet_PartialData", context, false);
			return options;
		}
		
		//Returns a CimOperationOptions object with the 'ClientSetId' custom flag set to the client set handle
		//Can be used when getting an instance
		public CimOperationOptions GetObjectGetOptions()
		{
			CimOperationOptions options = new CimOperationOptions();
			options.SetCustomOption("ClientSetId", ClientSetHandle, false);
			return options;
		}
    }
}
