/*
 * Each test makes its own temporary folder, builds a SQLite repository file there from the
 * LocalRepository.sql script, and opens a RepositoryDataContext on that file. It then starts
 * ExampleHost.exe in that folder and waits for "Listening on". Tests store WSDL through the data
 * context and fetch it from port 8090, with MetadataExchangeClient or with hand-built WS-Transfer
 * Get envelopes. Dispose stops the host, closes the context and deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Xml.Linq;
using LocalRepositoryService;
using Mono.Data.Sqlite;
using Xunit;

namespace LocalRepository.Tests
{
    /// <summary>
    /// A one-operation contract whose exported WSDL J1 stores in the repository and expects to
    /// import back.
    /// </summary>
    [ServiceContract(Namespace = "urn:orders")]
    public interface IOrders
    {
        [OperationContract]
        string GetOrder(int id);
    }

    /// <summary>
    /// ExampleHost.exe on a repository file made from database/LocalRepository.sql in its working folder.
    /// </summary>
    public class ServiceMexTests : IDisposable
    {
        private const string Mex = "http://localhost:8090/repository/mex";
        /// <summary>
        /// The Guid in the folder name gives each test instance its own folder and database file.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "LocalRepository.Tests." + Guid.NewGuid());
        private readonly HostProcess _host;
        private readonly RepositoryDataContext _repository;

        public ServiceMexTests()
        {
            Directory.CreateDirectory(_folder);
            using (var connection = new SqliteConnection("Data Source=" + Path.Combine(_folder, "LocalRepository.sdf")))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                // The whole script runs as one command against the new database file.
                command.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LocalRepository.sql"));
                command.ExecuteNonQuery();
            }
            // Made before any System.ServiceModel call: in the test's AppDomain under Mono, once System.ServiceModel
            // has read its configuration, the provider registered in this assembly's .config is no longer seen.
            _repository = new RepositoryDataContext("Data Source=" + Path.Combine(_folder, "LocalRepository.sdf"));
            // The working folder is _folder, where the repository file made above lies, so the
            // host starts only after the database exists.
            _host = new HostProcess("ExampleHost.exe", _folder, "Listening on");
        }

        public void Dispose()
        {
            // The folder is deleted last, after both the host process and the data context that
            // use its database file are closed.
            _host.Dispose();
            _repository.Dispose();
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// A WS-Transfer Get addressed to "to", posted to the host's listener; the response's text.
        /// </summary>
        private static string Get(string to)
        {
            // A SOAP 1.2 envelope with WS-Addressing 1.0 headers marked mustUnderstand. The HTTP
            // post always goes to Mex, while the name to look up and the path to match travel in
            // the To header.
            return HostProcess.Post(Mex, "application/soap+xml", "<s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:a=\"http://www.w3.org/2005/08/addressing\"><s:Header>"
                + "<a:Action s:mustUnderstand=\"1\">http://schemas.xmlsoap.org/ws/2004/09/transfer/Get</a:Action><a:To s:mustUnderstand=\"1\">" + to + "</a:To></s:Header><s:Body/></s:Envelope>");
        }

        [Fact]
        public void J1_StoredWsdlComesBackByName_UnknownNameFaults()
        {
            var exporter = new WsdlExporter();
            // WsdlExporter turns IOrders into WSDL and schemas, which are written into an
            // XDocument; its root becomes the metadata of a Wsdl row named "Orders".
            exporter.ExportContract(ContractDescription.GetContract(typeof(IOrders)));
            var metadata = new XDocument();
            using (var writer = metadata.CreateWriter())
                exporter.GetGeneratedMetadata().WriteTo(writer);
            _repository.Wsdls.InsertOnSubmit(new Wsdl { id = Guid.NewGuid(), name = "Orders", topic = "test", version = "1.0", createdDT = DateTime.Now, metadata = metadata.Root });
            _repository.SubmitChanges();

            // The name goes in the query of the mex address. The single imported contract named
            // IOrders shows that the stored document came back whole.
            MetadataSet set = new MetadataExchangeClient(new Uri(Mex + "?Orders"), MetadataExchangeClientMode.MetadataExchange).GetMetadata();
            Assert.Equal("IOrders", new WsdlImporter(set).ImportAllContracts().Single().Name);

            // A name with no row gives a fault whose text names it.
            Assert.Contains(">Wsdl 'Nope' doesn't exist in the repository<", Get(Mex + "?Nope"));
        }

        [Fact]
        public void J2_OnlyMessagesToThePrefixPathAreDispatched()
        {
            // The To path /repository/other lies outside the mex path, so the reply must say it is
            // not reachable.
            Assert.Contains("not reachable", Get("http://localhost:8090/repository/other?Orders"));
            // Dispatched to ServiceMex, which has no name to look up.
            Assert.Contains(">" + new NotImplementedException().Message + "<", Get("http://localhost:8090/Repository/Mex"));
        }
    }
}
