// Stand-in for the adapters' management host: the methods it serves, the checks its validation
// methods make on its own data, and what a create, modify or delete changes beside the instance
// itself (team membership, VLANs, settings). See CimHost.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Management.Infrastructure
{
    internal partial class CimHost
    {
        // Message actions and the codes callers look for
        private const uint Stop = 1, Question = 2, Information = 3, YesNo = 0x4;
        private const uint ApplyForceBind = 872415240, ApplyNeedRefreshBindings = 872415455;
        private const uint VlansAssignedToAdapter = 855638173, VlansMoving = 822083589;
        private const uint VlansPresent = 822083600, NoProtocolsOnDisabledAdapter = 822083602, VlansPresentTeamCreation = 822083603;
        private const uint InvalidValue = 872415000;
        private const int TeamingCapability = 77, MaxTeamMembers = 8;

        private static readonly string[] TeamModeNames =
        {
            "AdapterFaultTolerance", "AdaptiveLoadBalancing", "StaticLinkAggregation", null,
            "IEEE802_3adDynamicLinkAggregation", "SwitchFaultTolerance", "VirtualMachineLoadBalancing",
        };

        private uint m_nextHandle;
        private int m_nextId;

        #region Method plumbing

        private static object In(CimMethodParametersCollection parameters, string name)
        {
            CimMethodParameter parameter = parameters[name];
            return parameter == null ? null : parameter.Value;
        }

        private static CimMethodResult Result(List<CimInstance> messages, params CimMethodParameter[] outParameters)
        {
            List<CimMethodParameter> all = outParameters.ToList();
            if (messages != null)
                all.Add(CimMethodParameter.Create("WarningMessages", messages.Count == 0 ? null : messages.ToArray(), CimType.InstanceArray, CimFlags.Out));
            return new CimMethodResult(0, all);
        }

        private static CimMethodParameter OutParameter(string name, object value, CimType type)
        {
            return CimMethodParameter.Create(name, value, type, CimFlags.Out);
        }

        private void Message(List<CimInstance> messages, uint action, uint code, string text, uint type = 0)
        {
            CimInstance message = new CimInstance(Class("IANet_WarningMessage"));
            Set(message, "MessageAction", action);
            Set(message, "ErrorCode", code);
            Set(message, "MessageText", text);
            Set(message, "MessageType", type);
            messages.Add(message);
        }

        private static bool Stops(List<CimInstance> messages)
        {
            return messages.Any(m => (uint)Value(m, "MessageAction") == Stop);
        }

        /// <summary>A method that changes the host refuses, as the host would, when its own validation stops.</summary>
        private static void ThrowOnStop(List<CimInstance> messages)
        {
            CimInstance stop = messages.FirstOrDefault(m => (uint)Value(m, "MessageAction") == Stop);
            if (stop != null) throw new CimException((string)Value(stop, "MessageText"));
        }

        private IEnumerable<CimInstance> References(object value)
        {
            return ((IEnumerable<CimInstance>)value ?? new CimInstance[0]).Select(Get).ToList();
        }

        /// <summary>An object path such as \\HOST\root\intelncs2:Class.Key="value" names a stored instance.</summary>
        private CimInstance FromPath(string path)
        {
            // Only Key="value" pairs are read, and their text is taken without unescaping. WMI
            // object paths write numeric keys unquoted and escape backslashes and quotes inside
            // strings, so such a key is skipped or kept with its escape characters here. Get then
            // matches on the remaining keys, or throws when none remain.
            Match match = Regex.Match(path, @"(\w+)\.(.*)$");
            CimInstance key = new CimInstance(match.Groups[1].Value, Namespace);
            foreach (Match pair in Regex.Matches(match.Groups[2].Value, @"(\w+)=""([^""]*)"""))
                key.CimInstanceProperties.Add(CimProperty.Create(pair.Groups[1].Value, pair.Groups[2].Value, CimFlags.Key));
            return Get(key);
        }

        private static string DisplayName(CimInstance adapter)
        {
            return (string)Value(adapter, "OriginalDisplayName");
        }

        #endregion

        public CimMethodResult InvokeStatic(CimClass target, string method, CimMethodParametersCollection parameters)
        {
            if (target.IsA("IANet_TeamOfAdapters"))
            {
                switch (method.ToLowerInvariant())
                {
                    case "validateteamname": return Result(ValidateTeamName((string)In(parameters, "TeamName")));
                    case "validatenewteammembers": return Result(ValidateNewMembers(References(In(parameters, "NewAdapters")).ToList(), null));
                    case "validatenewteammembersex": return Result(ValidateNewMembers(References(In(parameters, "NewAdapters")).ToList(), (string)In(parameters, "NewTeamMode")));
                    case "createteam2ex": return CreateTeam(References(In(parameters, "Adapters")).ToList(), (string)In(parameters, "TeamMode"), (string)In(parameters, "TeamName"));
                }
            }
            throw new CimException("Not supported: " + target.CimSystemProperties.ClassName + "." + method);
        }

        public CimMethodResult Invoke(CimInstance target, string method, CimMethodParametersCollection parameters)
        {
            CimClass cimClass = target.CimClass;
            string name = method.ToLowerInvariant();
            if (cimClass.IsA("IANet_NetService"))
            {
                switch (name)
                {
                    case "beginapply": return Result(null, OutParameter("ClientSetHandle", ++m_nextHandle, CimType.UInt32));
                    case "apply": return Result(null);
                    case "getadapterstate": return Result(null, OutParameter("State", Convert.ToInt64(Value(AdapterById(In(parameters, "Adapter")), "State")), CimType.SInt64));
                    case "getadapterstatebitmask": return Result(null, OutParameter("State", Convert.ToInt64(Value(AdapterById(In(parameters, "Adapter")), "StateBitmask")), CimType.SInt64));
                }
            }
            else if (cimClass.IsA("IANet_PhysicalEthernetAdapter"))
            {
                switch (name)
                {
                    case "identifyadapter":
                        Set(target, "BlinkSeconds", In(parameters, "nSeconds"));
                        return Result(null);
                    case "getlistofavailableteammodes":
                        IEnumerable<uint> modes = ((string[])In(parameters, "Adapters")).Select(FromPath)
                            .Aggregate((IEnumerable<uint>)null, (common, adapter) => common == null ? (uint[])Value(adapter, "SupportedTeamModes") : common.Intersect((uint[])Value(adapter, "SupportedTeamModes")));
                        return Result(null, OutParameter("TeamModes", (modes ?? new uint[0]).ToArray(), CimType.UInt32Array));
                }
            }
            else if (cimClass.IsA("IANet_AdapterSetting") && name == "validatesettingmodification")
            {
                return Result(ValidateSetting(target, In(parameters, ValueProperty(target, "CurrentValue", "CurrentValues"))));
            }
            else if (cimClass.IsA("IANet_TeamSetting") && name == "validateandsetsetting")
            {
                object value = In(parameters, ValueProperty(target, "CurrentValue", "CurrentValues"));
                List<CimInstance> messages = ValidateSetting(target, value);
                if (!Stops(messages) && Convert.ToUInt32(In(parameters, "SetValuesOnNoError")) != 0)
                {
                    Set(target, "RegistryValue", value);
                    SettingApplied(target);
                }
                return Result(messages);
            }
            else if (cimClass.IsA("IANET_DIAGTEST") && name == "runtest")
            {
                RunTest(target, Get((CimInstance)In(parameters, "SystemElement")));
                return Result(null);
            }
            else if (cimClass.IsA("IANet_TeamOfAdapters"))
            {
                return InvokeTeam(target, name, parameters);
            }
            else if (cimClass.IsA("IANet_802dot1QVLANService") || cimClass.IsA("IANet_VLAN"))
            {
                return InvokeVlan(target, name, parameters);
            }
            throw new CimException("Not supported: " + cimClass.CimSystemProperties.ClassName + "." + method);
        }

        private CimInstance AdapterById(object deviceId)
        {
            CimInstance adapter = Instances("IANet_PhysicalEthernetAdapter").FirstOrDefault(a => string.Equals((string)Value(a, "DeviceID"), Text(deviceId), StringComparison.OrdinalIgnoreCase));
            if (adapter == null) throw new CimException("Not found: adapter " + deviceId);
            return adapter;
        }

        #region Settings

        private static string ValueProperty(CimInstance setting, string single, string multiple)
        {
            return setting.CimSystemProperties.ClassName.EndsWith("MultiString", StringComparison.OrdinalIgnoreCase) ? multiple : single;
        }

        /// <summary>
        /// The value must be one the setting allows: a listed enum value, an integer in range on the
        /// step, port numbers or IPv4 addresses in a list. Some values need the user's consent.
        /// </summary>
        private List<CimInstance> ValidateSetting(CimInstance setting, object value)
        {
            List<CimInstance> messages = new List<CimInstance>();
            string display = (string)Value(setting, "DisplayName");
            string keyword = (string)Value(setting, "RegistryKeyword");
            if (!(bool)Value(setting, "Writable"))
            {
                Message(messages, Stop, InvalidValue, display + " cannot be changed.");
                return messages;
            }
            string type = setting.CimSystemProperties.ClassName;
            if (type.EndsWith("Enum"))
            {
                long number = Convert.ToInt64(value, CultureInfo.InvariantCulture);
                if (!((long[])Value(setting, "PossibleValues")).Contains(number))
                    Message(messages, Stop, InvalidValue, number + " is not a valid value for " + display + ".");
                else if (keyword == "*JumboPacket" && number > 8192)
                    Message(messages, Question, ApplyForceBind, "Jumbo packets larger than 8 KB take effect only after the computer restarts.\n\nDo you want to restart the computer when the change is applied?", YesNo);
                else if (keyword == "*SpeedDuplex" && number == 4)
                    Message(messages, Question, ApplyNeedRefreshBindings, "A speed of 100 Mbps takes effect only after the computer restarts.\n\nDo you want to restart the computer when the change is applied?", YesNo);
                else if (keyword == "DCB" && number == 1)
                    Message(messages, Information, 0, "While Data Center Bridging is enabled, it controls Flow Control and Packet Priority & VLAN.");
            }
            else if (type.EndsWith("Int"))
            {
                long number = Convert.ToInt64(value, CultureInfo.InvariantCulture);
                long min = (long)Value(setting, "min"), max = (long)Value(setting, "max"), step = (long)Value(setting, "step");
                if (number < min || number > max || (number - min) % step != 0)
                    Message(messages, Stop, InvalidValue, display + " must be between " + min + " and " + max + " in steps of " + step + ".");
            }
            else if (type.EndsWith("MultiString"))
            {
                string[] items = (string[])CimConvert.To(value, CimType.StringArray) ?? new string[0];
                if (keyword.StartsWith("ConnMon"))
                {
                    IPAddressCheck(messages, display, items);
                }
                else
                {
                    int port;
                    if (items.Any(i => !int.TryParse(i, out port) || port < 1 || port > 65535) || items.Distinct().Count() != items.Length || items.Length > 8)
                        Message(messages, Stop, InvalidValue, display + " takes up to 8 different port numbers from 1 to 65535.");
                }
            }
            else if (Text(value) != null && Text(value).Length > 255)
            {
                Message(messages, Stop, InvalidValue, display + " is longer than 255 characters.");
            }
            return messages;
        }

        private void IPAddressCheck(List<CimInstance> messages, string display, string[] items)
        {
            System.Net.IPAddress address;
            if (items.Length > 5 || items.Distinct().Count() != items.Length
                || items.Any(i => !System.Net.IPAddress.TryParse(i, out address) || i.Split('.').Length != 4 || i == "0.0.0.0"))
                Message(messages, Stop, InvalidValue, display + " takes up to 5 different IPv4 addresses other than 0.0.0.0.");
        }

        /// <summary>The value a setting is set to is also the one in use.</summary>
        private void SettingApplied(CimInstance setting)
        {
            Set(setting, ValueProperty(setting, "CurrentValue", "CurrentValues"), Value(setting, "RegistryValue"));
        }

        #endregion

        #region Diagnostics

        /// <summary>
        /// Runs a test on the adapter's state: a disabled adapter fails every test; the cable and
        /// connection tests fail without a link. The result replaces the test's previous one.
        /// </summary>
        private void RunTest(CimInstance test, CimInstance adapter)
        {
            string testName = (string)Value(test, "Name");
            m_instances.RemoveAll(r => r.CimClass.IsA("IANET_DIAGRESULT") && testName.Equals(Value(r, "DiagnosticName")));
            bool enabled = Convert.ToUInt32(Value(adapter, "DeviceStatus")) != 0;
            bool link = Convert.ToUInt64(Value(adapter, "Speed")) != 0;
            bool needsLink = Convert.ToUInt16(Value(test, "TestCategoryId")) != 1;
            bool passed = enabled && (link || !needsLink);
            CimInstance result = new CimInstance(Class("IANET_DIAGRESULT"));
            Set(result, "DiagnosticName", testName);
            Set(result, "TestName", Value(test, "TestName"));
            Set(result, "Result", passed ? "Passed" : "Failed");
            Set(result, "ResultType", (ushort)(passed ? 1 : 2));
            Set(result, "ExtendedResult", passed ? "The test completed without errors."
                : !enabled ? "The adapter is disabled." : "No link was detected. Check the cable and the link partner.");
            m_instances.Add(result);
        }

        #endregion

        #region Teams

        private IEnumerable<CimInstance> Members(CimInstance team)
        {
            return Instances("IANet_TeamedMemberAdapter").Where(m => Refers(Value(m, "GroupComponent"), team)).ToList();
        }

        private List<CimInstance> MemberAdapters(CimInstance team)
        {
            return Members(team).Select(AdapterOf).ToList();
        }

        private CimInstance AdapterOf(CimInstance member)
        {
            return Get((CimInstance)Value(member, "PartComponent"));
        }

        private CimInstance TeamOf(CimInstance adapter)
        {
            CimInstance member = Instances("IANet_TeamedMemberAdapter").FirstOrDefault(m => Refers(Value(m, "PartComponent"), adapter));
            return member == null ? null : Find((CimInstance)Value(member, "GroupComponent"));
        }

        private IEnumerable<CimInstance> VlansOf(string parentId)
        {
            return Instances("IANet_VLAN").Where(v => string.Equals((string)Value(v, "ParentId"), parentId, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        private static int ModeNumber(string mode)
        {
            int number = Array.FindIndex(TeamModeNames, n => string.Equals(n, mode, StringComparison.OrdinalIgnoreCase));
            if (number < 0) throw new CimException("Unknown team mode " + mode);
            return number;
        }

        private List<CimInstance> ValidateTeamName(string name, CimInstance renamed = null)
        {
            List<CimInstance> messages = new List<CimInstance>();
            if (string.IsNullOrWhiteSpace(name))
                Message(messages, Stop, InvalidValue, "The team name cannot be empty.");
            else if (name.Length > 48 || name.IndexOfAny(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) >= 0)
                Message(messages, Stop, InvalidValue, "The team name must be at most 48 characters and cannot contain \\ / : * ? \" < > |.");
            else if (Instances("IANet_TeamOfAdapters").Any(t => t != renamed && string.Equals((string)Value(t, "Team"), name.Trim(), StringComparison.OrdinalIgnoreCase)))
                Message(messages, Stop, InvalidValue, "A team named " + name.Trim() + " already exists.");
            return messages;
        }

        /// <summary>
        /// Checks a set of adapters for a team: at least one, at most eight, each able to team and
        /// supporting the mode, and none in another team unless it may be leaving it; disabled
        /// adapters and adapters with VLANs are reported.
        /// </summary>
        private List<CimInstance> ValidateMembers(List<CimInstance> adapters, string mode, CimInstance team, uint vlanCode, bool mayLeaveOtherTeam = false)
        {
            List<CimInstance> messages = new List<CimInstance>();
            if (adapters.Count == 0)
                Message(messages, Stop, InvalidValue, "A team needs at least one adapter.");
            else if (adapters.Count > MaxTeamMembers)
                Message(messages, Stop, InvalidValue, "A team can have no more than " + MaxTeamMembers + " adapters.");
            foreach (CimInstance adapter in adapters)
            {
                CimInstance current = TeamOf(adapter);
                if (!((ushort[])Value(adapter, "Capabilities")).Contains((ushort)TeamingCapability))
                    Message(messages, Stop, InvalidValue, DisplayName(adapter) + " does not support teaming.");
                else if (current != null && current != team && !mayLeaveOtherTeam)
                    Message(messages, Stop, InvalidValue, DisplayName(adapter) + " is already a member of " + Value(current, "Team") + ".");
                else if (mode != null && !((uint[])Value(adapter, "SupportedTeamModes")).Contains((uint)ModeNumber(mode)))
                    Message(messages, Stop, InvalidValue, DisplayName(adapter) + " does not support the team mode " + mode + ".");
                if (Convert.ToUInt32(Value(adapter, "DeviceStatus")) == 0)
                    Message(messages, Information, NoProtocolsOnDisabledAdapter, DisplayName(adapter) + " is disabled; it has no protocols bound until it is enabled.");
                if (current == null && VlansOf((string)Value(adapter, "DeviceID")).Any() && vlanCode != 0)
                    Message(messages, Question, vlanCode, DisplayName(adapter) + " has VLANs. They will be moved to the team.\n\nDo you want to keep these VLANs?", YesNo);
            }
            return messages;
        }

        private List<CimInstance> ValidateNewMembers(List<CimInstance> adapters, string mode)
        {
            List<CimInstance> messages = ValidateMembers(adapters, mode, null, VlansPresent);
            if (mode != null && adapters.Any(a => VlansOf((string)Value(a, "DeviceID")).Any()))
                Message(messages, Information, VlansPresentTeamCreation, "VLANs on the new team's adapters are moved to the team.");
            return messages;
        }

        private CimMethodResult CreateTeam(List<CimInstance> adapters, string mode, string name)
        {
            ThrowOnStop(ValidateTeamName(name));
            ThrowOnStop(ValidateMembers(adapters, mode, null, 0));
            CimInstance team = new CimInstance(Class("IANet_TeamOfAdapters"));
            string id = "{TEAM-" + (++m_nextId).ToString("D4") + "}";
            Set(team, "Name", id);
            Set(team, "Caption", name.Trim());
            Set(team, "TeamMode", mode);
            Set(team, "DriverVersion", "2.1.4.0");
            Set(team, "TeamMacAddress", Value(adapters[0], "PermanentAddress"));
            m_instances.Add(team);
            TeamRenamed(team);
            TeamModeChanged(team);

            CimInstance logical = new CimInstance(Class("IANet_LogicalEthernetAdapter"));
            Set(logical, "DeviceID", id);
            Set(logical, "Name", name.Trim());
            Set(logical, "DeviceStatus", 1u);
            m_instances.Add(logical);
            CimInstance service = new CimInstance(Class("IANet_802dot1QVLANService"));
            Set(service, "Name", "VLAN Service " + id);
            m_instances.Add(service);
            CimInstance link = new CimInstance(Class("IANet_VLANServiceOfDevice"));
            Set(link, "Antecedent", Reference(logical));
            Set(link, "Dependent", Reference(service));
            m_instances.Add(link);
            AddSettings("IANet_TeamSetting", id);

            foreach (CimInstance adapter in adapters)
            {
                CimInstance member = new CimInstance(Class("IANet_TeamedMemberAdapter"));
                Set(member, "GroupComponent", Reference(team));
                Set(member, "PartComponent", Reference(adapter));
                m_instances.Add(member);
                OnCreated(member);
            }
            return Result(null, OutParameter("TeamPath", Reference(team), CimType.Reference));
        }

        private CimMethodResult InvokeTeam(CimInstance team, string name, CimMethodParametersCollection parameters)
        {
            string mode = (string)Value(team, "TeamMode");
            switch (name)
            {
                case "validateaddadaptersex":
                case "validateaddadapters":
                    // The Ex form names the adapters to add, which may be moving from another team;
                    // the other names the team's whole new member set.
                    bool adding = name == "validateaddadaptersex";
                    List<CimInstance> adapters = References(In(parameters, "Adapters")).ToList();
                    if (adding) adapters = MemberAdapters(team).Union(adapters).ToList();
                    string newMode = adding ? (string)In(parameters, "TeamMode") : TeamModeNames[Convert.ToInt32(In(parameters, "TeamingMode"))];
                    List<CimInstance> messages = ValidateMembers(adapters, newMode, team, VlansAssignedToAdapter, adding);
                    if (VlansOf((string)Value(team, "Name")).Any())
                        Message(messages, Information, VlansMoving, "The team's VLANs lose connectivity momentarily while its members change.");
                    return Result(messages);
                case "validateremoveteam":
                    return Result(new List<CimInstance>());
                case "validateteammodeex":
                    return Result(ValidateMembers(MemberAdapters(team), (string)In(parameters, "TeamMode"), team, 0));
                case "validateandsetadapterpriority":
                    CimInstance primary = In(parameters, "PrimaryAdapter") == null ? null : Get((CimInstance)In(parameters, "PrimaryAdapter"));
                    CimInstance secondary = In(parameters, "SecondaryAdapter") == null ? null : Get((CimInstance)In(parameters, "SecondaryAdapter"));
                    messages = new List<CimInstance>();
                    if (ModeNumber(mode) == 2 || ModeNumber(mode) == 4)
                        Message(messages, Stop, InvalidValue, "Adapter priorities are not used in the team mode " + mode + ".");
                    else if ((primary != null && TeamOf(primary) != team) || (secondary != null && TeamOf(secondary) != team))
                        Message(messages, Stop, InvalidValue, "Only members of the team can have a priority.");
                    else if (primary != null && primary == secondary)
                        Message(messages, Stop, InvalidValue, "The primary and the secondary adapter must be different.");
                    if (!Stops(messages) && Convert.ToUInt32(In(parameters, "SetValuesOnNoError")) != 0)
                    {
                        SetPriority(team, primary, 1u);
                        SetPriority(team, secondary, 2u);
                    }
                    return Result(messages);
                case "validateremovepriority":
                    messages = new List<CimInstance>();
                    CimInstance balancing = Instances("IANet_TeamSetting").FirstOrDefault(s => "ReceiveLoadBalancing".Equals(Value(s, "RegistryKeyword")) && Equals(Value(s, "ParentId"), Value(team, "Name")));
                    if ((bool)In(parameters, "RemovePrimary") && balancing != null && (long)Value(balancing, "RegistryValue") == 1)
                        Message(messages, Stop, InvalidValue, "Receive Load Balancing is enabled and needs a primary adapter.");
                    return Result(messages);
            }
            throw new CimException("Not supported: IANet_TeamOfAdapters." + name);
        }

        /// <summary>Gives one member a priority (1 primary, 2 secondary), taking it from any other member.</summary>
        private void SetPriority(CimInstance team, CimInstance adapter, uint function)
        {
            if (adapter == null) return;
            foreach (CimInstance member in Members(team))
            {
                if (Refers(Value(member, "PartComponent"), adapter))
                    Set(member, "AdapterFunction", function);
                else if (Convert.ToUInt32(Value(member, "AdapterFunction")) == function)
                    Set(member, "AdapterFunction", 0u);
            }
            TeamMembersChanged(team);
        }

        /// <summary>The team's member list, count and priorities follow its member associations.</summary>
        private void TeamMembersChanged(CimInstance team)
        {
            List<CimInstance> members = Members(team).ToList();
            List<CimInstance> adapters = members.Select(AdapterOf).ToList();
            Set(team, "TeamMembers", adapters.Select(DisplayName).ToArray());
            Set(team, "AdapterCount", (uint)adapters.Count);
            foreach (string role in new[] { "PrimaryAdapter", "SecondaryAdapter" })
            {
                uint function = role == "PrimaryAdapter" ? 1u : 2u;
                int index = members.FindIndex(m => Convert.ToUInt32(Value(m, "AdapterFunction")) == function);
                Set(team, role, index < 0 ? "NotSet" : DisplayName(adapters[index]));
            }
        }

        private void TeamRenamed(CimInstance team)
        {
            string name = (string)Value(team, "Caption");
            Set(team, "Team", name);
            Set(team, "TeamName", name);
            CimInstance logical = Instances("IANet_LogicalEthernetAdapter").FirstOrDefault(l => Equals(Value(l, "DeviceID"), Value(team, "Name")));
            if (logical != null) Set(logical, "Name", name);
        }

        private void TeamModeChanged(CimInstance team)
        {
            Set(team, "TeamingMode", (uint)ModeNumber((string)Value(team, "TeamMode")));
        }

        private void RemoveTeam(CimInstance team)
        {
            string id = (string)Value(team, "Name");
            foreach (CimInstance member in Members(team))
            {
                m_instances.Remove(member);
                MemberLeft(member);
            }
            foreach (CimInstance logical in Instances("IANet_LogicalEthernetAdapter").Where(l => id.Equals(Value(l, "DeviceID"))).ToList())
            {
                foreach (CimInstance link in Links(logical, "IANet_VLANServiceOfDevice").ToList())
                {
                    m_instances.Remove(link);
                    m_instances.Remove(Find((CimInstance)Value(link, "Dependent")));
                }
                m_instances.Remove(logical);
            }
            m_instances.RemoveAll(i => (i.CimClass.IsA("IANet_TeamSetting") || i.CimClass.IsA("IANet_VLAN")) && id.Equals(Value(i, "ParentId")));
            m_instances.Remove(team);
        }

        private void MemberLeft(CimInstance member)
        {
            CimInstance adapter = Find((CimInstance)Value(member, "PartComponent"));
            if (adapter != null) Set(adapter, "ExtendedStatus", (ulong)Value(adapter, "ExtendedStatus") & ~1ul);
        }

        #endregion

        #region VLANs

        private string VlanParent(CimInstance service)
        {
            CimInstance link = Links(service, "IANet_VLANServiceOfDevice").First();
            CimInstance device = Find((CimInstance)Value(link, "Antecedent"));
            return (string)Value(device, "DeviceID");
        }

        /// <summary>"5", "0" or a list of numbers and ranges such as "2,5-7"; null when not valid.</summary>
        private static List<long> VlanNumbers(string text)
        {
            List<long> numbers = new List<long>();
            foreach (string part in (text ?? "").Split(','))
            {
                Match range = Regex.Match(part.Trim(), @"^(\d{1,5})(?:-(\d{1,5}))?$");
                if (!range.Success) return null;
                long first = long.Parse(range.Groups[1].Value), last = range.Groups[2].Success ? long.Parse(range.Groups[2].Value) : first;
                if (last < first || last - first > 4094) return null;
                for (long n = first; n <= last; n++) numbers.Add(n);
            }
            return numbers;
        }

        private List<CimInstance> ValidateVlans(string parentId, List<long> numbers, string name, CimInstance modified = null)
        {
            List<CimInstance> messages = new List<CimInstance>();
            long used = -1;
            if (numbers == null || numbers.Count == 0)
                Message(messages, Stop, InvalidValue, "Enter a VLAN ID, a list such as 2,5 or a range such as 5-7.");
            else if (numbers.Any(n => n < 0 || n > 4094))
                Message(messages, Stop, InvalidValue, "A VLAN ID must be between 0 and 4094.");
            else if (numbers.Distinct().Count() != numbers.Count || (used = numbers.Where(n => VlansOf(parentId).Any(v => v != modified && Convert.ToInt64(Value(v, "VLANNumber")) == n)).DefaultIfEmpty(-1).First()) >= 0)
                Message(messages, Stop, InvalidValue, "VLAN ID " + (used >= 0 ? used : numbers.GroupBy(n => n).First(g => g.Count() > 1).Key) + " is already in use.");
            else if (string.IsNullOrWhiteSpace(name))
                Message(messages, Stop, InvalidValue, "Enter a name for the VLAN.");
            return messages;
        }

        private CimInstance CreateVlan(string parentId, long number, string name)
        {
            CimInstance vlan = new CimInstance(Class("IANet_VLAN"));
            Set(vlan, "Name", "{VLAN-" + (++m_nextId).ToString("D4") + "}");
            Set(vlan, "ParentId", parentId);
            Set(vlan, "VLANNumber", number);
            Set(vlan, "VLANID", number);
            Set(vlan, "VLANName", name);
            Set(vlan, "DeviceStatus", 1u);
            Set(vlan, "DeviceStatusString", "Enabled");
            m_instances.Add(vlan);
            return vlan;
        }

        private CimMethodResult InvokeVlan(CimInstance target, string name, CimMethodParametersCollection parameters)
        {
            switch (name)
            {
                case "validatecreatevlan":
                    return Result(ValidateVlans(VlanParent(target), VlanNumbers((string)In(parameters, "VLANNumbers")), (string)In(parameters, "Name")));
                case "createvlan":
                    long number = Convert.ToInt64(In(parameters, "VLANNumber"));
                    ThrowOnStop(ValidateVlans(VlanParent(target), new List<long> { number }, (string)In(parameters, "Name")));
                    return Result(null, OutParameter("VLANpath", Reference(CreateVlan(VlanParent(target), number, (string)In(parameters, "Name"))), CimType.Reference));
                case "createmultiplevlans":
                    List<long> numbers = VlanNumbers((string)In(parameters, "VLANNumbers"));
                    ThrowOnStop(ValidateVlans(VlanParent(target), numbers, "AutoGenerateVlanNames"));
                    CimInstance[] created = numbers.Select(n => Reference(CreateVlan(VlanParent(target), n, (string)In(parameters, "Name") ?? "VLAN" + n))).ToArray();
                    return Result(null, OutParameter("VLANpath", created, CimType.ReferenceArray));
                case "validateupdate":
                    return Result(ValidateVlans((string)Value(target, "ParentId"), new List<long> { Convert.ToInt64(In(parameters, "VLANNumber")) }, (string)In(parameters, "VLANName"), target));
                case "validateremovalofvlans":
                    return Result(new List<CimInstance>());
            }
            throw new CimException("Not supported: " + target.CimSystemProperties.ClassName + "." + name);
        }

        #endregion

        #region Side effects of create, modify and delete

        private void OnCreated(CimInstance stored)
        {
            if (!stored.CimClass.IsA("IANet_TeamedMemberAdapter")) return;
            CimInstance team = Get((CimInstance)Value(stored, "GroupComponent"));
            CimInstance adapter = Get((CimInstance)Value(stored, "PartComponent"));
            CimInstance current = TeamOf(adapter);
            if (current != team)
            {
                m_instances.Remove(stored);
                throw new CimException(DisplayName(adapter) + " is already a member of " + Value(current, "Team") + ".");
            }
            Set(stored, "AdapterFunction", 0u);
            Set(stored, "AdapterStatusString", Value(adapter, "AdapterStatusString"));
            Set(adapter, "ExtendedStatus", (ulong)Value(adapter, "ExtendedStatus") | 1ul);
            string teamId = (string)Value(team, "Name");
            foreach (CimInstance vlan in VlansOf((string)Value(adapter, "DeviceID")))
            {
                if (VlansOf(teamId).Any(v => Equals(Value(v, "VLANNumber"), Value(vlan, "VLANNumber"))))
                    m_instances.Remove(vlan);
                else
                    Set(vlan, "ParentId", teamId);
            }
            TeamMembersChanged(team);
        }

        private void OnModified(CimInstance before, CimInstance stored)
        {
            if ((stored.CimClass.IsA("IANet_AdapterSetting") || stored.CimClass.IsA("IANet_TeamSetting"))
                && Text(Value(before, "RegistryValue")) != Text(Value(stored, "RegistryValue")))
            {
                ThrowOnStop(ValidateSetting(stored, Value(stored, "RegistryValue")));
                SettingApplied(stored);
            }
            else if (stored.CimClass.IsA("IANet_TeamOfAdapters"))
            {
                if (!Equals(Value(before, "Caption"), Value(stored, "Caption")))
                {
                    ThrowOnStop(ValidateTeamName((string)Value(stored, "Caption"), stored));
                    TeamRenamed(stored);
                }
                else
                {
                    Set(stored, "Team", Value(before, "Team"));
                }
                TeamModeChanged(stored);
                TeamMembersChanged(stored);
            }
            else if (stored.CimClass.IsA("IANet_TeamedMemberAdapter"))
            {
                TeamMembersChanged(Get((CimInstance)Value(stored, "GroupComponent")));
            }
            else if (stored.CimClass.IsA("IANet_VLAN"))
            {
                ThrowOnStop(ValidateVlans((string)Value(stored, "ParentId"), new List<long> { Convert.ToInt64(Value(stored, "VLANNumber")) }, (string)Value(stored, "VLANName"), stored));
                Set(stored, "VLANID", Value(stored, "VLANNumber"));
            }
        }

        private void OnDeleted(CimInstance stored)
        {
            if (stored.CimClass.IsA("IANet_TeamedMemberAdapter"))
            {
                MemberLeft(stored);
                CimInstance team = Find((CimInstance)Value(stored, "GroupComponent"));
                if (team != null && Members(team).Any())
                    TeamMembersChanged(team);
                else if (team != null)
                    RemoveTeam(team);
            }
            else if (stored.CimClass.IsA("IANet_LogicalEthernetAdapter"))
            {
                CimInstance team = Instances("IANet_TeamOfAdapters").FirstOrDefault(t => Equals(Value(t, "Name"), Value(stored, "DeviceID")));
                if (team != null) RemoveTeam(team);
            }
            else if (stored.CimClass.IsA("IANet_TeamOfAdapters"))
            {
                m_instances.Add(stored);
                RemoveTeam(stored);
            }
        }

        #endregion
    }
}
