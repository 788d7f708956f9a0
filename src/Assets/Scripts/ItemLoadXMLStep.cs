/*
 * Fills six per-dish ingredient-step lists on Item from a remote XML file, or from a bundled
 * resource when opening the remote file throws. The lists are recreated at the start of every
 * call, so values are appended to empty lists. Remote values are split among the lists by the
 * position of each text node. Local values are routed by element name and kept in document order.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;


[XmlRootAttribute("ItemsCollection")]
public class ItemLoadXMLStep : MonoBehaviour
{
    private static float value;
    private static XmlTextReader reader;
    private static bool loadExtern = false;
    private static string url = "http://config.example/CookingWorld/stepIngredients.xml";

    public static void Load(string path)
    {
        // The lists are replaced before either branch runs, so a second Load does not append to
        // the values of an earlier one.
        Item.levelIngredienteB = new List<int>();
        Item.levelIngredienteD = new List<int>();
        Item.levelIngredienteS = new List<int>();
        Item.levelIngredienteBD = new List<int>();
        Item.levelIngredienteHD = new List<int>();
        Item.levelIngredienteP = new List<int>();

        try
        {
            // Opening the file and the first Read both happen inside the try, and any failure
            // falls through to the local resource.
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
            int ind=0;
            while (reader.Read())
            {

                if (reader.NodeType == XmlNodeType.Text)
                {
                    // Every text node is parsed, including those past the last range that are then
                    // dropped, so every text value must be numeric.
                    value = float.Parse(reader.Value);
                    // Position ranges: 0–7 go to B (8 values), 8–12 to D (5), 13–18 to S (6),
                    // 19–31 to BD (13), 32–43 to HD (12) and 44–54 to P (11). Position 55 onward
                    // is ignored. For example, the 20th value (ind 19) is the first BD entry.
                    if (ind <8)
                    {
                        Item.levelIngredienteB.Add((int)value);
                    }
                    else if (ind>7 && ind <13)
                    {

                        Item.levelIngredienteD.Add((int)value);
                    }
                    else if (ind>12 && ind<19)
                    {
                        Item.levelIngredienteS.Add((int)value);
                    }
                    else if (ind>18 && ind<32)
                    {
                        Item.levelIngredienteBD.Add((int)value);
                    }
                    else if (ind>31 && ind<44)
                    {
                        Item.levelIngredienteHD.Add((int)value);
                    }
                    else if (ind>43 && ind<55)
                    {
                        Item.levelIngredienteP.Add((int)value);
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
                    // Each matching element appends one entry, so the number of levelIngredientB
                    // elements sets the length of levelIngredienteB.
                    if (node.Name == "levelIngredientB")
                    {
                        value = float.Parse(node.InnerText);
                        Item.levelIngredienteB.Add((int)value);
                    }
                    if (node.Name == "levelIngredientD")
                    {
                        value = float.Parse(node.InnerText);
                        Item.levelIngredienteD.Add((int)value);
                    }
                    if (node.Name == "levelIngredientS")
                    {
                        value = float.Parse(node.InnerText);
                        Item.levelIngredienteS.Add((int)value);
                    }
                    if (node.Name == "levelIngredientBD")
                    {
                        value = float.Parse(node.InnerText);
                        Item.levelIngredienteBD.Add((int)value);
                    }
                    if (node.Name == "levelIngredientHD")
                    {
                        value = float.Parse(node.InnerText);
                        Item.levelIngredienteHD.Add((int)value);
                    }
                    if (node.Name == "levelIngredientP")
                    {
                        value = float.Parse(node.InnerText);
                        Item.levelIngredienteP.Add((int)value);
                    }
                }
            }
        }
    }
}
