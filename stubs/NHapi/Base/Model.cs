// Stand-in for NHapi 2.x (NHapi.Base.Model): the message model that PipeParser fills and encodes.
// Data types, segments, groups and messages are described by the names of their parts; each part is
// made from the class of that name in the model's version (NHapi.Model.V24, NHapi.Model.V231), and a
// part the stand-in has no class for is kept as a generic one, so that nothing read is lost.
using System;
using System.Collections.Generic;
using System.Linq;
using NHapi.Base.Model.Primitive;

namespace NHapi.Base.Model
{
    public interface IType
    {
        string TypeName { get; }
    }

    public interface IPrimitive : IType
    {
        string Value { get; set; }
    }

    public interface IComposite : IType
    {
        IType[] Components { get; }
    }

    public interface IStructure
    {
        string GetStructureName();
    }

    public interface ISegment : IStructure
    {
        int NumFields();
        IType[] GetField(int number);
        IType GetField(int number, int rep);
    }

    public interface IGroup : IStructure
    {
        string[] Names { get; }
        IStructure[] GetAll(string name);
    }

    public interface IMessage : IGroup
    {
        string Version { get; }
    }

    public abstract class AbstractPrimitive : IPrimitive
    {
        public string Value { get; set; }

        public virtual string TypeName => GetType().Name;

        public override string ToString() => Value;
    }

    public class GenericPrimitive : AbstractPrimitive
    {
    }

    public abstract class AbstractComposite : IComposite
    {
        protected readonly List<IType> Parts;

        // typeNames: the data type of each component, in order, separated by spaces
        protected AbstractComposite(string typeNames)
        {
            var root = ModelFactory.ModelRoot(GetType());
            Parts = typeNames.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(n => ModelFactory.CreateType(n, root)).ToList();
        }

        public IType[] Components => Parts.ToArray();

        public virtual string TypeName => GetType().Name;

        protected T Get<T>(int index) where T : IType => (T)Parts[index];
    }

    // A data type the stand-in has no class for: it takes as many components as it is given.
    public class GenericComposite : AbstractComposite
    {
        public GenericComposite() : base("")
        {
        }

        public override string TypeName => "UNKNOWN";

        public void Add(IType component) => Parts.Add(component);
    }

    // A field whose data type is named elsewhere in the segment (OBX-5 by OBX-2).
    public class Varies : IType
    {
        public IType Data { get; set; }

        public string TypeName => "Varies";
    }

    public abstract class AbstractSegment : ISegment
    {
        private readonly string[] _types;
        private readonly string _root;
        private readonly List<List<IType>> _fields = new List<List<IType>>();

        // typeNames: the data type of each field, in order, separated by spaces
        protected AbstractSegment(string typeNames, string root = null)
        {
            _types = typeNames.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            _root = root ?? ModelFactory.ModelRoot(GetType());
        }

        public virtual string GetStructureName() => GetType().Name;

        public int NumFields() => Math.Max(_types.Length, _fields.Count);

        public IType[] GetField(int number) => number <= _fields.Count ? _fields[number - 1].ToArray() : new IType[0];

        public IType GetField(int number, int rep)
        {
            while (_fields.Count < number)
            {
                _fields.Add(new List<IType>());
            }
            var reps = _fields[number - 1];
            while (reps.Count <= rep)
            {
                reps.Add(ModelFactory.CreateType(number <= _types.Length ? _types[number - 1] : "", _root));
            }
            return reps[rep];
        }

        protected T Field<T>(int number, int rep = 0) where T : IType => (T)GetField(number, rep);

        protected T[] Fields<T>(int number) => GetField(number).Cast<T>().ToArray();
    }

    // A segment the stand-in has no class for: its fields are kept as they were read.
    public class GenericSegment : AbstractSegment
    {
        private readonly string _name;

        public GenericSegment(string name, string root) : base("", root)
        {
            _name = name;
        }

        public override string GetStructureName() => _name;
    }

    public abstract class AbstractGroup : IGroup
    {
        private readonly string[] _names;
        private readonly bool[] _repeating;
        private readonly Dictionary<string, List<IStructure>> _structures = new Dictionary<string, List<IStructure>>();

        // structure: the segments (three letters) and groups in order, separated by spaces; "*" marks one that repeats
        protected AbstractGroup(string structure)
        {
            var parts = structure.Split(' ');
            _names = parts.Select(p => p.TrimEnd('*')).ToArray();
            _repeating = parts.Select(p => p.EndsWith("*")).ToArray();
        }

        public string[] Names => _names;

        public virtual string GetStructureName() => GetType().Name;

        public bool IsRepeating(string name) => _repeating[Array.IndexOf(_names, name)];

        public IStructure[] GetAll(string name) => _structures.TryGetValue(name, out var list) ? list.ToArray() : new IStructure[0];

        public IStructure GetStructure(string name, int rep)
        {
            if (!_structures.TryGetValue(name, out var list))
            {
                _structures[name] = list = new List<IStructure>();
            }
            while (list.Count <= rep)
            {
                list.Add(ModelFactory.CreateStructure(name, this));
            }
            return list[rep];
        }

        // The name of the segment that a child starts with.
        public string FirstSegment(string name) => name.Length == 3 ? name : ((AbstractGroup)ModelFactory.CreateStructure(name, this)).FirstSegment();

        private string FirstSegment() => FirstSegment(_names[0]);

        protected T Get<T>(string name, int rep = 0) where T : IStructure => (T)GetStructure(name, rep);

        protected IEnumerable<T> All<T>(string name) => GetAll(name).Cast<T>();
    }

    public abstract class AbstractMessage : AbstractGroup, IMessage
    {
        protected AbstractMessage(string structure) : base(structure)
        {
        }

        // NHapi.Model.V231 is version 2.3.1
        public string Version => string.Join(".", ModelFactory.ModelRoot(GetType()).Substring("NHapi.Model.V".Length).ToCharArray());
    }

    public static class ModelFactory
    {
        // The model a class belongs to: NHapi.Model.V24 for NHapi.Model.V24.Datatype.CE
        public static string ModelRoot(Type type) => type.Namespace.Substring(0, type.Namespace.LastIndexOf('.'));

        public static Type Find(string fullName) => typeof(ModelFactory).Assembly.GetType(fullName);

        public static IType CreateType(string name, string root)
        {
            var type = Find($"{root}.Datatype.{name}") ?? Find($"{typeof(TSComponentOne).Namespace}.{name}") ?? Find($"{typeof(Varies).Namespace}.{name}");
            return type != null && typeof(IType).IsAssignableFrom(type) ? (IType)Activator.CreateInstance(type) : new GenericComposite();
        }

        public static IStructure CreateStructure(string name, AbstractGroup parent)
        {
            var root = ModelRoot(parent.GetType());
            if (name.Length == 3)
            {
                var segment = Find($"{root}.Segment.{name}");
                return segment != null ? (IStructure)Activator.CreateInstance(segment) : new GenericSegment(name, root);
            }
            // groups are named after their message: REF_I12_PROVIDER_CONTACT
            var message = string.Join("_", parent.GetType().Name.Split('_').Take(2));
            return (IStructure)Activator.CreateInstance(Find($"{root}.Group.{message}_{name}"));
        }
    }
}
