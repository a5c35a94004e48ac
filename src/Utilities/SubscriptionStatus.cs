/*
 * Three subscription states, with Unknown as the zero default value.
 */
namespace RokuRemote.Utilities
{
    enum SubscriptionStatus
    {
        Unknown,
        Active,
        Inactive
    }
}
