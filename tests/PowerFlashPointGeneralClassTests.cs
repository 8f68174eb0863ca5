/*
 * Checks the static helpers of PowerFlashPointGeneralClass against registry values and folders
 * that Work prepares. The install folder is stored or deleted before each call. Results come back
 * through ref arguments, with 0 for success and -1 for failure.
 */
using System;
using System.IO;
using Xunit;

using ZendaVik.PowerFlashPoint.PFPGeneralFunctions;

public class PowerFlashPointGeneralClassTests
{
	[Fact]
	public void GetInstallFolder_ReadsTheRegistry()
	{
		string installFolder = "";
		Work.SetInstallFolder("/opt/PowerFlashPoint");

		Assert.Equal(0, PowerFlashPointGeneralClass.GetInstallFolder(ref installFolder));
		Assert.Equal("/opt/PowerFlashPoint", installFolder);
	}

	[Fact]
	public void GetInstallFolder_MissingKey_ReturnsMinusOneAndKeepsTheFolder()
	{
		string installFolder = "kept";
		StringWriter error = new StringWriter();
		TextWriter standardError = Console.Error;
		// Deleting the key makes the lookup fail. Standard error is swapped for a StringWriter so
		// the message naming the method can be checked, and finally restores it even if the
		// assertion throws.
		Work.SetInstallFolder(null);
		Console.SetError(error);
		try
		{
			Assert.Equal(-1, PowerFlashPointGeneralClass.GetInstallFolder(ref installFolder));
		}
		finally
		{
			Console.SetError(standardError);
		}
		Assert.Equal("kept", installFolder);
		Assert.Contains("GetInstallFolder", error.ToString());
	}

	[Theory]
	[InlineData("/opt/PowerFlashPoint")]
	[InlineData("/opt/PowerFlashPoint\\")]
	public void GetPFPTempFolder_IsTheTempChildOfTheInstallFolder(string registryValue)
	{
		string tempFolder = "";
		Work.SetInstallFolder(registryValue);

		Assert.Equal(0, PowerFlashPointGeneralClass.GetPFPTempFolder(ref tempFolder));
		Assert.Equal("/opt/PowerFlashPoint\\Temp", tempFolder);
	}

	[Fact]
	public void DeleteAllFilesInThisFolder_LeavesSubfolders()
	{
		string folder = Work.NewFolder();
		string file = Work.File(folder, "a.swf", "x");
		string subfolderFile = Work.File(folder, "sub/b.swf", "x");

		Assert.Equal(0, PowerFlashPointGeneralClass.DeleteAllFilesInThisFolder(folder));
		Assert.False(File.Exists(file));
		Assert.True(File.Exists(subfolderFile));
	}
}
