/*
 * Holds the fixed config index and path that ResourceManager.GetResForConfig resolves without a
 * table lookup.
 */
namespace lib.resource
{
    public class LocalDefine
    {
        public const int RESOURCE_POS_CONFIG = 1;
        public const string RESOURCE_POS_CONFIG_POSITION = "cfg/ConfigIndexConfig";
    }
}
