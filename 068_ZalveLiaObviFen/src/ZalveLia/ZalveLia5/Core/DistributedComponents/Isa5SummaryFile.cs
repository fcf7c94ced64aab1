/*
 * Collects names for a summary and writes Summary.xml into a given directory, listing the entries
 * of Files together with their count. Callers fill Files through the list that property returns.
 * The Add methods record project, configuration, resource and POU names in separate fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Core.DistributedComponents
{
    public class Isa5SummaryFile
    {
        public const string SummaryName = "Summary.xml";
        List<String> Configurations = new List<string>();
        List<String> Resources = new List<string>();
        List<String> POUs = new List<string>();

        string Project;
        List<String> files;

        public Isa5SummaryFile()
        {
            files = new List<string>();
        }

        /// <summary>
        /// Returns the live list, so callers add entries directly; Serialize writes whatever it
        /// holds at that moment.
        /// </summary>
        public List<String> Files
        {
            get
            {
                return files;
            }
        }

        public void AddProject(string project)
        {
            Project = project;
        }

        public void AddConfiguration(string config)
        {
            Configurations.Add(config);
        }

        public void AddResource(string res)
        {
            Resources.Add(res);
        }

        public void AddPOU(string pou)
        {
            POUs.Add(pou);
        }

        /// <summary>
        /// Creates or overwrites Summary.xml in dir. For example, Files holding a and b produces a
        /// Summary element with count 2 and a files element holding two file elements in list
        /// order. Returns true whenever it finishes; I/O and XML errors propagate as exceptions.
        /// </summary>
        public bool Serialize(string dir)
        {
            string fileName = Path.Combine(dir, SummaryName);
            FileStream oFileStream = new FileStream(fileName, FileMode.Create);
            XmlTextWriter Writer = new XmlTextWriter(oFileStream, Encoding.UTF8);
            Writer.Formatting = Formatting.Indented;
            Writer.Indentation = 4;
            Writer.WriteStartElement("Summary");// Must Stay related to PW import.
            Writer.WriteElementString("count", files.Count.ToString());
            Writer.WriteStartElement("files");

            foreach (string f in files)
            {
                Writer.WriteElementString("file", f);
            }

            Writer.WriteEndElement();
            Writer.WriteEndElement();
            Writer.Close();
            oFileStream.Close();
            return true;
        }

        /// <summary>
        /// Counts exact matches: for example, '.' in a.b.c gives 2, and an empty string gives 0.
        /// </summary>
        public static int CountOccurencesOfChar(string instance, char c)
        {
            int charCount = 0;
            foreach (char instanceC in instance)
            {
                if (c == instanceC)
                {
                    charCount++;
                }
            }
            return charCount;
        }
    }
}
