// Stand-in of the WS-Transfer library for this project; not the original library. It has only what
// LocalRepositoryService.ServiceMex calls. The constructor's bool is not explained by its one caller
// (new GetResponse(false) { Resource = ... }): this stand-in reads it as "empty", true giving a GetResponse
// with no body, false one whose body is Resource.
using System.ServiceModel.Channels;
using System.Xml;

namespace WSTransfer
{
    /// <summary>
    /// The WS-Transfer reply to a Get: a SOAP 1.2 / WS-Addressing 1.0 message with the GetResponse action.
    /// </summary>
    public class GetResponse
    {
        public const string Action = "http://schemas.xmlsoap.org/ws/2004/09/transfer/GetResponse";

        private readonly bool _empty;

        public GetResponse(bool empty)
        {
            _empty = empty;
        }

        /// <summary>
        /// The resource representation sent as the body, e.g. a wsx:Metadata document.
        /// </summary>
        public XmlElement Resource { get; set; }

        public Message CreateMessage()
        {
            return _empty
                ? Message.CreateMessage(MessageVersion.Soap12WSAddressing10, Action)
                : Message.CreateMessage(MessageVersion.Soap12WSAddressing10, Action, new XmlNodeReader(Resource));
        }
    }
}
