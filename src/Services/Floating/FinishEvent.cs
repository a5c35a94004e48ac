/*
 * Declares a parameterless callback delegate type that returns nothing.
 */
namespace RokuRemote.Services.Floating
{
    public delegate void FinishEvent();
}
