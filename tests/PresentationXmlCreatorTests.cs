/*
 * Runs PresentationXmlCreator end to end. Each test writes its notes, transition and slide files
 * into its own temp folder, calls one Create method on a creator from Creator, reloads the saved
 * XML and checks it by XPath. The assertions fix the ids, names, attributes and ActionScript text
 * the output must hold.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using Xunit;

using ZendaVik.Utils.FlashConverter;
using ZendaVik.PowerFlashPoint.PFPSoundInfoManip;
using ZendaVik.PowerFlashPoint.PFPXmlGenerator;
using ZendaVik.PowerQuizPoint.PQPSoundInfoManip2007;
using ZendaVik.PowerQuizPoint.PQPCommon;

public class PresentationXmlCreatorTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets a fresh folder.
	/// </summary>
	private string dir = Work.NewFolder();
	private string output;
	private string notes;
	private string install;

	public PresentationXmlCreatorTests()
	{
		output = Path.Combine(dir, "pres.xml");
		// Three notes; the assertions expect slide i to carry the text of the i-th element.
		notes = Work.File(dir, "notes.xml", "<Notes><Slide>first notes</Slide><Slide>second notes</Slide><Slide>third notes</Slide></Notes>");
	}

	private PresentationXmlCreator Creator(int noOfSlides)
	{
		PresentationXmlCreator creator = new PresentationXmlCreator();
		// 720 and 540 reappear as maskWidth and maskHeight in the transition scripts.
		creator.SetInfo(720, 540, noOfSlides, 8, 12);
		creator.SetBackgroundColor(255, 255, 255);
		creator.jpegQuality = 100;
		return(creator);
	}

	//	One element per slide: its effect name and speed
	private string Transitions(string slides)
	{
		return(Work.File(dir, "trans.xml", "<Transitions>" + slides + "</Transitions>"));
	}

	private static string Text(XmlDocument xml, string xpath)
	{
		XmlNode node = xml.SelectSingleNode(xpath);
		// Using the XPath as the message names the missing element instead of failing with a
		// NullReferenceException on the next line.
		Assert.True(node != null, xpath);
		return(node.InnerText);
	}

	[Fact]
	public void CreatePresXml2_WritesSlidesWithNotesTransitionSoundsAndPreloader()
	{
		string sound = Work.File(dir, "click.wav", "RIFF");
		Work.File(dir, "Transitions/Wipe.swf", "FWS");
		// First element: the Wipe effect with a sound at speed 2; second element: an empty effect.
		string trans = Transitions("<Slide EffectName=\"Wipe\" SoundFile=\"" + sound + "\" Speed=\"2\"/><Slide EffectName=\"\" SoundFile=\"\" Speed=\"0\"/>");
		SoundInfoManip sounds = new SoundInfoManip();
		// Only the sound's name matters below: it yields the placed sprite Sprtsnd1 and the first
		// Script, var snd1;snd1=new Sound(Sprtsnd1);.
		sounds.AddSoundInfo(new SoundInfo { soundObjectNameForACScript = "snd1", srcShapeID = "4" });
		// left and top, 10 and 20, come back as the Translate under the placed preloader.
		PreloaderInfo preloader = new PreloaderInfo { preloaderSWFFile = dir + "\\pre.swf", preloaderPlaceName = "Loader", left = 10, top = 20 };

		Creator(2).CreatePresXml2(trans, dir + "\\Transitions", dir + "\\Slides", notes, ref sounds, ref preloader, output, dir + "\\font.swf");

		XmlDocument xml = Work.Load(output);
		// Slide sprites are expected from id 100 upward: slide 1 gets 100 and slide 2 gets 101,
		// each loading SlideN.swf from the slides folder.
		Assert.NotNull(xml.SelectSingleNode("/Movie/ExtSprite[@id='100'][@swfFile='" + dir + "\\Slides\\Slide1.swf']"));
		Assert.NotNull(xml.SelectSingleNode("/Movie/ExtSprite[@id='101'][@swfFile='" + dir + "\\Slides\\Slide2.swf']"));
		Assert.Contains("slideNotes = \"first notes\";_parent.Slide1.setMask(_parent.Trans1)", Text(xml, "/Movie/PlaceObject[@name='Slide1']/SpriteScript"));
		Assert.Contains("slideNotes = \"second notes\"", Text(xml, "/Movie/PlaceObject[@name='Slide2']/SpriteScript"));
		Assert.NotNull(xml.SelectSingleNode("/Movie/ExtSprite[@id='500'][@swfFile='" + dir + "\\Transitions\\Wipe.swf']"));
		// nSpeed comes from Speed="2", the mask size from SetInfo, and the sound export name from
		// the slide number.
		Assert.Contains("nSpeed= 2;var maskWidth =720;var maskHeight =540; var exportSoundName=\"export_trans1_sound\"", Text(xml, "/Movie/PlaceObject[@id='500'][@name='Trans1']/SpriteScript"));
		Assert.NotNull(xml.SelectSingleNode("/Movie/Sound[@soundFile='" + sound + "'][@exportName='export_trans1_sound']"));
		Assert.NotNull(xml.SelectSingleNode("/Movie/PlaceObject[@id='BlnkSprite99'][@name='Sprtsnd1']"));
		Assert.Equal("var snd1;snd1=new Sound(Sprtsnd1);", Text(xml, "/Movie/Script[1]"));
		Assert.NotNull(xml.SelectSingleNode("/Movie/Sprite[@id='BlnkSprite99']/PlaceObject[@id='BlnkShp99']"));
		Assert.NotNull(xml.SelectSingleNode("/Movie/ExtSprite[@id='Preloader1'][@swfFile='" + dir + "\\pre.swf']"));
		Assert.NotNull(xml.SelectSingleNode("/Movie/PlaceObject[@id='Preloader1'][@name='Loader']/Translate[@x='10'][@y='20']"));
	}

	[Fact]
	public void CreatePresXml2_SlideTakesItsOwnTransitionElement()
	{
		// Slide 1: no effect; slide 2: an effect without its SWF; slide 3: past the last element.
		string trans = Transitions("<Slide EffectName=\"\" SoundFile=\"\" Speed=\"0\"/><Slide EffectName=\"Gone\" SoundFile=\"\" Speed=\"1\"/>");
		SoundInfoManip sounds = new SoundInfoManip();
		PreloaderInfo preloader = null;

		// Slides and transitions share dir here, so the fallback transition SWF is expected
		// directly in it.
		Creator(3).CreatePresXml2(trans, dir, dir, notes, ref sounds, ref preloader, output, "");

		XmlDocument xml = Work.Load(output);
		Assert.Null(xml.SelectSingleNode("//PlaceObject[@name='Trans1']"));
		Assert.NotNull(xml.SelectSingleNode("/Movie/PlaceObject[@id='500'][@name='Trans2']"));
		// Slide 2's Gone effect has no SWF, so the expected sprite loads Cover left.swf instead;
		// slide 3 lies past the last element and gets no transition.
		Assert.NotNull(xml.SelectSingleNode("/Movie/ExtSprite[@id='500'][@swfFile='" + dir + "\\Cover left.swf']"));
		Assert.Null(xml.SelectSingleNode("//PlaceObject[@name='Trans3']"));
	}

	//	Three quiz slides, the first two on one master; e-mail feedback on, result shown
	private SortedList QuizSlides(out string trans, out string thumb)
	{
		// A fresh install folder is registered; the quiz assertions expect its Supportfiles SWFs
		// and the address from its settings file.
		install = Work.NewFolder();
		Work.File(install, "settings/settings.xml", "<Settings><EnableScore>true</EnableScore><HideResult>false</HideResult><EmailFeedBack>true</EmailFeedBack><EmailID>quiz@example.com</EmailID></Settings>");
		Work.SetInstallFolder(install);
		// File sizes of 3, 5 and 1 bytes give the expected SizeOfSlides of 3, 5, 1 and a
		// TotalSlidesSize of 9.
		Work.File(dir, "Slide1.swf", "abc");
		Work.File(dir, "Slide2.swf", "abcde");
		Work.File(dir, "Slide3.swf", "a");
		// Only one transition element, with an effect that has no SWF; the quiz output is expected
		// to fall back to Fade Smoothly.swf at speed 3.
		trans = Transitions("<Slide EffectName=\"Gone\" SoundFile=\"\" Speed=\"3\"/>");
		thumb = dir + "\\thumb.swf";
		SortedList slideInfoList = new SortedList();
		// Slides 1 and 2 share Master1, which must be defined once yet placed at depth 0 in two
		// sprites; slide 3, a mark slide, has no master.
		slideInfoList.Add(1, new SlideInfo { fileNameForMasterSlide = "Master A", languageIndependentFileNameForMaster = "Master1", pqpSlideType = PQPSlideType.InformationElement });
		slideInfoList.Add(2, new SlideInfo { fileNameForMasterSlide = "Master A", languageIndependentFileNameForMaster = "Master1", pqpSlideType = PQPSlideType.MultipleChoiceQSlide });
		slideInfoList.Add(3, new SlideInfo { pqpSlideType = PQPSlideType.MarkSlide });
		return(slideInfoList);
	}

	private void AssertQuiz(string thumb, string soundObjectName)
	{
		XmlDocument xml = Work.Load(output);
		Assert.Equal("var " + soundObjectName + ";" + soundObjectName + "=new Sound(Sprt" + soundObjectName + ");", Text(xml, "/Movie/Script[1]"));
		Assert.NotNull(xml.SelectSingleNode("/Movie/ExtSprite[@id='FirstSlideThumb'][@swfFile='" + thumb + "']"));
		Assert.Contains("var SizeOfSlides:Array = Array();SizeOfSlides[0] = 3;SizeOfSlides[1] = 5;SizeOfSlides[2] = 1;var TotalSlidesSize =9;", xml.InnerXml);
		Assert.Single(xml.SelectNodes("/Movie/ExtSprite[@id='Master1'][@swfFile='" + dir + "\\Master1.swf']"));
		Assert.Equal(2, xml.SelectNodes("/Movie/Sprite/PlaceObject[@id='Master1'][@depth='0']").Count);
		// Slide 2 is wrapped in sprite Sld101, exported as Slide2, which holds the slide placed as
		// id 101.
		Assert.NotNull(xml.SelectSingleNode("/Movie/Sprite[@id='Sld101'][@exportName='Slide2']/PlaceObject[@id='101'][@name='Slide2']"));
		Assert.NotNull(xml.SelectSingleNode("/Movie/ExtSprite[@id='500'][@swfFile='" + dir + "\\Fade Smoothly.swf']"));
		// Here transition sprite 500 is placed under the slide's own name, Slide1, with an empty
		// exportSoundName because SoundFile is empty.
		Assert.Contains("nSpeed= 3;var maskWidth =720;var maskHeight =540; var exportSoundName=\"\";var slideNotes=\"first notes\";", Text(xml, "/Movie/PlaceObject[@id='500'][@name='Slide1']/SpriteScript"));
		Assert.Contains("slideNotes = \"third notes\"", Text(xml, "/Movie/PlaceObject[@name='Slide3']/SpriteScript"));
		Assert.Contains("iTotalScore += iMarkPerQ;", Text(xml, "/Movie/Script[contains(., 'iTotalScore +=')]"));
		Assert.Contains("iTotalQs += 1;", Text(xml, "/Movie/Script[contains(., 'iTotalQs +=')]"));
		Assert.NotNull(xml.SelectSingleNode("/Movie/ExtSprite[@id='99'][@swfFile='" + install + "\\Supportfiles\\QuizInfo.swf']"));
		Assert.NotNull(xml.SelectSingleNode("/Movie/ExtSprite[@swfFile='" + install + "\\Supportfiles\\SubmitScore.swf']"));
		// The address from settings.xml must reach the script of the object translated to 570, 50.
		Assert.Contains("var sMasterEmailID=\"quiz@example.com\";", Text(xml, "/Movie/PlaceObject[Translate[@x='570'][@y='50']]/SpriteScript"));
	}

	[Fact]
	public void CreatePresXml_WritesTheQuiz()
	{
		string trans, thumb;
		SortedList slideInfoList = QuizSlides(out trans, out thumb);
		SoundInfoManip sounds = new SoundInfoManip();
		sounds.AddSoundInfo(new SoundInfo { soundObjectNameForACScript = "snd1", mainSequanceIndex = 0 });
		// A second sound with index -1; the first Script is still expected to declare only snd1.
		sounds.AddSoundInfo(new SoundInfo { soundObjectNameForACScript = "sndOff", mainSequanceIndex = -1 });
		PreloaderInfo preloader = null;

		Creator(3).CreatePresXml(trans, dir, dir, notes, ref sounds, ref preloader, output, "", ref slideInfoList, thumb);

		AssertQuiz(thumb, "snd1");
	}

	[Fact]
	public void CreatePresXmlForPPT2007_WritesTheQuiz()
	{
		string trans, thumb;
		SortedList slideInfoList = QuizSlides(out trans, out thumb);
		SoundInfoManip2007 sounds = new SoundInfoManip2007();
		sounds.AddSoundInfo(new SoundInfo2007 { soundObjectNameForACScript = "snd7", mainSequanceIndex = 0 });
		sounds.AddSoundInfo(new SoundInfo2007 { soundObjectNameForACScript = "sndOff", mainSequanceIndex = -1 });
		PreloaderInfo preloader = null;

		Creator(3).CreatePresXmlForPPT2007(trans, dir, dir, notes, ref sounds, ref preloader, output, "", ref slideInfoList, thumb);

		AssertQuiz(thumb, "snd7");
	}

	[Fact]
	public void CreateLoadslideOneByOnePresXml_LoadsEachSlideAtRunTime()
	{
		SoundInfoManip sounds = new SoundInfoManip();

		Creator(2).CreateLoadslideOneByOnePresXml(output, notes, null, ref sounds);

		XmlDocument xml = Work.Load(output);
		Assert.NotNull(xml.SelectSingleNode("/Movie/Sprite[@id='101']/PlaceObject[@id='shp99']"));
		// Slide 2 sits at depth 3, and a RemoveObject clears depth 2.
		Assert.Contains("slideNotes = \"second notes\"", Text(xml, "/Movie/PlaceObject[@id='101'][@name='Slide2'][@depth='3']/SpriteScript"));
		Assert.NotNull(xml.SelectSingleNode("/Movie/RemoveObject[@depth='2']"));
		// In the script text the path reads Slides\\Slide2.swf, an escaped backslash inside an
		// ActionScript string, and is relative to the movie.
		Assert.Equal("if( _global.playerVer >= 6 ) {Slide2.loadMovie(\"Slides\\\\Slide2.swf\", Slide2 );_parent.play();stop();presLoaded=true;}", Text(xml, "/Movie/Script[contains(., 'Slide2.loadMovie')]"));
	}

	[Fact]
	public void DemoSlide_CentresTheDemoMovie()
	{
		SoundInfoManip sounds = new SoundInfoManip();
		PresentationXmlCreator creator = Creator(1);
		// A 100 by 50 demo movie in a 720 by 540 frame; the final argument true shows up as
		// bPlayParentMovieAfterAllAnimation =true.
		creator.SetDemoSlideInformations(Work.File(dir, "demo.swf", "FWS"), 100, 50, 720, 540, true);

		creator.CreateLoadslideOneByOnePresXml(output, notes, null, ref sounds);

		XmlDocument xml = Work.Load(output);
		Assert.NotNull(xml.SelectSingleNode("/Movie/Shape[@id='demoSldBgShpID'][@right='720'][@bottom='540']"));
		// Centred: x = (720 - 100) / 2 = 310 and y = (540 - 50) / 2 = 245.
		Assert.NotNull(xml.SelectSingleNode("/Movie/PlaceObject[@id='demoID'][@name='PowerdBySlide']/Translate[@x='310'][@y='245']"));
		Assert.Contains("bPlayParentMovieAfterAllAnimation =true;", Text(xml, "/Movie/PlaceObject[@name='PowerdBySlide']/SpriteScript"));
	}

	[Theory]
	[InlineData(true, "PowerFlashPoint Demo version")]
	[InlineData(false, "Powered by ZendaVik")]
	public void DemoSlide_WithoutTheMovie_ShowsText(bool demoVersion, string text)
	{
		SoundInfoManip sounds = new SoundInfoManip();
		PresentationXmlCreator creator = Creator(1);
		creator.demoVersion = demoVersion;
		// none.swf is never written, so a Text element replaces the movie, and demoVersion chooses
		// its content.
		creator.SetDemoSlideInformations(dir + "\\none.swf", 100, 50, 720, 540, false);

		creator.CreateLoadslideOneByOnePresXml(output, notes, null, ref sounds);

		XmlDocument xml = Work.Load(output);
		Assert.Equal(text, Text(xml, "/Movie/Text[@id='demoTextID']"));
		Assert.NotNull(xml.SelectSingleNode("/Movie/PlaceObject[@id='demoTextID'][@type='Text']"));
	}

	/// <summary>
	/// Columns: settings, hideResult passed in, expected result, hideResult afterwards, expected
	/// address. Row 2 has no HideResult, and the false passed in stays false. Row 3 turns scoring
	/// off: it returns false, hideResult stays true and the address stays empty. Row 4 turns
	/// feedback off: it still reads HideResult as false but yields no address.
	/// </summary>
	[Theory]
	[InlineData("<EnableScore>true</EnableScore><HideResult>false</HideResult><EmailFeedBack>true</EmailFeedBack><EmailID>a@b.c</EmailID>", true, true, false, "a@b.c")]
	[InlineData("<EnableScore>true</EnableScore><EmailFeedBack>true</EmailFeedBack><EmailID>a@b.c</EmailID>", false, true, false, "a@b.c")]
	[InlineData("<EnableScore>false</EnableScore><HideResult>false</HideResult><EmailFeedBack>true</EmailFeedBack><EmailID>a@b.c</EmailID>", true, false, true, "")]
	[InlineData("<EnableScore>true</EnableScore><HideResult>false</HideResult><EmailFeedBack>false</EmailFeedBack><EmailID>a@b.c</EmailID>", true, false, false, "")]
	public void GetEmailFeedBackContents_ReadsTheSettings(string settings, bool hideResult, bool available, bool hideResultAfter, string emailID)
	{
		string sEmailID = "";
		string settingsFile = Work.File(dir, "settings.xml", "<Settings>" + settings + "</Settings>");

		Assert.Equal(available, Creator(1).GetEmailFeedBackContents(ref sEmailID, ref hideResult, settingsFile));
		Assert.Equal(hideResultAfter, hideResult);
		Assert.Equal(emailID, sEmailID);
	}
}
