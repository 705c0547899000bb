/*
 * Plain fields describing one asset bundle: name, paths, md5, size and the dependencies array.
 */
using UnityEngine;

namespace lib.resource.Data
{
    public class AssetBundleItem
    {

        public string name;
        public string assetsPath;
        public string resPath;
        public string md5;
        public int size;
        public string[] dependencies;
    }
}
