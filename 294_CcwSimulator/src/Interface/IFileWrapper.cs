/*
 * Wraps XML load and save, file stream create and open, file and directory existence checks,
 * directory creation and folder deletion behind one interface.
 */
using System.IO;
using System.Xml;

namespace Ccw.Simulator.Interface
{
	public interface IFileWrapper
	{
		void SaveXmlDoc(XmlDocument xmlDoc, string path);
		XmlDocument LoadXml(string path);
		FileStream CreateStreamFile(string path);
		bool GetFileExist(string path);
		/// <summary>
		/// Returns the same FileStream type as CreateStreamFile, written with its full namespace.
		/// </summary>
		System.IO.FileStream OpenReadFile(string path);
		bool GetDirExist(string path);
		DirectoryInfo CreateDir(string path);
		void DeleteFolder(string path);
	}
}
