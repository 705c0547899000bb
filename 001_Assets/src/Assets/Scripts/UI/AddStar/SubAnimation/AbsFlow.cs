/*
 * Abstract IFlow base; subclasses supply Excute and AddExcuteCallback, which registers a callback.
 */
using lib.callback;

namespace Assets.Scripts.UI.AddStar.SubAnimation
{
    public abstract class AbsFlow:IFlow
    {
        public abstract void Excute();

        public abstract void AddExcuteCallback(Callback _callback);
    }
}
