/*
 * Plain data holders that a caller fills and hands to FlashXMLDocWriter, which copies each public
 * field into an XML attribute. The Set methods only assign fields, and two of them also stamp
 * fixed strings (style, type) that the writer emits unchanged. Nothing here checks ranges or
 * nulls.
 */
using System;
using System.Drawing;

namespace ZendaVik.Utils.FlashConverter
{
	//////////////////////////////////////////////////////////
	//The movie's header: frame, rate, version
	//
	public class MovieAttributes
	{
		/// <summary>
		/// Emitted as the Movie element's left, top, right and bottom attributes exactly as given,
		/// with no conversion.
		/// </summary>
		public int left,top,right,bottom;
		public float frameRate;
		public byte version;
		public bool compressed;
		public int quality;
		public void SetAttributes(int left, int top, int right, int bottom, float frameRate, byte version, bool compressed, int quality)
		{
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
			this.frameRate = frameRate;
			this.version = version;
			this.compressed = compressed;
			this.quality = quality;
		}
	}

	//////////////////////////////////////////////////////////
	//A shape's fill
	//
	public class FillStyleNodeInfo
	{
		public string style;
		public bool hasAlpha;
		public Color color;
		public void SetColorFillInfo(Color color, bool hasAlpha)
		{
			// Always the string "1", whatever the color; the writer copies it into the Shape's
			// fillStyle attribute.
			style = "1";
			this.color = color;
			this.hasAlpha = hasAlpha;
		}
	}

	//////////////////////////////////////////////////////////
	//A shape: its id, kind, rectangle and fill
	//
	public class ShapeNodeInfo
	{
		public string id;
		public string type;
		public Rectangle rectangle;
		public FillStyleNodeInfo fillInfo;
		public void SetRectangleShapeInfo(string id, Rectangle rectangle, FillStyleNodeInfo fillInfo)
		{
			// The writer copies type verbatim and emits the rectangle's Left, Top, Right and
			// Bottom, so Rectangle(0, 0, 720, 540) becomes right 720 and bottom 540.
			type = "rectangle";
			this.id = id;
			this.rectangle = rectangle;
			this.fillInfo = fillInfo;
		}
	}

	//////////////////////////////////////////////////////////
	//A font to embed
	//
	public class FontInfo
	{
		public string name;
		public int size;
		public bool bold,italic,wideCodes,hasLayout;
		public int languageCode;
		public void SetFontInfo(string name, int size, bool bold, bool italic, bool wideCodes, bool hasLayout, int languageCode)
		{
			this.name = name;
			this.size = size;
			this.bold = bold;
			this.italic = italic;
			this.wideCodes = wideCodes;
			this.hasLayout = hasLayout;
			this.languageCode = languageCode;
		}
	}

	public enum enumTextAlignment
	{
		center
	}

	//////////////////////////////////////////////////////////
	//A text field
	//
	public class Text2NodeInfo
	{
		public string id;
		public string fontID;
		public string contentText;
		public int alpha;
		public Color textColor;
		public enumTextAlignment textAlignment;
		public int left,top;
	}

	//////////////////////////////////////////////////////////
	//The preloader movie, placed before the first slide
	//(no preloader where it or its file is null)
	//
	public class PreloaderInfo
	{
		public string preloaderSWFFile;
		public string preloaderPlaceName;
		public string formatString;
		public int left,top;
	}
}
