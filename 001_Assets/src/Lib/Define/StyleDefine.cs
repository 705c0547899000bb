/*
 * Integer codes for two style choices, held in mutable static fields.
 */
namespace Lib.Define
{
	public class StyleDefine
	{
		public static int Future = 1;
		public static int Space = 2;
	}
}
