/*
 * Builds three float timer lists on Item from a remote XML file, or from a bundled resource when
 * reading the remote file throws. The remote branch routes values by text-node position across two
 * blocks of ranges, and the local branch routes them by element name. Values are kept as floats
 * without truncation.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;


[XmlRootAttribute("ItemsCollection")]
public class ItemLoadXMLTimer : MonoBehaviour
{
    private static float value;
    private static XmlTextReader reader;
    private static bool loadExtern = false;

    private static string url = "http://config.example/CookingWorld/cookingTime.xml";

    public static void Load(string path)
    {
        // The lists are replaced on every call, so they hold only the values from this load.
        Item.timerVerde = new List<float>();
        Item.timerRosu = new List<float>();
        Item.timerVerdeMin = new List<float>();

        try
        {
            reader = new XmlTextReader(url);
            reader.XmlResolver = null;
            reader.Read();
            loadExtern = true;
        }
        catch (Exception)
        {
            //eroare
        }

        if (loadExtern)
        {
            int ind = 0;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Text)
                {
                    value = float.Parse(reader.Value);
                    // Positions 0–31 and 84–89 go to timerVerde (38 values), 32–51 and 90–94 to
                    // timerRosu (25), and 52–83 and 95–100 to timerVerdeMin (38). Position 101
                    // onward is dropped. For example, ind 92 fails the first test and matches the
                    // 90–94 range of the second.
                    if (ind < 32 || (ind > 83 && ind < 90))
                    {
                        Item.timerVerde.Add(value);
                    }
                    else if (ind < 52 || (ind > 89 && ind < 95))
                    {

                        Item.timerRosu.Add(value);
                    }
                    else if (ind < 84 || (ind > 94 && ind < 101))
                    {
                        Item.timerVerdeMin.Add(value);
                    }
                    ind++;
                }
            }
            reader.Close();
        }
        else
        {
            //locala
            TextAsset textAsset = (TextAsset)Resources.Load(path);
            XmlDocument xmlDoc = new XmlDocument();         
            xmlDoc.LoadXml(textAsset.text);

            XmlNodeList outerNode = xmlDoc.GetElementsByTagName("VALUE");

            foreach (XmlNode outer in outerNode)
            {
                XmlNodeList nodeList = outer.ChildNodes;

                foreach (XmlNode node in nodeList)
                {
                    // Local values are appended per element name, in document order.
                    if (node.Name == "verde")
                    {
                        value = float.Parse(node.InnerText);
                        Item.timerVerde.Add(value);
                    }
                    if (node.Name == "rosu")
                    {
                        value = float.Parse(node.InnerText);
                        Item.timerRosu.Add(value);
                    }
                    if (node.Name == "verdeMin")
                    {
                        value = float.Parse(node.InnerText);
                        Item.timerVerdeMin.Add(value);
                    }
                }
            }
        }
    }
}
