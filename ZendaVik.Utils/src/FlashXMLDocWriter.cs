/*
 * Builds an XmlDocument describing a Flash movie and saves it to a file. CreateMovieHeaderNode
 * must run first, since every other method appends under the Movie element it stores. Definition
 * methods append straight to Movie; timeline methods pick their parent through Timeline, which is
 * either Movie or the Sprite that the latest AddSpriteNode stored in spriteNode. Every element is
 * made by AddNode, which turns name/value pairs into attributes and drops pairs with a null value.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Xml;

using ZendaVik.Utils.FlashConverter;

namespace ZendaVik.Utils.XML
{
	//////////////////////////////////////////////////////////
	//Builds the XML description of a Flash movie in memory,
	//one element per call, in the order of the calls.
	//The last bool of a timeline call: true, the main movie's
	//timeline; false, the sprite most recently started.
	//(Making the SWF from it is another program's job.)
	//
	public class FlashXMLDocWriter
	{
		private XmlDocument xmlDoc = new XmlDocument();
		private XmlElement movieNode;
		private XmlElement spriteNode;

		public void CreateMovieHeaderNode(MovieAttributes movieAttributes)
		{
			// This element becomes the document element; a second call would add a second root,
			// which XmlDocument rejects with an exception.
			movieNode = AddNode(xmlDoc, "Movie", "left", movieAttributes.left, "top", movieAttributes.top, "right", movieAttributes.right, "bottom", movieAttributes.bottom, "frameRate", movieAttributes.frameRate, "version", movieAttributes.version, "compressed", movieAttributes.compressed, "quality", movieAttributes.quality);
		}

		public void AddBackgroundNode(int red, int green, int blue)
		{
			AddNode(movieNode, "Background", "red", red, "green", green, "blue", blue);
		}

		//////////////////////////////////////////////////////////
		//	Definitions
		//
		public void AddRectangleShapeNode(ShapeNodeInfo shapeInfo)
		{
			Rectangle rect = shapeInfo.rectangle;
			// Color is written as eight hex ARGB digits, so opaque red gives FFFF0000; fillInfo
			// must be set before this call.
			AddNode(movieNode, "Shape", "id", shapeInfo.id, "type", shapeInfo.type, "left", rect.Left, "top", rect.Top, "right", rect.Right, "bottom", rect.Bottom, "fillStyle", shapeInfo.fillInfo.style, "hasAlpha", shapeInfo.fillInfo.hasAlpha, "color", shapeInfo.fillInfo.color.ToArgb().ToString("X8"));
		}

		public void AddSpriteNode(string id)
		{
			// AddNode leaves out the null export name, so the Sprite gets no exportName attribute.
			AddSpriteNode(id, null);
		}

		public void AddSpriteNode(string id, string exportName)
		{
			// Replaces spriteNode, so later timeline calls with mainTimeline false write into this
			// sprite until the next one is started.
			spriteNode = AddNode(movieNode, "Sprite", "id", id, "exportName", exportName);
		}

		public void AddExtSpriteNode(int id, string swfFile)
		{
			AddExtSpriteNode(id.ToString(), swfFile, null);
		}

		public void AddExtSpriteNode(string id, string swfFile)
		{
			AddExtSpriteNode(id, swfFile, null);
		}

		public void AddExtSpriteNode(int id, string swfFile, string exportName)
		{
			AddExtSpriteNode(id.ToString(), swfFile, exportName);
		}

		public void AddExtSpriteNode(string id, string swfFile, string exportName)
		{
			AddNode(movieNode, "ExtSprite", "id", id, "swfFile", swfFile, "exportName", exportName);
		}

		public void AddSoundNode(string id, string soundFile, string exportName)
		{
			AddNode(movieNode, "Sound", "id", id, "soundFile", soundFile, "exportName", exportName);
		}

		public void AddFontNode(FontInfo fontInfo, string id)
		{
			AddNode(movieNode, "Font", "id", id, "name", fontInfo.name, "size", fontInfo.size, "bold", fontInfo.bold, "italic", fontInfo.italic, "wideCodes", fontInfo.wideCodes, "hasLayout", fontInfo.hasLayout, "languageCode", fontInfo.languageCode);
		}

		public void AddText2Node(Text2NodeInfo textInfo)
		{
			// InnerText is set after the attributes, so the content becomes escaped text inside
			// the element; alignment comes out as the enum member's name.
			AddNode(movieNode, "Text", "id", textInfo.id, "fontID", textInfo.fontID, "alpha", textInfo.alpha, "color", textInfo.textColor.ToArgb().ToString("X8"), "alignment", textInfo.textAlignment, "left", textInfo.left, "top", textInfo.top).InnerText = textInfo.contentText;
		}

		//////////////////////////////////////////////////////////
		//	Timeline
		//
		public void AddPlaceObjectNode(string id, string depth, string type, bool mainTimeline)
		{
			AddPlaceObjectNode(id, null, depth, type, mainTimeline);
		}

		public void AddPlaceObjectNode(string id, string name, string depth, string type, bool mainTimeline)
		{
			AddNode(Timeline(mainTimeline), "PlaceObject", "id", id, "name", name, "depth", depth, "type", type);
		}

		//	Position of the object placed last
		public void AddTranslateNode(int x, int y, bool mainTimeline)
		{
			// Attaches to the last PlaceObject of the chosen timeline; one must already exist,
			// otherwise the parent is null and the append fails.
			AddNode(LastPlacedObject(mainTimeline), "Translate", "x", x, "y", y);
		}

		//	onClipEvent script of the object placed last
		public void AddSpriteScriptNode(string script, bool mainTimeline)
		{
			AddNode(LastPlacedObject(mainTimeline), "SpriteScript").InnerText = script;
		}

		//	Frame action
		public void AddScriptNode(string script, bool mainTimeline)
		{
			AddNode(Timeline(mainTimeline), "Script").InnerText = script;
		}

		public void AddShowFrameNode(int count, bool mainTimeline)
		{
			AddNode(Timeline(mainTimeline), "ShowFrame", "count", count);
		}

		public void AddRemoveObjectNode(int depth, bool mainTimeline)
		{
			AddNode(Timeline(mainTimeline), "RemoveObject", "depth", depth);
		}

		public void SaveDocument(string path)
		{
			xmlDoc.Save(path);
		}

		private XmlNode Timeline(bool mainTimeline)
		{
			// spriteNode stays null until AddSpriteNode runs, so a false argument before that
			// leaves no parent to append to.
			return(mainTimeline ? movieNode : spriteNode);
		}

		private XmlNode LastPlacedObject(bool mainTimeline)
		{
			return(Timeline(mainTimeline).SelectSingleNode("PlaceObject[last()]"));
		}

		//	Appends an element with the attributes given as name, value pairs (a null value is left out)
		private XmlElement AddNode(XmlNode parent, string name, params object[] attributes)
		{
			XmlElement node = xmlDoc.CreateElement(name);
			// Attributes arrive as alternating name and value, so an odd count would read past the
			// end of the array.
			for(int i = 0; i < attributes.Length; i += 2)
			{
				if(attributes[i + 1] != null)
				{
					// InvariantCulture keeps a frame rate such as 12.5 as "12.5" under any system
					// culture; bools come out as True or False.
					node.SetAttribute((string)attributes[i], Convert.ToString(attributes[i + 1], CultureInfo.InvariantCulture));
				}
			}
			parent.AppendChild(node);
			return(node);
		}

	}	//End of the FlashXMLDocWriter class
}
