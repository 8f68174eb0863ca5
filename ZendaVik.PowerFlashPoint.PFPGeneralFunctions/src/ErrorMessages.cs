using System;

namespace ZendaVik.PowerFlashPoint.PFPErrorMessages
{
	//////////////////////////////////////////////////////////
	//Error messages of the product
	//(a library has no window: they go to standard error)
	//
	public class ErrorMessages
	{
		//////////////////////////////////////////////////////////
		//	The registry key could not be opened
		//
		static public void RegistryHiveOpenFailed (string functionName)
		{
			Console.Error.WriteLine(functionName + ": the registry key could not be opened.");
		}

	}	//End of the ErrorMessages class
}
