namespace Assets.Scripts.UI.Game
{
    using System.Collections.Generic;

    /// <summary>
    /// Hint lines waiting to be shown, oldest first. HintSequence takes them one at a time.
    /// </summary>
    public class HintTextSequence
    {
        private Queue<string> mHintQueue = new Queue<string>();

        public void AddHintText(string _text)
        {
            this.mHintQueue.Enqueue(_text);
        }

        /// <summary>
        /// Gives null when nothing is waiting.
        /// </summary>
        public string GetNextHintText()
        {
            if (this.mHintQueue.Count == 0)
            {
                return null;
            }
            return this.mHintQueue.Dequeue();
        }

        public int nextHintCount
        {
            get
            {
                return this.mHintQueue.Count;
            }
        }

        public void Clear()
        {
            this.mHintQueue.Clear();
        }
    }
}
