/*
 * Gives each derived type T one shared instance, created on first use of Instance under a lock
 * with a second null check.
 */
namespace RalnoVan.Utils
{
    public class Singleton<T> where T : Singleton<T>, new()
    {
        private static T _instance = default(T);

        public static T Instance
        {
            get
            {
                if (null == (object)_instance)
                    lock (typeof(Singleton<T>))
                        if (null == (object)_instance)
                            _instance = new T();
                return _instance;
            }
        }
    }
}
