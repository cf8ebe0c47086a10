using System;
using System.Collections.ObjectModel;
using System.Net.Security;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;


namespace LocalRepositoryConsole
{
    #region soap stuff

    /// <summary>
    /// Contains information for the WCF service which is used to
    /// create identical SOAP message headers.
    /// </summary>
    public class MessageHeader : IXmlSerializable
    {
        private string name;
        private string nspace;
        private bool mustUnderstand;
        private System.Net.Security.ProtectionLevel protectionLevel;
        private string actor;
        private bool typedHeader;
        private bool multiple;
        private string sourceUrl;
        private XElement schema;

        /// <summary>
        /// Gets or sets the name of the header.
        /// </summary>
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Gets or sets the namespace of the header.
        /// </summary>
        public string Namespace
        {
            get { return this.nspace; }
            set { this.nspace = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating if the header is to be understood
        /// by all parties that reference it.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool MustUnderstand
        {
            get { return this.mustUnderstand; }
            set { this.mustUnderstand = value; }
        }

        /// <summary>
        /// Gets or sets the protection level of the header when it goes over the wire.
        /// </summary>
        [System.ComponentModel.DefaultValue(System.Net.Security.ProtectionLevel.None)]
        public System.Net.Security.ProtectionLevel ProtectionLevel
        {
            get { return this.protectionLevel; }
            set { this.protectionLevel = value; }
        }

        /// <summary>
        /// Gets or sets a string containing the actor to which the header is directed.
        /// </summary>
        public string Actor
        {
            get { return this.actor; }
            set { this.actor = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating if the header is typed.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool TypedHeader
        {
            get { return this.typedHeader; }
            set { this.typedHeader = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating if multiple copies of the header
        /// can exist in the SOAP message headers.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool Multiple
        {
            get { return this.multiple; }
            set { this.multiple = value; }
        }

        /// <summary>
        /// Gets or sets the source URL of the SOAP message from which 
        /// the header was obtained.
        /// </summary>
        public string SourceUrl
        {
            get { return this.sourceUrl; }
            set { this.sourceUrl = value; }
        }

        /// <summary>
        /// Gets or sets the schema associated with the header.
        /// </summary>
        public System.Xml.Linq.XElement Schema
        {
            get { return this.schema; }
            set { this.schema = value; }
        }

        #region IXmlSerializable Members

        /// <summary>
        /// No schema is provided for the header.
        /// </summary>
        /// <returns>Always null.</returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Deserializes a message header and loads the properties in the class.
        /// </summary>
        /// <param name="reader">A reader object pointing to a SOAP message header.</param>
        public void ReadXml(XmlReader reader)
        {
            // XNode.ReadFrom consumes the whole Header element and leaves the reader on the node
            // after it, which is what lets the collection's loop move on without calling Read
            // itself.
            XElement headerElement = (XElement)XNode.ReadFrom(reader);
            this.Name = headerElement.Attribute("Name") == null ? string.Empty : headerElement.Attribute("Name").Value;
            this.Namespace = headerElement.Attribute("Namespace") == null ? string.Empty : headerElement.Attribute("Namespace").Value;
            this.Actor = headerElement.Attribute("Actor") == null ? string.Empty : headerElement.Attribute("Actor").Value;
            // Absent boolean attributes leave the field unchanged, so a fresh instance keeps false
            // for all three, not the DefaultValue(true) shown on MustUnderstand and TypedHeader.
            if (headerElement.Attribute("MustUnderstand") != null)
                this.MustUnderstand = Convert.ToBoolean(headerElement.Attribute("MustUnderstand").Value);
            if (headerElement.Attribute("Multiple") != null)
                this.Multiple = Convert.ToBoolean(headerElement.Attribute("Multiple").Value);
            if (headerElement.Attribute("TypedHeader") != null)
                this.TypedHeader = Convert.ToBoolean(headerElement.Attribute("TypedHeader").Value);

            // ProtectionLevel is the only attribute read without a null check, so a Header element
            // without it throws here; parsing ignores case, so "sign" and "Sign" both load.
            this.ProtectionLevel =
                (System.Net.Security.ProtectionLevel)Enum.Parse(typeof(System.Net.Security.ProtectionLevel), headerElement.Attribute("ProtectionLevel").Value, true);
            this.SourceUrl = headerElement.Attribute("SourceUrl") == null ? string.Empty : headerElement.Attribute("SourceUrl").Value;
            // Only the first xs:schema child is kept; any other child elements are dropped, and
            // Schema stays null when none exists.
            this.Schema = headerElement.Element(XName.Get("schema", "http://www.w3.org/2001/XMLSchema"));
        }

        /// <summary>
        /// Serializes a message header SOAP element to the stream.
        /// </summary>
        /// <param name="writer">An XmlWriter object.</param>
        public void WriteXml(XmlWriter writer)
        {
            // Name, Namespace and Schema are required on write even though ReadXml accepts headers
            // lacking them, so a loaded header can still fail to save.
            if (string.IsNullOrEmpty(this.Name) || string.IsNullOrEmpty(this.Namespace) || this.Schema == null)
                throw new XmlException("The Header must have the Name, Namespace and Schema");

            // Null is swapped for empty here because an XAttribute cannot take a null value; this
            // also changes the object's own state as a side effect of writing.
            if (string.IsNullOrEmpty(this.Actor))
                this.Actor = string.Empty;

            if (string.IsNullOrEmpty(this.SourceUrl))
                this.SourceUrl = string.Empty;

            XElement headerElement = new XElement("Header",
                new XAttribute("Name", this.Name),
                new XAttribute("Namespace", this.Namespace),
                new XAttribute("Actor", this.Actor),
                new XAttribute("MustUnderstand", this.MustUnderstand),
                new XAttribute("Multiple", this.Multiple),
                new XAttribute("TypedHeader", this.TypedHeader),
                new XAttribute("ProtectionLevel", this.ProtectionLevel),
                new XAttribute("SourceUrl", this.SourceUrl),
                new XElement(this.Schema));

            headerElement.WriteTo(writer);
        }

        #endregion
    }

    /// <summary>
    /// Represents a collection of message headers.
    /// </summary>
    [XmlRootAttribute(ElementName = "Headers", Namespace = "")]
    public class MessageHeaderCollection : Collection<MessageHeader>, IXmlSerializable
    {
        #region IXmlSerializable Members

        /// <summary>
        /// No schema is provided for the header collection.
        /// </summary>
        /// <returns>Always null.</returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Deserializes each message header below the root element and adds it to the collection.
        /// </summary>
        /// <param name="reader">A reader object pointing to the root element
        /// of the message header SOAP element.</param>
        public void ReadXml(XmlReader reader)
        {
            // Throws unless the reader is positioned on a Headers start element with no namespace,
            // matching the XmlRoot declared on this class. An empty Headers element holds no header.
            reader.MoveToContent();
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement("Headers");
            if (isEmpty)
                return;

            // Deserializing each header.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                // Whitespace nodes and self-closing elements are skipped and not loaded as
                // headers, so an empty Header element adds nothing to the collection.
                if (reader.IsEmptyElement || reader.NodeType == XmlNodeType.Whitespace)
                {
                    reader.Skip();
                    continue;
                }
                else
                {
                    // Deserializing the message header using IXmlSerializable
                    // implementation of the MessageHeader class.
                    MessageHeader header = new MessageHeader();
                    header.ReadXml(reader);

                    // Headers are added in document order and duplicates are kept; no check is
                    // made on Name or Namespace.
                    this.Add(header);
                }
            }
            // Consumes the closing Headers tag so the caller's reader sits after the collection.
            reader.ReadEndElement();
        }

        /// <summary>
        /// Serializes the collection of message headers to an XmlWriter object.
        /// </summary>
        /// <param name="writer">An XmlWriter object.</param>
        public void WriteXml(XmlWriter writer)
        {
            // iterate through each item and call its WriteXml.
            for (int i = 0; i < this.Count; i++)
                this[i].WriteXml(writer);
        }

        #endregion
    }

    #endregion
}
