/// <summary>
/// Preset text colours; FontStyleUtil.GetFontColor maps each to its Color. Null keeps the colour already on the Text.
/// </summary>
public enum FontColor
{
	Null = 0,
	白色,
	银白色,
	灰石色,
	黑色,
	粉红色,
	韩红,
	浅玫瑰色,
	土黄色,
	新粉红色,
	橘黄色,
}
