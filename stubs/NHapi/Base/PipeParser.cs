// Stand-in for NHapi 2.x (NHapi.Base.Parser): reads and writes pipe-delimited ("ER7") HL7 v2 messages.
// Parse picks the message class from MSH-9 and MSH-12, then places each segment at its place in the
// structure; a segment the structure has no place for is left out.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NHapi.Base.Model;
using NHapi.Base.validation;

namespace NHapi.Base.Parser
{
    public class EncodingCharacters
    {
        // encodingCharacters: component, repetition, escape and subcomponent characters; null for "^~\&"
        public EncodingCharacters(char fieldSeparator, string encodingCharacters)
        {
            var characters = encodingCharacters ?? "^~\\&";
            FieldSeparator = fieldSeparator;
            ComponentSeparator = characters[0];
            RepetitionSeparator = characters[1];
            EscapeCharacter = characters[2];
            SubcomponentSeparator = characters[3];
        }

        public char FieldSeparator { get; }

        public char ComponentSeparator { get; }

        public char RepetitionSeparator { get; }

        public char EscapeCharacter { get; }

        public char SubcomponentSeparator { get; }

        public override string ToString() => $"{ComponentSeparator}{RepetitionSeparator}{EscapeCharacter}{SubcomponentSeparator}";
    }

    public class PipeParser
    {
        private const string EscapeCodes = "FSRET";

        public IValidationContext ValidationContext { get; set; }

        public IMessage Parse(string message)
        {
            var lines = message.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length == 0 || !lines[0].StartsWith("MSH") || lines[0].Length < 8)
            {
                throw new HL7Exception("The message does not start with an MSH segment");
            }
            var encoding = new EncodingCharacters(lines[0][3], lines[0].Substring(4, 4));
            var msh = lines[0].Split(encoding.FieldSeparator);
            var messageType = msh.Length > 8 ? msh[8].Split(encoding.ComponentSeparator) : new string[0];
            var version = msh.Length > 11 ? msh[11].Split(encoding.ComponentSeparator)[0] : "";
            var structure = messageType.Length > 2 && messageType[2] != "" ? messageType[2] : string.Join("_", messageType.Take(2));
            var type = ModelFactory.Find($"NHapi.Model.V{version.Replace(".", "")}.Message.{structure}");
            if (type == null)
            {
                throw new HL7Exception($"No message structure '{structure}' is known for HL7 version '{version}'");
            }
            var result = (AbstractMessage)Activator.CreateInstance(type);
            ParseGroup(result, lines, 0, encoding, true);
            return result;
        }

        public static string Encode(IMessage source, EncodingCharacters encodingChars)
        {
            var text = new StringBuilder();
            EncodeGroup(source, text, encodingChars);
            return text.ToString();
        }

        // Places segments from lines[index] on into the group; returns the index of the first one it has no place for.
        private int ParseGroup(AbstractGroup group, string[] lines, int index, EncodingCharacters encoding, bool top)
        {
            var names = group.Names;
            var position = 0;
            while (index < lines.Length)
            {
                var name = lines[index].Substring(0, Math.Min(3, lines[index].Length));
                var i = position;
                while (i < names.Length && group.FirstSegment(names[i]) != name)
                {
                    i++;
                }
                if (i == names.Length)
                {
                    if (!top)
                    {
                        break;
                    }
                    index++;
                    continue;
                }
                var child = group.GetStructure(names[i], group.GetAll(names[i]).Length);
                if (child is AbstractGroup childGroup)
                {
                    index = ParseGroup(childGroup, lines, index, encoding, false);
                }
                else
                {
                    ParseSegment((AbstractSegment)child, lines[index++], encoding);
                }
                position = group.IsRepeating(names[i]) ? i : i + 1;
            }
            return index;
        }

        private void ParseSegment(AbstractSegment segment, string line, EncodingCharacters encoding)
        {
            var fields = line.Split(encoding.FieldSeparator);
            var isMsh = segment.GetStructureName() == "MSH";
            if (isMsh)
            {
                ((IPrimitive)segment.GetField(1, 0)).Value = encoding.FieldSeparator.ToString();
                ((IPrimitive)segment.GetField(2, 0)).Value = fields[1];
            }
            for (var i = isMsh ? 2 : 1; i < fields.Length; i++)
            {
                var reps = fields[i] == "" ? new string[0] : fields[i].Split(encoding.RepetitionSeparator);
                for (var rep = 0; rep < reps.Length; rep++)
                {
                    var type = segment.GetField(isMsh ? i + 1 : i, rep);
                    if (type is Varies varies)
                    {
                        // the value type is named in field 2 (OBX-2)
                        var valueType = (segment.GetField(2).FirstOrDefault() as IPrimitive)?.Value;
                        varies.Data = ModelFactory.CreateType(valueType ?? "", ModelFactory.ModelRoot(segment.GetType()));
                    }
                    ParseType(type, reps[rep], encoding, 0);
                }
            }
        }

        // level 0 is a field (components split by ^), 1 a component (split by &), 2 a subcomponent.
        private void ParseType(IType type, string text, EncodingCharacters encoding, int level)
        {
            var separator = level == 0 ? encoding.ComponentSeparator : encoding.SubcomponentSeparator;
            if (type is Varies varies)
            {
                ParseType(varies.Data, text, encoding, level);
            }
            else if (type is GenericComposite generic)
            {
                foreach (var part in level < 2 ? text.Split(separator) : new[] { text })
                {
                    var component = level == 0 ? new GenericComposite() : (IType)new GenericPrimitive();
                    generic.Add(component);
                    ParseType(component, part, encoding, level + 1);
                }
            }
            else if (type is IComposite composite)
            {
                var parts = level < 2 ? text.Split(separator) : new[] { text };
                var components = composite.Components;
                for (var i = 0; i < parts.Length && i < components.Length; i++)
                {
                    ParseType(components[i], parts[i], encoding, level < 2 ? level + 1 : level);
                }
            }
            else if (type is IPrimitive primitive && text != "")
            {
                var value = Unescape(level < 2 ? text.Split(separator)[0] : text, encoding);
                if (ValidationContext != null && !ValidationContext.IsValid(primitive.TypeName, value))
                {
                    throw new HL7Exception($"The value '{value}' is not a valid {primitive.TypeName}");
                }
                primitive.Value = value;
            }
        }

        private static void EncodeGroup(IGroup group, StringBuilder text, EncodingCharacters encoding)
        {
            foreach (var structure in group.Names.SelectMany(group.GetAll))
            {
                if (structure is IGroup child)
                {
                    EncodeGroup(child, text, encoding);
                }
                else
                {
                    text.Append(EncodeSegment((ISegment)structure, encoding)).Append('\r');
                }
            }
        }

        private static string EncodeSegment(ISegment segment, EncodingCharacters encoding)
        {
            var name = segment.GetStructureName();
            var fields = new List<string> { name };
            if (name == "MSH")
            {
                fields.Add(encoding.ToString());
            }
            for (var i = name == "MSH" ? 3 : 1; i <= segment.NumFields(); i++)
            {
                var reps = segment.GetField(i).Select(t => EncodeType(t, encoding, 0));
                fields.Add(string.Join(encoding.RepetitionSeparator.ToString(), reps).TrimEnd(encoding.RepetitionSeparator));
            }
            return string.Join(encoding.FieldSeparator.ToString(), fields).TrimEnd(encoding.FieldSeparator);
        }

        private static string EncodeType(IType type, EncodingCharacters encoding, int level)
        {
            if (type is Varies varies)
            {
                return varies.Data == null ? "" : EncodeType(varies.Data, encoding, level);
            }
            if (type is IPrimitive primitive)
            {
                return Escape(primitive.Value ?? "", encoding);
            }
            var components = ((IComposite)type).Components;
            if (level == 2)
            {
                return components.Length == 0 ? "" : EncodeType(components[0], encoding, level);
            }
            var separator = level == 0 ? encoding.ComponentSeparator : encoding.SubcomponentSeparator;
            return string.Join(separator.ToString(), components.Select(c => EncodeType(c, encoding, level + 1))).TrimEnd(separator);
        }

        // The characters that \F\, \S\, \R\, \E\ and \T\ stand for.
        private static char[] Escaped(EncodingCharacters encoding) => new[]
        {
            encoding.FieldSeparator, encoding.ComponentSeparator, encoding.RepetitionSeparator, encoding.EscapeCharacter, encoding.SubcomponentSeparator
        };

        private static string Escape(string value, EncodingCharacters encoding)
        {
            var escaped = Escaped(encoding);
            var text = new StringBuilder();
            foreach (var c in value)
            {
                var code = Array.IndexOf(escaped, c);
                if (code < 0)
                {
                    text.Append(c);
                }
                else
                {
                    text.Append(encoding.EscapeCharacter).Append(EscapeCodes[code]).Append(encoding.EscapeCharacter);
                }
            }
            return text.ToString();
        }

        private static string Unescape(string value, EncodingCharacters encoding)
        {
            var escaped = Escaped(encoding);
            var text = new StringBuilder();
            for (var i = 0; i < value.Length; i++)
            {
                var code = i + 2 < value.Length && value[i] == encoding.EscapeCharacter && value[i + 2] == encoding.EscapeCharacter ? EscapeCodes.IndexOf(value[i + 1]) : -1;
                if (code < 0)
                {
                    text.Append(value[i]);
                }
                else
                {
                    text.Append(escaped[code]);
                    i += 2;
                }
            }
            return text.ToString();
        }
    }
}
