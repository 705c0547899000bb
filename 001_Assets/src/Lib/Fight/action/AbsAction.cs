/*
 * Base for frame-driven actions: SetData stores the data object and then calls OnSetData, so
 * subclasses can set up state from it. The four frame hooks do nothing unless a subclass overrides
 * them.
 */
using Lib.Fight;
using WELDAREX.UI.Component.Data;

namespace Lib.Fight.action
{
    public abstract class AbsAction<T> : IAction<T>
        where T:IActionData
    {
        protected T mData;

        public void SetData(T _data)
        {
            mData = _data;
            OnSetData();
        }

        protected virtual void OnSetData()
        {
            
        }

        public virtual void OnNatureFrame(int _deltaTime)
        {

        }

        public virtual void OnLogicFrame(int _deltaTime)
        {

        }

        public virtual void OnDisplayFrame(int _deltaTime)
        {
        }

        public virtual void OnDisplayFrameEnd()
        {
        }
    }
}
