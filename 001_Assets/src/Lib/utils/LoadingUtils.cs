/*
 * Adds up the recorded sizes of an asset bundle and its transitive dependencies, passing one list
 * through the recursion so each bundle is counted once.
 */
using System;
using System.Collections.Generic;
using lib.singleton;
using lib.resource;

using lib.resource.Data;


namespace lib.utils
{
	public class LoadingUtils
	{
		public static int GetAssetBundleSize(string _url, List<string> _allDependencies = null)
		{
			AssetBundleItem temp = Singleton<ResourceManager>.instance.GetAssetBundleItem(_url);

			if (temp == null)
			{
				// An unknown bundle counts as size 100.
				return 100;
			}
			string[] dependcies = temp.dependencies;

			int size = 0;
			size += temp.size;

			//检测是否是第一次加载
			if (_allDependencies == null)
			{
				//是第一次加载,生成所有依赖资源列表
				_allDependencies = new List<string>();
				// E.g. A depends on B and C, and B depends on C: the list starts as A, B, C, so
				// B's walk skips C and the total is A+B+C.
				_allDependencies.Add(_url);
				_allDependencies.AddRange(dependcies);

				for (int i = 0; i < dependcies.Length; ++i)
				{
					size += GetAssetBundleSize(dependcies[i], _allDependencies);
				}

			}
			else
			{
				//不是第一次加载
				for (int i = 0; i < dependcies.Length; ++i)
				{
					if (!_allDependencies.Contains(dependcies[i]))
					{
						_allDependencies.Add(dependcies[i]);
						size += GetAssetBundleSize(dependcies[i], _allDependencies);
					}
				}
			}

			return size;

		}
	}
}
