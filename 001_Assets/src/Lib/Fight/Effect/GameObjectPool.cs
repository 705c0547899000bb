/*
 * Holds a static pool of prefab clones for each path. CheckResource or CheckBulletResource starts
 * one load per path; on success the prefab is stored as a hidden template, a stack is created, and
 * any queued requests are replayed. GetGameObject queues its callback until the template exists,
 * then pops a pooled instance or clones the template and calls back at once. Recycle stores up to
 * 200 instances per path and destroys any beyond that.
 */
using System;
using System.Collections.Generic;
using lib.callback;
using lib.resource;
using lib.singleton;
using UnityEngine;

namespace Lib.Fight.Effect
{
	public class GameObjectPool
	{
		static Dictionary<string, Stack<GameObject>> mPool = new Dictionary<string, Stack<GameObject>>();
		static Dictionary<string, GameObject> mResource = new Dictionary<string, GameObject>();
		/// <summary>
		/// Paths whose load has started; a path stays here even if its load returns null, so it is
		/// not requested again and its queued callbacks stay queued.
		/// </summary>
		static List<string> mHasCheckList = new List<string>();
		static Dictionary<string, List<Callback<string, GameObject>>> mCallbackDic = new Dictionary<string, List<Callback<string, GameObject>>>();

		public static void CheckResource( string _path )
		{
			if ( mHasCheckList.Contains( _path ) )
			{
				return;
			}
			if ( mResource.ContainsKey( _path ) )
			{
				return;
			}
			mHasCheckList.Add( _path );
			Singleton<ResourceManager>.instance.GetResourceForPrefab( _path , ( ResourceProxy _resourceProxy ) =>
			{
				GameObject _obj = _resourceProxy.GetGameObject();
				GetPrefabSuccess( _path , _obj );
			} );
		}
		public static void CheckBulletResource(string _path)
		{
			if (mHasCheckList.Contains(_path))
			{
				return;
			}
			if (mResource.ContainsKey(_path))
			{
				return;
			}
			mHasCheckList.Add(_path);
			Singleton<ResourceManager>.instance.LoadBulletPrefab(_path, (ResourceProxy _resourceProxy) =>
			{
				GameObject _obj = _resourceProxy.GetSrcGameObject();
				GetPrefabSuccess( _path , _obj );
			});
		}

		private static void GetPrefabSuccess( string _path , GameObject _obj )
		{
			if ( _obj == null )
			{
				return;
			}
			// The checklist lets only one load start per path, so this Add is reached once per
			// path.
			mResource.Add( _path , _obj );
			Game.HideGameObject( _obj );
			if ( !mPool.ContainsKey( _path ) )
			{
				mPool.Add( _path , new Stack<GameObject>() );
			}
			if ( mCallbackDic.ContainsKey( _path ) )
			{
				foreach ( Callback<string , GameObject> action in mCallbackDic[ _path ] )
				{
					// The template now exists, so each replayed request is answered at once
					// instead of queuing again; the list is removed afterwards.
					GetGameObject( _path , action );
				}
				mCallbackDic.Remove( _path );
			}
		}

		public static void GetGameObject( string _path , Callback<string , GameObject> _callback )
		{
			// This method does not start a load; the request waits until a Check method has loaded
			// the path.
			if ( !mResource.ContainsKey( _path ) )
			{
				if ( _callback != null )
				{
					AddCallback( _path , _callback );
				}
				return;
			}

			if ( !mPool.ContainsKey( _path ) )
			{
				return;
			}
			Stack<GameObject> stack = mPool[ _path ];
			GameObject result = null;
			if ( stack.Count > 0 )
			{
				result = stack.Pop();
			}
			// A popped entry that compares equal to null, such as a destroyed object, is replaced
			// by a new clone.
			if ( result == null )
			{
				result = GameObject.Instantiate( mResource[ _path ] ) as GameObject;
			}
			if ( _callback != null )
			{
				_callback( _path , result );
			}
		}

		private static void AddCallback( string _path , Callback<string , GameObject> _callback )
		{
			if ( !mCallbackDic.ContainsKey( _path ) )
			{
				mCallbackDic.Add( _path , new List<Callback<string , GameObject>>() );
			}
			mCallbackDic[ _path ].Add( _callback );
		}

		public static void Recycle( string _path , GameObject _gameObject )
		{
			// For an unknown path the object is left as it is, neither hidden nor destroyed.
			if ( !mPool.ContainsKey( _path ) )
			{
				return;
			}
			Stack<GameObject> stack = mPool[ _path ];
			if ( stack.Count < 200 )
			{
				stack.Push( _gameObject );
				Game.HideGameObject( _gameObject );
			}
			else
			{
				GameObject.Destroy( _gameObject );
			}
		}
	}
}
