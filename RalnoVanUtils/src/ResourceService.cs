using System.Drawing;
using System.Reflection;
using System.Resources;

namespace RalnoVan.Utils
{
    public static class ResourceService
    {
        private static bool _initialized = false;

        private static ResourceManager _resourceManager;

        public static bool IsInitialized
        {
            get { return _initialized; }
        }

        public static void Initialize()
        {
            // The check and assignment are not locked, so two threads starting at once may each
            // build a ResourceManager; the last one stored is kept.
            if (!IsInitialized)
            {
                // Until Initialize has run, _resourceManager is null: GetString then returns the
                // key and GetBitmap throws.
                _resourceManager = new ResourceManager("RalnoVan.Utils.Properties.Resources", Assembly.GetExecutingAssembly());
                _initialized = true;
            }
        }

        /// <summary>
        /// Gets a string by key out of localized resources, and formats it using
        /// the specified arguments.
        /// </summary>
        /// <param name="key">resource key</param>
        /// <param name="args">string format arguments</param>
        /// <returns>string instance</returns>
        public static string GetString(string key, params object[] args)
        {
            string result = null;

            try
            {
                // Locking on the manager means it must be non-null here; before Initialize the
                // resulting exception is caught and the key is returned.
                lock (_resourceManager)
                {
                    result = _resourceManager.GetString(key);
                }

                // A missing key returns null rather than the key; only exceptions, such as a
                // malformed format string or too few args, fall back to the key.
                if (null != result)
                {
                    result = string.Format(result, args);
                }
            }
            catch
            {
                result = key;
            }

            return result;
        }

        /// <summary>
        /// Gets a bitmap for the specified name.
        /// </summary>
        public static Bitmap GetBitmap(string name)
        {
            return _resourceManager.GetObject(name) as Bitmap;
        }
    }
}
