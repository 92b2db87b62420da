/*
 * Gives static access to the assembly's string, image and GUID resources through three resource
 * managers created once in the static constructor. Missing strings come back empty, missing or
 * non-image bitmaps as null, while GUID lookups have no such fallback.
 */
using System.Resources;
using System.Drawing;
using System;

namespace CyroLor
{
   public class ResourceHelper
   {
      private static readonly ResourceManager _stringsResourceManager;
      private static readonly ResourceManager _bitmapsResourceManager;
      private static readonly ResourceManager _guidsResourceManager;

      static ResourceHelper()
      {
         _stringsResourceManager = new ResourceManager("CyroLor.Resources.Strings",
                                              typeof(ResourceHelper).Assembly);

         _bitmapsResourceManager = new ResourceManager("CyroLor.Resources.Images",
                                              typeof(ResourceHelper).Assembly);

         _guidsResourceManager = new ResourceManager("CyroLor.Resources.Guids",
                                            typeof(ResourceHelper).Assembly);
      }
      #region Access
      public static Bitmap LoadBitmap(string name)
      {
         // A new Bitmap is built from the resource image, so the caller gets its own copy.
         Image src = _bitmapsResourceManager.GetObject(name) as Image;
         Bitmap dest = null;
         if (src != null)
            dest = new Bitmap(src);
         return dest;
      }

      public static string GetString(string resourceName)
      {
         return _stringsResourceManager.GetString(resourceName) ?? string.Empty;
      }

      public static Guid GetGuid(string guidName)
      {
         return new Guid(_guidsResourceManager.GetString(guidName));
      }
      #endregion
   }
}
