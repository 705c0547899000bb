/*
 * Concrete UnityEvent types: one without arguments, one carrying an IXMEvent.
 */
using UnityEngine.Events;
namespace WELDAREX.UI.Component.Data
{
    public class XMEmptyCallback : UnityEvent { }
    public class XMEventCallback : UnityEvent<IXMEvent> { }
}
