/*
 * Finds or adds elements in an XmlDocument: each method searches all descendants of rootNode with
 * XPath and returns the first match. Otherwise it creates the element in document and appends it
 * directly under rootNode.
 */
using System;
using System.Xml;



public class XMLHelper 
{
    public static XmlElement GetOrCreateElement(XmlNode rootNode, XmlDocument document, string name)
    {
        string query = String.Format(".//{0}", name);
        XmlElement element = rootNode.SelectSingleNode(query) as XmlElement;

        if (element == null)
        {
            element = document.CreateElement(name);
            rootNode.AppendChild(element);
        }

        return element;
    }

    public static XmlElement GetOrCreateElementWithAttribute(XmlNode rootNode, XmlDocument document, string name, string attributeName, string attributeValue)
    {
        // The query tests only that the attribute is present; the value is compared below, so name
        // item, attribute id and value 7 return the first item whose id is 7.
        string query = String.Format(".//{0}[@{1}]", name, attributeName);
        XmlElement element = null;
        // A null value is matched as empty text, so it finds an element whose attribute is present
        // but empty.
        string wantedValue = attributeValue ?? string.Empty;

        foreach (XmlNode node in rootNode.SelectNodes(query))
        {
            XmlElement candidate = node as XmlElement;
            if (candidate != null && candidate.GetAttribute(attributeName) == wantedValue)
            {
                element = candidate;
                break;
            }
        }

        if (element == null)
        {
            // Element didn't exist, so create one containing the attribute value.
            element = document.CreateElement(name);
            element.SetAttribute(attributeName, attributeValue);
            rootNode.AppendChild(element);
        }

        return element;
    }
}
