using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using System.Xml.Schema;
using WSTransfer;
using System.Security.Cryptography.X509Certificates;

namespace LocalRepositoryService
{
    /// <summary>
    /// WCF service that accepts a GetRequest and returns the data corresponding to WSDL reference mex
    /// </summary>
    public class ServiceMex : LocalRepositoryService.IGenericContract
    {
        #region IGenericContract Members

        public Message ProcessMessage(Message message)
        {
            XmlDocument doc = new XmlDocument();
            string path = message.Headers.To.AbsolutePath; //the service URI
            // The whole query without its '?', unescaped, is the name, so "?Orders" looks up the row
            // named "Orders".
            string name = Uri.UnescapeDataString(message.Headers.To.Query.Trim(new char[] { '?' })); //query string, the name of the Wsdl

            #region SERVICE RECOGNITION Wsdl/?name=
            // The path is compared with case ignored, as the address filter does; any other path or
            // an empty name throws NotImplementedException.
            if (path.ToLower() == "/repository/mex" && !string.IsNullOrEmpty(name))
            {
                string wsdl = string.Empty;
                using (var db = new RepositoryDataContext())
                {
                    // With duplicate names, which matching row comes first is not defined.
                    var item = db.Wsdls.FirstOrDefault(e => e.name == name);
                    if (item != null)
                        wsdl = item.metadata.ToString();
                }
                // Metadata is NOT NULL, so an empty string here means no row matched.
                if (string.IsNullOrEmpty(wsdl))
                    throw new Exception(string.Format("Wsdl '{0}' doesn't exist in the repository",name));

                doc.LoadXml(wsdl);
                return new GetResponse(false) { Resource = doc.DocumentElement }.CreateMessage();
            }
            #endregion
            // ERROR
            else throw new NotImplementedException();


        }

        #endregion
    }
}
