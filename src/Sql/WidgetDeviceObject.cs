using RokuRemote.Roku.Client;
using SQLite;

namespace RokuRemote.Sql
{
    /// <summary>
    /// Links one home-screen widget to the device its buttons control.
    /// </summary>
    class WidgetDeviceObject
    {
        [PrimaryKey]
        public int WidgetId { get; set; }

        public string Endpoint { get; set; }

        public string NickName { get; set; }

        /// <summary>
        /// A remote for the linked endpoint; commands only need the endpoint.
        /// </summary>
        public Roku.RokuRemote GetRemote()
        {
            return new Roku.RokuRemote(new RokuDevice
            {
                Endpoint = Endpoint,
                NickName = NickName
            });
        }
    }
}
