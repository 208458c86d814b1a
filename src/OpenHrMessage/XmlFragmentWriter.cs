using System.IO;
using System.Text;
using System.Xml;

namespace OpenHrMessage
{
    /// <summary>
    /// Writes XML without the &lt;?xml?&gt; declaration, so the message can be embedded in another document
    /// </summary>
    public class XmlFragmentWriter : XmlTextWriter
    {
        public XmlFragmentWriter(Stream stream, Encoding encoding) : base(stream, encoding)
        {
        }

        public override void WriteStartDocument()
        {
        }
    }
}
