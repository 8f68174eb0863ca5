using System;
using System.Xml;

using ZendaVik.Utils.FlashConverter;
using ZendaVik.PowerFlashPoint.PFPSoundInfoManip;
using ZendaVik.PowerFlashPoint.PFPXmlGenerator;

//////////////////////////////////////////////////////////
//Stands in for the product's add-in, the library's caller:
//Example <transition info XML> <slide notes XML> <output XML>
//(the converted slides in Slides\, transitions in Transitions\)
//
class Program
{
	static void Main(string[] args)
	{
		XmlDocument slideNotes = new XmlDocument();
		slideNotes.Load(args[1]);
		SoundInfoManip soundInfoManip = new SoundInfoManip();
		PreloaderInfo preloaderInfo = null;

		PresentationXmlCreator creator = new PresentationXmlCreator();
		creator.SetInfo(720, 540, slideNotes.DocumentElement.SelectNodes("*").Count, 8, 12);
		creator.SetBackgroundColor(255, 255, 255);
		creator.jpegQuality = 100;
		creator.CreatePresXml2(args[0], "Transitions", "Slides", args[1], ref soundInfoManip, ref preloaderInfo, args[2], "");

		Console.WriteLine(args[2]);
	}
}
