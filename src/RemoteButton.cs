/*
 * Lists the remote buttons, numbered from 0 for Home in declaration order, so reordering members
 * changes their integer values.
 */
namespace RokuRemote
{
    public enum RemoteButton
    {
        Home,
        Enter,
        Forward,
        Reverse,
        Play,
        Select,
        Left,
        Up,
        Right,
        Down,
        Back,
        Info,
        Backspace,
        Search,
        Replay,
        LaunchChannel,
        Power,
        VolumeUp,
        VolumeDown,
        VolumeMute,
        ChannelUp,
        ChannelDown
    }
}
