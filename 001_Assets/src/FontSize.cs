/// <summary>
/// Preset text sizes, named by heading level and size; FontStyleUtil.GetFontSize maps each to its size. Null keeps the size already on the Text.
/// </summary>
public enum FontSize
{
	Null = 0,
	H5_20,
	H4_24,
	H3_28,
	H2_32,
	H1_40,
	H0_52,
	H0_60,
	H0_66,
}
