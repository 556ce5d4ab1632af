using System;

namespace Intel.PROSet.Control
{
    /// <summary>
    /// Capability codes an adapter reports in its Capabilities array.
    /// </summary>
    public enum NdisDriver
    {
        // The adapter can be configured by this utility and can join a team
        OIDMFG_ANS_CAPABILITY = 77,
        // The adapter answers the proprietary OIDs but is not configurable here
        OIDMFG_PROSET_CAPABILITY = 78,
        // The adapter can blink its LED indicators
        OIDMFG_LED_INDICATORS_CONFIG = 79,
    }

    /// <summary>
    /// Bits of a host message's MessageType.
    /// </summary>
    [Flags]
    public enum MessageBoxFlags : uint
    {
        // The question is answered Yes or No rather than OK or Cancel
        MessageYesNo = 0x4,
    }
}
