/*
 * Two event-callback signatures: the event type alone, or the type plus a parameter.
 */
namespace Qualetro.EventBusSystem
{
	public delegate void OnEventWithParamWrapper(object type, object param);
	public delegate void OnEventWrapper(object type);
}
