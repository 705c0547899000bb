using lib.callback;

namespace Assets.Scripts.UI.AddStar.SubAnimation
{
    /// <summary>
    /// A step that can run and report back by callback when it has finished.
    /// </summary>
    public interface IFlow
    {
        void Excute();

        void AddExcuteCallback(Callback _callback);
    }
}
