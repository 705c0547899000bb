/*
 * Builds the file paths used by the loaders from a base path and a language folder, and can tag a
 * path with a per-file version number held in dicVersion. Init must run first; until then
 * _completePath is empty and GetNoVersionUrl returns its argument unchanged.
 */
using System;
using System.Collections.Generic;
namespace LoaderLib.Loader
{
	//文件版本管理器
	public class VerMgr
	{
		private IDictionary<string, int> dicVersion;
		private string _language = "";
		private string _basePath = "";
		private string _completePath = "";
		public VerMgr()
		{
			this.dicVersion = new Dictionary<string, int>();
		}
		/// <summary>
		/// 初始化路径信息
		/// </summary>
		/// <param name="basePath"></param>
		/// <param name="language"></param>
		internal void Init(string basePath, string language)
		{
			// Empty arguments leave the previous values in place.
			if (basePath == null || basePath.Length <= 0)
			{
				return;
			}
			if (language == null || language.Length <= 0)
			{
				return;
			}
			this._language = language;
			this._basePath = basePath.Replace('\\', '/');
			string text = string.Empty;
			// Example: basePath "C:\res" becomes "C:/res", whose last "/" is not the final
			// character, so a separator is added and language "cn" gives "C:/res/cn/"; "C:/res/"
			// gives the same result without the extra slash.
			int num = this._basePath.LastIndexOf("/");
			if (num != this._basePath.Length - 1)
			{
				text = "/";
			}
			this._completePath = string.Concat(new string[]
			{
				this._basePath,
				text,
				this._language,
				"/"
			});
		}
		/// <summary>
		/// 获取单个文件的版本信息
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		internal int GetVersion(string url)
		{
			if (url == null || url.Length <= 0)
			{
				return 0;
			}
			if (!this.dicVersion.ContainsKey(url))
			{
				// A url with no recorded version gets 0.
				return 0;
			}
			return this.dicVersion[url];
		}
		/// <summary>
		/// 获取无版本控制的URL
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		internal string GetNoVersionUrl(string url)
		{
			if (url == null || url.Length <= 0)
			{
				return string.Empty;
			}
			return this._completePath + url;
		}
		/// <summary>
		/// 获取有版本号的URL
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		internal string GetVersionUrl(string url)
		{
			if (url == null || url.Length <= 0)
			{
				return string.Empty;
			}
			int version = this.GetVersion(url);
			// An existing query string gets "&v=", otherwise "?v=" starts one: "a.ab" gives
			// "C:/res/cn/a.ab?v=0" when no version is recorded.
			if (url.IndexOf("?") != -1)
			{
				return this._completePath + url + "&v=" + version;
			}
			return string.Concat(new object[]
			{
				this._completePath,
				url,
				"?v=",
				version
			});
		}
		/// <summary>
		/// 获取资源加载的本地URL--对应WEB上的site/lang/文件URL
		/// </summary>
		/// <param name="url">url</param>
		/// <returns></returns>
		internal string GetResLocalLoadUrl(string url)
		{
			if (url == null || url.Length <= 0)
			{
				return string.Empty;
			}
			// ResMgr passes this result to Resources.Load, so it is relative and leaves out the
			// base path.
			return this._language + "/" + url;
		}
		internal void Dispose()
		{
			this._language = null;
			this._basePath = null;
			this._completePath = null;
			this.dicVersion.Clear();
			this.dicVersion = null;
		}
	}
}
