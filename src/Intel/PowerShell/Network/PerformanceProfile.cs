namespace Intel.PowerShell.Network
{
    /// <summary>
    /// Profile names a caller can filter settings by; the value is the query context.
    /// </summary>
    public enum perfProfileFilter
    {
        StandardServer = 1,
        WebServer = 2,
        StorageServer = 3,
        VirtualizationServer = 4,
        LowLatency = 5,
        StorageVirtualizationServer = 6,
    }

    /// <summary>
    /// Values of the PerformanceProfile setting.
    /// </summary>
    public enum ePERFORMANCE_PROFILE : uint
    {
        PROFILE_STD_SERVER = 2,
        PROFILE_WEB_SERVER = 3,
        PROFILE_STORAGE = 4,
        PROFILE_HYPERV = 5,
        PROFILE_LOWLATENCY = 6,
        PROFILE_STORAGE_VIRTUALIZATION = 7,
    }
}
