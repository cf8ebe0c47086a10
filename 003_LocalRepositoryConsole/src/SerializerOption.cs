namespace LocalRepositoryConsole
{
    /// <summary>
    /// Message formatter 
    /// </summary>
    public class SerializerOption
    {
        /// <summary>
        /// Gets or sets the serializer.
        /// </summary>
        /// <value>
        /// The serializer.
        /// </value>
        public SerializerTypes Serializer { get; set; }
        /// <summary>
        /// Gets or sets the format.
        /// </summary>
        /// <value>
        /// The format.
        /// </value>
        public SerializerFormat Format { get; set; }
    }

    public enum SerializerTypes { AutoSerializer, DataContractSerializer, XmlSerializer }

    public enum SerializerFormat { Default }

    public enum DirectionType { Input = 0, Output = 1 }
}
