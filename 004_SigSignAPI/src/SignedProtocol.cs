/*
 * XML shape holding a list of Id entries, each serialized as an Index element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Sig.SignAPI
{
    public class SignedProtocol
    {
        [XmlElement("Index")] public List<Id> Id { get; set; }
    }
}
