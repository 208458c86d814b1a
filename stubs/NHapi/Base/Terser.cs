// Stand-in for NHapi 2.x (NHapi.Base.Util.Terser): reads a value by its path from the message root,
// e.g. "/MSH-9-1" or "/PROVIDER_CONTACT(1)/PRD-1(0)-1": groups, then SEGMENT-field-component-subcomponent,
// a repetition in brackets. A part the message lacks reads null.
using System.Linq;
using NHapi.Base.Model;

namespace NHapi.Base.Util
{
    public class Terser
    {
        private readonly IMessage _message;

        public Terser(IMessage message)
        {
            _message = message;
        }

        public string Get(string path)
        {
            var names = path.TrimStart('/').Split('/');
            var spec = names.Last().Split('-');
            IStructure structure = _message;
            foreach (var name in names.Take(names.Length - 1).Append(spec[0]))
            {
                var all = ((IGroup)structure).GetAll(Name(name, out var rep));
                if (all.Length <= rep)
                {
                    return null;
                }
                structure = all[rep];
            }
            var fields = ((ISegment)structure).GetField(int.Parse(Name(spec[1], out var fieldRep)));
            var type = fields.Length > fieldRep ? fields[fieldRep] : null;
            foreach (var index in spec.Skip(2).Select(int.Parse))
            {
                type = type is Varies varies ? varies.Data : type;
                type = type is IComposite composite ? composite.Components.ElementAtOrDefault(index - 1) : index == 1 ? type : null;
            }
            while (type is IComposite || type is Varies)
            {
                type = type is Varies varies ? varies.Data : ((IComposite)type).Components.FirstOrDefault();
            }
            return (type as IPrimitive)?.Value;
        }

        // "PRD(1)" is PRD, repetition 1
        private static string Name(string text, out int rep)
        {
            var open = text.IndexOf('(');
            rep = open < 0 ? 0 : int.Parse(text.Substring(open + 1, text.Length - open - 2));
            return open < 0 ? text : text.Substring(0, open);
        }
    }
}
