namespace Intel.PROSet.CommonInterface
{
    /// <summary>
    /// Error codes of host messages that callers look for by name.
    /// </summary>
    public enum IPROSCOMMON_MESSAGES : uint
    {
        WARNING_VLANS_PRESENT = 822083600,
        INF_NO_PROTOCOLS_PRESENT_ON_DISABLED_ADPTR = 822083602,
        WARNING_VLANS_PRESENT_TEAMING_CREATION = 822083603,
    }
}
