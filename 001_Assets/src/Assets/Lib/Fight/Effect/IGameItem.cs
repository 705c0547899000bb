namespace Assets.Lib.Fight.Effect
{
    /// <summary>
    /// 地图上的物品（如掉落物）
    /// </summary>
    public interface IGameItem
    {
    }
}
