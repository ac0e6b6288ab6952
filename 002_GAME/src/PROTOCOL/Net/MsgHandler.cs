using System;
using System.Collections.Generic;
using System.Reflection;

namespace GameMessage
{
	/// <summary>
	/// Runs a message by name: the public static method of that name (and argument count) in a class
	/// of namespace GameMessage.Private.
	/// </summary>
	public static class MsgHandler
	{
		private const string HANDLER_NAMESPACE = "GameMessage.Private";

		private static Dictionary<string, List<MethodInfo>> s_kHandlers = null;

		/// <summary>
		/// False when no handler has the name; otherwise the handler's bool result, or true.
		/// </summary>
		public static bool Handle(string name, params object[] args)
		{
			MethodInfo method = Find(name, args);
			if (method == null)
			{
				return false;
			}
			object result = method.Invoke(null, args);
			return (result is bool) ? (bool)result : true;
		}

		public static T HandleReturn<T>(string name, params object[] args)
		{
			MethodInfo method = Find(name, args);
			if (method == null)
			{
				return default(T);
			}
			return (T)method.Invoke(null, args);
		}

		private static MethodInfo Find(string name, object[] args)
		{
			if (s_kHandlers == null)
			{
				Dictionary<string, List<MethodInfo>> handlers = new Dictionary<string, List<MethodInfo>>();
				foreach (Type type in typeof(MsgHandler).Assembly.GetTypes())
				{
					if (type.Namespace != HANDLER_NAMESPACE)
					{
						continue;
					}
					foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
					{
						List<MethodInfo> list;
						if (!handlers.TryGetValue(method.Name, out list))
						{
							list = new List<MethodInfo>();
							handlers.Add(method.Name, list);
						}
						list.Add(method);
					}
				}
				s_kHandlers = handlers;
			}

			List<MethodInfo> candidates;
			if (s_kHandlers.TryGetValue(name, out candidates))
			{
				int count = (args == null) ? 0 : args.Length;
				foreach (MethodInfo method in candidates)
				{
					if (method.GetParameters().Length == count)
					{
						return method;
					}
				}
			}
			UnityEngine.Debug.LogWarning("MsgHandler: no handler for " + name);
			return null;
		}
	}
}
