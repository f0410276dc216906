/*
 * AnalyticsImpl subclass with no overrides, so each tracking call stays empty.
 */
namespace Qualetro
{
    public sealed class FacebookImpl : AnalyticsImpl
    {
    }
}
