/*
 * Adds no overrides to AnalyticsImpl, so every tracking method keeps the empty base body.
 */
namespace Qualetro
{
    public sealed class UnityImpl : AnalyticsImpl
    {
    }
}
