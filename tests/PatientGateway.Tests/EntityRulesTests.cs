using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using PatientGateway;
using TorsaVo;
using Xunit;

namespace PatientGateway.Tests
{
    public class EntityRulesTests
    {
        [Fact]
        public void ReadCodeSplitsTermAndPadsFullCode()
        {
            var full = ReadCodedItem.Create("2469.00", "O/E - Systolic BP reading");
            Assert.Equal("2469.", full.Code);
            Assert.Equal("00", full.TermCode);

            var shortCode = ReadCodedItem.Create("14M", "Contraindicated product");
            Assert.Equal("", shortCode.TermCode);
            Assert.Equal("14M..00", shortCode.FullCode);
        }

        [Fact]
        public void FullNameSplitsIntoTitleForenamesAndSurname()
        {
            var person = new Person { FullName = "Dr John Paul Smith" };
            Assert.Equal("Dr", person.Title);
            Assert.Equal("John Paul", person.Forenames);
            Assert.Equal("Smith", person.Surname);
            Assert.Equal("Dr John Paul Smith", person.FullName);

            var untitled = new Person { FullName = "John Smith" };
            Assert.Equal(("", "John", "Smith"), (untitled.Title, untitled.Forenames, untitled.Surname));
        }

        [Fact]
        public void ContactsSetOnAPersonWithoutContactsAreKept()
        {
            var person = new Person();
            ((PersonContacts)person.Contacts).MobilePhone = "07700 900123";
            Assert.Equal("07700 900123", person.Contacts.MobilePhone);
        }

        [DataContract]
        public class Holder
        {
            [DataMember]
            public object Value { get; set; }
        }

        [Fact]
        public void XmlNodesWrittenByTheResolverReadBackAsAString()
        {
            var serializer = new DataContractSerializer(typeof(Holder), new DataContractSerializerSettings { DataContractResolver = new CustomDataContractResolver() });
            var stream = new MemoryStream();
            serializer.WriteObject(stream, new Holder { Value = new XmlNode[] { new XmlDocument().CreateTextNode("Asthma") } });
            stream.Position = 0;
            Assert.Equal("Asthma", ((Holder)serializer.ReadObject(stream)).Value);
        }
    }
}
