// Plain stand-in for the Brivelin.CyUtil.IO file registry (not rebuilt): per file type the
// registered loaders and writers, the supported extensions and a default folder. Written for
// this project from the callers in Brivelin.CyApp.
using System;
using System.Collections.Generic;
using System.IO;
using Brivelin.CyUtil.Configuration;

namespace Brivelin.CyUtil.IO
{
    public enum CyFileType
    {
        Drawing,
        Symbol,
        Report,
        ReportTemplate,
        Rendering,
        CyObject,
        CyTexture,
        CyMaterial,
        CyGraphics2D,

        /// <summary>
        /// Every file that opens as a document (the drawing and symbol types).
        /// </summary>
        FoilFile
    }

    /// <summary>
    /// The kinds of AEC content.
    /// </summary>
    public enum AECCategoryType
    {
        Plan,
        PanelPlusPatch,
        Patch,
        Transform
    }

    /// <summary>
    /// Reads a file of a registered type.
    /// </summary>
    public interface ICyFileLoader
    {
        /// <summary>
        /// The extensions it reads, with the dot (".cyd").
        /// </summary>
        string[] Extensions { get; }

        object Load(string path);
    }

    /// <summary>
    /// Writes a file of a registered type.
    /// </summary>
    public interface ICyFileWriter
    {
        string[] Extensions { get; }

        void Write(object data, string path);
    }

    public interface IFileTypeCategory
    {
        string Name { get; }
    }

    public class FileTypeCategory : IFileTypeCategory
    {
        public static readonly IFileTypeCategory Unspecified = new FileTypeCategory("Unspecified");

        public FileTypeCategory(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// The default folder of a file type, given below a root folder.
    /// </summary>
    public class DefaultPathList
    {
        private readonly DefaultPathListItem item;

        public DefaultPathList(string subPath)
        {
            item = new DefaultPathListItem(subPath);
        }

        public DefaultPathListItem GetDefaultPathListItem()
        {
            return item;
        }
    }

    public class DefaultPathListItem
    {
        public DefaultPathListItem(string subPath)
        {
            SubPath = subPath;
        }

        public string SubPath { get; private set; }

        /// <summary>
        /// The folder below root (root itself when the item has no sub-path).
        /// </summary>
        public string GetSubPath(string root)
        {
            return string.IsNullOrEmpty(SubPath) ? root : Path.Combine(root ?? string.Empty, SubPath);
        }
    }

    /// <summary>
    /// What is registered for one file type.
    /// </summary>
    public class IORegister
    {
        private readonly List<string> supportedExtensions = new List<string>();

        internal IORegister(CyFileType fileType, string subPath)
        {
            FileType = fileType;
            Loaders = new List<ICyFileLoader>();
            Writers = new List<ICyFileWriter>();
            DefaultPaths = new DefaultPathList(subPath);
        }

        public CyFileType FileType { get; private set; }

        public List<ICyFileLoader> Loaders { get; private set; }

        public List<ICyFileWriter> Writers { get; private set; }

        public DefaultPathList DefaultPaths { get; private set; }

        public bool IsSupportedFileType(string path)
        {
            if (string.IsNullOrEmpty(path))
                return false;
            string extension = Path.GetExtension(path);
            return supportedExtensions.Exists(e => string.Equals(e, extension, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The first loader that reads the file's extension, or null.
        /// </summary>
        public ICyFileLoader FindLoader(string path)
        {
            string extension = Path.GetExtension(path ?? string.Empty);
            return Loaders.Find(l => Array.Exists(l.Extensions, e => string.Equals(e, extension, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// The first writer that writes the file's extension, or null.
        /// </summary>
        public ICyFileWriter FindWriter(string path)
        {
            string extension = Path.GetExtension(path ?? string.Empty);
            return Writers.Find(w => Array.Exists(w.Extensions, e => string.Equals(e, extension, StringComparison.OrdinalIgnoreCase)));
        }

        internal void SetSupportedExtensions(IEnumerable<IORegister> sources)
        {
            supportedExtensions.Clear();
            foreach (IORegister source in sources)
            {
                foreach (ICyFileLoader loader in source.Loaders)
                {
                    foreach (string extension in loader.Extensions)
                    {
                        if (!supportedExtensions.Contains(extension))
                            supportedExtensions.Add(extension);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The file registry, the AEC file categories and the folders last used (MRU) and marked as
    /// favourites in the file dialogs. A type's default folder is setting "&lt;type&gt;Path"
    /// (e.g. "CyTexturePath"), else a folder named after the type.
    /// </summary>
    public static class IOManager
    {
        private static readonly Dictionary<CyFileType, IORegister> registry = new Dictionary<CyFileType, IORegister>();
        private static readonly Dictionary<AECCategoryType, IFileTypeCategory> categories = new Dictionary<AECCategoryType, IFileTypeCategory>();

        static IOManager()
        {
            foreach (CyFileType type in Enum.GetValues(typeof(CyFileType)))
                registry[type] = new IORegister(type, GlobalConfig.GetSetting(type + "Path", DefaultSubPath(type)));
            foreach (AECCategoryType type in Enum.GetValues(typeof(AECCategoryType)))
                categories[type] = new FileTypeCategory(type.ToString());
            MRUPaths = new List<string>();
            FavPaths = new List<string>();
        }

        public static bool IsInitialized { get; private set; }

        public static IReadOnlyDictionary<CyFileType, IORegister> IORegistry
        {
            get { return registry; }
        }

        public static IReadOnlyDictionary<AECCategoryType, IFileTypeCategory> IOCategories
        {
            get { return categories; }
        }

        public static List<string> MRUPaths { get; private set; }

        public static List<string> FavPaths { get; private set; }

        public static void Initialize()
        {
            IsInitialized = true;
        }

        /// <summary>
        /// Sets each type's supported extensions from its loaders; FoilFile gets those of Drawing
        /// and Symbol.
        /// </summary>
        public static void UpdateSupportedFileTypes()
        {
            foreach (IORegister register in registry.Values)
            {
                if (register.FileType == CyFileType.FoilFile)
                    register.SetSupportedExtensions(new[] { registry[CyFileType.Drawing], registry[CyFileType.Symbol] });
                else
                    register.SetSupportedExtensions(new[] { register });
            }
        }

        /// <summary>
        /// Puts a folder at the top of MRUPaths.
        /// </summary>
        internal static void AddMRUPath(string folder)
        {
            if (string.IsNullOrEmpty(folder))
                return;
            MRUPaths.Remove(folder);
            MRUPaths.Insert(0, folder);
        }

        public static void LoadMRUPaths(CyConfigCategory category)
        {
            Load(category, "MRUPaths", MRUPaths);
        }

        public static void LoadFavPaths(CyConfigCategory category)
        {
            Load(category, "FavPaths", FavPaths);
        }

        public static void WriteMRUPaths(CyConfigCategory category)
        {
            category.SetValue("MRUPaths", string.Join(";", MRUPaths));
        }

        public static void WriteFavPaths(CyConfigCategory category)
        {
            category.SetValue("FavPaths", string.Join(";", FavPaths));
        }

        private static void Load(CyConfigCategory category, string name, List<string> into)
        {
            into.Clear();
            string value = category.GetValue<string>(name, string.Empty);
            foreach (string path in value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                into.Add(path);
        }

        private static string DefaultSubPath(CyFileType type)
        {
            switch (type)
            {
                case CyFileType.CyObject:
                    return "Objects";
                case CyFileType.CyTexture:
                    return "Textures";
                case CyFileType.CyMaterial:
                    return "Materials";
                default:
                    return type.ToString();
            }
        }
    }
}
