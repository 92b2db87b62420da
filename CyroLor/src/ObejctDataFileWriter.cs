/*
 * Walks a directory tree and writes a semicolon-separated listing of every .cyg file under a
 * header row. Each row holds the file name, the name without extension, a random article number, a
 * description built from the name, and a random price.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace CyroLor
{
    public class ObejctDataFileWriter
    {
        public void Write(string path,string fileName)
        {
            List<string> files = new List<string>();
            GetFillist(path,files);
            // StreamWriter creates the target file or overwrites an existing one.
            StreamWriter txt = new StreamWriter(fileName);
            txt.WriteLine("Datei;Bezeichnung;Artikelnummer;Beschreibung;#.#Preis");
            Random rdm = new Random();
            foreach (string s in files)
            {
                // The lower-cased comparison also matches .CYG and other case variants.
                if (Path.GetExtension(s).ToLower() == ".cyg")
                {
                    // NextDouble lies in [0,1), so the article number is a whole value from 0 to
                    // 10000 and the price runs from 0 to 100 with one decimal. Numbers are
                    // formatted with the current culture.
                    txt.WriteLine(Path.GetFileName(s) + ";" + Path.GetFileNameWithoutExtension(s) + ";" + Math.Round(rdm.NextDouble() * 10000, 0) + ";Beschreibung von " + Path.GetFileNameWithoutExtension(s) + ";" + Math.Round(rdm.NextDouble() * 100, 1));
                }
            }
            txt.Close();
        }
        /// <summary>
        /// Adds the directory's own files first, then each subdirectory's files depth-first.
        /// </summary>
        void GetFillist(string dir,List<string> files)
        {
            files.AddRange(Directory.GetFiles(dir));
            string[] dirs = Directory.GetDirectories(dir);
            foreach (string d in dirs)
            {
                GetFillist(d, files);
            }
        }
    }
}
