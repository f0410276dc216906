global using EventBusSystem = Qualetro.EventBusSystem;
/*
 * Typed event bus: Subscribe registers a handler for one event enum, with or without the
 * parameter, and Dispatch calls every handler of that enum in subscription order through the
 * wrappers in EventBus.cs.
 */
using System;
using System.Collections.Generic;

namespace Qualetro.EventBusSystem
{
	public static class EventBus
	{
		private static Dictionary<Type, List<OnEventWithParamWrapper>> handlers = new Dictionary<Type, List<OnEventWithParamWrapper>>();

		// Handlers last for one scene: a scene load drops them, and the new scene's objects subscribe
		// again from their Init, as GameManager does for the FlurryControl that the splash started.
		static EventBus()
		{
			UnityEngine.SceneManagement.SceneManager.sceneLoaded += (_scene, _mode) => handlers.Clear();
		}

		public static void Subscribe<T>(Action<T> _handler)
		{
			OnEventWrapper wrapper = (object _type) => _handler((T)_type);
			GetHandlers(typeof(T)).Add((object _type, object _param) => wrapper(_type));
		}

		public static void Subscribe<T>(Action<T, object> _handler)
		{
			GetHandlers(typeof(T)).Add((object _type, object _param) => _handler((T)_type, _param));
		}

		public static void Dispatch<T>(T _type)
		{
			Dispatch<T>(_type, null);
		}

		public static void Dispatch<T>(T _type, object _param)
		{
			foreach (OnEventWithParamWrapper handler in GetHandlers(typeof(T)).ToArray())
			{
				handler(_type, _param);
			}
		}

		private static List<OnEventWithParamWrapper> GetHandlers(Type _type)
		{
			if (!handlers.ContainsKey(_type))
			{
				handlers.Add(_type, new List<OnEventWithParamWrapper>());
			}
			return handlers[_type];
		}
	}
}
