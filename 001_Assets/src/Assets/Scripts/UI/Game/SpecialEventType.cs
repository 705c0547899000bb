/// <summary>
/// Match events announced with a flashing picture on the HUD (GameDataManager.ShowSpecialEvent).
/// </summary>
public enum SpecialEventType
{
    Meat,
    Pumpkin,
    CrownBoss
}
