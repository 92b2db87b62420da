/*
 * Gives this assembly's embedded strings by name for the current UI culture; a name that is not
 * found yields an empty string rather than null.
 */
using System.Resources;

namespace FenviVan.MelvaTix
{
    /// <summary>
    /// Static access to the assembly's embedded strings.
    /// </summary>
    public class ResourceHelper
    {
        private static readonly ResourceManager _stringsResourceManager =
            new ResourceManager("SectionalXml.Resources.Strings", typeof(ResourceHelper).Assembly);

        public static string GetString(string resourceName)
        {
            return _stringsResourceManager.GetString(resourceName) ?? string.Empty;
        }
    }
}
