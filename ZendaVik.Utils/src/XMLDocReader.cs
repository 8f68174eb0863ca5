using System;
using System.Xml;

namespace ZendaVik.Utils.XML
{
	//////////////////////////////////////////////////////////
	//Steps through the child elements of an XML document's
	//document element, one after the other
	//
	public class XMLDocReader
	{
		private XmlDocument xmlDoc = new XmlDocument();
		public XmlNode CurrentNode;

		//////////////////////////////////////////////////////////
		//	Loads the document; its document element is current
		//
		public void LoadDocument (string path)
		{
			xmlDoc.Load(path);
			CurrentNode = xmlDoc.DocumentElement;
		}

		//////////////////////////////////////////////////////////
		//	Makes the first child element of the document element
		//	current; true if there is one
		//
		public bool FindFirstNode ()
		{
			CurrentNode = NextElement(xmlDoc.DocumentElement.FirstChild);
			return(CurrentNode != null);
		}

		//////////////////////////////////////////////////////////
		//	Hands back the current element, makes the next sibling
		//	element current; true if there is one
		//
		public bool FindNextNode (ref XmlNode node)
		{
			node = CurrentNode;
			if(CurrentNode != null)
			{
				CurrentNode = NextElement(CurrentNode.NextSibling);
			}
			return(CurrentNode != null);
		}

		//////////////////////////////////////////////////////////
		//	The attribute's value, "" where the node lacks it
		//
		static public string GetAttributeValue (XmlNode node, string name)
		{
			string result = "";
			XmlAttribute attribute = node.Attributes[name];
			if(attribute != null)
			{
				result = attribute.Value;
			}
			return(result);
		}

		private static XmlNode NextElement (XmlNode node)
		{
			while(node != null && node.NodeType != XmlNodeType.Element)
			{
				node = node.NextSibling;
			}
			return(node);
		}

	}	//End of the XMLDocReader class
}
