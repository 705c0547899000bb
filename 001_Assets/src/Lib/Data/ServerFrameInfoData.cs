/*
 * Pairs one combat frame message with its send time and frame time.
 */
using com.msg;
using lib.singleton;

namespace lib.Data
{
	public class ServerFrameInfoData {
		public CombatFrameInfo content;
		public float sendTime;
		public float frameTime;
	}
}
