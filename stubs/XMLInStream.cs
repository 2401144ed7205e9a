// Stand-in for the XMLInStream reader: real parsing with System.Xml. It walks the children of the
// root (List) and reads the attributes of the current element.
using System;
using System.Xml.Linq;

public class XMLInStream
{
    readonly XElement element;

    public XMLInStream(string text) : this(XDocument.Parse(text).Root) { }
    XMLInStream(XElement element) { this.element = element; }

    public XMLInStream List(string tag, Action<XMLInStream> each)
    {
        foreach (XElement child in element.Elements(tag)) each(new XMLInStream(child));
        return this;
    }
    public XMLInStream Attribute(string name, out string value)
    {
        XAttribute attribute = element.Attribute(name);
        value = attribute == null ? null : attribute.Value;
        return this;
    }
    public bool HasAttribute(string name) { return element.Attribute(name) != null; }
}
