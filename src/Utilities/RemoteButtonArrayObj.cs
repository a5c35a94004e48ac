using System.Collections.Generic;
using System.Linq;

namespace RokuRemote.Utilities
{
    /// <summary>
    /// One button that can be chosen as a notification action.
    /// </summary>
    class RemoteButtonArrayObj
    {
        public RemoteButton Button { get; }

        public RemoteButtonArrayObj(RemoteButton button)
        {
            Button = button;
        }

        /// <summary>
        /// The buttons' ToString names, which StringToRemoteButton turns back into buttons.
        /// </summary>
        public static List<string> NamesFromList(IEnumerable<RemoteButtonArrayObj> list)
        {
            return list.Select(o => o.Button.ToString()).ToList();
        }
    }
}
