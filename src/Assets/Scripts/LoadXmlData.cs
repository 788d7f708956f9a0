/*
 * Parses the XML text of GameAsset and walks the child nodes of each element whose tag name equals
 * the requested level, checking each child's name against "goal".
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadXmlData : MonoBehaviour
{
	public TextAsset GameAsset;
	List<Dictionary<string, string>> levels = new List<Dictionary<string, string>>();
	Dictionary<string, string> obj;

	void Start ()
	{
		
	}

	public void GetLevel(string level)
	{
		XmlDocument levelDoc = new XmlDocument();
		// The whole asset is parsed again on every call, and LoadXml throws XmlException if the
		// text is malformed.
		levelDoc.LoadXml(GameAsset.text);

		// Matches by tag name at any depth, so several matching elements are each walked in turn.
		XmlNodeList  outerNode = levelDoc.GetElementsByTagName (level);

		// Retrieve the outer nodes
		foreach (XmlNode outer in outerNode)
		{
			XmlNodeList nodeList = outer.ChildNodes;
			obj = new Dictionary<string, string>();

			foreach (XmlNode node in nodeList)
			{
				if (node.Name == "goal")
				{

				
				}
			}
		}
	}
}
