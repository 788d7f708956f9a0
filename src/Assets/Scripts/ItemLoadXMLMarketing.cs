/*
 * Loads marketing and monetisation settings into static fields of Item, trying a remote XML file
 * first and a bundled resource second. Load opens and reads the remote document inside a try, and
 * any exception leaves the remote flag unset, which sends control to the local branch. The remote
 * branch assigns values by the position of each text node. The local branch matches values by
 * element name under VALUE elements, so the remote file must keep its order and the local file its
 * names. Numbers are parsed as floats and truncated to int before they are stored.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;


[XmlRootAttribute("ItemsCollection")]
public class ItemLoadXMLMarketing : MonoBehaviour
{
    private static float value;
    private static string valueString;
    private static XmlTextReader reader;
    private static bool loadExtern = false;
    private static string url = "http://config.example/CookingWorld/marketingVars.xml";

    public static void Load(string path)
    {
        try
        {
            // The reader fetches nothing until its first Read, so that call sits inside the try,
            // where a failed download or a malformed start lands in the catch.
            reader = new XmlTextReader(url);
            // A null resolver stops the reader from fetching external resources, such as DTDs,
            // that the document references.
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
            // Only text nodes are counted, and element and whitespace nodes are skipped, so ind is
            // the zero-based position of a value in the file.
            int ind=0;
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Text)
                {
                    // Position 10 holds the name string, so it is the one value that is not run
                    // through float.Parse.
                    if (ind != 10)
                        value = float.Parse(reader.Value);
                    if (ind == 0)
                    {
                        // Truncation example: a text value of 2.9 parses to 2.9f and is stored as
                        // 2.
                        Item.pretExtraTimp = (int)value;
                    }
                    else if (ind == 1)
                    {
                        Item.oreExtraTimp = (int)value;
                    }
                    else if (ind == 2)
                    {
                        Item.min2x = (int)value;
                    }
                    else if (ind == 3)
                    {
                        Item.intrariJoc = (int)value;
                    }
                    else if (ind == 4)
                    {
                        Item.minGift = (int)value;
                    }
                    else if (ind == 5)
                    {
                        Item.startAds = (int)value;
                    }
                    else if (ind == 6)
                    {
                        Item.minAds = (int)value;
                    }
                    else if (ind == 7)
                    {
                        Item.minGiftTeam = (int)value;
                    }
                    else if (ind ==8)
                    {
                        Item.ziuaNext = (int)value;
                    }
                    else if (ind == 9)
                    {
                        Item.lunaNext = (int)value;
                    }
                    else if (ind == 10)
                    {
                        // The raw text is kept as a string, matching the nameNext element of the
                        // local file.
                        valueString = (reader.Value);
                        Item.numeNext = valueString;
                    }
                    else if (ind == 11)
                    {
                        Item.nrOriPack = (int)value;
                    }
                    else if (ind == 12)
                    {
                        Item.minPromoInapp = (int)value;
                    }
                    else if (ind == 13)
                    {
                        Item.oreTornada = (int)value;
                    }
                    else if (ind == 14)
                    {
                        Item.nrVideo = (int)value;
                    }
                    else if (ind == 15)
                    {
                        Item.nrSpot = (int)value;
                    }
                    // Text nodes past position 15 are still counted but are assigned to nothing.
                    ind++;
                }
            }
            reader.Close();
        }
        else
        {
            //locala
            TextAsset textAsset = (TextAsset)Resources.Load(path);
            // Local fallback: path is a Resources path, and the text of the loaded TextAsset is
            // parsed as a whole document.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(textAsset.text);

            // Every VALUE element anywhere in the document is scanned, and settings are matched by
            // child element name, so their order does not matter here.
            XmlNodeList outerNode = xmlDoc.GetElementsByTagName("VALUE");

            foreach (XmlNode outer in outerNode)
            {
                XmlNodeList nodeList = outer.ChildNodes;

                foreach (XmlNode node in nodeList)
                {

                    // A name that never appears leaves its Item field at whatever value it already
                    // held. A name that repeats ends with the value of its last occurrence.
                    if (node.Name == "priceTime")
                    {
                        value = float.Parse(node.InnerText);
                        Item.pretExtraTimp = (int)value;
                    }
                    if (node.Name == "timeExtra")
                    {
                        value = float.Parse(node.InnerText);
                        Item.oreExtraTimp = (int)value;
                    }

                    if (node.Name == "min2x")
                    {
                        value = float.Parse(node.InnerText);
                        Item.min2x = (int)value;
                    }
                    if (node.Name == "openShop")
                    {
                        value = float.Parse(node.InnerText);
                        Item.intrariJoc = (int)value;
                    }
                    if (node.Name == "minGift")
                    {
                        value = float.Parse(node.InnerText);
                        Item.minGift = (int)value;
                    }
                    if (node.Name == "startInter")
                    {
                        value = float.Parse(node.InnerText);
                        Item.startAds = (int)value;
                    }
                    if (node.Name == "minInter")
                    {
                        value = float.Parse(node.InnerText);
                        Item.minAds = (int)value;
                    }
                    if (node.Name == "minGiftTeam")
                    {
                        value = float.Parse(node.InnerText);
                        Item.minGiftTeam = (int)value;
                    }
                    if (node.Name == "dayNext")
                    {
                        value = float.Parse(node.InnerText);
                        Item.ziuaNext = (int)value;
                    }
                    if (node.Name == "monthNext")
                    {
                        value = float.Parse(node.InnerText);
                        Item.lunaNext = (int)value;
                    }
                    if (node.Name == "nameNext")
                    {
                        valueString = (node.InnerText);
                        Item.numeNext = valueString;
                    }
                    // The element nrPromoInapp feeds Item.nrOriPack, the same field as remote
                    // position 11.
                    if (node.Name == "nrPromoInapp")
                    {
                        value = float.Parse(node.InnerText);
                        Item.nrOriPack = (int)value;
                    }
                    if (node.Name == "minPromoInapp")
                    {
                        value = float.Parse(node.InnerText);
                        Item.minPromoInapp = (int)value;
                    }
                    if (node.Name == "oreGiftTornada")
                    {
                        value = float.Parse(node.InnerText);
                        Item.oreTornada = (int)value;
                    }
                    if (node.Name == "nrVideo")
                    {
                        value = float.Parse(node.InnerText);
                        Item.nrVideo = (int)value;
                    }
                    // nrSpotPack feeds Item.nrSpot, the same field as remote position 15.
                    if (node.Name == "nrSpotPack")
                    {
                        value = float.Parse(node.InnerText);
                        Item.nrSpot = (int)value;
                    }
                }
            }
        }
    }
}
