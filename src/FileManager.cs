/*
 * Saves and loads one string in a folder chosen by platform. Every call resolves its path through
 * pathForDocumentsFile, so the writer and the reader agree on where the file is.
 */
using System.IO;
using UnityEngine;

public class FileManager : MonoBehaviour
{
	static public void WriteStringToFile(string str, string filename)
	{		
		string path = pathForDocumentsFile(filename);
		// FileMode.Create replaces any existing file of that name.
		FileStream file = new FileStream(path, FileMode.Create, FileAccess.Write);
		StreamWriter sw = new StreamWriter(file);
		sw.WriteLine(str);
		sw.Close();
		file.Close();
	}
	
	static public bool FileExist(string filename)
	{
		string path = pathForDocumentsFile(filename);
		if (File.Exists(path))
		{
			return true;
		}
		
		return false;
	}
	
	static public string ReadStringFromFile(string filename)
	{
		string path = pathForDocumentsFile(filename);
		if (File.Exists(path))
		{
			FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read);
			StreamReader sr = new StreamReader(file);
			// Only the first line comes back, so a string containing a newline is cut there; the
			// newline added by WriteLine is dropped by ReadLine.
			string line = sr.ReadLine();
			sr.Close();
			file.Close();
			return line;
		}
		// Null when the file does not exist.
		return null;
	}
	
	static public string pathForDocumentsFile(string filename)
	{//主要指document目录下的文件
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Drops the last five characters of dataPath, then its last path segment, and places
			// the file in a Documents folder there.
			string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
			path = path.Substring(0, path.LastIndexOf('/'));
			return Path.Combine(Path.Combine(path, "Documents"), filename);
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			string path = Application.persistentDataPath;
			// Uses the parent folder of persistentDataPath, not persistentDataPath itself.
			path = path.Substring(0, path.LastIndexOf('/'));
			return Path.Combine(path, filename);
		}
		else
		{
			string path = Application.dataPath;
			// On other platforms the file sits in the folder that contains dataPath.
			path = path.Substring(0, path.LastIndexOf('/'));
			return Path.Combine(path, filename);
		}
	}
}
