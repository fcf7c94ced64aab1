/*
 * Holds an integer box number and emits it as an element named boxNumber; for example, 3 gives
 * content 3.
 */
using System.Xml.Linq;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen {
    public class Isa5BoxNumber : IAcfXmlElementProvider {

        public const string XmlElementNameBoxNumber = "boxNumber";

        public int BoxNumber { get; set; }

        public XElement GetXmlElement() {
            return new XElement(XmlElementNameBoxNumber, BoxNumber);
        }
    }
}
