using System;
using System.IO;
using Microsoft.Win32;
using ZendaVik.Utils.GeneralFunctions;
using ZendaVik.PowerFlashPoint.PFPErrorMessages;

namespace ZendaVik.PowerFlashPoint.PFPGeneralFunctions
{
	//////////////////////////////////////////////////////////
	//General functions for the product
	//(Commonly used general functions are in a separate library)
	//
	public class PowerFlashPointGeneralClass
	{
		//////////////////////////////////////////////////////////
		//	PowerFlashPoint install folder
		//	(for the temp files drive)
		//
		static public int GetInstallFolder (ref string installFolder)
		{
			// 0 when the key is opened, -1 when it is missing.
			int result = 0;

			//
			//	Get the program files folder 
			//	from the registry
			RegistryKey subPath = Registry.LocalMachine.OpenSubKey("SOFTWARE\\ZendaVik\\PowerFlashPoint");
			if (subPath != null)
			{
				// A missing "InstallFolder" value leaves installFolder null, and the result stays
				// 0.
				installFolder = (String)subPath.GetValue("InstallFolder");
				subPath.Close();
			}
			else
			{
				// On a missing key installFolder keeps the caller's value.
				ErrorMessages.RegistryHiveOpenFailed("GetInstallFolder");
				result = -1;
			}

			return(result);
		}


		//////////////////////////////////////////////////////////
		//	PowerFlashPoint temp folder
		// 	(for the temp files drive)
		//
		static public int GetPFPTempFolder (ref string tempFolder)
		{
			int result = 0;
			
			//
			//	Get the program files folder 
			//	from the registry
			GetInstallFolder(ref tempFolder);
			GeneralFunctions.AppendSlashIfNecessary(ref tempFolder);
			// Assumes the path now ends with a separator, so "Temp" becomes a child folder of the
			// install folder rather than a suffix on its last name.
			tempFolder = tempFolder + "Temp";

			return(result);
		}


		//////////////////////////////////////////////////////////
		//	Delete all the files in the specified folder
		//		(not the folder itself)
		static public int DeleteAllFilesInThisFolder (string folderPath)
		{
			int result = 0;

			string[] fileArray = null;

			// Lists files only at the top level; subfolders and their contents are left in place.
			fileArray = Directory.GetFiles(folderPath);

			foreach (string fileName in fileArray)
			{
				File.Delete(fileName);
			}

			return(result);
		}

	}	//End of the PowerFlashPointGeneralClass class
}
