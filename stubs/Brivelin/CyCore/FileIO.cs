// Plain stand-in for the Brivelin.CyCore CAD framework (not rebuilt): keeps the state the program
// reads back and draws nothing. This file: the loaders and writers the program registers with
// IOManager, and the AEC manager. A document file is a small text file whose first line is the
// document's name. Written for this project from the callers in Brivelin.CyApp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brivelin.CyUtil.IO;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore.Serialization
{
    /// <summary>
    /// Reads a drawing (".cyd"): a document named by the file's first line (else by the file).
    /// </summary>
    public class DocumentLoader : ICyFileLoader
    {
        public virtual string[] Extensions
        {
            get { return new[] { ".cyd" }; }
        }

        public object Load(string path)
        {
            string name = File.ReadAllLines(path).FirstOrDefault(l => l.Trim().Length > 0);
            Document document = new Document(name == null ? Path.GetFileNameWithoutExtension(path) : name.Trim());
            document.DocumentFileName = Path.GetFullPath(path);
            return document;
        }
    }

    /// <summary>
    /// Writes a drawing (".cyd"): the document's name.
    /// </summary>
    public class DocumentWriter : ICyFileWriter
    {
        public virtual string[] Extensions
        {
            get { return new[] { ".cyd" }; }
        }

        public void Write(object data, string path)
        {
            Document document = data as Document;
            if (document == null)
                throw new ArgumentException("Not a document.", "data");
            File.WriteAllText(path, document.DocumentName + Environment.NewLine);
        }
    }

    /// <summary>
    /// Reads a symbol (".cys"), a document of its own.
    /// </summary>
    public class SymbolLoader : DocumentLoader
    {
        public override string[] Extensions
        {
            get { return new[] { ".cys" }; }
        }
    }

    public class SymbolWriter : DocumentWriter
    {
        public override string[] Extensions
        {
            get { return new[] { ".cys" }; }
        }
    }
}

namespace Brivelin.CyCore.Export
{
    /// <summary>
    /// The lines of a report.
    /// </summary>
    public class ReportData : List<string>
    {
    }

    /// <summary>
    /// Writes a report (".txt"): its lines.
    /// </summary>
    public class ReportWriter : ICyFileWriter
    {
        public ReportWriter(ReportData data)
        {
            Data = data;
        }

        public ReportData Data { get; private set; }

        public string[] Extensions
        {
            get { return new[] { ".txt" }; }
        }

        /// <summary>
        /// Writes the given report data, or this writer's own when data is none.
        /// </summary>
        public void Write(object data, string path)
        {
            File.WriteAllLines(path, (data as ReportData ?? Data).ToArray());
        }
    }

    /// <summary>
    /// Reads a report template (".cyrt"): its text.
    /// </summary>
    public class ReportTemplateLoader : ICyFileLoader
    {
        public string[] Extensions
        {
            get { return new[] { ".cyrt" }; }
        }

        public object Load(string path)
        {
            return File.ReadAllText(path);
        }
    }
}

namespace Brivelin.Cy3DLibrary
{
    /// <summary>
    /// Reads a rendering's object file (".cyg") as a scene node (SceneManager.LoadSceneNode).
    /// </summary>
    public class Loader : ICyFileLoader
    {
        public string[] Extensions
        {
            get { return new[] { ".cyg" }; }
        }

        public object Load(string path)
        {
            return SceneManager.LoadSceneNode(path);
        }
    }

    /// <summary>
    /// Writes a scene node's object file (".cyg"): its name.
    /// </summary>
    public class Writer : ICyFileWriter
    {
        public string[] Extensions
        {
            get { return new[] { ".cyg" }; }
        }

        public void Write(object data, string path)
        {
            ISceneNode node = data as ISceneNode;
            if (node == null)
                throw new ArgumentException("Not a scene node.", "data");
            File.WriteAllText(path, node.Name + Environment.NewLine);
        }
    }
}

namespace Brivelin.CyAEC
{
    /// <summary>
    /// The AEC (architecture) content: its file categories are IOManager.IOCategories.
    /// </summary>
    public static class AECManager
    {
        public static bool IsInitialized { get; private set; }

        public static void Initialize()
        {
            IsInitialized = true;
        }
    }
}
