/*
 * Builds an XML description of a Flash movie that plays a slide presentation, using
 * FlashXMLDocWriter, and saves it to a file. Each of the three builder methods follows the same
 * order: write the header and background, place holder sprites for sounds, add a preloader, then
 * emit one shown frame per slide with its transition, slide sprite and load scripts, and
 * optionally a closing demo frame. SetInfo, SetBackgroundColor and, if wanted,
 * SetDemoSlideInformations must run first, because the builders read the movie size, frame rate,
 * colour, jpegQuality and demo fields from the instance. singleSWFPerSlide is set by some builders
 * and read by AddPreloader, so it has to be set before the preloader is added.
 * CreateLoadslideOneByOnePresXml differs from the others in that its frames load each slide SWF at
 * run time and do not embed it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Xml;

using ZendaVik.Utils.XML;
using ZendaVik.Utils.FlashConverter;
using ZendaVik.PowerFlashPoint.PFPSoundInfoManip;
using ZendaVik.PowerQuizPoint.PQPSoundInfoManip2007;
using ZendaVik.PowerQuizPoint.PQPCommon;
using ZendaVik.PowerFlashPoint.PFPGeneralFunctions;
using ZendaVik.Utils.GeneralFunctions;

namespace ZendaVik.PowerFlashPoint.PFPXmlGenerator
{
	
	
	public class PresentationXmlCreator
	{
		/// <summary>
		/// Used only to size and centre the demo frame; SetDemoSlideInformations overwrites these
		/// defaults.
		/// </summary>
		public int slideWidth = 720;
		public int slideHeight = 540;
		private string demoMovieFileName = "";
		/// <summary>
		/// right and bottom are the movie width and height, used for the header, the blank
		/// rectangle and the transition mask size; noOfSlides sets how many slide frames are
		/// emitted.
		/// </summary>
		public int right,bottom, noOfSlides;
		public byte version;
		public float frameRate;
		/// <summary>
		/// Background colour components passed to AddBackgroundNode.
		/// </summary>
		public int R,G,B;
		/// <summary>
		/// When true, each builder appends a demo frame, and AddFirstSlideThumbnail counts the demo
		/// movie's size in the preload totals.
		/// </summary>
		public bool addDemoSlide;
		private int demoMovieWidth,demoMovieHeight;
		private bool autoAdvanceDemoSlide;
		private bool singleSWFPerSlide;
		public bool demoVersion;
		/// <summary>
		/// A value of exactly 100 makes the slide scripts test for player version 6; any other
		/// value makes them test for 8. The value is also handed to the preloader script.
		/// </summary>
		public int jpegQuality;
		/// <summary>
		/// Stores the movie geometry, slide count, SWF version and frame rate that every builder
		/// writes into the movie header.
		/// </summary>
		public void SetInfo(int right, int bottom, int noOfSlides,byte version ,float frameRate)
		{
			this.right = right;
			this.bottom = bottom;
			this.noOfSlides = noOfSlides;
			this.version = version;
			this.frameRate = frameRate;
		}
		public void SetBackgroundColor(int red,int green, int blue)
		{
			R = red;
			G = green;
			B = blue;
		}
		
		/// <summary>
		/// Adds nothing unless both the info object and its SWF path are set. Otherwise it places
		/// the preloader sprite on the main timeline at the given depth, gives it load-time
		/// variables and stops the movie until presLoaded is true. Slide 1's frame script sets
		/// presLoaded, which lets playback continue.
		/// </summary>
		private void AddPreloader(ref FlashXMLDocWriter flashXMLWriter, PreloaderInfo preloaderInfo, string id, int depth)
		{
			if(preloaderInfo != null)
			{
				if(preloaderInfo.preloaderSWFFile != null)
				{
					flashXMLWriter.AddExtSpriteNode(id, preloaderInfo.preloaderSWFFile);
					flashXMLWriter.AddPlaceObjectNode(id, preloaderInfo.preloaderPlaceName, depth.ToString(), "Sprite" , true);
					flashXMLWriter.AddTranslateNode(preloaderInfo.left, preloaderInfo.top, true);
					// The sprite receives the format string, the JPEG quality and the single-SWF
					// flag as lowercase "true"/"false". This is why each builder must set
					// singleSWFPerSlide before calling this method.
					string loadFormatString = "onClipEvent(load){ var loadFormatString = \"" + preloaderInfo.formatString + "\";var jpegQuality="+ jpegQuality + "; _global.IsSingleSWFPerSlide = " + this.singleSWFPerSlide.ToString().ToLower() + ";}";
					flashXMLWriter.AddSpriteScriptNode(loadFormatString, true);
					// This runs on every pass over the preloader frame: it stops the timeline
					// until presLoaded is true and plays on once it is.
					flashXMLWriter.AddScriptNode("if( presLoaded != true ){stop();} else{play();}", true);
					flashXMLWriter.AddShowFrameNode(1, true);
				}
			}
		}

		/// <summary>
		/// Builds a presentation in which every slide SWF is embedded as an exported symbol named
		/// SlideN, drawn on demand by attachMovie, and masked by its transition clip. Depths rise
		/// one per sound holder, then one for the preloader, then one or two per slide (two when a
		/// transition is placed). Removal nodes clear the previous slide and transition so the main
		/// timeline holds few layers at a time. This method leaves singleSWFPerSlide as it is, so
		/// the preloader receives whatever value the last builder left.
		/// </summary>
		public void CreatePresXml2(string transInfoFilePathname, string transitionFilePath, string slidePath, string slideNotesXmlFileName,ref SoundInfoManip soundInfoManip,ref PreloaderInfo preloaderInfo, string outPutFilePath,string fontSWFFile)
		{
			XMLDocReader xmlDR = new XMLDocReader();
			xmlDR.LoadDocument(transInfoFilePathname);
			XmlNode xmlNode = xmlDR.CurrentNode;	
			string effName = "ppEffectNone";
			string sndName = "Null";
			string speed = "0";
			string soundObjCreationStringForACScript = "";

			SoundInfo soundInfo;
			int soundsCount = soundInfoManip.GetSoundsCount();
			
			MovieAttributes mAttrbs = new MovieAttributes();
			FillStyleNodeInfo fillInfo = new FillStyleNodeInfo();
			ShapeNodeInfo   shpInfo = new ShapeNodeInfo();

			FlashXMLDocWriter flashXMLWriter = new FlashXMLDocWriter();
			mAttrbs.SetAttributes(0,0,right,bottom, frameRate,version,true,100);
			flashXMLWriter.CreateMovieHeaderNode(mAttrbs);
			flashXMLWriter.AddBackgroundNode(R,G, B);

			// A rectangle covering the whole movie, filled with a fully transparent colour (alpha
			// 0), becomes the content of the BlnkSprite99 holder sprite. That sprite is placed
			// under other instance names for sounds and slides.
			Rectangle rect = Rectangle.FromLTRB(0,0,right,bottom);
			Color color = Color.FromArgb(0, 255, 255, 255);
			fillInfo.SetColorFillInfo(color, true);
			shpInfo.SetRectangleShapeInfo("BlnkShp99", rect, fillInfo);
			flashXMLWriter.AddRectangleShapeNode(shpInfo);
			flashXMLWriter.AddSpriteNode("BlnkSprite99");
			// The false flag is used for each placement that follows an AddSpriteNode here, so
			// this shape goes into BlnkSprite99 and not onto the main timeline.
			flashXMLWriter.AddPlaceObjectNode("BlnkShp99"," 0","Shape", false);

			
			// The font movie is imported only when the file exists; no frame places it.
			if(File.Exists(fontSWFFile) == true)
			{
				flashXMLWriter.AddExtSpriteNode("fontSWFID", fontSWFFile, "seimResource");
			}

			int depth = 1;
			// Only sounds that have a source shape ID get a holder: an instance named "Sprt"+name
			// at the next depth. Each also gets a Sound object created on that holder. For
			// example, sounds s1 and s2 produce "var s1;s1=new Sound(Sprts1);var s2;s2=new
			// Sound(Sprts2);".
			for(int i = 1; i <= soundsCount ;i++)
			{
				soundInfo = soundInfoManip.GetSoundInfo(i);
				string myobjName = soundInfo.soundObjectNameForACScript;
				if(soundInfo.srcShapeID != "" && soundInfo.srcShapeID != null)
				{
					flashXMLWriter.AddPlaceObjectNode("BlnkSprite99", "Sprt"+myobjName,depth.ToString() ,"Sprite", true);
					soundObjCreationStringForACScript = soundObjCreationStringForACScript + "var "+myobjName+";"+myobjName+"=new Sound(Sprt"+myobjName+");";
					depth++;
				}
			}
			// The combined Sound-creation script is emitted once, and only if at least one sound
			// qualified.
			if(soundsCount>0 && soundObjCreationStringForACScript != null && soundObjCreationStringForACScript != "")
			{
				flashXMLWriter.AddScriptNode(soundObjCreationStringForACScript, true);
			}

			// Separate counters give slide sprites IDs from 100 upward and transition sprites IDs
			// from 500 upward. Each is incremented only when a sprite of its kind is added.
			int bkSpriteID = 100;
			int trsSpriteID = 500;
			bool transitionExists;
			string transSoundID;
			transitionExists = false;
			transSoundID = "";
			bool idFound;	
			// The transition XML is read one node per slide. The found flag from the previous call
			// decides whether this slide reads the node now held in xmlNode. Once nodes run out,
			// the remaining slides get no transition.
			idFound = xmlDR.FindFirstNode();

			// The post-increment places the preloader at the depth just after the last sound
			// holder and moves depth one past it. For example, with two qualifying sounds the
			// preloader sits at depth 3 and slide layers start at 4.
			AddPreloader(ref flashXMLWriter, preloaderInfo, "Preloader1",depth++);
			SlideNotesXmlManip slideNotesInParsing = new SlideNotesXmlManip();
			slideNotesInParsing.OpenDoc(slideNotesXmlFileName);

			for(int sldIndex = 1 ; sldIndex <= noOfSlides;sldIndex++)
			{
				transSoundID = "";
				transitionExists = false;
				bool bIDsAvailable = idFound;
				idFound = xmlDR.FindNextNode(ref xmlNode);
				
				if(bIDsAvailable)
				{
						effName = XMLDocReader.GetAttributeValue(xmlNode,"EffectName");
						sndName = XMLDocReader.GetAttributeValue(xmlNode,"SoundFile");
						
					// A transition is added only when the node names an effect. Its optional sound
					// is exported as "export_transN_sound" only if the sound file exists, and that
					// export name is passed to the transition clip.
					if(effName != "" && effName != null)
					{
						speed = XMLDocReader.GetAttributeValue(xmlNode,"Speed");
						if(sndName != "" && File.Exists(sndName) == true)
						{
							transSoundID = "export_trans"+sldIndex+"_sound";
							flashXMLWriter.AddSoundNode("trans"+sldIndex+"_sound",sndName,transSoundID);
						}
						string effectName;
						effectName = effName + ".swf";
						// An effect with no matching SWF in the transition folder falls back to a
						// fixed effect file, so every named effect still produces a transition.
						if(File.Exists(transitionFilePath+"\\"+effectName) == false)
						{
							effectName = "Cover left.swf";
						}
						flashXMLWriter.AddExtSpriteNode(trsSpriteID, transitionFilePath+"\\"+effectName);
						// The transition takes its own depth, and the slide goes one depth above
						// it. The clip gets its speed, the mask size (movie width and height) and
						// the sound export name when it loads.
						flashXMLWriter.AddPlaceObjectNode(trsSpriteID.ToString() ,"Trans"+sldIndex,depth.ToString() ,"Sprite", true);
						flashXMLWriter.AddSpriteScriptNode("onClipEvent(load){var "+"nSpeed= "+speed+";" + "var maskWidth =" + right + ";" + "var maskHeight =" + bottom + "; var exportSoundName=\""+ transSoundID +"\";" +"}" ,true);
						trsSpriteID++;
						transitionExists = true;
						depth++;
					}
				}
				// Without a transition, the previous slide's layer (depth-1) is removed before the
				// new slide is placed. With a transition, the previous slide stays under the
				// incoming one and is removed after this frame is shown.
				if(sldIndex > 1  &&  transitionExists == false)
				{
					flashXMLWriter.AddRemoveObjectNode(depth -1, true);
				}

				// The third argument exports the slide SWF as symbol "SlideN". The frame script
				// below attaches it by that name inside the blank holder instance of the same
				// name.
				flashXMLWriter.AddExtSpriteNode(bkSpriteID, slidePath + "\\Slide" + sldIndex + ".swf", "Slide" + sldIndex);
				flashXMLWriter.AddPlaceObjectNode("BlnkSprite99", "Slide" + sldIndex,depth.ToString() ,"Sprite", true);
				
				if(transitionExists == true)
				{
					// Slide notes are embedded inside a quoted ActionScript string. With a
					// transition, the slide uses the transition clip TransN as its mask, so the
					// effect reveals the slide.
					flashXMLWriter.AddSpriteScriptNode("onClipEvent(load){ var slideNotes = \"" + slideNotesInParsing.GetSlideNotesByNodeIndex(sldIndex) + "\";_parent.Slide" + sldIndex + ".setMask(_parent.Trans" + sldIndex + "); }", true);
				}
				else
				{
					flashXMLWriter.AddSpriteScriptNode("onClipEvent(load){ var slideNotes = \"" + slideNotesInParsing.GetSlideNotesByNodeIndex(sldIndex) + "\"; }", true);
				}
				string slideName = "Slide"+ sldIndex;
				string scriptText = "";
				
				// The script replaces any attached copy with a fresh attachMovie, plays the parent
				// and stops this timeline. For slide 2 at quality 100 it reads "if(
				// _global.playerVer >= 6 ) {Slide2.Slide2.removeMovieClip();Slide2.attachMovie(
				// "Slide2","Slide2",1);_parent.play();stop();}".
				if(jpegQuality == 100)
				{
					scriptText = "if( _global.playerVer >= 6 ) {" + slideName +"."+ slideName +".removeMovieClip();"+ slideName +".attachMovie( \"" + slideName  + "\",\"" + slideName  + "\",1);_parent.play();stop();";
				}
				else
				{
					scriptText = "if( _global.playerVer >= 8 ) {" + slideName +"."+ slideName +".removeMovieClip();"+ slideName +".attachMovie( \"" + slideName  + "\",\"" + slideName  + "\",1);_parent.play();stop();";
				}

				// Only slide 1 sets presLoaded, which releases the preloader's stop. The
				// if-block's closing brace is appended in both branches.
				if(sldIndex  == 1)
				{
					scriptText = scriptText + "presLoaded = true;}";
				}
				else
				{
					scriptText = scriptText + "}";
				}
				flashXMLWriter.AddScriptNode(scriptText, true);
				flashXMLWriter.AddShowFrameNode(1, true);

				depth++;
				bkSpriteID ++;
				// depth now sits two above the transition. For slide 1 only the transition
				// (depth-2) is removed. For later slides the previous slide at depth-3 is also
				// removed. Example: transition at 10, slide at 11, depth 12 → remove 10 and 9.
				if(transitionExists == true)
				{
					if(sldIndex > 1)
					{
						flashXMLWriter.AddRemoveObjectNode(depth -2, true);
						flashXMLWriter.AddRemoveObjectNode(depth -3, true);

						
					}
					else
					{
						flashXMLWriter.AddRemoveObjectNode(depth -2, true);
					}
				}
			}
			// The demo frame goes at the current depth. AddDemoSlide treats depth-1 as the last
			// slide's layer.
			if(addDemoSlide == true)
			{
				AddDemoSlide(ref flashXMLWriter, depth);
			}
			
			flashXMLWriter.SaveDocument(outPutFilePath);

		}

		/// <summary>
		/// Builds a presentation with quiz scoring. Each slide is a sprite that combines its
		/// master-slide SWF (imported once per master) with the slide SWF, and frame scripts count
		/// marks and questions. When email feedback is on in the settings file, it also adds a
		/// quiz-info entry sprite and a score-submission sprite on mark slides. Depth rises one per
		/// frame. Transitions take the slide's own instance name, so they do not use an extra
		/// depth.
		/// </summary>
		public void CreatePresXml(string transInfoFilePathname, string transitionFilePath, string slidePath, string slideNotesXmlFileName,ref SoundInfoManip soundInfoManip,ref PreloaderInfo preloaderInfo, string outPutFilePath,string fontSWFFile,ref SortedList slideInfoList , string sFirstSlideThumbMovieName)
		{
			XMLDocReader xmlDR = new XMLDocReader();
			xmlDR.LoadDocument(transInfoFilePathname);
			XmlNode xmlNode = xmlDR.CurrentNode;	
			string effName = "ppEffectNone";
			string sndName = "Null";
			string speed = "0";
			string soundObjCreationStringForACScript = "";

			string sPQPInstallPath = "", sSettingsFilePath = "", sPQPQuizInfoUrl = "", sPQPSubmitContentUrl = "";
			// Must be false before AddPreloader runs below, because the preloader script embeds
			// this flag.
			singleSWFPerSlide = false;

			// The settings file and the quiz-info and score-submission movies are all located
			// relative to the install folder, with a trailing slash ensured first.
			PowerFlashPointGeneralClass.GetInstallFolder(ref sPQPInstallPath);
			GeneralFunctions.AppendSlashIfNecessary(ref sPQPInstallPath);
			sSettingsFilePath = sPQPInstallPath + @"settings\settings.xml";
			sPQPQuizInfoUrl = sPQPInstallPath + @"Supportfiles\QuizInfo.swf";
			sPQPSubmitContentUrl = sPQPInstallPath + @"Supportfiles\SubmitScore.swf";

			SoundInfo soundInfo;
			int soundsCount = soundInfoManip.GetSoundsCount();
			
			MovieAttributes mAttrbs = new MovieAttributes();

			FlashXMLDocWriter flashXMLWriter = new FlashXMLDocWriter();
			mAttrbs.SetAttributes(0,0,right,bottom, frameRate,version, true,100);
			flashXMLWriter.CreateMovieHeaderNode(mAttrbs);
			flashXMLWriter.AddBackgroundNode(R,G, B);

			String sBlankTransFileFullPath = transitionFilePath + "\\blankTrans.swf";
			// Here the holder sprite is an external blank movie from the transition folder, not a
			// drawn rectangle.
			flashXMLWriter.AddExtSpriteNode("BlnkSprite99",sBlankTransFileFullPath);

			if(File.Exists(fontSWFFile) == true)
			{
				flashXMLWriter.AddExtSpriteNode("fontSWFID", fontSWFFile, "seimResource");
			}

			int depth = 1;
			for(int i = 1; i <= soundsCount ;i++)
			{
				soundInfo = soundInfoManip.GetSoundInfo(i);
				string myobjName = soundInfo.soundObjectNameForACScript;
				// This variant gives a holder to every sound whose main-sequence index is not -1.
				if(soundInfo.mainSequanceIndex != -1)
				{
					flashXMLWriter.AddPlaceObjectNode("BlnkSprite99", "Sprt"+myobjName,depth.ToString() ,"Sprite", true);
					soundObjCreationStringForACScript = soundObjCreationStringForACScript + "var "+myobjName+";"+myobjName+"=new Sound(Sprt"+myobjName+");";
					depth++;
				}
			}

			if(soundsCount>0 && soundObjCreationStringForACScript != null && soundObjCreationStringForACScript != "")
			{
				flashXMLWriter.AddScriptNode(soundObjCreationStringForACScript, true);
			}

			// The thumbnail takes the next depth, and the post-increment moves depth past it. The
			// preloader goes noOfSlides+5 above the current depth without advancing it. For
			// example, with two sounds the thumbnail is at 3, depth becomes 4, and with 10 slides
			// the preloader is at 18.
			AddFirstSlideThumbnail(ref flashXMLWriter, sFirstSlideThumbMovieName, depth++, slidePath);
			AddPreloader(ref flashXMLWriter, preloaderInfo, "Preloader1", depth + noOfSlides + 5);

			int bkSpriteID = 100;
			int trsSpriteID = 500;
			bool transitionExists;
			string transSoundID;
			transitionExists = false;
			transSoundID = "";
			bool idFound;	
			idFound = xmlDR.FindFirstNode();

			SlideNotesXmlManip slideNotesInParsing = new SlideNotesXmlManip();
			slideNotesInParsing.OpenDoc(slideNotesXmlFileName);

			// Keys are master file names already imported. The IndexOfKey check keeps
			// SortedList.Add from throwing on a duplicate, so slides sharing a master import its
			// SWF only once.
			SortedList slideFileNames = new SortedList();

			//Send Email Options - start
			string sMasterEmail = ""; 
			bool hideResultFrmUser = true;

			// Returns true only when both scoring and email feedback are enabled in the settings
			// file. It also fills in the master address and the hide-result flag.
			bool bEmailSetAvailable = GetEmailFeedBackContents(ref sMasterEmail, ref hideResultFrmUser, sSettingsFilePath);

			if(bEmailSetAvailable)
			{
				// The quiz-info movie is imported as sprite "99", placed one depth higher at
				// (200,170), and defaults for the user name and email are set on the root.
				flashXMLWriter.AddScriptNode("_root.pUserName=\"Default Value\"; var pUserEmail=\"Default Value\";",true);
				flashXMLWriter.AddExtSpriteNode("99", sPQPQuizInfoUrl);
				depth += 1;
				flashXMLWriter.AddPlaceObjectNode("99",depth.ToString(), "Sprite" , true);
				flashXMLWriter.AddTranslateNode(200 , 170, true);

				string loadFormatString = "onClipEvent(load){parent.pUserName =strEmail; strEmail=_root.pUserEmail; }";
				flashXMLWriter.AddSpriteScriptNode(loadFormatString, true);
			}
			//Send Email Options - end
			for(int sldIndex = 1 ; sldIndex <= noOfSlides;sldIndex++)
			{
				// slideInfoList is read by position in its key order, so it needs at least
				// noOfSlides entries. SortedList.GetByIndex throws ArgumentOutOfRangeException for
				// a shorter list.
				SlideInfo currSlideInfo = (SlideInfo)slideInfoList.GetByIndex(sldIndex-1);

				transSoundID = "";
				transitionExists = false;
				bool bIDsAvailable = idFound;
				idFound = xmlDR.FindNextNode(ref xmlNode);
				
				if(bIDsAvailable)
				{
						effName = XMLDocReader.GetAttributeValue(xmlNode,"EffectName");
						sndName = XMLDocReader.GetAttributeValue(xmlNode,"SoundFile");
						
					if(effName != "" && effName != null)
					{
						speed = XMLDocReader.GetAttributeValue(xmlNode,"Speed");
						if(sndName != "" && File.Exists(sndName) == true)
						{
					
							transSoundID = "export_trans"+sldIndex+"_sound";
							flashXMLWriter.AddSoundNode("trans"+sldIndex+"_sound",sndName,transSoundID);
						}
						string effectName;
						effectName = effName + ".swf";
						if(File.Exists(transitionFilePath+"\\"+effectName) == false)
						{
							effectName = "Fade Smoothly.swf";
						}
						flashXMLWriter.AddExtSpriteNode(trsSpriteID, transitionFilePath+"\\"+effectName);
						// The transition clip is named SlideN, so it serves as the slide's
						// container on the main timeline. It receives the slide notes along with
						// the speed, mask size and sound name.
						flashXMLWriter.AddPlaceObjectNode(trsSpriteID.ToString() ,"Slide"+sldIndex,depth.ToString() ,"Sprite", true);
						flashXMLWriter.AddSpriteScriptNode("onClipEvent(load){var "+"nSpeed= "+speed+";" + "var maskWidth =" + right + ";" + "var maskHeight =" + bottom + "; var exportSoundName=\""+ transSoundID +"\";"+ "var slideNotes=\""+slideNotesInParsing.GetSlideNotesByNodeIndex(sldIndex) + "\";" +"}" ,true);
						
						trsSpriteID++;
						transitionExists = true;
						
					}
					else if(sndName != "" && File.Exists(sndName) == true)
					{
						transSoundID = "export_trans"+sldIndex+"_sound";

						flashXMLWriter.AddSoundNode("trans"+sldIndex+"_sound",sndName,transSoundID);
					}
				}
				// With no transition, the previous slide's layer is removed before this one is
				// placed at the same running depth.
				if(sldIndex > 1  &&  transitionExists == false)
				{
					
					flashXMLWriter.AddRemoveObjectNode(depth -1, true);
				}

				flashXMLWriter.AddExtSpriteNode(bkSpriteID, slidePath + "\\Slide" + sldIndex + ".swf");
				// The lookup uses fileNameForMasterSlide as the key, but the imported sprite ID
				// and file name come from languageIndependentFileNameForMaster. A master with an
				// empty independent name is never imported or recorded.
				if(slideFileNames.IndexOfKey(currSlideInfo.fileNameForMasterSlide)	== -1)
				{
					if(currSlideInfo.languageIndependentFileNameForMaster != null && currSlideInfo.languageIndependentFileNameForMaster != "")
					{
						string sMasterSlidePathName = slidePath + "\\" + currSlideInfo.languageIndependentFileNameForMaster + ".swf";
						flashXMLWriter.AddExtSpriteNode(currSlideInfo.languageIndependentFileNameForMaster, sMasterSlidePathName);
						slideFileNames.Add(currSlideInfo.fileNameForMasterSlide, currSlideInfo.fileNameForMasterSlide);
					}
				}
				// Sprite "SldN" (labelled SlideN) stacks the master at inner depth 0 under the
				// slide SWF at inner depth 1, so the master draws beneath the slide content.
				flashXMLWriter.AddSpriteNode("Sld"+bkSpriteID, "Slide" + sldIndex );
				if(currSlideInfo.languageIndependentFileNameForMaster != null && currSlideInfo.languageIndependentFileNameForMaster != "")
				{
					
					
					flashXMLWriter.AddPlaceObjectNode(currSlideInfo.languageIndependentFileNameForMaster , "0", "Sprite", false);
				}
				flashXMLWriter.AddPlaceObjectNode(bkSpriteID.ToString(), "Slide" + sldIndex , "1" ,"Sprite", false);

				// Without a transition, a blank holder named SlideN takes the slide's depth.
				// sndName still holds the last value read from the transition XML (initially
				// "Null"), so this test can follow an earlier slide's node.
				if(transitionExists == false)
				{
					flashXMLWriter.AddPlaceObjectNode("BlnkSprite99", "Slide" + sldIndex,depth.ToString() ,"Sprite", true);
					if(sndName != "")
					{
						flashXMLWriter.AddSpriteScriptNode("onClipEvent(load){ var exportSoundName=\""+ transSoundID +"\";  var slideNotes = \"" + slideNotesInParsing.GetSlideNotesByNodeIndex(sldIndex) + "\"; }", true);
						
					}
					else
					{
						flashXMLWriter.AddSpriteScriptNode("onClipEvent(load){ var slideNotes = \"" + slideNotesInParsing.GetSlideNotesByNodeIndex(sldIndex) + "\"; }",true);
					}
				}
				string slideName = "Slide"+ sldIndex;
				string scriptText = "";

				// This sets stopTrans on the previous slide's instance; for slide 1 it names
				// Slide0.
				string sStopPreviousSlideTrans = "Slide"+ (sldIndex-1) +".stopTrans = true;";
				
				// The slide content is reached through an inner "sld" clip, e.g.
				// Slide3.sld.Slide3, unlike the builder above, which attaches directly to SlideN.
				// The previous slide's transition flag is appended inside the version test.
				if(jpegQuality == 100)
				{
					scriptText = "if( _global.playerVer >= 6 ) {" + slideName +".sld."+ slideName +".removeMovieClip();"+ slideName +".sld.attachMovie( \"" + slideName  + "\",\"" + slideName  + "\",1);_parent.play();stop();" + sStopPreviousSlideTrans;
				}
				else
				{
					scriptText = "if( _global.playerVer >= 8 ) {" + slideName +".sld."+ slideName +".removeMovieClip();"+ slideName +".sld.attachMovie( \"" + slideName  + "\",\"" + slideName  + "\",1);_parent.play();stop();" + sStopPreviousSlideTrans;
				}

				if(sldIndex  == 1)
				{
					scriptText = scriptText + "presLoaded = true;}";
				}
				else
				{
					scriptText = scriptText + "}";
				}
				flashXMLWriter.AddScriptNode(scriptText, true);
				// With a transition from slide 3 on, the layer two below the current depth is
				// removed.
				if(transitionExists == true && (sldIndex > 2))
				{
					flashXMLWriter.AddRemoveObjectNode(depth -2, true);
					
				
				}
				if(sldIndex == 1)
				{
					// Frame 1 creates the visited-frame table and the score counters (10 marks per
					// item).
					flashXMLWriter.AddScriptNode("var vistedframeStatusArray:Array = new Array(); var iMarkPerQ = 10; var iTotalScore = 0; var iTotalQs = 0;", true);
				}
				//Process Score Indentification
				if(currSlideInfo.pqpSlideType == PQPSlideType.InformationElement)
				{
					flashXMLWriter.AddScriptNode("if( vistedframeStatusArray[_currentframe] != true ){ vistedframeStatusArray[_currentframe] = true; iTotalScore += iMarkPerQ;}", true);
				}
				else if(currSlideInfo.pqpSlideType == PQPSlideType.MultipleChoiceQSlide)
				{
					flashXMLWriter.AddScriptNode("if( vistedframeStatusArray[_currentframe] != true ){ vistedframeStatusArray[_currentframe] = true; iTotalQs += 1;}", true);
				}
				else if(currSlideInfo.pqpSlideType == PQPSlideType.MarkSlide)
				{
					// The score movie is looked for in a fixed folder under the user's temp path,
					// and it is shown only if the mark slide is the last slide.
					string sMarkSlideFile = System.IO.Path.GetTempPath();
					sMarkSlideFile = sMarkSlideFile + "PowerQuizPoint\\";
					sMarkSlideFile = sMarkSlideFile + "Output\\PQPScoreMovie.swf";
					if(sldIndex == noOfSlides)
					{
						if(File.Exists(sMarkSlideFile) == true)
						{
							string scoreScript = "onClipEvent(load){ var  iTotalScore = _parent.iTotalScore; var iScorePreQ =_parent.iMarkPerQ; var iTotalQs = _parent.iTotalQs; }";
							depth += 1;
							flashXMLWriter.AddExtSpriteNode("PQP_ScoreSlide", sMarkSlideFile);
							flashXMLWriter.AddPlaceObjectNode("PQP_ScoreSlide",depth.ToString(), "Sprite" , true);
							flashXMLWriter.AddSpriteScriptNode(scoreScript, true);
						}
					}
					// The submission sprite takes the next slide-sprite ID, and the loop's own
					// increment then skips past it. Example: slide sprite 105, submit sprite 106,
					// next slide sprite 107. Its position depends on whether results are hidden
					// from the user.
					if(bEmailSetAvailable == true)
					{
						bkSpriteID+=1;
						flashXMLWriter.AddExtSpriteNode(bkSpriteID.ToString(),sPQPSubmitContentUrl);
						depth += 1;
						flashXMLWriter.AddPlaceObjectNode(bkSpriteID.ToString(),depth.ToString(), "Sprite" , true);
						if(hideResultFrmUser == true)
						{
							flashXMLWriter.AddTranslateNode(290 , 250, true);
						}
						else
						{
							flashXMLWriter.AddTranslateNode(570 , 50, true);
						}

						// Passes the score counters, the user name and email, and the master
						// address from settings into the submission clip when it loads.
						string loadFormatString = "onClipEvent(load){ var  iTotalScore = _parent.iTotalScore; var iScorePerQuestion =_parent.iMarkPerQ; var iTotalQuestion = _parent.iTotalQs; var strName=_root.pUserName; var strEmail=_root.pUserEmail; var sMasterEmailID=\"" + sMasterEmail + "\"; }";
						flashXMLWriter.AddSpriteScriptNode(loadFormatString, true);
					}
				}
				flashXMLWriter.AddShowFrameNode(1, true);
				
				// One depth per slide frame. Any depth taken above by the score or submit sprite
				// is added on top.
				depth++;
				bkSpriteID ++;
				
			}
			if(addDemoSlide == true)
			{
				AddDemoSlide(ref flashXMLWriter, depth);
			}
			
			flashXMLWriter.SaveDocument(outPutFilePath);

		}

		/// <summary>
		/// Same as CreatePresXml but reads the 2007 sound list. It also differs in one place: on a
		/// mark slide, the score movie is added whenever its file exists and results are not
		/// hidden, at any slide position.
		/// </summary>
		public void CreatePresXmlForPPT2007(string transInfoFilePathname, string transitionFilePath, string slidePath, string slideNotesXmlFileName,ref SoundInfoManip2007 soundInfoManip2007,ref PreloaderInfo preloaderInfo, string outPutFilePath,string fontSWFFile,ref SortedList slideInfoList, string sFirstSlideThumbMovieName)
		{
			XMLDocReader xmlDR = new XMLDocReader();
			xmlDR.LoadDocument(transInfoFilePathname);
			XmlNode xmlNode = xmlDR.CurrentNode;	
			string effName = "ppEffectNone";
			string sndName = "Null";
			string speed = "0";
			string soundObjCreationStringForACScript = "";

			string sPQPInstallPath = "", sSettingsFilePath = "", sPQPQuizInfoUrl = "", sPQPSubmitContentUrl = "";
			singleSWFPerSlide = false;

			PowerFlashPointGeneralClass.GetInstallFolder(ref sPQPInstallPath);
			GeneralFunctions.AppendSlashIfNecessary(ref sPQPInstallPath);
			sSettingsFilePath = sPQPInstallPath + @"settings\settings.xml";
			sPQPQuizInfoUrl = sPQPInstallPath + @"Supportfiles\QuizInfo.swf";
			sPQPSubmitContentUrl = sPQPInstallPath + @"Supportfiles\SubmitScore.swf";


			SoundInfo2007 soundInfo2007;
			int soundsCount = soundInfoManip2007.GetSoundsCount();
			
			MovieAttributes mAttrbs = new MovieAttributes();

			FlashXMLDocWriter flashXMLWriter = new FlashXMLDocWriter();
			mAttrbs.SetAttributes(0,0,right,bottom, frameRate,version, true,100);
			flashXMLWriter.CreateMovieHeaderNode(mAttrbs);
			flashXMLWriter.AddBackgroundNode(R,G, B);

			String sBlankTransFileFullPath = transitionFilePath + "\\blankTrans.swf";
			flashXMLWriter.AddExtSpriteNode("BlnkSprite99",sBlankTransFileFullPath);

			if(File.Exists(fontSWFFile) == true)
			{
				flashXMLWriter.AddExtSpriteNode("fontSWFID", fontSWFFile, "seimResource");
			}

			int depth = 1;
			for(int i = 1; i <= soundsCount ;i++)
			{
				// Sounds with a main-sequence index other than -1 each get a holder at the next
				// depth and a Sound object in the combined script.
				soundInfo2007 = soundInfoManip2007.GetSoundInfo(i);
				String myobjName = soundInfo2007.soundObjectNameForACScript;
				if(soundInfo2007.mainSequanceIndex != -1)
				{
					flashXMLWriter.AddPlaceObjectNode("BlnkSprite99", "Sprt"+myobjName,depth.ToString() ,"Sprite", true);
					soundObjCreationStringForACScript = soundObjCreationStringForACScript + "var "+myobjName+";"+myobjName+"=new Sound(Sprt"+myobjName+");";
					depth++;
				}
			}

			if(soundsCount>0 && soundObjCreationStringForACScript != null && soundObjCreationStringForACScript != "")
			{
				flashXMLWriter.AddScriptNode(soundObjCreationStringForACScript, true);
			}

			AddFirstSlideThumbnail(ref flashXMLWriter, sFirstSlideThumbMovieName, depth++, slidePath);
			AddPreloader(ref flashXMLWriter, preloaderInfo, "Preloader1", depth + noOfSlides + 5);

			int bkSpriteID = 100;
			int trsSpriteID = 500;
			bool transitionExists;
			string transSoundID;
			transitionExists = false;
			transSoundID = "";
			bool idFound;	
			idFound = xmlDR.FindFirstNode();

			SlideNotesXmlManip slideNotesInParsing = new SlideNotesXmlManip();
			slideNotesInParsing.OpenDoc(slideNotesXmlFileName);

			SortedList slideFileNames = new SortedList();

			//Send Email Options - start
			string sMasterEmail = ""; 
			bool hideResultFrmUser = true;

			bool bEmailSetAvailable = GetEmailFeedBackContents(ref sMasterEmail, ref hideResultFrmUser, sSettingsFilePath);

			if(bEmailSetAvailable == true)
			{
				flashXMLWriter.AddScriptNode("_root.pUserName=\"Default Value\"; var pUserEmail=\"Default Value\";",true);
				flashXMLWriter.AddExtSpriteNode("99", sPQPQuizInfoUrl);
				depth += 1;
				flashXMLWriter.AddPlaceObjectNode("99",depth.ToString(), "Sprite" , true);
				flashXMLWriter.AddTranslateNode(200 , 170, true);

				string loadFormatString = "onClipEvent(load){parent.pUserName =strEmail; strEmail=_root.pUserEmail; }";
				flashXMLWriter.AddSpriteScriptNode(loadFormatString, true);
			}

			for(int sldIndex = 1 ; sldIndex <= noOfSlides;sldIndex++)
			{
				SlideInfo currSlideInfo = (SlideInfo)slideInfoList.GetByIndex(sldIndex-1);

				transSoundID = "";
				transitionExists = false;
				bool bIDsAvailable = idFound;
				// The found flag from the previous call decides whether this slide reads the node
				// now in xmlNode; one node is consumed per slide.
				idFound = xmlDR.FindNextNode(ref xmlNode);
				
				if(bIDsAvailable)
				{
					effName = XMLDocReader.GetAttributeValue(xmlNode,"EffectName");
					sndName = XMLDocReader.GetAttributeValue(xmlNode,"SoundFile");
						
					if(effName != "" && effName != null)
					{
						speed = XMLDocReader.GetAttributeValue(xmlNode,"Speed");
						if(sndName != "" && File.Exists(sndName) == true)
						{
							transSoundID = "export_trans"+sldIndex+"_sound";
							flashXMLWriter.AddSoundNode("trans"+sldIndex+"_sound",sndName,transSoundID);
						}
						string effectName;
						effectName = effName + ".swf";
						if(File.Exists(transitionFilePath+"\\"+effectName) == false)
						{
							effectName = "Fade Smoothly.swf";
						}
						flashXMLWriter.AddExtSpriteNode(trsSpriteID, transitionFilePath+"\\"+effectName);
						flashXMLWriter.AddPlaceObjectNode(trsSpriteID.ToString() ,"Slide"+sldIndex,depth.ToString() ,"Sprite", true);
						flashXMLWriter.AddSpriteScriptNode("onClipEvent(load){var "+"nSpeed= "+speed+";" + "var maskWidth =" + right + ";" + "var maskHeight =" + bottom + "; var exportSoundName=\""+ transSoundID +"\";"+ "var slideNotes=\""+slideNotesInParsing.GetSlideNotesByNodeIndex(sldIndex) + "\";" +"}" ,true);
						
						trsSpriteID++;
						transitionExists = true;
						
					}
					else if(sndName != "" && File.Exists(sndName) == true)
					{
						transSoundID = "export_trans"+sldIndex+"_sound";

						flashXMLWriter.AddSoundNode("trans"+sldIndex+"_sound",sndName,transSoundID);
					}
				}
				if(sldIndex > 1  &&  transitionExists == false)
				{
					
					flashXMLWriter.AddRemoveObjectNode(depth -1, true);
				}

				flashXMLWriter.AddExtSpriteNode(bkSpriteID, slidePath + "\\Slide" + sldIndex + ".swf");
				// Each master SWF is imported once; later slides that share it only place it by
				// ID.
				if(slideFileNames.IndexOfKey(currSlideInfo.fileNameForMasterSlide)	== -1)
				{
					if(currSlideInfo.languageIndependentFileNameForMaster != null && currSlideInfo.languageIndependentFileNameForMaster != "")
					{
						string sMasterSlidePathName = slidePath + "\\" + currSlideInfo.languageIndependentFileNameForMaster + ".swf";
						flashXMLWriter.AddExtSpriteNode(currSlideInfo.languageIndependentFileNameForMaster, sMasterSlidePathName);
						slideFileNames.Add(currSlideInfo.fileNameForMasterSlide, currSlideInfo.fileNameForMasterSlide);
					}
				}
				flashXMLWriter.AddSpriteNode("Sld"+bkSpriteID, "Slide" + sldIndex );
				if(currSlideInfo.languageIndependentFileNameForMaster != null && currSlideInfo.languageIndependentFileNameForMaster != "")
				{
					
					
					flashXMLWriter.AddPlaceObjectNode(currSlideInfo.languageIndependentFileNameForMaster , "0", "Sprite", false);
				}
				flashXMLWriter.AddPlaceObjectNode(bkSpriteID.ToString(), "Slide" + sldIndex , "1" ,"Sprite", false);

				if(transitionExists == false)
				{
					// sndName keeps the last value read from the transition XML, so a slide with
					// no node of its own uses the previous slide's sound-file value for this test.
					flashXMLWriter.AddPlaceObjectNode("BlnkSprite99", "Slide" + sldIndex,depth.ToString() ,"Sprite", true);
					if(sndName != "")
					{
						flashXMLWriter.AddSpriteScriptNode("onClipEvent(load){ var exportSoundName=\""+ transSoundID +"\";  var slideNotes = \"" + slideNotesInParsing.GetSlideNotesByNodeIndex(sldIndex) + "\"; }", true);
						
					}
					else
					{
						flashXMLWriter.AddSpriteScriptNode("onClipEvent(load){ var slideNotes = \"" + slideNotesInParsing.GetSlideNotesByNodeIndex(sldIndex) + "\"; }",true);
					}
				}
				string slideName = "Slide"+ sldIndex;
				string scriptText = "";

				string sStopPreviousSlideTrans = "Slide"+ (sldIndex-1) +".stopTrans = true;";
				
				if(jpegQuality == 100)
				{
					scriptText = "if( _global.playerVer >= 6 ) {" + slideName +".sld."+ slideName +".removeMovieClip();"+ slideName +".sld.attachMovie( \"" + slideName  + "\",\"" + slideName  + "\",1);_parent.play();stop();" + sStopPreviousSlideTrans;
				}
				else
				{
					scriptText = "if( _global.playerVer >= 8 ) {" + slideName +".sld."+ slideName +".removeMovieClip();"+ slideName +".sld.attachMovie( \"" + slideName  + "\",\"" + slideName  + "\",1);_parent.play();stop();" + sStopPreviousSlideTrans;
				}

				if(sldIndex  == 1)
				{
					scriptText = scriptText + "presLoaded = true;}";
				}
				else
				{
					scriptText = scriptText + "}";
				}
				flashXMLWriter.AddScriptNode(scriptText, true);
				// From slide 3 on, a transition frame removes the layer two below the current
				// depth.
				if(transitionExists == true && (sldIndex > 2))
				{
					flashXMLWriter.AddRemoveObjectNode(depth -2, true);
				}
				if(sldIndex == 1)
				{
					flashXMLWriter.AddScriptNode("var vistedframeStatusArray:Array = new Array(); var iMarkPerQ = 10; var iTotalScore = 0; var iTotalQs = 0;", true);
				}
				//Process Score Indentification for PowerQuizPoint
				if(currSlideInfo.pqpSlideType == PQPSlideType.InformationElement)
				{
					flashXMLWriter.AddScriptNode("if( vistedframeStatusArray[_currentframe] != true ){ vistedframeStatusArray[_currentframe] = true; iTotalScore += iMarkPerQ;}", true);
				}
				else if(currSlideInfo.pqpSlideType == PQPSlideType.MultipleChoiceQSlide)
				{
					flashXMLWriter.AddScriptNode("if( vistedframeStatusArray[_currentframe] != true ){ vistedframeStatusArray[_currentframe] = true; iTotalQs += 1;}", true);
				}
				else if(currSlideInfo.pqpSlideType == PQPSlideType.MarkSlide)
				{

					string sMarkSlideFile = System.IO.Path.GetTempPath();
					sMarkSlideFile = sMarkSlideFile + "PowerQuizPoint\\";
					sMarkSlideFile = sMarkSlideFile + "Output\\PQPScoreMovie.swf";
					// Unlike CreatePresXml, there is no last-slide check here; the score movie
					// needs its file to exist and results to be visible to the user.
					if(File.Exists(sMarkSlideFile) == true && !hideResultFrmUser)
					{
						
						string scoreScript = "onClipEvent(load){ var  iTotalScore = _parent.iTotalScore; var iScorePreQ =_parent.iMarkPerQ; var iTotalQs = _parent.iTotalQs; }";
						depth += 1;
						flashXMLWriter.AddExtSpriteNode("PQP_ScoreSlide", sMarkSlideFile);
						flashXMLWriter.AddPlaceObjectNode("PQP_ScoreSlide",depth.ToString(), "Sprite" , true);
						flashXMLWriter.AddSpriteScriptNode(scoreScript, true);
					}
					
					// Submission sprite ID is the next slide-sprite ID. The increment at the end
					// of the loop then skips it.
					if(bEmailSetAvailable == true)
					{
						bkSpriteID+=1;
						flashXMLWriter.AddExtSpriteNode(bkSpriteID.ToString(),sPQPSubmitContentUrl);
						depth += 1;
						flashXMLWriter.AddPlaceObjectNode(bkSpriteID.ToString(),depth.ToString(), "Sprite" , true);
						if(hideResultFrmUser == true)
						{
							flashXMLWriter.AddTranslateNode(290 , 250, true);
						}
						else
						{
							flashXMLWriter.AddTranslateNode(570 , 50, true);
						}

						string loadFormatString = "onClipEvent(load){ var  iTotalScore = _parent.iTotalScore; var iScorePerQuestion =_parent.iMarkPerQ; var iTotalQuestion = _parent.iTotalQs; var strName=_root.pUserName; var strEmail=_root.pUserEmail; var sMasterEmailID=\"" + sMasterEmail + "\"; }";
						flashXMLWriter.AddSpriteScriptNode(loadFormatString, true);
					}
				}
				flashXMLWriter.AddShowFrameNode(1, true);
				
				depth++;
				bkSpriteID ++;
			}
			if(addDemoSlide == true)
			{
				AddDemoSlide(ref flashXMLWriter, depth);
			}
			
			flashXMLWriter.SaveDocument(outPutFilePath);

		}

		/// <summary>
		/// Returns false when EnableScore or EmailFeedBack has the exact text "false"; any other
		/// text counts as enabled. hideResultFrmUser changes only when a HideResult element exists,
		/// so the caller's initial value is the default. sEmailID is set only on a true return.
		/// </summary>
		public bool GetEmailFeedBackContents(ref string sEmailID, ref bool hideResultFrmUser, string xmlPath)
		{
			XmlDocument xmlDoc = new XmlDocument();
			using(XmlTextReader reader = new XmlTextReader(xmlPath))
			{
				// A null XmlResolver stops the reader from fetching external DTDs or entities
				// while loading the settings file.
				reader.XmlResolver = null;
				xmlDoc.Load(reader);
			}

			XmlNodeList nodeList = xmlDoc.GetElementsByTagName("EnableScore");
			XmlNode requiredNode = nodeList.Item(0);
			string propObj = requiredNode.InnerText;
			if(propObj == "false")
			{
				return false;
			}

			nodeList = xmlDoc.GetElementsByTagName("HideResult");
			requiredNode = nodeList.Item(0);
			if(requiredNode != null)
			{
				propObj = requiredNode.InnerText;
				if(propObj == "false")
				{
					hideResultFrmUser = false;
				}
				else
				{
					hideResultFrmUser = true;
				}
			}

			nodeList = xmlDoc.GetElementsByTagName("EmailFeedBack");
			requiredNode = nodeList.Item(0);
			propObj = requiredNode.InnerText;
			if(propObj == "false")
			{
				return false;
			}

			nodeList = xmlDoc.GetElementsByTagName("EmailID");
			requiredNode = nodeList.Item(0);
			propObj = requiredNode.InnerText;

			sEmailID = propObj;
			return true;
		}

		/// <summary>
		/// Builds a presentation in which each frame holds an empty sprite named SlideN. The frame
		/// script loads "Slides\SlideN.swf" into it at run time, so no slide SWF is embedded.
		/// singleSWFPerSlide is set to true first so the preloader script reports that mode.
		/// </summary>
		public void CreateLoadslideOneByOnePresXml(string outPutFilePath, string slideNotesXmlFileName, PreloaderInfo preloaderInfo, ref SoundInfoManip soundInfoManip)
		{
			MovieAttributes mAttrbs = new MovieAttributes();
			FillStyleNodeInfo fillInfo = new FillStyleNodeInfo();
			ShapeNodeInfo   shpInfo = new ShapeNodeInfo();

			FlashXMLDocWriter flashXMLWriter = new FlashXMLDocWriter();
			singleSWFPerSlide = true;

			mAttrbs.SetAttributes(0,0,right,bottom, frameRate,version, true,100);
			flashXMLWriter.CreateMovieHeaderNode(mAttrbs);
			flashXMLWriter.AddBackgroundNode(R,G, B);

			// Color.FromArgb with three arguments gives an opaque white fill. It fills shape
			// shp99, the content of the sound holder sprite and of every slide sprite.
			Rectangle rect = Rectangle.FromLTRB(0,0,right,bottom);
			Color color = Color.FromArgb(255, 255, 255);
			fillInfo.SetColorFillInfo(color, true);
			shpInfo.SetRectangleShapeInfo("shp99", rect, fillInfo);
			flashXMLWriter.AddRectangleShapeNode(shpInfo);
			flashXMLWriter.AddSpriteNode("spriteSound");
			flashXMLWriter.AddPlaceObjectNode("shp99"," 0","Shape", false);
			
			int bkSpriteID = 100;
			int depth = 1;
			
			SoundInfo soundInfo;
			int soundsCount = soundInfoManip.GetSoundsCount();
			string soundObjCreationStringForACScript = "";
			for(int i = 1; i <= soundsCount ;i++)
			{
				soundInfo = soundInfoManip.GetSoundInfo(i);
				string myobjName = soundInfo.soundObjectNameForACScript;
				if(soundInfo.srcShapeID != "" && soundInfo.srcShapeID != null)
				{
					flashXMLWriter.AddPlaceObjectNode("spriteSound", "Sprt"+myobjName,depth.ToString() ,"Sprite", true);
					soundObjCreationStringForACScript = soundObjCreationStringForACScript + "var "+myobjName+";"+myobjName+"=new Sound(Sprt"+myobjName+");";
					depth++;
				}
			}
			// The Sound-creation script is emitted whenever the list has any sound, even if none
			// had a source shape.
			if(soundsCount>0)
			{
				flashXMLWriter.AddScriptNode(soundObjCreationStringForACScript, true);
			}

			AddPreloader(ref flashXMLWriter, preloaderInfo, "Preloader1",depth++);

			SlideNotesXmlManip slideNotesInParsing = new SlideNotesXmlManip();
			slideNotesInParsing.OpenDoc(slideNotesXmlFileName);

			for(int sldIndex = 1 ; sldIndex <= noOfSlides;sldIndex++)
			{
				// Each frame defines a new sprite (ID 100 upward) with shp99 inside it. The
				// previous frame's slide at depth-1 is removed before the new one is placed.
				flashXMLWriter.AddSpriteNode(bkSpriteID.ToString());
				flashXMLWriter.AddPlaceObjectNode ("shp99", "0", "Shape", false);
				if(sldIndex > 1)
				{
					flashXMLWriter.AddRemoveObjectNode(depth-1, true);
				}
		
				flashXMLWriter.AddPlaceObjectNode(bkSpriteID.ToString(), "Slide" + sldIndex,depth.ToString() ,"Sprite", true);
				
				flashXMLWriter.AddSpriteScriptNode("onClipEvent(load){ var slideNotes = \"" + slideNotesInParsing.GetSlideNotesByNodeIndex(sldIndex) + "\"; }", true);
				
				string scriptText = "";
				
				if(jpegQuality == 100)
				{
					// Every frame sets presLoaded, and the path is written as a relative
					// "Slides\\" ActionScript literal, so the slide SWFs must sit in a Slides
					// folder beside the movie.
					scriptText = "if( _global.playerVer >= 6 ) {Slide"+sldIndex +".loadMovie(\"Slides\\\\Slide"+sldIndex +".swf\", Slide" + sldIndex +" );_parent.play();stop();presLoaded=true;}";
				}
				else
				{
					scriptText = "if( _global.playerVer >= 8 ) {Slide"+sldIndex +".loadMovie(\"Slides\\\\Slide"+sldIndex +".swf\", Slide" + sldIndex +" );_parent.play();stop();presLoaded=true;}";
				}

				flashXMLWriter.AddScriptNode(scriptText, true);
				flashXMLWriter.AddShowFrameNode(1, true);

				bkSpriteID ++;
				depth++;
			}
			if(addDemoSlide == true)
			{
				AddDemoSlide(ref flashXMLWriter, depth);
			}
			
			flashXMLWriter.SaveDocument(outPutFilePath);

		}
			
		/// <summary>
		/// Turns on the demo frame and records the demo movie, its size, the slide size used to
		/// centre it, and whether it advances by itself.
		/// </summary>
		public void SetDemoSlideInformations(string demoMovieFileName_in, int demoMovieWidth_in, int demoMovieHeight_in, int sldWidth_in, int sldHeight_in, bool autoAdvanceSlide_in )
		{
			addDemoSlide = true;
			demoMovieFileName = demoMovieFileName_in;
			demoMovieWidth = demoMovieWidth_in;
			demoMovieHeight = demoMovieHeight_in;
			slideWidth = sldWidth_in;
			slideHeight = sldHeight_in;
			autoAdvanceDemoSlide = autoAdvanceSlide_in;

		}

		/// <summary>
		/// Imports the first-slide thumbnail at the given depth and emits two scripts. The first
		/// hides the thumbnail and stops when a global thumbnail-creation flag is set. The second
		/// publishes per-slide file sizes and their total for preloading. The return value is true
		/// on every path.
		/// </summary>
		private bool AddFirstSlideThumbnail(ref FlashXMLDocWriter flashXMLWriter_in, string sFirstSlideThumbMovieName_in, int depth_in, string sSlidePath_in) //we should not call this function when single SWF file per slide.
		{
			//<ThumbSprite> is the object name in the first slide thumbnail.
			string sFirstSlideThumbId = "FirstSlideThumb";
			string sThumbMovieClipName = "ThumbSprite";
			long lTotalSlidesSize = 0;
			int iX=1;
			
			flashXMLWriter_in.AddExtSpriteNode(sFirstSlideThumbId, sFirstSlideThumbMovieName_in);
			flashXMLWriter_in.AddPlaceObjectNode(sFirstSlideThumbId, sThumbMovieClipName, depth_in.ToString() ,"Sprite", true);
			
			//Adding scripts for the player icon visual status
			string sPlayIconVisibilityScript = sThumbMovieClipName + "._visible = false; if(_global.bThumbCreationFromSlideServe == true ) { bMovieLoaded = true; stop();}";
			flashXMLWriter_in.AddScriptNode(sPlayIconVisibilityScript, true);

			//Adding scripts for the total slides size (to be used for preloading)
			long lFileSize = 0;
			sPlayIconVisibilityScript = "_global.PFPPres = this;_global.PFPMovie = true;_global.bClickedForNextSlide=true; var SizeOfSlides:Array = Array();";
			// Only slides whose SWF exists get an entry, so gaps stay unset. Example: Slide1 at
			// 1000 bytes and Slide3 at 2000 bytes give SizeOfSlides[0]=1000, SizeOfSlides[2]=2000
			// and TotalSlidesSize=3000.
			for(iX = 1;iX <= noOfSlides; iX++)
			{
				string sSlide = sSlidePath_in + "\\Slide"+ iX +".swf";
				if(File.Exists(sSlide) == true)
				{
					System.IO.FileInfo flInfo = new System.IO.FileInfo(sSlide);
					lFileSize = flInfo.Length;
					sPlayIconVisibilityScript = sPlayIconVisibilityScript + "SizeOfSlides[" + (iX-1) + "] = " + lFileSize.ToString() + ";";
					lTotalSlidesSize += lFileSize;
				}
			}
			// After the loop, iX is noOfSlides+1, so the demo movie's size goes into the slot just
			// after the last slide, index noOfSlides.
			if(addDemoSlide == true)
			{
				if(File.Exists(demoMovieFileName) == true)
				{
					System.IO.FileInfo flInfo = new System.IO.FileInfo(demoMovieFileName);
					lFileSize = flInfo.Length;
					lTotalSlidesSize += lFileSize;
					sPlayIconVisibilityScript = sPlayIconVisibilityScript + "SizeOfSlides[" + (iX-1) + "] = " + lFileSize.ToString() + ";";
				}
			}
			sPlayIconVisibilityScript = sPlayIconVisibilityScript + "var TotalSlidesSize =" + lTotalSlidesSize.ToString() +";";

			flashXMLWriter_in.AddScriptNode(sPlayIconVisibilityScript, true);

			return true;
		}

		
		/// <summary>
		/// Draws an opaque white rectangle at the slide size (not the movie size) and places it on
		/// the main timeline at the given depth, covering the last slide.
		/// </summary>
		private void AddDemoSlideBackground(ref FlashXMLDocWriter flashXMLDocWriter, int depth)
		{
			ShapeNodeInfo shpInfo = new ShapeNodeInfo();					
			FillStyleNodeInfo fillInfo = new FillStyleNodeInfo();
			string shapeID = "demoSldBgShpID";

			shpInfo.id = shapeID;
			shpInfo.type = "rectangle";
			shpInfo.rectangle.X = 0;
			shpInfo.rectangle.Y = 0;
			shpInfo.rectangle.Width = slideWidth;
			shpInfo.rectangle.Height = slideHeight;
			

			fillInfo.style = "1";
			fillInfo.hasAlpha = true;
			fillInfo.color = Color.FromArgb(255, 255, 255, 255);

			shpInfo.fillInfo = fillInfo;
			flashXMLDocWriter.AddRectangleShapeNode(shpInfo);
			flashXMLDocWriter.AddPlaceObjectNode(shapeID  ,depth.ToString() ,"Shape", true);

		}


		/// <summary>
		/// Emits the final frame. The background goes at depth, and then either the demo movie
		/// (centred, replacing the last slide's layer) or a red text banner goes at depth+1. The
		/// frame then plays the parent and stops.
		/// </summary>
		private void AddDemoSlide(ref FlashXMLDocWriter flashXMLDocWriter, int depth)
		{
			//at first the demo slide background will be fixed
			int demoMovieCenterX=0;
			int demoMovieCenterY=0;
			string sDemoMovieId = "demoID";
			string demoPlaceID = "PowerdBySlide";
			// Every builder advances depth after placing its last slide frame, so depth-1 is that
			// frame's layer.
			int oldDepth = depth - 1;

			// Centring uses integer halves and stays at 0 when the movie is not smaller than the
			// slide. Example: slide 720 wide, demo 400 wide → 360-200 = 160.
			if(slideWidth > demoMovieWidth)
			{
				demoMovieCenterX = slideWidth/2 - demoMovieWidth/2;
			}
			if(slideHeight > demoMovieHeight)
			{
				demoMovieCenterY = slideHeight/2 - demoMovieHeight/2;
			}

			// The post-increment leaves the background at the passed depth and puts the demo
			// content one above it.
			AddDemoSlideBackground(ref flashXMLDocWriter, depth++);


			if(File.Exists(demoMovieFileName) == true)
			{
				flashXMLDocWriter.AddExtSpriteNode(sDemoMovieId, demoMovieFileName);
				// The last slide's layer is removed only on this branch; when the demo file is
				// missing, the text banner is drawn over it.
				flashXMLDocWriter.AddRemoveObjectNode(oldDepth , true);
				flashXMLDocWriter.AddPlaceObjectNode(sDemoMovieId  ,demoPlaceID ,depth.ToString() ,"Sprite", true);			

				// The lowercase boolean tells the demo movie whether to resume the parent timeline
				// after its animation.
				string demoMovieScripts = "onClipEvent(load){var bPlayParentMovieAfterAllAnimation =" + autoAdvanceDemoSlide.ToString().ToLower() + "; var showDemo = true; }";
				flashXMLDocWriter.AddSpriteScriptNode(demoMovieScripts, true);
				flashXMLDocWriter.AddTranslateNode(demoMovieCenterX, demoMovieCenterY, true);
				flashXMLDocWriter.AddTranslateNode(demoMovieCenterX, demoMovieCenterY, true);
			}
			else
			{
				Text2NodeInfo txt2NodeInfo = new Text2NodeInfo();					
				string demoTextID = "demoTextID";
				FontInfo fontInfo = new FontInfo();
				fontInfo.SetFontInfo("Arial", 24,false, false, true, true, 0);
				string demoTextFontId = "demoTextFondID";
				flashXMLDocWriter.AddFontNode(fontInfo, demoTextFontId);
				txt2NodeInfo.alpha = 255;
				// The banner text depends on demoVersion. It is set in 24-point Arial, drawn in
				// red, and centred.
				if(demoVersion == true)
				{
					txt2NodeInfo.contentText = "PowerFlashPoint Demo version" ;
				}
				else
				{
					txt2NodeInfo.contentText = "Powered by ZendaVik" ;
				}
				txt2NodeInfo.fontID =demoTextFontId;
				txt2NodeInfo.id =demoTextID ;
				txt2NodeInfo.textAlignment = enumTextAlignment.center;
				txt2NodeInfo.textColor = Color.FromArgb(255,0,0);
				txt2NodeInfo.left =0;
				txt2NodeInfo.top =0;
			
				flashXMLDocWriter.AddText2Node(txt2NodeInfo);
				flashXMLDocWriter.AddPlaceObjectNode(demoTextID  , depth.ToString() , "Text", true);
			}

			flashXMLDocWriter.AddScriptNode("_parent.play();stop();", true);
			flashXMLDocWriter.AddShowFrameNode(1, true);

		}

	}
}
