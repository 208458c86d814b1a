// Stand-in for Xamarin.Forms.Xaml's runtime XAML loader (Xamarin.Forms.Xaml): builds the element tree of a XAML file
// on its root object. Types come from the forms namespace, x:, clr-namespace (any assembly, loaded by name) and any
// URI an assembly maps with XmlnsDefinition; properties from attributes and property elements, attached properties,
// content properties and collections, literal conversion, markup extensions, resources, styles, data templates built
// on demand, and event handlers wired to the root object's methods.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
    public static class Extensions
    {
        static readonly Dictionary<Assembly, Dictionary<string, string>> xamlByClass = new Dictionary<Assembly, Dictionary<string, string>>();

        // Loads the XAML embedded for callingType (the resource whose x:Class names it) onto view.
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
        {
            Dictionary<string, string> found;
            lock (xamlByClass)
            {
                if (!xamlByClass.TryGetValue(callingType.Assembly, out found))
                {
                    found = new Dictionary<string, string>();
                    foreach (string name in callingType.Assembly.GetManifestResourceNames().Where(n => n.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase)))
                    {
                        using (var reader = new StreamReader(callingType.Assembly.GetManifestResourceStream(name)))
                        {
                            string xaml = reader.ReadToEnd();
                            Match match = Regex.Match(xaml, "x:Class=\"([^\"]+)\"");
                            if (match.Success)
                            {
                                found[match.Groups[1].Value] = xaml;
                            }
                        }
                    }
                    xamlByClass[callingType.Assembly] = found;
                }
            }
            if (!found.TryGetValue(callingType.FullName, out string text))
            {
                throw new XamlParseException($"No embedded XAML found for {callingType.FullName}");
            }
            return view.LoadFromXaml(text);
        }

        public static TXaml LoadFromXaml<TXaml>(this TXaml view, string xaml)
        {
            XElement root = XDocument.Parse(xaml, LoadOptions.SetLineInfo).Root;
            var context = new XamlContext(view, view.GetType().Assembly);
            XamlLoader.Load(view, root, context);
            return view;
        }
    }

    // What a markup extension can ask for while the tree is built.
    sealed class XamlContext : IServiceProvider, IProvideValueTarget, IRootObjectProvider, IReferenceProvider, IXamlTypeResolver
    {
        public XamlContext(object root, Assembly assembly)
        {
            RootObject = root;
            Assembly = assembly;
        }

        public object RootObject { get; }
        public Assembly Assembly { get; }
        public INameScope Scope { get; } = new NameScope();
        public List<object> Parents { get; private set; } = new List<object>();
        public Dictionary<XElement, object> Created { get; } = new Dictionary<XElement, object>();
        public XElement Element { get; set; }
        public object TargetObject { get; set; }
        public object TargetProperty { get; set; }

        public object GetService(Type serviceType)
        {
            return serviceType.IsInstanceOfType(this) ? this : null;
        }

        public object FindByName(string name)
        {
            return Scope.FindByName(name);
        }

        public Type Resolve(string qualifiedTypeName)
        {
            string[] parts = qualifiedTypeName.Split(':');
            XNamespace ns = parts.Length == 2 ? Element.GetNamespaceOfPrefix(parts[0]) : Element.GetDefaultNamespace();
            return XamlLoader.ResolveType(ns, parts.Last(), this);
        }

        // A template's content is built later, in its own name scope, under the same enclosing objects.
        public XamlContext ForTemplate()
        {
            return new XamlContext(RootObject, Assembly) { Parents = new List<object>(Parents) };
        }

        // {StaticResource}: the enclosing objects' resources, innermost first, then the application's.
        public bool TryFindResource(string key, out object value)
        {
            for (int i = Parents.Count - 1; i >= 0; i--)
            {
                ResourceDictionary resources = Parents[i] as ResourceDictionary ?? (Parents[i] as VisualElement)?.Resources ?? (Parents[i] as Application)?.Resources;
                if (resources != null && resources.TryGetValue(key, out value))
                {
                    return true;
                }
            }
            value = null;
            return Application.Current != null && Application.Current.Resources.TryGetValue(key, out value);
        }
    }

    static class XamlLoader
    {
        const string X = "http://schemas.microsoft.com/winfx/2009/xaml";
        static readonly Dictionary<(string, string, Assembly), Type> types = new Dictionary<(string, string, Assembly), Type>();
        static readonly Dictionary<string, Type> xTypes = new Dictionary<string, Type>
        {
            ["Double"] = typeof(double), ["String"] = typeof(string), ["Int32"] = typeof(int), ["Boolean"] = typeof(bool),
            ["Object"] = typeof(object), ["Single"] = typeof(float), ["DateTime"] = typeof(DateTime), ["TimeSpan"] = typeof(TimeSpan)
        };

        public static void Load(object root, XElement element, XamlContext context)
        {
            if (root is Element rootElement && rootElement.NameScope == null)
            {
                rootElement.NameScope = context.Scope;
            }
            context.Created[element] = root;
            Register(element, root, context);
            Instantiate(element, context);
            Populate(root, element, context);
        }

        static Exception Error(XElement element, string message, Exception inner = null)
        {
            var info = (IXmlLineInfo)element;
            return inner is XamlParseException ? inner : new XamlParseException($"Position {info.LineNumber}:{info.LinePosition}. {message}", inner);
        }

        static bool IsPropertyElement(XElement element) => element.Name.LocalName.Contains('.');

        // First pass: every object of the tree (outside data templates) is made and its x:Name registered, so that
        // {x:Reference} finds names declared further down.
        static void Instantiate(XElement element, XamlContext context)
        {
            foreach (XElement child in element.Elements())
            {
                if (!IsPropertyElement(child))
                {
                    object created = Create(child, context);
                    context.Created[child] = created;
                    Register(child, created, context);
                    if (created.GetType() == typeof(DataTemplate))
                    {
                        continue;
                    }
                }
                Instantiate(child, context);
            }
        }

        static void Register(XElement element, object created, XamlContext context)
        {
            string name = (string)element.Attribute(XName.Get("Name", X));
            if (name != null)
            {
                context.Scope.RegisterName(name, created);
            }
        }

        static object Create(XElement element, XamlContext context)
        {
            Type type = ResolveType(element.Name.Namespace, element.Name.LocalName, context);
            string typeArguments = (string)element.Attribute(XName.Get("TypeArguments", X));
            if (typeArguments != null)
            {
                context.Element = element;
                type = ResolveType(element.Name.Namespace, element.Name.LocalName + "`1", context).MakeGenericType(context.Resolve(typeArguments));
            }
            bool hasContent = type.GetCustomAttribute<ContentPropertyAttribute>(true) != null;
            if (!element.HasElements && !string.IsNullOrWhiteSpace(element.Value) && !hasContent)
            {
                // A value given as text, such as <Color x:Key="Accent">#2499CE</Color>.
                return TypeConversion.ConvertTo(element.Value.Trim(), type);
            }
            try
            {
                return Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                throw Error(element, $"Cannot create {type.FullName}: {e.InnerException.Message}", e.InnerException);
            }
        }

        public static Type ResolveType(XNamespace ns, string name, XamlContext context)
        {
            if (ns.NamespaceName == X && xTypes.TryGetValue(name, out Type primitive))
            {
                return primitive;
            }
            var key = (ns.NamespaceName, name, context.Assembly);
            lock (types)
            {
                if (types.TryGetValue(key, out Type known))
                {
                    return known;
                }
            }
            Type type = FindType(ns.NamespaceName, name, context) ?? throw new XamlParseException($"Type {name} not found in xmlns {ns.NamespaceName}");
            lock (types)
            {
                types[key] = type;
            }
            return type;
        }

        static Type FindType(string uri, string name, XamlContext context)
        {
            var candidates = new List<(Assembly, string)>();
            if (uri.StartsWith("clr-namespace:"))
            {
                string[] parts = uri.Substring("clr-namespace:".Length).Split(';');
                string assemblyName = parts.Skip(1).FirstOrDefault(p => p.StartsWith("assembly="))?.Substring("assembly=".Length);
                // The named assembly, else the XAML's own, those loaded, and those the XAML's assembly references.
                IEnumerable<Assembly> assemblies = new[] { context.Assembly }.Concat(AppDomain.CurrentDomain.GetAssemblies())
                    .Concat(context.Assembly.GetReferencedAssemblies().Select(n => TryLoad(n.FullName)));
                if (assemblyName != null)
                {
                    assemblies = new[] { TryLoad(assemblyName) }.Concat(assemblies);
                }
                candidates.AddRange(assemblies.Where(a => a != null).Select(a => (a, parts[0])));
            }
            else
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    foreach (XmlnsDefinitionAttribute definition in assembly.GetCustomAttributes<XmlnsDefinitionAttribute>().Where(d => d.XmlNamespace == uri))
                    {
                        candidates.Add((assembly, definition.ClrNamespace));
                    }
                }
            }
            foreach (string suffix in new[] { "Extension", "" })
            {
                foreach ((Assembly assembly, string clrNamespace) in candidates)
                {
                    Type type = assembly.GetType(clrNamespace + "." + name + suffix) ?? Type.GetType(clrNamespace + "." + name + suffix);
                    if (type != null)
                    {
                        return type;
                    }
                }
            }
            return null;
        }

        static Assembly TryLoad(string name)
        {
            try
            {
                return Assembly.Load(name);
            }
            catch (IOException)
            {
                return null;
            }
        }

        // Second pass: properties, then content, in document order.
        static void Populate(object target, XElement element, XamlContext context)
        {
            context.Parents.Add(target);
            try
            {
                foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.NamespaceName != X))
                {
                    SetMember(target, element, attribute.Name, attribute.Value, context);
                }
                if (target.GetType() == typeof(DataTemplate))
                {
                    XElement content = element.Elements().First();
                    XamlContext templateContext = context.ForTemplate();
                    ((DataTemplate)target).LoadTemplate = () => CreateTemplateContent(content, templateContext.ForTemplate());
                    return;
                }
                foreach (XNode node in element.Nodes())
                {
                    if (node is XElement child && IsPropertyElement(child))
                    {
                        string name = child.Name.LocalName.Substring(child.Name.LocalName.IndexOf('.') + 1);
                        object[] values = child.Elements().Select(e => Build(e, context)).ToArray();
                        SetContent(target, element, name, values, context);
                    }
                    else if (node is XElement item)
                    {
                        AddContent(target, element, Build(item, context), item, context);
                    }
                    else if (node is XText text && !string.IsNullOrWhiteSpace(text.Value) && target.GetType().GetCustomAttribute<ContentPropertyAttribute>(true) != null)
                    {
                        AddContent(target, element, text.Value.Trim(), element, context);
                    }
                }
            }
            finally
            {
                context.Parents.RemoveAt(context.Parents.Count - 1);
            }
        }

        static object Build(XElement element, XamlContext context)
        {
            object built = context.Created[element];
            Populate(built, element, context);
            return built;
        }

        static object CreateTemplateContent(XElement element, XamlContext context)
        {
            object content = Create(element, context);
            Load(content, element, context);
            return content;
        }

        static void AddContent(object target, XElement element, object value, XElement valueElement, XamlContext context)
        {
            if (target is ResourceDictionary resources)
            {
                string key = (string)valueElement.Attribute(XName.Get("Key", X)) ?? (value as Style)?.TargetType?.FullName;
                resources.Add(key ?? throw Error(valueElement, "Resources need an x:Key"), value);
                return;
            }
            string property = target.GetType().GetCustomAttribute<ContentPropertyAttribute>(true)?.Name;
            if (property == null)
            {
                AddToCollection(target, value, valueElement);
                return;
            }
            SetContent(target, element, property, new[] { value }, context);
        }

        // A property given by a property element or as content: a collection gets the values added, anything else is set.
        static void SetContent(object target, XElement element, string name, object[] values, XamlContext context)
        {
            BindableProperty bindable = FindBindableProperty(target.GetType(), name);
            PropertyInfo property = FindProperty(target.GetType(), name);
            Type type = bindable?.ReturnType ?? property?.PropertyType ?? throw Error(element, $"No property {name} on {target.GetType().Name}");
            object current = bindable != null && target is BindableObject owner ? owner.GetValue(bindable) : property?.GetValue(target);
            if (current != null && !(current is string) && !(values.Length == 1 && type.IsInstanceOfType(values[0])) && FindAdd(current) != null)
            {
                foreach (object value in values)
                {
                    AddToCollection(current, value, element);
                }
                return;
            }
            SetValue(target, element, bindable, property, values.Length == 1 ? values[0] : null, context);
        }

        static MethodInfo FindAdd(object collection)
        {
            return collection.GetType().GetMethods().FirstOrDefault(m => m.Name == "Add" && m.GetParameters().Length == 1);
        }

        static void AddToCollection(object collection, object value, XElement element)
        {
            MethodInfo add = FindAdd(collection) ?? throw Error(element, $"{collection.GetType().Name} has no content property");
            add.Invoke(collection, new[] { TypeConversion.ConvertTo(value, add.GetParameters()[0].ParameterType) });
        }

        // The most derived property of that name (a derived class may hide one with new).
        internal static PropertyInfo FindProperty(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                PropertyInfo property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null)
                {
                    return property;
                }
            }
            return null;
        }

        static BindableProperty FindBindableProperty(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                if (type.GetField(name + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)?.GetValue(null) is BindableProperty property)
                {
                    return property;
                }
            }
            return null;
        }

        static void SetMember(object target, XElement element, XName name, string text, XamlContext context)
        {
            string local = name.LocalName;
            if (local.Contains('.'))
            {
                XNamespace ns = name.Namespace == XNamespace.None ? element.GetDefaultNamespace() : name.Namespace;
                Type owner = ResolveType(ns, local.Substring(0, local.IndexOf('.')), context);
                local = local.Substring(local.IndexOf('.') + 1);
                BindableProperty attached = FindBindableProperty(owner, local) ?? throw Error(element, $"No attached property {name.LocalName}");
                SetValue(target, element, attached, null, Evaluate(text, element, target, attached, context), context);
                return;
            }
            EventInfo eventInfo = target.GetType().GetEvent(local);
            if (eventInfo != null)
            {
                MethodInfo handler = FindHandler(context.RootObject.GetType(), text) ?? throw Error(element, $"No method {text} on {context.RootObject.GetType().Name}");
                eventInfo.AddEventHandler(target, Delegate.CreateDelegate(eventInfo.EventHandlerType, context.RootObject, handler));
                return;
            }
            BindableProperty bindable = FindBindableProperty(target.GetType(), local);
            PropertyInfo property = FindProperty(target.GetType(), local);
            if (bindable == null && property == null)
            {
                throw Error(element, $"No property, bindable property, or event found for '{local}' on {target.GetType().Name}");
            }
            SetValue(target, element, bindable, property, Evaluate(text, element, target, (object)bindable ?? property, context), context);
        }

        static MethodInfo FindHandler(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (method != null)
                {
                    return method;
                }
            }
            return null;
        }

        static void SetValue(object target, XElement element, BindableProperty bindable, PropertyInfo property, object value, XamlContext context)
        {
            Type type = bindable?.ReturnType ?? property.PropertyType;
            try
            {
                if (value is string text && type == typeof(Type))
                {
                    context.Element = element;
                    value = context.Resolve(text);
                }
                else if (value is string name && type == typeof(BindableProperty))
                {
                    Type owner = context.Parents.OfType<Style>().LastOrDefault()?.TargetType ?? target.GetType();
                    value = FindBindableProperty(owner, name) ?? throw Error(element, $"No property {name} on {owner.Name}");
                }
                if (bindable != null && target is BindableObject bindableTarget)
                {
                    if (value is BindingBase binding)
                    {
                        bindableTarget.SetBinding(bindable, binding);
                    }
                    else
                    {
                        bindableTarget.SetValue(bindable, value);
                    }
                }
                else
                {
                    property.SetValue(target, TypeConversion.ConvertTo(value, type));
                }
            }
            catch (Exception e) when (!(e is XamlParseException))
            {
                Exception inner = e is TargetInvocationException ? e.InnerException : e;
                throw Error(element, $"Cannot assign {(object)bindable ?? property.Name} on {target.GetType().Name}: {inner.Message}", inner);
            }
        }

        // An attribute's value: a literal (converted when set), or a markup extension such as {Binding Path, Mode=TwoWay}.
        static object Evaluate(string text, XElement element, object target, object property, XamlContext context)
        {
            if (text.StartsWith("{}"))
            {
                return text.Substring(2);
            }
            if (!text.StartsWith("{"))
            {
                return text;
            }
            string body = text.Substring(1, text.Length - 2).Trim();
            int space = body.IndexOfAny(new[] { ' ', ',' });
            string typeName = space < 0 ? body : body.Substring(0, space);
            context.Element = element;
            Type type = context.Resolve(typeName);
            object extension = Activator.CreateInstance(type);
            string contentProperty = type.GetCustomAttribute<ContentPropertyAttribute>()?.Name;
            foreach (string argument in SplitArguments(space < 0 ? "" : body.Substring(space + 1)))
            {
                int equals = argument.IndexOf('=');
                bool named = equals > 0 && (argument.IndexOf('{') < 0 || equals < argument.IndexOf('{'));
                string member = named ? argument.Substring(0, equals).Trim() : contentProperty;
                string value = (named ? argument.Substring(equals + 1) : argument).Trim();
                PropertyInfo info = FindProperty(type, member) ?? throw Error(element, $"No property {member} on {type.Name}");
                object evaluated = value.StartsWith("'") ? value.Trim('\'') : Evaluate(value, element, extension, info, context);
                info.SetValue(extension, TypeConversion.ConvertTo(evaluated, info.PropertyType));
            }
            context.TargetObject = target;
            context.TargetProperty = property;
            context.Element = element;
            return extension is IMarkupExtension markup ? markup.ProvideValue(context) : extension;
        }

        static IEnumerable<string> SplitArguments(string text)
        {
            int depth = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                quoted ^= c == '\'';
                depth += quoted ? 0 : c == '{' ? 1 : c == '}' ? -1 : 0;
                if (c == ',' && depth == 0 && !quoted)
                {
                    yield return text.Substring(start, i - start);
                    start = i + 1;
                }
            }
            if (text.Substring(start).Trim().Length > 0)
            {
                yield return text.Substring(start);
            }
        }
    }
}
