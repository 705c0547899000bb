/*
 * Creates one T the first time instance is read and returns that same object on every later read,
 * separately for each T.
 */
using System;

namespace lib.singleton
{
    public class Singleton<T> where T : Singleton<T>,new()
    {
        private static T m_instance;
        public static T instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = Activator.CreateInstance<T>();
                }
                return m_instance;
            }

        }
    }
}
