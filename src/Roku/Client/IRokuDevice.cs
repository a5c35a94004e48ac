/*
 * Read-only view of one device: its identity, endpoint, app lists and whether it is the main
 * device.
 */
using System.Collections.Generic;

namespace RokuRemote.Roku.Client
{
    public interface IRokuDevice
    {
        string ModelName { get; }
        string SerialNumber { get; }
        string Endpoint { get; }
        List<RokuApp> Apps { get; }
        List<string> SavedApps { get; }
        bool IsMain { get; }
    }
}
