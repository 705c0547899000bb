namespace NetworkModule
{
    /// <summary>
    /// 物品大类（ItemConfig.item_type1）：WEAPON 是可以穿戴的装扮，装备槽是 item_type2。
    /// </summary>
    enum CanvasType
    {
        WEAPON = 1,
    }
}
