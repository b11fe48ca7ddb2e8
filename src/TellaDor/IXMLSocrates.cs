/*
 * Writes its Socrates XML representation to a supplied XmlWriter.
 */
using System.Xml;

namespace TellaDor {

    public interface IXMLSocrates {
        void ToSocratesXML(XmlWriter writer);
    }
}
