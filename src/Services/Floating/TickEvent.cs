/*
 * Declares a callback delegate type taking one long count of milliseconds until finish.
 */
namespace RokuRemote.Services.Floating
{
    public delegate void TickEvent(long millisUntilFinished);
}
