using System;

namespace ZendaVik.Utils.GeneralFunctions
{
	//////////////////////////////////////////////////////////
	//Commonly used general functions
	//
	public class GeneralFunctions
	{
		//////////////////////////////////////////////////////////
		//	Appends a backslash to the path
		//	when it does not end with one
		//
		static public void AppendSlashIfNecessary (ref string path)
		{
			if(path.EndsWith("\\") == false)
			{
				path = path + "\\";
			}
		}

	}	//End of the GeneralFunctions class
}
