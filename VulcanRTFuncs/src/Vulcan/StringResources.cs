using System;
using System.Resources;

namespace Vulcan
{
    /// <summary>Texts of the runtime, read from the embedded resource set "VulcanRT.Resources".</summary>
    internal static class StringResources
    {
        private static ResourceManager _resources;
        private static readonly object _lock = new object();

        /// <summary>The text stored under key, or null when there is none.</summary>
        internal static string GetString(string key)
        {
            lock (_lock)
            {
                if (_resources == null)
                {
                    _resources = new ResourceManager("VulcanRT.Resources", typeof(StringResources).Assembly);
                }
            }
            return _resources.GetString(key, null);
        }
    }
}
