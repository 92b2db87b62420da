/*
 * Looks up strings by name in this assembly's embedded string resources, for the current UI
 * culture, and gives an empty string where a name is not found.
 */
using System.Resources;

namespace Brivelin.CyApp
{
    /// <summary>
    /// Static access to the program's embedded strings.
    /// </summary>
    public class ResourceHelper
    {
        private static readonly ResourceManager _stringsResourceManager =
            new ResourceManager("Brivelin.CyApp.Resources.Strings", typeof(ResourceHelper).Assembly);

        public static string GetString(string resourceName)
        {
            return _stringsResourceManager.GetString(resourceName) ?? string.Empty;
        }
    }
}
