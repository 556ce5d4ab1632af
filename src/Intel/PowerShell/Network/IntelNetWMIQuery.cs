/*
 * Wraps one CIM session on the local machine to query and change Intel network objects in a WMI
 * namespace (root\intelncs2 unless another is given): adapters, teams, VLANs, their settings and
 * diagnostics. Lookups build WHERE text with WQLWhereFormat, run it through WQLSelectQuery, and
 * copy the lazy results into arrays. Association and reference walks are copied into arrays the
 * same way. Writes and most method calls first take a lock through the shared lock object and
 * record it in bLocked, and each query passes bLocked on so it sees the current lock state.
 * SetObject, RemoveObject and CreateObject release the lock after their write, but InvokeMethod
 * keeps it held, so callers must call CleanUp (or let the finalizer run) to release it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Management.Infrastructure;

namespace Intel.PowerShell.Network
{
    /// <summary>
    /// Intel Network Connections PowerShell Helper class for making WMI queries for ProSetWMI.mof
    /// </summary>
    public class IntelNetWMIQuery
    {
        /// <summary>
        /// Namespace passed to every session call in this class; the constructor sets it from its
        /// argument.
        /// </summary>
        public String NameSpace;
        /// <summary>
        /// Receives the BeginLock and RemoveLock calls for this instance and supplies the option
        /// objects passed to each session call.
        /// </summary>
        private IntelNetWMILockObject IntelNetLockObject = null;
        /// <summary>
        /// True from BeginLock until RemoveLock. It stops the lock object being asked twice, and it
        /// is passed to GetEnumerationOptions so queries carry the lock state.
        /// </summary>
        private bool bLocked = false;

        // ExposeLevel value of hidden settings
        private const uint ExposeLevelHidden = 3;
        // AdapterStatus bit set for adapters that are not present
        private const uint AdapterStatusNotPresent = 4;


        /// <summary>
        ///  Simple Where class for passing WQL queries up from commands to WQL query function
        /// 
        /// </summary>

        public class WhereObject
        {
            /// <summary>
            /// WhereProp, WhereValue and WhereOp are parallel: entry i becomes one "prop op
            /// 'value'" term, so all three need at least WhereProp.Length entries.
            /// </summary>
            public string[] WhereProp;
            public string[] WhereValue;
            //Operations can be: = , < , >, <= , >=, LIKE
            public string[] WhereOp;
            /// <summary>
            /// Joiners between terms: entry i goes between term i and term i+1, so it needs
            /// WhereProp.Length - 1 entries and is never read when there is a single term.
            /// </summary>
            public string[] WhereComboOp;
            /// <summary>
            /// Property tested against each WhereValueArray entry; the tests are ORed together in
            /// brackets, and the group is joined to the terms before it with AND.
            /// </summary>
            public string WhereValueArrayProp;
            /// <summary>
            /// When null, WQLWhereFormat adds no bracketed group; LIKE values here get the same
            /// wildcard mapping as WhereValue.
            /// </summary>
            public string[] WhereValueArray;
            //Operations can be: = , < , >, <= , >=, LIKE
            public string WhereValueArrayOp;
        }

        /// <summary>
        ///  IntelNetWMI Class Constructor
        /// </summary>
        public IntelNetWMIQuery(String NameSpaceString = "root\\intelncs2")
        {
            //Setup the CIM sesstion
            Session = CimSession.Create(null);
            NameSpace = NameSpaceString;
            // One lock object per query instance; BeginLock and RemoveLock pass this instance to
            // it.
            IntelNetLockObject = new IntelNetWMILockObject();
        }

        /// <summary>
        ///  IntelNetWMI Class Destructor
        /// </summary>
        ~IntelNetWMIQuery()
        {
            //Release the lock if one is set
            CleanUp();
            // Runs after CleanUp, so the lock is released before the session is closed.
            Session.Close();
        }

        /// <summary>
        /// Takes the lock at most once while it is held: a second call before RemoveLock does
        /// nothing, so repeated method calls don't ask the lock object again.
        /// </summary>
        private void BeginLock()
        {
            //check if this specific call needs a lock, if so exec it.
            if (this.bLocked == false)
            {
                IntelNetLockObject.BeginLock(this);
                this.bLocked = true;
            }
        }

        /// <summary>
        /// Counterpart of BeginLock. It does nothing when no lock is held, so CleanUp and the
        /// writes can call it any number of times.
        /// </summary>
        private void RemoveLock()
        {
            if (bLocked == true)
            {
                IntelNetLockObject.RemoveLock(this);
                bLocked = false;
            }

        }

        /// <summary>
        /// Public release point for a lock that InvokeMethod left held; the finalizer also calls
        /// it.
        /// </summary>
        public void CleanUp()
        {
            RemoveLock();
        }

        #region Generic Method/Query/Get/Set/CreateObject Functions
        /// <summary>
        /// Runs a method on an instance. Calls named exactly GetAdapterState or
        /// GetAdapterStateBitmask (case-sensitive) skip the lock. All others take it through
        /// BeginLock and leave it held after returning, until a later write or CleanUp releases it.
        /// context goes to GetInvokeMethodOptions and is -1 by default.
        /// </summary>
        public CimMethodResult InvokeMethod(CimInstance Class, String szMethod, CimMethodParametersCollection MethodParamInput = null, int context = -1)
        {
            // Adapter state queries run without the lock, all other methods grab it
            if (szMethod.Equals("GetAdapterState") || szMethod.Equals("GetAdapterStateBitmask"))
            {
                //Do not grab Lock
                //Now run the call            
                return this.Session.InvokeMethod(NameSpace, Class, szMethod, MethodParamInput, IntelNetLockObject.GetInvokeMethodOptions(context));
            }
            else
            {
                //Open Lock then run
                BeginLock();
                return this.Session.InvokeMethod(NameSpace, Class, szMethod, MethodParamInput, IntelNetLockObject.GetInvokeMethodOptions(context));
            }
        }

        /// <summary>
        /// Calls a method on a class named by string, such as CreateTeam2Ex or the team-name check.
        /// This form always takes the lock and leaves it held.
        /// </summary>
        public CimMethodResult InvokeMethod(String ClassName, String szMethod, CimMethodParametersCollection MethodParamInput = null, int context = -1)
        {
            //grab the lock
            BeginLock();
            //Now run the call
            return this.Session.InvokeMethod(NameSpace, ClassName, szMethod, MethodParamInput, IntelNetLockObject.GetInvokeMethodOptions(context));

        }

        /// <summary>
        /// Writes back a changed instance. The lock is taken for the write and released right
        /// after, which also drops any lock left by an earlier InvokeMethod.
        /// </summary>
        public void SetObject(CimInstance moClass)
        {
            BeginLock();
            this.Session.ModifyInstance(NameSpace, moClass, IntelNetLockObject.GetPutOptions());
            RemoveLock();
        }

        /// <summary>
        /// Deletes the instance in WMI under the lock, then releases the lock as SetObject does.
        /// </summary>
        public void RemoveObject(CimInstance moClass)
        {
            BeginLock();
            this.Session.DeleteInstance(NameSpace, moClass, IntelNetLockObject.GetPutOptions());
            RemoveLock();
        }

        /// <summary>
        /// A team is removed by deleting its logical adapter, the one whose DeviceID equals the
        /// team's Name. For example, a team named TEAM1 deletes the IANet_LogicalEthernetAdapter
        /// whose DeviceID is 'TEAM1'.
        /// </summary>
        public void RemoveTeam(CimInstance Team)
        {
            String sWhere = WQLWhereFormat(new string[] { "DeviceID" },
                                           new string[] { Team.CimInstanceProperties["Name"].Value.ToString() },
                                           new string[] { "=" },
                                           null
                                          );

            // The WHERE text is "DeviceID = '<name>' " and only the first match is deleted.
            CimInstance Adapter = CommonCode.First(WQLSelectQuery("IANet_LogicalEthernetAdapter", sWhere));
            RemoveObject(Adapter);
        }

        /// <summary>
        /// Removes an adapter's team membership and returns the team re-read from WMI. When the
        /// adapter has no membership or more than one, nothing is removed and null is returned.
        /// </summary>
        public CimInstance RemoveTeamMember(CimInstance Adapter)
        {
            CimInstance UpdatedTeam = null;
            // The IANet_TeamedMemberAdapter instances that reference the adapter are its team
            // memberships.
            CimInstance[] TeamMembers = ReferencesQuery(Adapter, "IANet_TeamedMemberAdapter");

            if (1 == TeamMembers.Length)
            {
                CimInstance TeamMember = CommonCode.First(TeamMembers);
                RemoveObject(TeamMember);
                // The membership's GroupComponent reference is the team; it is re-read after the
                // delete so the returned team reflects the removed member.
                UpdatedTeam = GetUpdatedObject((CimInstance)TeamMember.CimInstanceProperties["GroupComponent"].Value);
                
            }
            return UpdatedTeam;
        }

        /// <summary>
        /// Fetches the class definition and wraps it in a new, empty instance of that class, which
        /// CreateTeamMember fills in and passes to CreateInstance.
        /// </summary>
        public CimInstance GetClassDefObj(String strClass)
        {
            return new CimInstance(this.Session.GetClass(NameSpace, strClass, IntelNetLockObject.GetObjectGetOptions()));
        }

        /// <summary>
        /// Creates the instance in WMI under the lock, then releases the lock.
        /// </summary>
        public void CreateObject(CimInstance Class)
        {
            BeginLock();
            this.Session.CreateInstance(NameSpace, Class, IntelNetLockObject.GetPutOptions());
            RemoveLock();
        }

        /// <summary>
        /// Creates a team by calling CreateTeam2Ex on the team class with the adapter references,
        /// the mode and the name. A TeamProfileID of 0 leaves PerformanceProfile out of the call.
        /// The TeamPath out parameter is re-read so the caller gets the full team instance.
        /// </summary>
        public CimInstance CreateTeam(CimInstance[] AdapterList, String TeamMode, String TeamName, UInt32 TeamProfileID = 0)
        {
            CimMethodParametersCollection MethParam = new CimMethodParametersCollection();
            MethParam.Add(CimMethodParameter.Create("Adapters", AdapterList, CimType.ReferenceArray, CimFlags.In));
            MethParam.Add(CimMethodParameter.Create("TeamMode", TeamMode, CimFlags.In));
            MethParam.Add(CimMethodParameter.Create("TeamName", TeamName, CimFlags.In));
            if (TeamProfileID != 0) MethParam.Add(CimMethodParameter.Create("PerformanceProfile", TeamProfileID, CimFlags.In));
            CimMethodResult Ret = InvokeMethod("IANet_TeamOfAdapters", "CreateTeam2Ex", MethParam);
            // The lock taken by InvokeMethod is still held here and stays held after this method
            // returns.
            return GetUpdatedObject((CimInstance)Ret.OutParameters["TeamPath"].Value);
        }

        /// <summary>
        /// Adds an adapter to a team by creating the association instance that links the team
        /// (GroupComponent) to the adapter (PartComponent). The team is then re-read so its member
        /// data is current.
        /// </summary>
        public CimInstance CreateTeamMember(CimInstance Team, CimInstance Adapter)
        {
            CimInstance TeamMember = new CimInstance(GetClassDefObj("IANet_TeamedMemberAdapter"));
            TeamMember.CimInstanceProperties["GroupComponent"].Value = Team;
            TeamMember.CimInstanceProperties["PartComponent"].Value = Adapter;
            CreateObject(TeamMember);
            return GetUpdatedObject(Team);
        }

        /// <summary>
        /// Creates several VLANs in one call. VlanNumbers is passed on as one string and is not
        /// parsed here, and Name is sent only when VlanNames is given.
        /// </summary>
        public List<CimInstance> CreateVLANs(CimInstance VlanCreator, String VlanNumbers, String VlanNames = null)
        {
            List<CimInstance> ReturnList = new List<CimInstance>();
            CimMethodParametersCollection MethParam = new CimMethodParametersCollection();
            MethParam.Add(CimMethodParameter.Create("VLANNumbers", VlanNumbers, CimFlags.In));
            if (VlanNames != null) MethParam.Add(CimMethodParameter.Create("Name", VlanNames, CimFlags.In));
            foreach (CimInstance Vlan in (CimInstance[])InvokeMethod(VlanCreator, "CreateMultipleVLANs", MethParam).OutParameters["VLANpath"].Value)
            {
                // Each VLANpath reference is re-read, so the list holds full instances in the
                // order the provider returned them.
                ReturnList.Add(GetUpdatedObject(Vlan));
            }
            return ReturnList;
        }

        /// <summary>
        /// Single-VLAN form: VlanNumbers must hold one number. Convert.ToUInt32 throws
        /// FormatException for non-numeric text and OverflowException for negative or too large
        /// values, before any WMI call is made.
        /// </summary>
        public CimInstance CreateSingleVLAN(CimInstance VlanCreator, String VlanNumbers, String VlanNames = null)
        {
            CimMethodParametersCollection MethParam = new CimMethodParametersCollection();
            MethParam.Add(CimMethodParameter.Create("VLANNumber", Convert.ToUInt32(VlanNumbers), CimFlags.In));
            if (VlanNames != null) MethParam.Add(CimMethodParameter.Create("Name", VlanNames, CimFlags.In));
            CimInstance CreatedVlan = (CimInstance)InvokeMethod(VlanCreator, "CreateVLAN", MethParam).OutParameters["VLANpath"].Value;
            return GetUpdatedObject(CreatedVlan);
        }

        /// <summary>
        /// Run the query to get the adapters in an array
        /// </summary>
        public CimInstance[] AssociationQuery(CimInstance SourceObject, String ResultClass)
        {
            //The result is an enumerated list, convert it from a enumerated list to an array of CimInstances
            IEnumerable<CimInstance> QueryEnumerated = this.Session.EnumerateAssociatedInstances(NameSpace, SourceObject, null, ResultClass, null, null, this.IntelNetLockObject.GetEnumerationOptions(bLocked, -1));
            // Copying the lazy enumeration runs the query now and gives callers an array they can
            // count and index. The walk returns instances of ResultClass that are associated with
            // SourceObject.
            List<CimInstance> RetArray = new List<CimInstance>();
            foreach (var curr in QueryEnumerated)
            {
                RetArray.Add(curr);
            }
            return RetArray.ToArray();
        }

        public CimInstance[] ReferencesQuery(CimInstance SourceObject, String AssociatedClass)
        {
            //The result is an enumerated list, convert it from a enumerated list to an array of CimInstances
            IEnumerable<CimInstance> QueryEnumerated = this.Session.EnumerateReferencingInstances(NameSpace, SourceObject, AssociatedClass, null, this.IntelNetLockObject.GetEnumerationOptions(bLocked, -1));
            // Works like AssociationQuery, but returns the association instances themselves (for
            // example IANet_TeamedMemberAdapter) that point at SourceObject; callers then read the
            // other end through GroupComponent.
            List<CimInstance> RetArray = new List<CimInstance>();
            foreach (var curr in QueryEnumerated)
            {
                RetArray.Add(curr);
            }
            return RetArray.ToArray();
        }

        /// <summary>
        /// Builds "SELECT * FROM Class" and adds " WHERE " plus the clause when one is given. For
        /// example, class IANet_VLAN with where "VLANNumber = '10' " gives "SELECT * FROM
        /// IANet_VLAN WHERE VLANNumber = '10' ". The results are copied into an array.
        /// </summary>
        public CimInstance[] WQLSelectQuery(String Class, String where = null, int context = -1)
        {
            StringBuilder sbQuery = new StringBuilder("SELECT * FROM ");
            sbQuery.Append(Class);
            if (where != null) sbQuery.AppendFormat(" WHERE {0}", where);
            // context is -1 unless a caller such as GetProfileSettings passes a parsed profile
            // value; it reaches the options together with the lock state.
            var optionEnum = this.IntelNetLockObject.GetEnumerationOptions(bLocked, context);
            IEnumerable<CimInstance> QueryEnumerated = this.Session.QueryInstances(NameSpace, "WQL", sbQuery.ToString(), optionEnum);
            List<CimInstance> RetArray = new List<CimInstance>();
            foreach (var curr in QueryEnumerated)
            {
                RetArray.Add(curr);
            }
            return RetArray.ToArray();
        }

        // Escapes a value for use inside a quoted WQL string literal
        private static String EscapeWQLValue(String Value)
        {
            // A null value passes through unchanged; AppendFormat then writes it as empty quotes.
            if (Value == null) return Value;
            // Backslashes are doubled before quotes are escaped, so the backslash added in front
            // of a quote is not doubled again. For example, a'b\c becomes a\'b\\c.
            return Value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Builds the WHERE text from a WhereObject. Each term is written as "prop op 'value' "
        /// followed by its joiner, and then an optional "AND (...)" group ORs WhereValueArrayProp
        /// against each array value. For LIKE (in any case), * becomes % and ? becomes _ before
        /// escaping, and the converted value is written back into the caller's arrays.
        /// </summary>
        public String WQLWhereFormat(WhereObject oWhere)
        {
            StringBuilder WhereQuery = new StringBuilder();
            //Where is in 2 parts, a set of arrays which are then tagged.
            for (int i = 0; i < oWhere.WhereProp.Length; i++)
            {
                // The wildcard mapping happens only for LIKE, so * and ? stay literal under = and
                // the other operators.
                if (oWhere.WhereOp[i].Equals("LIKE", StringComparison.OrdinalIgnoreCase))
                {
                    oWhere.WhereValue[i] = oWhere.WhereValue[i].Replace("*", "%");
                    oWhere.WhereValue[i] = oWhere.WhereValue[i].Replace("?", "_");
                }
                WhereQuery.AppendFormat("{0} {1} '{2}' ", oWhere.WhereProp[i], oWhere.WhereOp[i], EscapeWQLValue(oWhere.WhereValue[i]));
                //If there are more elements, there will be a comb junction for the next AND/OR in the comborarry list, so add them to the mix.
                if (i + 1 != oWhere.WhereProp.Length) WhereQuery.AppendFormat("{0} ", oWhere.WhereComboOp[i]);
            }
            //If a special array was added, deal with this case
            if (oWhere.WhereValueArray != null)
            {
                // For example, WhereValueArrayProp DeviceID with op = and values 1 and 2 appends
                // "AND (DeviceID = '1' OR DeviceID = '2' )".
                WhereQuery.AppendFormat("AND (");
                for (int i = 0; i < oWhere.WhereValueArray.Length; i++)
                {
                    if (oWhere.WhereValueArrayOp.Equals("LIKE", StringComparison.OrdinalIgnoreCase))
                    {
                        oWhere.WhereValueArray[i] = oWhere.WhereValueArray[i].Replace("*", "%");
                        oWhere.WhereValueArray[i] = oWhere.WhereValueArray[i].Replace("?", "_");
                    }
                    WhereQuery.AppendFormat("{0} {1} '{2}' ", oWhere.WhereValueArrayProp, oWhere.WhereValueArrayOp, EscapeWQLValue(oWhere.WhereValueArray[i]));
                    if (i + 1 != oWhere.WhereValueArray.Length) WhereQuery.AppendFormat("OR ");
                }
                WhereQuery.AppendFormat(")");
            }
            return WhereQuery.ToString();
        }

        /// <summary>
        /// Array form used throughout this class. For example, props Name and OriginalDisplayName,
        /// values Eth* twice, ops like, and joiner OR give "Name like 'Eth%' OR OriginalDisplayName
        /// like 'Eth%' ", ending in a space. WhereCombOp may be null when there is only one
        /// property.
        /// </summary>
        public String WQLWhereFormat(string[] WhereProp, string[] WhereValue, string[] WhereOp, string[] WhereCombOp)
        {
            StringBuilder WhereQuery = new StringBuilder();
            //Where is in 2 parts, a set of arrays which are then tagged.
            for (int i = 0; i < WhereProp.Length; i++)
            {
                // The case-insensitive match lets callers' "like" and "Like" both get the mapping;
                // the mapped value replaces the entry in the caller's WhereValue array.
                if (WhereOp[i].Equals("LIKE", StringComparison.OrdinalIgnoreCase))
                {
                    WhereValue[i] = WhereValue[i].Replace("*", "%");
                    WhereValue[i] = WhereValue[i].Replace("?", "_");
                }
                WhereQuery.AppendFormat("{0} {1} '{2}' ", WhereProp[i], WhereOp[i], EscapeWQLValue(WhereValue[i]));
                //If there are more elements, there will be a comb junction for the next AND/OR in the comborarry list, so add them to the mix.
                if (i + 1 != WhereProp.Length) WhereQuery.AppendFormat("{0} ", WhereCombOp[i]);
            }

            // The text has no leading WHERE; WQLSelectQuery adds it.
            return WhereQuery.ToString();
        }
        #endregion

        #region General Object Acquisition Functions

        /// <summary>
        /// Get adapter Objects
        /// </summary>
        /// <param name="bLimitError">Denotes circumstances of failure, if true limit the details of failures reported to WMI </param>
        /// <param name="adapterErrorOjects">Adapter objects that failures were found with.</param>
        /// <param name="szAdapterNameArray">The Adapter number/Name given by the user to use to search for updates object</param>
        /// <param name="AdapterArray">The Adapter Object to update if used</param>
        /// <returns></returns>
        public List<CimInstance> GetAdapterObjects(bool bLimitError, List<object> adapterErrorOjects, String[] szAdapterNameArray = null, CimInstance[] AdapterArray = null)
        {
            // Three sources, taken in this order: names, then given instances, then every present
            // adapter when both are null.
            List<CimInstance> AdapArray = new List<CimInstance>();
            // Keeps the name path to at most one error entry, even when several names match
            // nothing.
            Boolean bAddError = true;

            if (szAdapterNameArray != null)
            {
                foreach (String element in szAdapterNameArray)
                {
                    //Get by name or original display name
                    String sWhere = WQLWhereFormat(new string[] { "Name", "OriginalDisplayName" },
                                                   new string[] { element, element },
                                                   new string[] { "like", "like" },
                                                   new String[] { "OR" }
                                                  );

                    // Uses like with wildcards, so a name such as Ethernet* matches every adapter
                    // whose Name or OriginalDisplayName starts with Ethernet. Adapters marked as
                    // not present are dropped.
                    CimInstance[] CurrAdapterInstance = GetPresentAdapters(sWhere, null);

                    // The error entry is the whole name array, not the single name that failed,
                    // and none is added when bLimitError is true.
                    if (false == bLimitError && true == bAddError && 0 == CurrAdapterInstance.Length)
                    {
                        //Determined that adapter object could NOT be found
                        //No matching object, return error
                        adapterErrorOjects.Add(szAdapterNameArray);
                        bAddError = false;
                    }

                    // Matches from all names are concatenated without removing repeats, so an
                    // adapter matched by two names appears twice.
                    foreach (var Adapter in CurrAdapterInstance)
                    {
                        AdapArray.Add(Adapter);
                    }
                }
            }
            else if (AdapterArray != null)
            {
                //check if defined correctly
                foreach (CimInstance element in AdapterArray)
                {
                    // Each element that is not a physical adapter adds the whole input array to
                    // the error list. Valid elements are re-read from WMI so the caller gets
                    // current values.
                    if (false == CommonCode.ValidateClass(element, "IANet_PhysicalEthernetAdapter"))
                    {
                        //This class is not an adapter
                        adapterErrorOjects.Add(AdapterArray);
                    }
                    else
                    {
                        // Unlike GetUpdatedObject, this read passes no options from the lock
                        // object.
                        AdapArray.Add(Session.GetInstance(NameSpace, element));
                    }
                }
            }
            else
            {
                // No filter is applied: every IANet_PhysicalEthernetAdapter that is present is
                // returned.
                foreach (var Adapter in GetPresentAdapters(null, null)) AdapArray.Add(Adapter);
                //Default, get all adapters
            }

            return AdapArray;
        }

        /// <summary>
        /// Get a single Adapter object
        /// </summary>
        /// <param name="bLimitError">Denotes circumstances of failure, if true limit the details of failures reported to WMI </param>
        /// <param name="adapterErrorObject">Adapter object that failure was found with.</param>
        /// <param name="szAdapterName">The Adapter number/Name given by the user to use to search for updates object</param>
        /// <param name="InputAdapter">The Adapter Object to update if used</param>
        /// <returns></returns>
        public CimInstance GetAdapterObject(bool bLimitError, ref object adapterErrorObject, String szAdapterName = null, CimInstance InputAdapter = null)
        {
            // Single-adapter form. It matches with =, so * and ? in szAdapterName are not
            // wildcards, and only the first match is returned.
            CimInstance RetAdapter = null;

            if (szAdapterName != null)
            {
                //Get by name or original display name
                String sWhere = WQLWhereFormat(new string[] { "Name", "OriginalDisplayName" },
                                               new string[] { szAdapterName, szAdapterName },
                                               new string[] { "=", "=" },
                                               new String[] { "OR" }
                                              );

                RetAdapter = CommonCode.First(GetPresentAdapters(sWhere, null));

                // When nothing matched and bLimitError is false, the error object becomes the name
                // string itself.
                if (false == bLimitError && null == RetAdapter)
                {
                    adapterErrorObject = szAdapterName;
                }
            }
            else if (null != InputAdapter)
            {
                //check if defined correctly
                if (false == CommonCode.ValidateClass(InputAdapter, "IANet_PhysicalEthernetAdapter"))
                {
                    //This class is not an adapter
                    adapterErrorObject = InputAdapter;
                }
                else
                {
                    // A valid instance is re-read through GetUpdatedObject so the caller gets
                    // current property values.
                    RetAdapter = GetUpdatedObject(InputAdapter);
                }
            }

            // With neither a name nor an instance, this returns null and leaves adapterErrorObject
            // unchanged.
            return RetAdapter;
        }

        /// <summary>
        /// Runs the WHERE on IANet_PhysicalEthernetAdapter and keeps only adapters whose
        /// AdapterStatus lacks the not-present bit. For example, status 5 gives 5 &amp; 4 = 4 and
        /// is dropped, while status 1 gives 0 and is kept. The unboxing cast needs AdapterStatus to
        /// arrive as a UInt32; a null or any other type throws.
        /// </summary>
        public CimInstance[] GetPresentAdapters(String Where, IntelNetWMILockObject IntelNetLockObject)
        {

            // A null Where returns every physical adapter, which the filter below then reduces.
            CimInstance[] EthernetArray = WQLSelectQuery("IANet_PhysicalEthernetAdapter", Where);
            // Now compare to the array of physical adapters (you can't add virtual adapters out side).
            List<CimInstance> RetArray = new List<CimInstance>();
            foreach (CimInstance Adapter in EthernetArray)
            {
                if (((uint)Adapter.CimInstanceProperties["AdapterStatus"].Value & AdapterStatusNotPresent) != AdapterStatusNotPresent)
                {
                    RetArray.Add(Adapter);
                }
            }
            return RetArray.ToArray();
        }

        /// <summary>
        /// Get Team Objects
        /// </summary>
        /// <param name="bLimitError">Denotes circumstances of failure, if true limit the details of failures reported to WMI </param>
        /// <param name="TeamErrorOjects">Team object that failures were found with.</param>
        /// <param name="szTeamNameArray">The Team name given by the user to use to search for updates object</param>
        /// <param name="TeamObjArray">The Team Objects to update if used</param>
        /// <param name="MemeberAdapter">Adapter whose team is looked up if used</param>
        /// <returns></returns>
        public List<CimInstance> GetTeamObjects(bool bLimitError, List<object> TeamErrorOjects, String[] szTeamNameArray = null, CimInstance[] TeamObjArray = null, CimInstance MemeberAdapter = null)
        {
            // Sources in order of precedence: names, then a member adapter, then given team
            // instances, then all teams.
            List<CimInstance> TeamArray = new List<CimInstance>();
            Boolean bAddError = true;

            if (szTeamNameArray != null)
            {
                foreach (String element in szTeamNameArray)
                {
                    // Names are matched against TeamName or Team with LIKE, so * and ? work as
                    // wildcards; teams matched by more than one name are kept each time.
                    String sWhere = WQLWhereFormat(new string[] { "TeamName", "Team" },
                                                   new string[] { element, element },
                                                   new string[] { "like", "Like" },
                                                   new String[] { "OR" }
                                                  );

                    CimInstance[] CurrTeamInstance = WQLSelectQuery("IANet_TeamofAdapters", sWhere);

                    // As with adapters, at most one error entry is added, and it holds the whole
                    // name array.
                    if (false == bLimitError && true == bAddError && 0 == CurrTeamInstance.Length)
                    {
                        //Determined that team object could NOT be found
                        //No matching object, return error
                        TeamErrorOjects.Add(szTeamNameArray);
                        bAddError = false;
                    }

                    foreach (var Team in CurrTeamInstance)
                    {
                        TeamArray.Add(Team);
                    }
                }
            }
            else if (MemeberAdapter != null)
            {
                //Check for failures
                if (false == CommonCode.ValidateClass(MemeberAdapter, "IANet_PhysicalEthernetAdapter"))
                {
                    //This class is not an adapter
                    TeamErrorOjects.Add(MemeberAdapter);
                }

                // The team is reached through the adapter's membership association. Only the first
                // membership is used, and an adapter that is in no team gives an empty list with
                // no error.
                CimInstance[] TeamMemberships = ReferencesQuery(MemeberAdapter, "IANet_TeamedMemberAdapter");
                if (TeamMemberships.Length != 0)
                {
                    CimInstance TeamMemberShip = CommonCode.First(TeamMemberships);
                    // GroupComponent is the team reference; it is re-read to get a full instance.
                    CimInstance Team = GetUpdatedObject((CimInstance)TeamMemberShip.CimInstanceProperties["GroupComponent"].Value);
                    TeamArray.Add(Team);
                }

            }
            else if (TeamObjArray != null)
            {
                //check if defined correctly
                foreach (CimInstance element in TeamObjArray)
                {
                    // Valid team instances are returned as given, without being re-read.
                    if (false == CommonCode.ValidateClass(element, "IANet_TeamofAdapters"))
                    {
                        //This class is not a team
                        TeamErrorOjects.Add(TeamObjArray);
                    }
                    else
                    {
                        TeamArray.Add(element);
                    }
                }
            }
            else
            {
                // Default with no arguments: every team, unfiltered.
                foreach (var Team in WQLSelectQuery("IANet_TeamofAdapters"))
                {
                    TeamArray.Add(Team);
                }
                //Default, get all teams
            }

            return TeamArray;
        }

        /// <summary>
        /// Resolves names or instances to VLAN parents, which may be present adapters or teams.
        /// Each name is looked up both ways and all matches are kept, so a pattern like X* can
        /// return adapters and teams together. With neither argument the list is empty.
        /// </summary>
        public List<CimInstance> GetParentObject(bool bLimitErrors, List<object> ParentErrorOjects, String[] szParentNameArray = null, CimInstance[] ParentArray = null)
        {
            List<CimInstance> ParentList = new List<CimInstance>();
            Boolean bAddError = true;

            if (szParentNameArray != null)
            {
                foreach (String element in szParentNameArray)
                {
                    //Get by name or original display name
                    String sWhere = WQLWhereFormat(new string[] { "Name", "OriginalDisplayName" },
                                                   new string[] { element, element },
                                                   new string[] { "like", "like" },
                                                   new String[] { "OR" }
                                                  );

                    CimInstance[] CurrAdapterInstance = GetPresentAdapters(sWhere, null);
                    foreach (var Adapter in CurrAdapterInstance)
                    {
                        ParentList.Add(Adapter);
                    }

                    //Check if element is for a team
                    sWhere = WQLWhereFormat(new string[] { "TeamName", "Team" },
                                                   new string[] { element, element },
                                                   new string[] { "like", "Like" },
                                                   new String[] { "OR" }
                                                  );

                    // The same name is then tried as a team, against TeamName or Team with LIKE.
                    CimInstance[] CurrTeamInstance = WQLSelectQuery("IANet_TeamofAdapters", sWhere);

                    foreach (var Team in CurrTeamInstance)
                    {
                        ParentList.Add(Team);
                    }

                    //Check if the query actually found out anything, if not set error to log array
                    if (false == bLimitErrors && true == bAddError && CurrTeamInstance.Length == 0 && CurrAdapterInstance.Length == 0)
                    {
                        //No matching adapter or team
                        ParentErrorOjects.Add(szParentNameArray);
                        // At most one error entry per call. It holds the whole name array and is
                        // added only when a name matched neither an adapter nor a team.
                        bAddError = false;
                    }
                }
            }
            else if (ParentArray != null)
            {
                //check if defined correctly
                foreach (CimInstance element in ParentArray)
                {
                    // An instance passes if it is either an adapter or a team; it is added as
                    // given, without a re-read.
                    if (false == CommonCode.ValidateClass(element, "IANet_PhysicalEthernetAdapter") && false == CommonCode.ValidateClass(element, "IANet_TeamofAdapters"))
                    {
                        //This class is not an adapter or team
                        ParentErrorOjects.Add(ParentArray);
                    }
                    else
                    {
                        ParentList.Add(element);
                    }
                }
            }
            return ParentList;
        }

        /// <summary>
        /// Finds the object that can create VLANs on a device. A team is first mapped to its
        /// logical adapter (the one whose DeviceID equals the team's Name), and the
        /// IANet_802dot1QVLANService associated with that device is looked up. Returns the first
        /// such service, or null when there is none.
        /// </summary>
        public CimInstance GetCreateVLANObject(CimInstance ParentDevice)
        {
            // Starts as the given device, so a physical adapter is used directly.
            CimInstance CreatorDevice = ParentDevice;

            if (CommonCode.ValidateClass(ParentDevice, "IANet_TeamOfAdapters"))
            {
                //Query the Team Object to get corresponding logicaladapter
                String sWhere = WQLWhereFormat(new String[] { "DeviceID" },
                                                          new String[] { ParentDevice.CimInstanceProperties["Name"].Value.ToString() },
                                                          new String[] { "=" },
                                                          null
                                                         );
                CreatorDevice = CommonCode.First(WQLSelectQuery("IANet_LogicalEthernetAdapter", sWhere));
            }

            CimInstance[] VLANCreators = AssociationQuery(CreatorDevice, "IANet_802dot1QVLANService");

            CimInstance VlanCreator = null;
            if (0 < VLANCreators.Length)
            {
                VlanCreator = CommonCode.First(VLANCreators);
            }

            return VlanCreator;
        }

        /// <summary>
        /// Retrieves VLANs
        /// </summary>
        /// <param name="ParentList">List of CimInstances (IANet_TeamofAdapters/IANet_PhysicalEthernetAdapter)</param>
        /// <param name="szVlanIDs">Array of VLANIDs</param>
        /// <returns></returns>
        public List<CimInstance> GetVlans(List<CimInstance> ParentList = null, String[] szVlanIDs = null)
        {
            // Four cases: IDs with parents query each ID on each parent; IDs alone match that
            // number on any parent; parents alone return every VLAN of each parent; neither
            // returns every VLAN.
            List<CimInstance> VLANList = new List<CimInstance>();

            if (null != szVlanIDs)
            {
                if (false == CommonCode.ListIsNullOrEmpty(ParentList))
                {
                    foreach (string VlanID in szVlanIDs)
                    {
                        foreach (CimInstance Entry in ParentList)
                        {
                            // A VLAN records its parent in ParentId: a team's Name or an adapter's
                            // DeviceID, so which property is read depends on the parent's class.
                            String prop = null;
                            if (CommonCode.ValidateClass(Entry, "IANet_TeamOfAdapters"))
                            {
                                prop = "Name";
                            }
                            else
                            {
                                prop = "DeviceID";
                            }

                            // For example, DeviceID X with ID 10 gives "ParentId = 'X' AND
                            // VLANNumber = '10' ". Only the first match is kept for each pair, and
                            // results are ordered by ID, then by parent.
                            String sWhere = WQLWhereFormat(new string[] { "ParentId", "VLANNumber" },
                                                           new string[] { Entry.CimInstanceProperties[prop].Value.ToString(), VlanID },
                                                           new string[] { "=", "=" },
                                                           new String[] { "AND" }
                                                          );
                            CimInstance Vlan = CommonCode.First(WQLSelectQuery("IANet_VLAN", sWhere));
                            if (null != Vlan)
                            {
                                VLANList.Add(Vlan);
                            }
                        }
                    }
                }
                else
                {
                    foreach (string VlanID in szVlanIDs)
                    {
                        // Without parents, every VLAN with that number is returned, whatever its
                        // adapter or team.
                        String sWhere = WQLWhereFormat(new string[] { "VLANNumber" },
                                                       new string[] { VlanID },
                                                       new string[] { "=" },
                                                       null
                                                      );
                        foreach (var Vlan in WQLSelectQuery("IANet_VLAN", sWhere))
                        {
                            VLANList.Add(Vlan);
                        }
                    }
                }
            }
            else
            {
                if (false == CommonCode.ListIsNullOrEmpty(ParentList)) 
                {
                    foreach (CimInstance Entry in ParentList)
                    {
                        String prop = null;
                        if (CommonCode.ValidateClass(Entry, "IANet_TeamOfAdapters"))
                        {
                            prop = "Name";
                        }
                        else
                        {
                            prop = "DeviceID";
                        }

                        // Each parent contributes all of its VLANs, in the order the query returns
                        // them.
                        String sWhere = WQLWhereFormat(new string[] { "ParentId" },
                                                       new string[] { Entry.CimInstanceProperties[prop].Value.ToString() },
                                                       new string[] { "=" },
                                                       null
                                                      );
                        foreach (var Vlan in WQLSelectQuery("IANet_VLAN", sWhere))
                        {
                            VLANList.Add(Vlan);
                        }
                    }
                }
                else
                {
                    // No filter: all VLANs.
                    foreach (var Vlan in WQLSelectQuery("IANet_VLAN"))
                    {
                        VLANList.Add(Vlan);
                    }
                }
            }

            return VLANList;
        }

        public SortedDictionary<String, TeamMode> GetListOfSupportedTeamModes(CimInstance[] AdapterList)
        {
            // Adapters are sent as full path strings from GetObjectPath rather than as references,
            // and the method runs on the first adapter.
            String[] AdapterPath = Array.ConvertAll(AdapterList, new Converter<CimInstance, string>(x => GetObjectPath(x)));

            CimMethodParametersCollection MethodParam = new CimMethodParametersCollection();
            MethodParam.Add(CimMethodParameter.Create("Adapters", AdapterPath, CimType.StringArray, CimFlags.In));
            CimMethodResult Result = InvokeMethod(CommonCode.First(AdapterList), "GetListOfAvailableTeamModes", MethodParam);
            SortedDictionary<string, TeamMode> ModeDict = new SortedDictionary<string, TeamMode>();
            // Each returned mode code maps to a display name, used as the dictionary key, and to
            // an API name stored with the code in TeamMode. The dictionary orders modes by display
            // name, so Adapter Fault Tolerance comes before Static Link Aggregation.
            foreach (UInt32 i in (UInt32[])Result.OutParameters["TeamModes"].Value)
            {
                string strModeValue = "";
                string strApiModeValue = "";
                // Code 3 has no case, and any code without a case keeps both strings empty.
                switch (i)
                {
                    case 0:
                        strModeValue = "Adapter Fault Tolerance"; // "AdapterFaultTolerance"
                        strApiModeValue = "AdapterFaultTolerance";
                        break;
                    case 1:
                        strModeValue = "Adaptive Load Balancing"; // "AdaptiveLoadBalancing",
                        strApiModeValue = "AdaptiveLoadBalancing";
                        break;
                    case 2:
                        strModeValue = "Static Link Aggregation"; // "StaticLinkAggregation",
                        strApiModeValue = "StaticLinkAggregation";
                        break;
                    case 4:
                        strModeValue = "IEEE 802.3ad Dynamic Link Aggregation"; // "IEEE802_3adDynamicLinkAggregation"
                        strApiModeValue = "IEEE802_3adDynamicLinkAggregation";
                        break;
                    case 5:
                        strModeValue = "Switch Fault Tolerance"; // "SwitchFaultTolerance",
                        strApiModeValue = "SwitchFaultTolerance";
                        break;
                    case 6:
                        strModeValue = "Virtual Machines Load Balancing"; // "VirtualMachineLoadBalancing"
                        strApiModeValue = "VirtualMachineLoadBalancing";
                        break;
                }
                // Add throws ArgumentException on a duplicate key, so the mapped display names
                // must be distinct.
                ModeDict.Add(strModeValue, new TeamMode(i, strApiModeValue));
            }

            return ModeDict;
        }

        /// <summary>
        /// Gets the Updated object if there is an update.
        /// </summary>
        public CimInstance GetUpdatedObject(CimInstance Object)
        {
            // Gets the updated version of the instance.
            return this.Session.GetInstance(NameSpace, Object, IntelNetLockObject.GetObjectGetOptions());
        }

        /// <summary>
        /// Generates the _Path string for WMI objects
        /// </summary>
        /// <param name="Object">The Cim Object to generate the pat from</param>
        /// <param name="bRelative">Relative returns the class name with its keys, not relative returns a fully qualified object path</param>
        /// <returns></returns>
        public String GetObjectPath(CimInstance Object, bool bRelative = false)
        {
            // Builds a WMI object path by hand. The full form starts with \\SERVER\namespace:Class
            // and the relative form with the class name alone; key properties follow, the first
            // after '.' and the rest after ','. For example, server pc1, namespace root/intelncs2
            // and class IANet_VLAN with key Name = V1 give
            // \\PC1\root\intelncs2:IANet_VLAN.Name="V1".
            StringBuilder strReturnPath = new StringBuilder();
            if (bRelative)
            {
                strReturnPath.Append(Object.CimSystemProperties.ClassName);
            }
            else
            {
                strReturnPath.AppendFormat("\\\\{0}\\{1}:{2}", Object.CimSystemProperties.ServerName.ToUpper(), Object.CimSystemProperties.Namespace.Replace("/", "\\"), Object.CimSystemProperties.ClassName);
            }

            Boolean bFirst = true;
            // Keys are found from the class declaration: a property counts when one of its
            // qualifiers is named exactly "key" (case-sensitive). The inner break stops at that
            // qualifier so each key is written once, and keys appear in CimClassProperties order.
            foreach (CimPropertyDeclaration Property in Object.CimClass.CimClassProperties)
            {
                foreach (CimQualifier Qualifier in Property.Qualifiers)
                {
                    if (Qualifier.Name == "key")
                    {
                        if (true == bFirst)
                        {
                            strReturnPath.Append(".");
                            bFirst = false;
                        }
                        else
                        {
                            strReturnPath.Append(",");
                        }
                        // Each value is written with ToString inside double quotes; a null key
                        // value throws NullReferenceException.
                        strReturnPath.AppendFormat("{0}=\"{1}\"", Property.Name, Object.CimInstanceProperties[Property.Name].Value.ToString());
                        break;
                    }
                }
            }
            return strReturnPath.ToString();
        }

        /// <summary>
        /// Returns the adapter's settings except hidden ones (ExposeLevel 3). The list can be
        /// narrowed to one RegistryKeyword or, when that is null, to one DisplayName. Settings are
        /// tied to the adapter by ParentId equal to its DeviceID; with no filter the clause is
        /// "ParentId = 'D' AND ExposeLevel != '3' ". Keyword and name are compared with =, so * in
        /// them is literal.
        /// </summary>
        public CimInstance[] GetAdapterSettings(CimInstance Adapter, String szRegistryKeyword = null, String szDisplayName = null)
        {
            //Get settings
            String sWhere = null;
            if (szRegistryKeyword != null)
            {
                sWhere = WQLWhereFormat(new string[] { "ParentId", "RegistryKeyword", "ExposeLevel" },
                                              new string[] { Adapter.CimInstanceProperties["DeviceID"].Value.ToString(), szRegistryKeyword, ExposeLevelHidden.ToString() },
                                               new string[] { "=", "=", "!=" },
                                               new String[] { "AND", "AND" }
                                               );
            }
            else if (szDisplayName != null)
            {
                sWhere = WQLWhereFormat(new string[] { "ParentId", "DisplayName", "ExposeLevel" },
                                              new string[] { Adapter.CimInstanceProperties["DeviceID"].Value.ToString(), szDisplayName, ExposeLevelHidden.ToString() },
                                               new string[] { "=", "=", "!=" },
                                               new String[] { "AND", "AND" }
                                               );
            }
            else
            {
                sWhere = WQLWhereFormat(new string[] { "ParentId", "ExposeLevel" },
                                              new string[] { Adapter.CimInstanceProperties["DeviceID"].Value.ToString(), ExposeLevelHidden.ToString() },
                                               new string[] { "=", "!=" },
                                               new String[] { "AND"}
                                               );

            }
            return WQLSelectQuery("IANet_AdapterSetting", sWhere);
            
        }

        /// <summary>
        /// Uses the same filters as GetAdapterSettings against IANet_TeamSetting, but the parent
        /// key is the team's Name rather than a DeviceID.
        /// </summary>
        public CimInstance[] GetTeamSettings(CimInstance Team, String szRegistryKeyword = null, String szDisplayName = null)
        {
            String sWhere = null;
            if (szRegistryKeyword != null)
            {
                sWhere = WQLWhereFormat(new string[] { "ParentId", "RegistryKeyword", "ExposeLevel" },
                                              new string[] { Team.CimInstanceProperties["Name"].Value.ToString(), szRegistryKeyword, ExposeLevelHidden.ToString() },
                                               new string[] { "=", "=", "!=" },
                                               new String[] { "AND", "AND" }
                                               );
            }
            else if (szDisplayName != null)
            {
                sWhere = WQLWhereFormat(new string[] { "ParentId", "DisplayName", "ExposeLevel" },
                                              new string[] { Team.CimInstanceProperties["Name"].Value.ToString(), szDisplayName, ExposeLevelHidden.ToString() },
                                               new string[] { "=", "=", "!=" },
                                               new String[] { "AND", "AND" }
                                               );
            }
            else
            {
                sWhere = WQLWhereFormat(new string[] { "ParentId", "ExposeLevel" },
                                              new string[] { Team.CimInstanceProperties["Name"].Value.ToString(), ExposeLevelHidden.ToString() },
                                               new string[] { "=", "!=" },
                                               new String[] { "AND" }
                                               );
            }
            return WQLSelectQuery("IANet_TeamSetting", sWhere);
            
        }


        /// <summary>
        /// Returns only a VLAN's *JumboPacket setting. Caption is compared with =, so the leading *
        /// is literal and not a wildcard; the VLAN's Name is the ParentId.
        /// </summary>
        public CimInstance[] GetVlanSettings(CimInstance VLAN)
        {
            String sWhere = WQLWhereFormat(new string[] { "ParentId", "Caption", "ExposeLevel" },
                                              new string[] { VLAN.CimInstanceProperties["Name"].Value.ToString(), "*JumboPacket", ExposeLevelHidden.ToString() },
                                               new string[] { "=", "=", "!=" },
                                               new String[] { "AND", "AND" }
                                               );

            return WQLSelectQuery("IANet_VLANSettingEnum", sWhere);
        }

        /// <summary>
        /// Gets profile settings
        /// </summary>
        /// <param name="Adapter">The adapter to query for</param>
        /// <param name="szProfileName">The Profile to query for</param>
        /// <returns></returns>
        public CimInstance[] GetProfileSettings(CimInstance Adapter, string szProfileName)
        {
            // Get settings
            String sWhere = null;

            // Filters like GetAdapterSettings with no keyword; the profile narrows the results
            // through the enumeration context, not through the WHERE text.
            sWhere = WQLWhereFormat(new string[] { "ParentId", "ExposeLevel" },
                                              new string[] { Adapter.CimInstanceProperties["DeviceID"].Value.ToString(), ExposeLevelHidden.ToString() },
                                               new string[] { "=", "!=" },
                                               new String[] { "AND" }
                                               );

            // '+' signs are removed so the name can parse as a perfProfileFilter member; a null
            // name throws here.
            szProfileName = szProfileName.Replace("+", string.Empty);

            // Enum.Parse ignores case and throws ArgumentException when no member matches; the
            // member's integer value becomes the context passed to WQLSelectQuery.
            int context = Convert.ToInt32(Enum.Parse(typeof(perfProfileFilter), szProfileName, true));
            return WQLSelectQuery("IANet_AdapterSetting", sWhere, context);

        }
        #endregion

        #region ActionFunctions
        /// <summary>
        /// Calls IdentifyAdapter on the adapter with nSeconds set to iSeconds; the call takes the
        /// lock and leaves it held.
        /// </summary>
        public void BlinkLED(CimInstance Adapter, UInt16 iSeconds)
        {
            CimMethodParametersCollection MethParam = new CimMethodParametersCollection();
            MethParam.Add(CimMethodParameter.Create("nSeconds", iSeconds, CimFlags.In));
            InvokeMethod(Adapter, "IdentifyAdapter", MethParam);
        }
        #endregion

        #region Validation Functions
        /// <summary>
        /// Validates a pending value on an adapter setting. bSetCurrentValue wins over
        /// bSetRegistryValue; when both are false, DisplayValue is checked through
        /// ValidateSettingModificationEx instead. Multi-string settings use the plural
        /// CurrentValues parameter. For example, a multi-string setting with only bSetRegistryValue
        /// true sends its RegistryValue property as CurrentValues.
        /// </summary>
        public CimMethodResult ValidateAdapterSetting(CimInstance AdapterSetting, bool bSetCurrentValue = true, Boolean bSetRegistryValue = false)
        {
            CimMethodResult Ret = null;
            if (bSetCurrentValue || bSetRegistryValue)
            {
                String strKeyName = "";
                String strValueName = "";
                //changing current value
                if (bSetCurrentValue)
                {
                    strValueName = "CurrentValue";
                    strKeyName = "CurrentValue";
                    if (CommonCode.ValidateClass(AdapterSetting, "IANet_AdapterSettingMultiString"))
                    {
                        strValueName = "CurrentValues";
                        strKeyName = "CurrentValues";
                    }  
                }
                else
                {
                    strValueName = "RegistryValue";
                    strKeyName = "CurrentValue";
                    if (CommonCode.ValidateClass(AdapterSetting, "IANet_AdapterSettingMultiString"))
                    {
                        strValueName = "RegistryValue"; 
                        strKeyName = "CurrentValues";
                    } 
                }

                CimMethodParametersCollection MethParam = new CimMethodParametersCollection();
                // strValueName picks the property read from the instance and strKeyName the
                // parameter name it is sent under; the two differ only in the registry case.
                MethParam.Add(CimMethodParameter.Create(strKeyName, AdapterSetting.CimInstanceProperties[strValueName].Value, CimFlags.In));
                Ret = InvokeMethod(AdapterSetting, "ValidateSettingModification", MethParam);
            }
            else
            {
                CimMethodParametersCollection MethParam = new CimMethodParametersCollection();
                MethParam.Add(CimMethodParameter.Create("DisplayValue", AdapterSetting.CimInstanceProperties["DisplayValue"].Value, CimFlags.In));
                Ret = InvokeMethod(AdapterSetting, "ValidateSettingModificationEx", MethParam);
            }
            return Ret;
        }

        /// <summary>
        /// Chooses which property of a team setting to send and under which parameter name, then
        /// calls ValidateAndSetSetting with SetValuesOnNoError 0. Priority is current value, then
        /// registry value, then display value. For a multi-string setting the registry case sends
        /// RegistryValue as CurrentValues and the display case sends DisplayValue as DisplayValues;
        /// in the current case both names become CurrentValues.
        /// </summary>
        public CimMethodResult ValidateTeamSetting(CimInstance TeamSetting, bool bSetCurrentValue = true, Boolean bSetRegistryValue = false)
        {
            String strParamName = ""; 
            String strPropertyName = "";


            if (bSetCurrentValue)
            {
                strPropertyName = "CurrentValue";
                strParamName = "CurrentValue";

                if (CommonCode.ValidateClass(TeamSetting, "IANet_TeamSettingMultiString"))
                {
                    strPropertyName = "CurrentValues";
                    strParamName = "CurrentValues";
                }  
            }
            else if (bSetRegistryValue)
            {
                strPropertyName = "RegistryValue";
                strParamName = "CurrentValue";

                if (CommonCode.ValidateClass(TeamSetting, "IANet_TeamSettingMultiString"))
                {
                    strParamName = "CurrentValues";
                }
            }
            else
            {
                strParamName = "DisplayValue";
                strPropertyName = "DisplayValue";

                if (CommonCode.ValidateClass(TeamSetting, "IANet_TeamSettingMultiString"))
                {
                    strParamName = "DisplayValues";
                }
            }

            CimMethodParametersCollection MethParam = new CimMethodParametersCollection();
            MethParam.Add(CimMethodParameter.Create(strParamName, TeamSetting.CimInstanceProperties[strPropertyName].Value, CimFlags.In));
            MethParam.Add(CimMethodParameter.Create("SetValuesOnNoError", (UInt32)0, CimFlags.In));
            CimMethodResult Ret = InvokeMethod(TeamSetting, "ValidateAndSetSetting", MethParam);

            return Ret;
        }

        /// <summary>
        /// Checks a proposed team, adapter references plus a mode string, through the class method
        /// ValidateNewTeamMembersEx.
        /// </summary>
        public CimMethodResult ValidateMembersAndModeOnNewTeam(CimInstance[] AdapterList, String TeamMode)
        {
            CimMethodParametersCollection MethodCollec = new CimMethodParametersCollection();
            MethodCollec.Add(CimMethodParameter.Create("NewAdapters", AdapterList, CimType.ReferenceArray, CimFlags.In));
            MethodCollec.Add(CimMethodParameter.Create("NewTeamMode", TeamMode, CimFlags.In));
            CimMethodResult Ret = InvokeMethod("IANet_TeamOfAdapters", "ValidateNewTeamMembersEx", MethodCollec);

            return Ret;
        }

        /// <summary>
        /// Member-only check through ValidateNewTeamMembers; NewTeamMode is sent as the fixed
        /// UInt32 value 255 rather than a mode string.
        /// </summary>
        public CimMethodResult ValidateMembersOnNewTeam(CimInstance[] AdapterList)
        {
            CimMethodParametersCollection MethodCollec = new CimMethodParametersCollection();
            MethodCollec.Add(CimMethodParameter.Create("NewAdapters", AdapterList, CimType.ReferenceArray, CimFlags.In));
            MethodCollec.Add(CimMethodParameter.Create("NewTeamMode", (UInt32)255, CimFlags.In));
            CimMethodResult Ret = InvokeMethod("IANet_TeamOfAdapters", "ValidateNewTeamMembers", MethodCollec);

            return Ret;
        }

        /// <summary>
        /// Validates adding adapters to an existing team, sending the team's own TeamMode value.
        /// </summary>
        public CimMethodResult ValidateAddTeamMembers(CimInstance Team, CimInstance[] AdapterList)
        {
            //Modes are part of the validate TM function.
            GetClassDefObj("IANet_TeamedMemberAdapter");
            CimMethodParametersCollection MethodCollec = new CimMethodParametersCollection();
            MethodCollec.Add(CimMethodParameter.Create("Adapters", AdapterList, CimType.ReferenceArray, CimFlags.In));
            MethodCollec.Add(CimMethodParameter.Create("TeamMode", Team.CimInstanceProperties["TeamMode"].Value, CimFlags.In));
            CimMethodResult Ret = InvokeMethod(Team, "ValidateAddAdaptersEx", MethodCollec);

            return Ret;
        }

        /// <summary>
        /// Reads TeamingMode with a UInt32 cast, so it must be stored as one, and calls
        /// ValidateAddAdapters on the team.
        /// </summary>
        public CimMethodResult ValidateModifyTeamMembers(CimInstance Team, CimInstance[] AdapterList)
        {
            GetClassDefObj("IANet_TeamedMemberAdapter");
            CimMethodParametersCollection MethodCollec = new CimMethodParametersCollection();
            MethodCollec.Add(CimMethodParameter.Create("Adapters", AdapterList, CimType.ReferenceArray, CimFlags.In));
            MethodCollec.Add(CimMethodParameter.Create("TeamingMode", (UInt32)Team.CimInstanceProperties["TeamingMode"].Value, CimFlags.In));
            CimMethodResult Ret = InvokeMethod(Team, "ValidateAddAdapters", MethodCollec);

            return Ret;
        }

        /// <summary>
        /// Takes no parameters and runs on the team instance.
        /// </summary>
        public CimMethodResult ValidateRemoveTeam(CimInstance Team)
        {
            return InvokeMethod(Team, "ValidateRemoveTeam");
        }

        /// <summary>
        /// The name check runs on the class, so no team instance is needed.
        /// </summary>
        public CimMethodResult ValidateNewTeamName(String TeamName)
        {
            CimMethodParametersCollection MethodCollec = new CimMethodParametersCollection();
            MethodCollec.Add(CimMethodParameter.Create("TeamName", TeamName, CimFlags.In));
            CimMethodResult Ret = InvokeMethod("IANet_TeamOfAdapters", "ValidateTeamName", MethodCollec);

            return Ret;
        }

        /// <summary>
        /// Checks a mode change on an existing team through ValidateTeamModeEx.
        /// </summary>
        public CimMethodResult ValidateNewTeamMode(CimInstance Team, String TeamMode)
        {
            CimMethodParametersCollection MethodCollec = new CimMethodParametersCollection();
            MethodCollec.Add(CimMethodParameter.Create("TeamMode", TeamMode, CimFlags.In));
            CimMethodResult Ret = InvokeMethod(Team, "ValidateTeamModeEx", MethodCollec);

            return Ret;
        }

        /// <summary>
        /// Like GetListOfSupportedTeamModes, sends the adapters as full path strings and runs on
        /// the first adapter, here together with the profile ID.
        /// </summary>
        public CimMethodResult ValidateTeamProfile(CimInstance[] AdapterList, UInt32 TeamProfileID)
        {
            String[] AdapterPath = Array.ConvertAll(AdapterList, new Converter<CimInstance, string>(x => GetObjectPath(x)));

            CimMethodParametersCollection MethodCollec = new CimMethodParametersCollection();
            MethodCollec.Add(CimMethodParameter.Create("Adapters", AdapterPath, CimType.StringArray, CimFlags.In));
            MethodCollec.Add(CimMethodParameter.Create("PerformanceProfile", TeamProfileID, CimFlags.In));
            CimMethodResult Ret = InvokeMethod(CommonCode.First(AdapterList), "ValidateSettingOnNewTeamEx", MethodCollec);
            return Ret;
        }

        /// <summary>
        /// Validation-only counterpart of SetTeamPrimaries: it calls the same method with the same
        /// adapter references, but passes SetValuesOnNoError 0 where SetTeamPrimaries passes 2.
        /// </summary>
        public CimMethodResult ValidateTeamPrimaries(CimInstance Team, CimInstance PrimaryAdapter, CimInstance SecondaryAdapter)
        {
            CimMethodParametersCollection MethParam = new CimMethodParametersCollection();
            MethParam.Add(CimMethodParameter.Create("PrimaryAdapter", PrimaryAdapter, CimType.Reference, CimFlags.In));
            MethParam.Add(CimMethodParameter.Create("SecondaryAdapter", SecondaryAdapter, CimType.Reference, CimFlags.In));
            MethParam.Add(CimMethodParameter.Create("SetValuesOnNoError", (UInt32)0, CimFlags.In));
            CimMethodResult RetVal = InvokeMethod(Team, "ValidateAndSetAdapterPriority", MethParam);
            return RetVal;
        }

        /// <summary>
        /// RemovePrimary and RemoveSecondary are sent as CIM booleans.
        /// </summary>
        public CimMethodResult ValidateRemovePriority(CimInstance Team, Boolean bRemovePrimary, Boolean bRemoveSecondary)
        {
            CimMethodParametersCollection MethParam = new CimMethodParametersCollection();
            MethParam.Add(CimMethodParameter.Create("RemovePrimary", bRemovePrimary, CimType.Boolean, CimFlags.In));
            MethParam.Add(CimMethodParameter.Create("RemoveSecondary", bRemoveSecondary, CimType.Boolean, CimFlags.In));
            CimMethodResult RetVal = InvokeMethod(Team, "ValidateRemovePriority", MethParam);
            return RetVal;
        }

        /// <summary>
        /// Runs on the creator object from GetCreateVLANObject; Name is always sent, even when
        /// VlanNames is null.
        /// </summary>
        public CimMethodResult ValidateCreateVLAN(CimInstance VlanCreator, CimInstance ParentDevice, String VlanNumbers, String VlanNames)
        {
            CimMethodParametersCollection MethParam = new CimMethodParametersCollection();
            MethParam.Add(CimMethodParameter.Create("VLANNumbers", VlanNumbers, CimFlags.In));
            MethParam.Add(CimMethodParameter.Create("Name", VlanNames, CimFlags.In));
            CimMethodResult RetVal = InvokeMethod(VlanCreator, "ValidateCreateVLAN", MethParam);
            return RetVal;
        }

        /// <summary>
        /// A VlanNumber of -1 and a null VlanName mean "keep the current value", so the VLAN's own
        /// VLANName and VLANNumber are sent instead. The current number is converted to Int64 so
        /// the parameter has the same type in both branches.
        /// </summary>
        public CimMethodResult ValidateModifyVLAN(CimInstance VLAN, Int64 VlanNumber = -1, String VlanName = null)
        {
            CimMethodParametersCollection MethParam = new CimMethodParametersCollection();

            if (VlanName != null) MethParam.Add(CimMethodParameter.Create("VLANName", VlanName, CimFlags.In));
            else MethParam.Add(CimMethodParameter.Create("VLANName", VLAN.CimInstanceProperties["VLANName"].Value, CimFlags.In));
            
            if (VlanNumber != -1) MethParam.Add(CimMethodParameter.Create("VLANNumber", VlanNumber, CimFlags.In));
            else MethParam.Add(CimMethodParameter.Create("VLANNumber", Convert.ToInt64(VLAN.CimInstanceProperties["VLANNumber"].Value), CimFlags.In));
            
            CimMethodResult RetVal = InvokeMethod(VLAN, "ValidateUpdate", MethParam);
            return RetVal;
        }

        /// <summary>
        /// The VLAN numbers are sent as a string array to the remover object.
        /// </summary>
        public CimMethodResult ValidateRemoveVLANs(CimInstance VlanRemover, string[] VlanNumbers)
        {
            CimMethodParametersCollection MethParam = new CimMethodParametersCollection();
            MethParam.Add(CimMethodParameter.Create("VLANNumbers", VlanNumbers, CimType.StringArray, CimFlags.In));
            CimMethodResult RetVal = InvokeMethod(VlanRemover, "ValidateRemovalOfVLANs", MethParam);
            return RetVal;
        }

        /// <summary>
        /// VLAN settings are validated on their VLAN: the VLAN whose Name equals the setting's
        /// ParentID is found first and the method runs on it, with SettingName fixed to
        /// *JumboPacket. When bSetCurrentValue is true, CurrentValue is checked through
        /// ValidateSetting; otherwise DisplayValue through ValidateSettingEx.
        /// </summary>
        public CimMethodResult ValidateVlanSetting(CimInstance VlanSetting, bool bSetCurrentValue = true)
        {
            CimMethodResult Ret = null;

            //Query for jumbo packets instance to exec validate on
            String sWhere = WQLWhereFormat(new string[] { "Name" },
                                              new string[] { VlanSetting.CimInstanceProperties["ParentID"].Value.ToString() },
                                               new string[] { "=" },
                                               null
                                               );

            // Only the first VLAN with that Name is used.
            CimInstance ExecInstance = CommonCode.First(WQLSelectQuery("IANet_VLAN", sWhere));

            CimMethodParametersCollection MethParam = new CimMethodParametersCollection();
            MethParam.Add(CimMethodParameter.Create("SettingName", "*JumboPacket", CimFlags.In));
            if (bSetCurrentValue)
            {
                MethParam.Add(CimMethodParameter.Create("Value", VlanSetting.CimInstanceProperties["CurrentValue"].Value, CimFlags.In));
                Ret = InvokeMethod(ExecInstance, "ValidateSetting", MethParam);
            }
            else
            {
                MethParam.Add(CimMethodParameter.Create("DisplayValue", VlanSetting.CimInstanceProperties["DisplayValue"].Value, CimFlags.In));
                Ret = InvokeMethod(ExecInstance, "ValidateSettingEx", MethParam);
            }
            return Ret;
        }
        #endregion

        #region Actions

        // Handle to sessions for communication with WMI. This will represent the PC.
        public CimSession Session;

        /// <summary>
        /// Applies the primary and secondary adapters through the same method ValidateTeamPrimaries
        /// uses, with SetValuesOnNoError 2; the result is discarded.
        /// </summary>
        public void SetTeamPrimaries(CimInstance Team, CimInstance PrimaryAdapter, CimInstance SecondaryAdapter)
        {
            CimMethodParametersCollection MethParam = new CimMethodParametersCollection();
            MethParam.Add(CimMethodParameter.Create("PrimaryAdapter", PrimaryAdapter, CimType.Reference, CimFlags.In));
            MethParam.Add(CimMethodParameter.Create("SecondaryAdapter", SecondaryAdapter, CimType.Reference, CimFlags.In));
            MethParam.Add(CimMethodParameter.Create("SetValuesOnNoError", (UInt32)2, CimFlags.In));
            InvokeMethod(Team, "ValidateAndSetAdapterPriority", MethParam);
        }

        /// <summary>
        /// Lists the diagnostic tests associated with the adapter, filtered by category. 10 keeps
        /// every test; any other value is compared as a string with TestCategoryId, so 2 keeps
        /// tests whose TestCategoryId prints as "2".
        /// </summary>
        public List<CimInstance> GetDiagnosticTests(CimInstance Adapter, int iTestCategory = 10)
        {
            CimInstance[] DiagTests = AssociationQuery(Adapter, "IANET_DIAGTEST");
            //Parse the category list, 10 selects all categories
            List<CimInstance> RetArray = new List<CimInstance>();
            foreach (var Test in DiagTests)
            {
                if (Test.CimInstanceProperties["TestCategoryId"].Value.ToString().Equals(iTestCategory.ToString()) || iTestCategory == 10)
                {
                    RetArray.Add(Test);
                }
            }
            return RetArray;
        }

        /// <summary>
        /// Runs a test against the adapter, then returns every IANET_DIAGRESULT whose
        /// DiagnosticName equals the test's Name.
        /// </summary>
        public CimInstance[] RunDiagnosticTest(CimInstance Adapter, CimInstance Test)
        {
            CimMethodParametersCollection MethParam = new CimMethodParametersCollection();
            MethParam.Add(CimMethodParameter.Create("SystemElement", Adapter, CimType.Reference, CimFlags.In));

            //call runtest from source
            InvokeMethod(Test, "RunTest", MethParam);

            //check results
            String sWhere = WQLWhereFormat(new string[] { "DiagnosticName" },
                                              new string[] { Test.CimInstanceProperties["Name"].Value.ToString() },
                                               new string[] { "=" },
                                               null
                                               );
            //Run the associated where query
            CimInstance[] DiagnosticResults = WQLSelectQuery("IANET_DIAGRESULT", sWhere);
            foreach (var DiagResults in DiagnosticResults)
            {
                String Trimmed = (String)DiagResults.CimInstanceProperties["ExtendedResult"].Value;
                // Removes the two-character sequence backslash-n (not a newline) from
                // ExtendedResult. The change is made only on these local instances and is not
                // written back to WMI.
                DiagResults.CimInstanceProperties["ExtendedResult"].Value = Trimmed.Replace("\\n", "");
            }
            return DiagnosticResults;
        }

        /// <summary>
        /// Builds one VMQ row per queue from four multi-string settings found by Caption: queue
        /// IDs, CPU IDs, receive counts and transmit counts. Entries at the same index across the
        /// arrays belong to the same queue, so index i of each is read together. The adapter name
        /// comes from the VMQ_QueueID setting.
        /// </summary>
        public List<VirtualizationStats> GetVMQvPorts(CimInstance[] AdapterSettings)
        {
            String AdapterName = null;
            // VportID starts empty, so without a VMQ_QueueID setting the loop builds no rows.
            String[] VportID = new String[] { };
            String[] CPUID = new String[] { };
            String[] RxPackets = new String[] { };
            String[] TxPackets = new String[] { };

            foreach (var AdapterSetting in AdapterSettings)
            {
                // Captions are compared exactly and case-sensitively; a later setting with the
                // same Caption replaces the earlier array.
                if (((String)AdapterSetting.CimInstanceProperties["Caption"].Value).Equals("VMQ_QueueID"))
                {
                    VportID = (String[])AdapterSetting.CimInstanceProperties["CurrentValues"].Value;
                    AdapterName = (String)AdapterSetting.CimInstanceProperties["Name"].Value;
                }
                else if (((String)AdapterSetting.CimInstanceProperties["Caption"].Value).Equals("VMQ_CPUID"))
                {
                    CPUID = (String[])AdapterSetting.CimInstanceProperties["CurrentValues"].Value;
                }
                else if (((String)AdapterSetting.CimInstanceProperties["Caption"].Value).Equals("VMQ_RxPackets"))
                {
                    RxPackets = (String[])AdapterSetting.CimInstanceProperties["CurrentValues"].Value;
                }
                else if (((String)AdapterSetting.CimInstanceProperties["Caption"].Value).Equals("VMQ_TxPackets"))
                {
                    TxPackets = (String[])AdapterSetting.CimInstanceProperties["CurrentValues"].Value;
                }
            }

            List<VirtualizationStats> RetList = new List<VirtualizationStats>();
           
            
            if(VportID != null)
            {
                for (int i=0; i < VportID.Length; i++)
                {
                    VirtualizationStats NewVport = new VirtualizationStats();
                    NewVport.AdapterName = AdapterName;
                    NewVport.VportID = VportID[i];
                    // Queue ID "0" gets the default label and every other queue gets "VMQ".
                    if(NewVport.VportID.Equals("0"))
                    {
                        NewVport.Type = OutputMessages.Default;
                    }
                    else
                    {
                        NewVport.Type = "VMQ";
                    }
                    NewVport.CPUID = CPUID[i];
                    NewVport.RxPackets = RxPackets[i];
                    NewVport.TxPackets = TxPackets[i];
                    RetList.Add(NewVport);
                }
            }
            
            return RetList;
        }

        /// <summary>
        /// SR-IOV form of GetVMQvPorts with no CPU array: every row gets CPUID "VCPU". The loop
        /// starts at index 1, so the first entry of each array is skipped; arrays of length 3 give
        /// rows for indexes 1 and 2.
        /// </summary>
        public List<VirtualizationStats> GetSRIOVvPorts(CimInstance[] AdapterSettings)
        {
            String AdapterName = null;
            String[] VportID = new String[] { };
            String[] RxPackets = new String[] { };
            String[] TxPackets = new String[] { };

            foreach (var AdapterSetting in AdapterSettings)
            {
                if (((String)AdapterSetting.CimInstanceProperties["Caption"].Value).Equals("SRIOV_QueueID"))
                {
                    VportID = (String[])AdapterSetting.CimInstanceProperties["CurrentValues"].Value;
                    AdapterName = (String)AdapterSetting.CimInstanceProperties["Name"].Value;
                }
                else if (((String)AdapterSetting.CimInstanceProperties["Caption"].Value).Equals("SRIOV_RxPackets"))
                {
                    RxPackets = (String[])AdapterSetting.CimInstanceProperties["CurrentValues"].Value;
                }
                else if (((String)AdapterSetting.CimInstanceProperties["Caption"].Value).Equals("SRIOV_TxPackets"))
                {
                    TxPackets = (String[])AdapterSetting.CimInstanceProperties["CurrentValues"].Value;
                }
            }

            List<VirtualizationStats> RetList = new List<VirtualizationStats>();


            if (VportID != null)
            {
                //Start SR-IOV vPorts at index 1.
                for (int i = 1; i < VportID.Length; i++)
                {
                    VirtualizationStats NewVport = new VirtualizationStats();
                    NewVport.AdapterName = AdapterName;
                    NewVport.VportID = VportID[i];
                    // Index 0 is skipped, but a later queue ID of "0" still gets the default
                    // label.
                    if (NewVport.VportID.Equals("0"))
                    {
                        NewVport.Type = OutputMessages.Default;
                    }
                    else
                    {
                        NewVport.Type = "SR-IOV";
                    }
                    NewVport.CPUID = "VCPU";
                    NewVport.RxPackets = RxPackets[i];
                    NewVport.TxPackets = TxPackets[i];
                    RetList.Add(NewVport);
                }
            }

            return RetList;
        }

        /// <summary>
        /// Clears the adapter's primary or secondary role by setting AdapterFunction to 0 on its
        /// first team membership and writing it back; SetObject releases the lock afterwards.
        /// </summary>
        public void RemovePriority(CimInstance Adapter)
        {
            CimInstance TeamMember = CommonCode.First(ReferencesQuery(Adapter, "IANet_TeamedMemberAdapter"));
            // No primary/secondary function
            TeamMember.CimInstanceProperties["AdapterFunction"].Value = 0;
            SetObject(TeamMember);
        }

        #endregion
    }
}
