/*
 * Groups adapter, port, CPU and packet-count fields, all typed object, with no logic.
 */
using System;

namespace Intel.PowerShell.Network
{
    public class VirtualizationStats
    {
        public object AdapterName;
        public object Type;
        public object VportID;
        public object CPUID;
        public object RxPackets;
        public object TxPackets;
    }
}
