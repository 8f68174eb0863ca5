using System;
using System.IO;
using System.Xml;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

//////////////////////////////////////////////////////////
//Test inputs in a temp folder, and the registry kept there too
//
public static class Work
{
	private const string InstallKey = "SOFTWARE\\ZendaVik\\PowerFlashPoint";

	static Work()
	{
		Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", NewFolder());
	}

	public static string NewFolder()
	{
		string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(folder);
		return(folder);
	}

	//	Writes the file (its folders too) and returns its path
	public static string File(string folder, string name, string text)
	{
		string path = Path.Combine(folder, name);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		System.IO.File.WriteAllText(path, text);
		return(path);
	}

	//	The install folder in the registry; null deletes the key
	public static void SetInstallFolder(string installFolder)
	{
		Registry.LocalMachine.DeleteSubKeyTree(InstallKey, false);
		if(installFolder != null)
		{
			Registry.LocalMachine.CreateSubKey(InstallKey).SetValue("InstallFolder", installFolder);
		}
	}

	public static XmlDocument Load(string path)
	{
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.Load(path);
		return(xmlDoc);
	}
}
