using System;
using System.Xml;

namespace ZendaVik.PowerQuizPoint.PQPCommon
{
	public enum PQPSlideType
	{
		NormalSlide,
		InformationElement,
		MultipleChoiceQSlide,
		MarkSlide
	}

	//////////////////////////////////////////////////////////
	//A slide of the quiz: its master slide and its kind
	//
	public class SlideInfo
	{
		public string fileNameForMasterSlide = "";
		public string languageIndependentFileNameForMaster = "";
		public PQPSlideType pqpSlideType;
	}

	//////////////////////////////////////////////////////////
	//The slide notes file: one child element per slide
	//
	public class SlideNotesXmlManip
	{
		private XmlDocument xmlDoc = new XmlDocument();

		public void OpenDoc (string path)
		{
			xmlDoc.Load(path);
		}

		//////////////////////////////////////////////////////////
		//	The notes of the i-th slide (from 1), "" where there is none
		//
		public string GetSlideNotesByNodeIndex (int index)
		{
			string result = "";
			XmlNode notesNode = xmlDoc.DocumentElement.SelectSingleNode("*[" + index + "]");
			if(notesNode != null)
			{
				result = notesNode.InnerText;
			}
			return(result);
		}

	}	//End of the SlideNotesXmlManip class
}
