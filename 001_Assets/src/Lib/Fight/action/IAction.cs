namespace Lib.Fight.action
{
    /// <summary>
    /// An action run each tick by ActionManager.
    /// </summary>
    public interface IAction
    {
        void OnLogicFrame(int _deltaTime);
        void OnDisplayFrame(int _deltaTime);
        void OnDisplayFrameEnd();
        void OnNatureFrame(int _deltaTime);
    }

    /// <summary>
    /// An action that runs on data of type T, given by SetData.
    /// </summary>
    public interface IAction<T> : IAction
    {
        void SetData(T _data);
    }
}
