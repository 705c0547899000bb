/*
 * Reusable growable array. AddObject writes at the current length and enlarges the buffer by 64
 * slots as soon as it fills. Clear resets the used slots but keeps the capacity.
 */
namespace Lib.Fight.Data
{
    public class ObjectArr<T> 
    {
        /// <summary>
        /// Growth step shared by all instances; capacity is Num × mNumLevel.
        /// </summary>
        private static int Num = 64;
        private int mLenth = 0;

        private int mMaxLenth;

        private T[] mArr;
        private int mNumLevel = 1;

        public ObjectArr()
        {
            mMaxLenth = Num;
            mArr = new T[mMaxLenth];
        }

        public void AddObject(T _object)
        {
            mArr[mLenth] = _object;
            mLenth++;

            // Growing right after the buffer fills keeps a free slot for the next add: 64 → 128 →
            // 192.
            if( mLenth >= mMaxLenth)
            {
                AddNumber();
            }
        }

        private void AddNumber()
        {
            mNumLevel++;
            mMaxLenth = Num*mNumLevel;
            T[] arr = new T[mMaxLenth];
            for (int i = 0; i < mArr.Length; ++i)
            {
                arr[i] = mArr[i];
            }
            mArr = arr;
        }

        public void Clear()
        {
            for (int i = 0; i < mLenth; ++i)
            {
                
                mArr[i] = default(T);
            }

            mLenth = 0;
        }
        public int GetLength()
        {
            return mLenth;
        }

        public T[] GetArray()
        {
            // Returns the backing array, which is longer than the length; only the first GetLength
            // entries are valid.
            return mArr;
        }


    }
}
