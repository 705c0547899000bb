/*
 * Declares a parameterless UnityEvent type and one that carries a float.
 */
using UnityEngine.Events;

namespace WELDAREX.UI
{
	public class BeginDragEvent : UnityEvent
    {
    }

    public class NumberEvent : UnityEvent<float>
    {
    }
}
