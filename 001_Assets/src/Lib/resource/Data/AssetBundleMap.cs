/*
 * Holds the bundle manifest read by XmlSerializer and builds a lookup keyed by both asset path and
 * resource path. InitMap must run after deserializing and before any lookup, because map is not
 * serialized and stays null until then.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace lib.resource.Data
{
    public class AssetBundleMap
    {
        public string resStyle;
        public int version;
        public List<AssetBundleItem> list;
        [XmlIgnore]
        public Dictionary<string, AssetBundleItem> map;

        public void InitMap()
        {
            map = new Dictionary<string, AssetBundleItem>();
            if (list == null) return;
            for (int i = 0; i < list.Count; i++)
            {
                AssetBundleItem item = list[i];
                if (item == null) continue;
                // The first item wins a key. A later item with a duplicate assetsPath is skipped
                // entirely, and a resPath that is already taken is not overwritten.
                if (!map.ContainsKey(item.assetsPath)) {
                    map.Add(item.assetsPath, item);
                    if (!string.IsNullOrEmpty(item.resPath) && !map.ContainsKey(item.resPath)) {
                        map.Add(item.resPath, item);
                    }
                }
            }
        }
        public string[] GetAllDependencies(string _resPath)
        {
            if (map.ContainsKey(_resPath))
            {
                return map[_resPath].dependencies;
            }
            return null;
        }
        public bool ContainsKey(string _resPath)
        {
            return map.ContainsKey(_resPath);
        }
        public AssetBundleItem GetAssetBundleItem(string _resPath)
        {
            if (map.ContainsKey(_resPath)) return map[_resPath];
            return null;
        }
    }
}
