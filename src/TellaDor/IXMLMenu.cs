/*
 * Writes its menu representation through a supplied XmlWriter.
 */
using System.Xml;

namespace TellaDor
{
    public interface IXMLMenu
    {
        void ToMenuXML(XmlWriter writer);
    }
}
