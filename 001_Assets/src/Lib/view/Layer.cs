/*
 * Implicit values run from Map = 0 to UI = 7; inserting a member renumbers the rest.
 */
namespace lib.view{
    /**
     * 层级，由下到上（Driver 初始化时注册各层的容器）
     */
    public enum Layer{
        Map,
        MapItem,
        ItemUnderPlayer,
        ItemOnPlayer,
        MapItemOn,
        UIOnPlayer,
        Container3D,
        UI
    }
}
