using lib.callback;
using UnityEngine;

namespace Assets.Scripts.UI.AddStar.SubAnimation
{
	/// <summary>
	/// Empty subclass that only inherits AbsFlow behaviour; the type exists but adds nothing.
	/// </summary>
	public class FlowSeriesConnection :AbsFlow
	{
	}
}
