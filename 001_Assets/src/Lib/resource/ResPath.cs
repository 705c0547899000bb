/*
 * Static path settings and helpers shared by the loaders. LoadFromResource switches the whole
 * system between Unity Resources and asset bundle loading. Resource names are prefixed with the
 * style folder "ResourceMagic/" or the default folder "ResourceNormal/", and the WWW helpers turn
 * an md5 file name into a URL for the cache, StreamingAssets or the CDN.
 */
using UnityEngine;

namespace lib.resource
{
    public class ResPath
    {
        /// <summary>
        /// When true, ResLoader uses its Resources path, LoadAssetsVersion skips the manifest, and
        /// IsExistsResource checks files under ResourcePath.
        /// </summary>
        public static bool LoadFromResource = true;
        public static string CDNPath =
                "http://203.0.113.10/standalonewindows/ResourceFuture/StreamingAssets";
        public static string LocalPath = Application.temporaryCachePath;
        public static string StreamingPath = Application.streamingAssetsPath;
        public static string DataPath = Application.dataPath;
        public static string ResourcePath = Application.dataPath + "/LocalResources";
        public static string ResourceFolder
        {
            get { return "ResourceMagic/"; }
        }
        public static string DefaultFolder = "ResourceNormal/";

        /// <summary>
        /// Example: GetLocalResourceDefaultPath("cfg/a.txt") gives "ResourceNormal/cfg/a.txt", and
        /// GetLocalResourcePath gives "ResourceMagic/cfg/a.txt".
        /// </summary>
        public static string GetLocalResourceDefaultPath(string _name)
        {
            return DefaultFolder + _name;
        }

        public static string GetLocalResourcePath(string _name)
        {
            return ResourceFolder + _name;
        }

        public static string GetWWWStreamingFullPath(string _url)
        {
            if (Application.isMobilePlatform)
            {
                return StreamingPath + "/" + _url;
            }

            return "file:///" + StreamingPath + "/" + _url;
        }

        public static string GetWWWCacheFullPath(string _url)
        {
            return "file:///" + LocalPath + "/" + _url;
        }

        public static string GetCDNFullPath(string _url)
        {
            return CDNPath + "/" + _url;
        }

    }
}
