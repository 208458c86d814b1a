// Stand-in for the HL7 profile validator (DigitalHealth.Hl7ProfileValidator.ProfileParser): reads an HL7 v2
// conformance profile, <HL7v2xConformanceProfile><HL7v2xStaticDef MsgStructID=".."> with its Segment,
// SegGroup, Field and Component elements in message order. Usage is R (required), RE or O (may be empty)
// or X (not supported), O by default; Min is 1 where R, else 0; Max is a number or *, 1 by default.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DigitalHealth.Hl7ProfileValidator.Models;

namespace DigitalHealth.Hl7ProfileValidator
{
    public class ProfileParser
    {
        public RuntimeProfile Parse(string xml)
        {
            var staticDef = XDocument.Parse(xml).Root.Element("HL7v2xStaticDef") ?? throw new ArgumentException("The profile has no HL7v2xStaticDef");
            return new RuntimeProfile
            {
                Message = new MessageProfile { MsgStructID = (string)staticDef.Attribute("MsgStructID"), Children = Elements(staticDef) }
            };
        }

        private static IList<ProfileElement> Elements(XElement parent)
        {
            return parent.Elements().Select(e => new ProfileElement
            {
                Kind = e.Name.LocalName,
                Name = (string)e.Attribute("Name"),
                Usage = (string)e.Attribute("Usage") ?? "O",
                Min = (int?)e.Attribute("Min") ?? ((string)e.Attribute("Usage") == "R" ? 1 : 0),
                Max = (string)e.Attribute("Max") ?? "1",
                Length = (int?)e.Attribute("Length") ?? 0,
                Table = (string)e.Attribute("Table"),
                ConstantValue = (string)e.Attribute("ConstantValue"),
                Children = Elements(e)
            }).ToList();
        }
    }
}
