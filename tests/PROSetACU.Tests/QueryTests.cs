/*
 * Exercises the WMI query object directly, without the form: listing adapters and their settings,
 * writing one setting back, building WQL where clauses and reading validation results. Adapter
 * fetches a present adapter by name. Setting picks one setting by keyword and changes its
 * RegistryValue only in memory, and the tests then hand that instance to SetObject or to
 * validation.
 */
using System.Linq;
using Intel.PowerShell.Network;
using Microsoft.Management.Infrastructure;
using Xunit;

namespace PROSetACU.Tests
{
    public class QueryTests
    {
        /// <summary>
        /// xUnit builds a new instance of the test class for each test, so no query object is
        /// shared between tests.
        /// </summary>
        private readonly IntelNetWMIQuery m_query = new IntelNetWMIQuery();

        private CimInstance Adapter(string name)
        {
            object error = null;
            // On a miss the unmatched name goes into error, as the first test shows; here it is
            // dropped, so a wrong name surfaces as a null adapter in the next call.
            return m_query.GetAdapterObject(true, ref error, name);
        }

        private CimInstance Setting(CimInstance adapter, string keyword, object value)
        {
            // Single fails the test unless exactly one setting has the keyword, and the new value
            // stays on this local instance until SetObject or validation uses it.
            CimInstance setting = m_query.GetAdapterSettings(adapter, keyword).Single();
            setting.CimInstanceProperties["RegistryValue"].Value = value;
            return setting;
        }

        [Fact]
        public void PresentAdaptersLeaveOutTheOneThatIsNotPresent()
        {
            // The class query finds four adapters but only three are present, so the fourth is
            // missing from GetPresentAdapters.
            Assert.Equal(4, m_query.WQLSelectQuery("IANet_PhysicalEthernetAdapter").Length);
            Assert.Equal(new[] { "Ethernet Adapter 1", "Ethernet Adapter 2", "Ethernet Adapter 3" },
                         m_query.GetPresentAdapters(null, null).Select(a => (string)Harness.Value(a, "Name")));
            // A name that matches no present adapter comes back as the error object.
            object error = null;
            Assert.Null(m_query.GetAdapterObject(false, ref error, "Ethernet Adapter 4"));
            Assert.Equal("Ethernet Adapter 4", error);
        }

        [Fact]
        public void AdapterSettingsAreEveryVisibleSettingOfEachKind()
        {
            CimInstance[] settings = m_query.GetAdapterSettings(Adapter("Ethernet Adapter 1"));
            // The full list leaves out the LowPowerState setting but still holds all four setting
            // classes.
            Assert.DoesNotContain(settings, s => (string)Harness.Value(s, "RegistryKeyword") == "LowPowerState");
            Assert.Equal(new[] { "IANet_AdapterSettingEnum", "IANet_AdapterSettingInt", "IANet_AdapterSettingMultiString", "IANet_AdapterSettingString" },
                         settings.Select(s => s.CimSystemProperties.ClassName).Distinct().OrderBy(n => n));
            Assert.Equal("Jumbo Packet", (string)Harness.Value(m_query.GetAdapterSettings(Adapter("Ethernet Adapter 1"), null, "Jumbo Packet").Single(), "DisplayName"));
        }

        [Fact]
        public void UpdatedObjectSeesAChangeMadeWithSetObject()
        {
            CimInstance setting = Setting(Adapter("Ethernet Adapter 2"), "*FlowControl", 0L);
            m_query.SetObject(setting);
            CimInstance updated = m_query.GetUpdatedObject(setting);
            Assert.Equal(0L, Harness.Value(updated, "RegistryValue"));
            Assert.Equal(0L, Harness.Value(updated, "CurrentValue"));
            // Adapter 1 still reads 3 for the same keyword, so the write reached only adapter 2.
            Assert.Equal(3L, Harness.Value(m_query.GetAdapterSettings(Adapter("Ethernet Adapter 1"), "*FlowControl").Single(), "RegistryValue"));
        }

        [Fact]
        public void LikeValuesTakeWqlWildcards()
        {
            string[] values = { "Ethernet*?" };
            // Worked: in "Ethernet*?" the * becomes % and the ? becomes _, giving "Ethernet%_"
            // followed by a space; the next line shows the array passed in is rewritten in place.
            Assert.Equal("Name like 'Ethernet%_' ", m_query.WQLWhereFormat(new[] { "Name" }, values, new[] { "like" }, null));
            Assert.Equal("Ethernet%_", values[0]);
            // The lower-case pattern still finds the three present adapters, so matching here
            // ignores case.
            Assert.Equal(3, m_query.GetAdapterObjects(false, new System.Collections.Generic.List<object>(), new[] { "ethernet*" }).Count);
            Assert.Equal("Ethernet Adapter 2", (string)Harness.Value(m_query.GetAdapterObjects(false, null, new[] { "*Adapter ?" }).ElementAt(1), "Name"));
        }

        [Fact]
        public void MessageHelpersSortTheHostsMessagesByAction()
        {
            CimInstance adapter = Adapter("Ethernet Adapter 1");
            // 81 is not a multiple of 8 (80 and 88 are), so validation returns a stop message and
            // no question.
            CimMethodResult stop = m_query.ValidateAdapterSetting(Setting(adapter, "*ReceiveBuffers", 81L), false, true);
            Assert.Contains("in steps of 8", (string)Harness.Value(CommonCode.GetStopMessage(stop), "MessageText"));
            Assert.Empty(CommonCode.GetQuestionMessages(stop));

            CimMethodResult question = m_query.ValidateAdapterSetting(Setting(adapter, "*JumboPacket", 9014L), false, true);
            Assert.Null(CommonCode.GetStopMessage(question));
            // The jumbo value passes without a stop but raises exactly one question, identified by
            // its error code.
            Assert.Equal(872415240u, Harness.Value(CommonCode.GetQuestionMessages(question).Single(), "ErrorCode"));
            Assert.Empty(CommonCode.GetInformativeMessages(question));

            CimMethodResult information = m_query.ValidateAdapterSetting(Setting(adapter, "DCB", 1L), false, true);
            Assert.Single(CommonCode.GetInformativeMessages(information));
            Assert.Null(CommonCode.GetStopMessage(m_query.ValidateAdapterSetting(Setting(adapter, "DCB", 0L), false, true)));
        }
    }
}
