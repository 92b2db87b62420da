// Plain stand-in for the Brivelin.CyUtil configuration (not rebuilt): one XML file beside the
// executable holds the program settings and the configuration categories, and every change to a
// category is written back to it. Written for this project from the callers in Brivelin.CyApp.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyUtil.IO;

namespace Brivelin.CyUtil
{
    /// <summary>
    /// The program's configuration, read from and written to the file ConfigFilePath:
    /// <code>
    /// &lt;Configuration&gt;
    ///   &lt;Settings&gt;&lt;Setting Name="CatalogPath" Value="Catalog" /&gt;...&lt;/Settings&gt;
    ///   &lt;Categories&gt;&lt;Category Name="MDIParent"&gt;
    ///     &lt;Option Name="TabbedMdiManager" Type="System.Boolean" Value="False" /&gt;
    ///     &lt;Category Name="MRUFile:0"&gt;...&lt;/Category&gt;
    ///   &lt;/Category&gt;&lt;/Categories&gt;
    /// &lt;/Configuration&gt;
    /// </code>
    /// Settings are read only; relative paths in them are taken from the file's folder.
    /// </summary>
    public static class GlobalConfig
    {
        private static readonly Dictionary<string, string> settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private static readonly CyConfigCategoryCollection categories = new CyConfigCategoryCollection(Save);
        private static string configFilePath;

        /// <summary>
        /// The configuration file: by default "&lt;program name&gt;.config.xml" in the program's folder.
        /// </summary>
        public static string ConfigFilePath
        {
            get
            {
                if (configFilePath == null)
                {
                    Assembly entry = Assembly.GetEntryAssembly();
                    string name = entry == null ? "Brivelin.CyApp" : entry.GetName().Name;
                    configFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".config.xml");
                }
                return configFilePath;
            }
            set { configFilePath = value; }
        }

        /// <summary>
        /// True once Initialize has read the file; only from then on are changes written back.
        /// </summary>
        public static bool IsInitialized { get; private set; }

        public static CyConfigCategoryCollection Categories
        {
            get { return categories; }
        }

        /// <summary>
        /// Setting "CatalogPath", by default the folder "Catalog" beside the program.
        /// </summary>
        public static string CatalogPath
        {
            get { return ResolvePath(GetSetting("CatalogPath", "Catalog")); }
        }

        /// <summary>
        /// Setting "HelpFilePath", by default "Brivelin.CyApp.chm" beside the program.
        /// </summary>
        public static string HelpFilePath
        {
            get { return ResolvePath(GetSetting("HelpFilePath", "Brivelin.CyApp.chm")); }
        }

        /// <summary>
        /// The AEC content's folder below a root: setting "AECPath", by default "AEC".
        /// </summary>
        public static DefaultPathList AECPaths
        {
            get { return new DefaultPathList(GetSetting("AECPath", "AEC")); }
        }

        /// <summary>
        /// Setting "DefaultTabbedMdiManagerState", false unless it is "true".
        /// </summary>
        public static bool DefaultTabbedMdiManagerState
        {
            get { return string.Equals(GetSetting("DefaultTabbedMdiManagerState", "false"), "true", StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// Reads the whole file (settings and categories); a missing file leaves the defaults.
        /// </summary>
        public static void Initialize()
        {
            Read(true);
            IsInitialized = true;
        }

        /// <summary>
        /// Reads the settings again.
        /// </summary>
        public static void ReadExeConfigFile()
        {
            Read(false);
        }

        /// <summary>
        /// A setting's value, or defaultValue when the file does not have it.
        /// </summary>
        internal static string GetSetting(string name, string defaultValue)
        {
            string value;
            return settings.TryGetValue(name, out value) ? value : defaultValue;
        }

        /// <summary>
        /// A path from the settings: a relative one is taken from the configuration file's folder.
        /// </summary>
        internal static string ResolvePath(string path)
        {
            if (string.IsNullOrEmpty(path) || Path.IsPathRooted(path))
                return path;
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(ConfigFilePath)), path));
        }

        /// <summary>
        /// Writes settings and categories to the file (after Initialize only; errors are logged).
        /// </summary>
        internal static void Save()
        {
            if (!IsInitialized)
                return;
            try
            {
                XmlDocument xml = new XmlDocument();
                xml.AppendChild(xml.CreateXmlDeclaration("1.0", "utf-8", null));
                XmlElement root = xml.CreateElement("Configuration");
                xml.AppendChild(root);
                XmlElement settingsElement = xml.CreateElement("Settings");
                root.AppendChild(settingsElement);
                foreach (KeyValuePair<string, string> setting in settings)
                {
                    XmlElement element = xml.CreateElement("Setting");
                    element.SetAttribute("Name", setting.Key);
                    element.SetAttribute("Value", setting.Value);
                    settingsElement.AppendChild(element);
                }
                CyConfigXml.Write(root, "Categories", categories);
                xml.Save(ConfigFilePath);
            }
            catch (Exception exception)
            {
                Logging.Log(null, "GlobalConfig.Save", exception, LoggingType.Warning);
            }
        }

        private static void Read(bool withCategories)
        {
            if (!File.Exists(ConfigFilePath))
                return;
            try
            {
                XmlDocument xml = new XmlDocument();
                xml.Load(ConfigFilePath);
                XmlElement root = xml.DocumentElement;
                settings.Clear();
                foreach (XmlElement element in root.SelectNodes("Settings/Setting"))
                    settings[element.GetAttribute("Name")] = element.GetAttribute("Value");
                if (withCategories)
                {
                    CyConfigXml.Read(root["Categories"], categories);
                }
            }
            catch (Exception exception)
            {
                Logging.Log(null, "GlobalConfig.Read", exception, LoggingType.Warning);
            }
        }
    }
}

namespace Brivelin.CyUtil.Configuration
{
    /// <summary>
    /// A named value of a category.
    /// </summary>
    public class CyConfigOption
    {
        internal CyConfigOption(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; internal set; }
    }

    public class CyConfigOptionCollection : IEnumerable<CyConfigOption>
    {
        private readonly List<CyConfigOption> options = new List<CyConfigOption>();
        private readonly Action changed;

        internal CyConfigOptionCollection(Action changed)
        {
            this.changed = changed;
        }

        public int Count
        {
            get { return options.Count; }
        }

        /// <summary>
        /// The option of that name, or null.
        /// </summary>
        public CyConfigOption this[string name]
        {
            get { return options.Find(o => o.Name == name); }
        }

        public void Clear()
        {
            options.Clear();
            changed();
        }

        internal void Set(string name, object value)
        {
            CyConfigOption option = this[name];
            if (option == null)
                options.Add(new CyConfigOption(name, value));
            else
                option.Value = value;
        }

        public IEnumerator<CyConfigOption> GetEnumerator()
        {
            return options.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class CyConfigCategoryCollection : IEnumerable<CyConfigCategory>
    {
        private readonly List<CyConfigCategory> categories = new List<CyConfigCategory>();
        private readonly Action changed;

        internal CyConfigCategoryCollection(Action changed)
        {
            this.changed = changed;
        }

        public int Count
        {
            get { return categories.Count; }
        }

        /// <summary>
        /// The sub-category of that name, or null.
        /// </summary>
        public CyConfigCategory this[string name]
        {
            get { return this[name, false]; }
        }

        /// <summary>
        /// The sub-category of that name; a missing one is made when create is true, else null.
        /// </summary>
        public CyConfigCategory this[string name, bool create]
        {
            get
            {
                CyConfigCategory category = categories.Find(c => c.Name == name);
                if (category == null && create)
                {
                    category = Add(name);
                    changed();
                }
                return category;
            }
        }

        internal CyConfigCategory Add(string name)
        {
            CyConfigCategory category = new CyConfigCategory(name, changed);
            categories.Add(category);
            return category;
        }

        public IEnumerator<CyConfigCategory> GetEnumerator()
        {
            return categories.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A named group of options and sub-categories.
    /// </summary>
    public class CyConfigCategory
    {
        private readonly Action changed;

        internal CyConfigCategory(string name, Action changed)
        {
            this.changed = changed;
            Name = name;
            Categories = new CyConfigCategoryCollection(changed);
            Options = new CyConfigOptionCollection(changed);
        }

        public string Name { get; private set; }

        public CyConfigCategoryCollection Categories { get; private set; }

        public CyConfigOptionCollection Options { get; private set; }

        /// <summary>
        /// The option's value as T, or defaultValue when it is missing or cannot be converted.
        /// </summary>
        public T GetValue<T>(string name, T defaultValue)
        {
            CyConfigOption option = Options[name];
            if (option == null || option.Value == null)
                return defaultValue;
            if (option.Value is T)
                return (T)option.Value;
            try
            {
                string text = option.Value as string;
                if (text != null)
                    return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(text);
                return (T)Convert.ChangeType(option.Value, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public void SetValue(string name, object value)
        {
            Options.Set(name, value);
            changed();
        }
    }

    /// <summary>
    /// Reads and writes categories as Category elements with Option elements (name, type and the
    /// value as invariant text).
    /// </summary>
    internal static class CyConfigXml
    {
        public static void Read(XmlElement parent, CyConfigCategoryCollection into)
        {
            if (parent == null)
                return;
            foreach (XmlNode node in parent.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element == null || element.Name != "Category")
                    continue;
                CyConfigCategory category = into[element.GetAttribute("Name")] ?? into.Add(element.GetAttribute("Name"));
                foreach (XmlNode optionNode in element.ChildNodes)
                {
                    XmlElement option = optionNode as XmlElement;
                    if (option != null && option.Name == "Option")
                        category.Options.Set(option.GetAttribute("Name"), ParseValue(option.GetAttribute("Type"), option.GetAttribute("Value")));
                }
                Read(element, category.Categories);
            }
        }

        public static void Write(XmlElement parent, string elementName, CyConfigCategoryCollection from)
        {
            XmlElement element = parent.OwnerDocument.CreateElement(elementName);
            parent.AppendChild(element);
            Write(element, from);
        }

        private static void Write(XmlElement parent, CyConfigCategoryCollection from)
        {
            foreach (CyConfigCategory category in from)
            {
                XmlElement element = parent.OwnerDocument.CreateElement("Category");
                element.SetAttribute("Name", category.Name);
                parent.AppendChild(element);
                foreach (CyConfigOption option in category.Options)
                {
                    if (option.Value == null)
                        continue;
                    XmlElement optionElement = parent.OwnerDocument.CreateElement("Option");
                    optionElement.SetAttribute("Name", option.Name);
                    optionElement.SetAttribute("Type", option.Value.GetType().FullName);
                    optionElement.SetAttribute("Value", TypeDescriptor.GetConverter(option.Value.GetType()).ConvertToInvariantString(option.Value));
                    element.AppendChild(optionElement);
                }
                Write(element, category.Categories);
            }
        }

        private static object ParseValue(string typeName, string text)
        {
            Type type = Type.GetType(typeName) ?? typeof(System.Drawing.Point).Assembly.GetType(typeName);
            if (type == null || type == typeof(string))
                return text;
            try
            {
                return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
            }
            catch (Exception)
            {
                return text;
            }
        }
    }
}
