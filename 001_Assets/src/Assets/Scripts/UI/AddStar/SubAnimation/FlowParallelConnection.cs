using lib.callback;
using UnityEngine;

namespace Assets.Scripts.UI.AddStar.SubAnimation
{
	/// <summary>
	/// Empty subclass: everything it does comes from AbsFlow, and it adds no members of its own.
	/// </summary>
	public class FlowParallelConnection : AbsFlow
	{
	}
}
