/*
 * Static pool of reusable IPool objects, with one stack per type keyed by the type's full name.
 * GetObject pops a pooled instance or creates one, calling Reset either way; Recycle calls Clear
 * and pushes the object back.
 */
using System;
using System.Collections.Generic;
using WELDAREX.UI.Component.Data;

namespace Assets.Lib.Fight.Manager
{
	public class ObjectPool
	{
		private static Dictionary<string, Stack<IPool>> PoolMap = new Dictionary<string, Stack<IPool>>();

		public static T GetObject<T>() where T : IPool, new()
		{
			T _object;
			string key = typeof(T).FullName;
			if (!PoolMap.ContainsKey(key))
			{
				PoolMap.Add(key, new Stack<IPool>());
			}

			Stack<IPool> stack = PoolMap[key];
			if (stack.Count > 0)
			{
				_object = (T)stack.Pop();
			}
			else
			{
				_object = Activator.CreateInstance<T>();
			}

			_object.Reset();
			return _object;
		}

		public static void Recycle<T>(T _object) where T : IPool, new()
		{
			// The key comes from the generic T, not the runtime type, so an object lands in the
			// stack for the T it is recycled under.
			string key = typeof(T).FullName;
			_object.Clear();
			if (!PoolMap.ContainsKey(key))
			{
				PoolMap.Add(key, new Stack<IPool>());
			}

			Stack<IPool> stack = PoolMap[key];
			stack.Push(_object);
		}
	}
}
