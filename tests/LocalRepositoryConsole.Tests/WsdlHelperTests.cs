/*
 * Exercises WsdlHelper against metadata generated from a small WCF contract. IOrders has a
 * request-reply Get and a one-way Put, both using the Order data contract. Importer exports that
 * contract with WsdlExporter and wraps the generated metadata in a WsdlImporter. Repository opens
 * a data context on a fresh file from TestRepository.NewFile. The tests cover reading operation
 * messages and storing the exported schemas, then compiling them into types. They also cover CLR
 * namespace mapping, failure on an undeclared type, and the header XML round trip.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using Xunit;

namespace LocalRepositoryConsole.Tests
{
    /// <summary>
    /// The urn:orders namespace puts Order in a schema separate from the service's urn:svc
    /// messages, so compiling urn:svc depends on importing it.
    /// </summary>
    [DataContract(Namespace = "urn:orders")]
    public class Order
    {
        [DataMember] public int Id;
        [DataMember] public string Name;
    }

    [ServiceContract(Namespace = "urn:svc")]
    public interface IOrders
    {
        [OperationContract] Order Get(int id);
        /// <summary>
        /// Being one-way, Put has no output message.
        /// </summary>
        [OperationContract(IsOneWay = true)] void Put(Order order);
    }

    public class WsdlHelperTests
    {
        /// <summary>
        /// Each call exports anew, so tests share no importer state.
        /// </summary>
        static WsdlImporter Importer()
        {
            var exporter = new WsdlExporter();
            exporter.ExportContract(ContractDescription.GetContract(typeof(IOrders)));
            return new WsdlImporter(exporter.GetGeneratedMetadata());
        }

        static LocalRepositoryDataContext Repository()
        {
            // Builds the connection string in the same form the connection dialog produces, with
            // Initial Catalog naming the new file.
            return new LocalRepositoryDataContext("Data Source=localhost;Initial Catalog=" + TestRepository.NewFile() + ";Integrated Security=True");
        }

        [Fact]
        public void ImportedOperationGivesItsMessages()
        {
            var importer = Importer();
            var input = WsdlHelper.GetInputMessage(importer, "IOrders", "Get");
            var output = WsdlHelper.GetOutputMessage(importer, "IOrders", "Get");

            // Action follows WCF's default form, namespace plus contract plus operation: urn:svc +
            // /IOrders/Get.
            Assert.Equal(new[] { "Get", "Input", "urn:svc", "urn:svc/IOrders/Get" }, new[] { input.Type, input.Direction, input.Schema, input.Action });
            // The sample request body fills the int parameter id with its default, 0.
            Assert.Equal("0", XElement.Parse(input.Body).Element(XName.Get("id", "urn:svc")).Value);
            Assert.Equal(new[] { "GetResponse", "Output" }, new[] { output.Type, output.Direction });
            // The sample response fills Order's string member Name with the text "string", in the
            // urn:orders namespace.
            Assert.Equal("string", XElement.Parse(output.Body).Descendants(XName.Get("Name", "urn:orders")).Single().Value);
            Assert.Null(WsdlHelper.GetOutputMessage(importer, "IOrders", "Put"));
        }

        [Fact]
        public void StoredSchemaCompilesWithItsImports()
        {
            var repository = Repository();
            // Captures the id of the urn:svc row, which CreateXmlSchemaSet is given below together
            // with that namespace.
            Guid svcId = Guid.Empty;
            foreach (XmlSchema schema in Importer().XmlSchemas.Schemas())
            {
                var text = new StringBuilder();
                // Serializes each exported XmlSchema to text so it can be stored as the row's
                // XElement.
                schema.Write(XmlWriter.Create(text));
                var row = new Schema { id = Guid.NewGuid(), @namespace = schema.TargetNamespace, prefix = "", description = "", sourceUrl = "http://localhost/orders", createdDT = DateTime.Now, schema1 = XElement.Parse(text.ToString()) };
                if (schema.TargetNamespace == "urn:svc") svcId = row.id;
                repository.Schemas.InsertOnSubmit(row);
            }
            repository.SubmitChanges();

            var set = WsdlHelper.CreateXmlSchemaSet(repository, svcId, "urn:svc", null);
            // The assertions below need the Order type from urn:orders, so the set built from the
            // urn:svc row must bring in its import.
            var assembly = WsdlHelper.GenerateTypesFromSchema(set, null, new SerializerOption { Serializer = SerializerTypes.AutoSerializer });

            Assert.NotNull(WsdlHelper.GetTypeFromAssembly(assembly, "GetResponse", "urn:svc"));
            // GetResult typed as Order shows the urn:orders schema was compiled along with
            // urn:svc.
            Assert.Contains("Order GetResult", WsdlHelper.WriteAllTypesInAssembly(assembly, null));
        }

        [Fact]
        public void SchemasSharingATargetNamespaceMapToOneClrNamespace()
        {
            var set = new XmlSchemaSet();
            foreach (string name in new[] { "A", "B" })
                set.Add(XmlSchema.Read(new System.IO.StringReader("<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='urn:shared'><xs:element name='" + name + "' type='xs:string'/></xs:schema>"), null));
            var import = new XmlSerializerImport();
            import.Import(set);

            System.CodeDom.CodeCompileUnit unit = import.CodeCompileUnit;
            var attribute = unit.AssemblyCustomAttributes.Cast<System.CodeDom.CodeAttributeDeclaration>().Single();
            // The single assembly-level attribute's second argument must equal the first generated
            // CLR namespace's name, so both schemas map to that namespace.
            Assert.Equal(unit.Namespaces[0].Name, ((System.CodeDom.CodePrimitiveExpression)attribute.Arguments[1].Value).Value);
        }

        [Fact]
        public void SchemaWithAnUndeclaredTypeThrows()
        {
            string xml = "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' xmlns:t='urn:bad' targetNamespace='urn:bad'><xs:element name='A' type='t:Missing'/></xs:schema>";
            // t:Missing names a type urn:bad never declares, so generation throws
            // XmlSchemaException instead of returning an assembly.
            Assert.Throws<XmlSchemaException>(() => WsdlHelper.GenerateTypesFromSchema(Repository(), xml, "urn:bad", "http://localhost/bad", null, new SerializerOption()));
        }

        [Fact]
        public void HeadersXmlRoundTrips()
        {
            // Starting from null, each AddXmlHeader call returns the headers XML with one more
            // header added.
            string headers = null;
            foreach (var name in new[] { "Ticket", "Order" })
                headers = WsdlHelper.AddXmlHeader(new MessageHeader { Name = name, Namespace = "urn:orders", MustUnderstand = true, ProtectionLevel = System.Net.Security.ProtectionLevel.Sign, Schema = new XElement(XName.Get(name, "urn:orders")) }, headers);

            var loaded = WsdlHelper.LoadXmlHeaders(headers);
            // Headers load back in the order they were added.
            Assert.Equal(new[] { "Ticket", "Order" }, loaded.Select(h => h.Name));
            Assert.All(loaded, h => Assert.True(h.MustUnderstand && h.Namespace == "urn:orders" && h.ProtectionLevel == System.Net.Security.ProtectionLevel.Sign));
            // Both null and an empty Headers element give an empty list.
            Assert.Empty(WsdlHelper.LoadXmlHeaders(null));
            Assert.Empty(WsdlHelper.LoadXmlHeaders("<Headers />"));
        }
    }
}
