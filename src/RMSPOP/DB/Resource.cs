using System.Reflection;
using System.Resources;

namespace MELDADEX.RMSPOP.DB
{
    /// <summary>
    /// The texts of an application, read from a text resource embedded in its assembly.
    /// </summary>
    public class Resource
    {
        private readonly ResourceManager manager;

        public Resource(string baseName, Assembly assembly)
        {
            manager = new ResourceManager(baseName, assembly);
        }

        /// <summary>
        /// The text of key, or null when the resource has no such key.
        /// </summary>
        public string this[string key]
        {
            get { return manager.GetString(key); }
        }
    }
}
