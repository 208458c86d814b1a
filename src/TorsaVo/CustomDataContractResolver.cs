using System;
using System.Runtime.Serialization;
using System.Xml;

namespace TorsaVo
{
    public class CustomDataContractResolver : DataContractResolver
    {
        public override Type ResolveName(string typeName, string typeNamespace, Type declaredType, DataContractResolver knownTypeResolver)
        {
            return knownTypeResolver.ResolveName(typeName, typeNamespace, declaredType, null);
        }

        public override bool TryResolveType(Type type, Type declaredType, DataContractResolver knownTypeResolver, out XmlDictionaryString typeName, out XmlDictionaryString typeNamespace)
        {
            if (type == typeof(XmlNode[]))
            {
                var dictionary = new XmlDictionary();
                typeName = dictionary.Add("string");
                typeNamespace = dictionary.Add("http://www.w3.org/2001/XMLSchema");
                return true;
            }
            return knownTypeResolver.TryResolveType(type, declaredType, null, out typeName, out typeNamespace);
        }
    }
}
