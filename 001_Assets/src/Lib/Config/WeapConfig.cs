/*
 * Declares WeapConfig, an empty class with no members.
 */
namespace Lib.Config {
	public class WeapConfig {

	}
}
