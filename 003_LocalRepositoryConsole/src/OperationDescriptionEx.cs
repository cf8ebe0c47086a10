namespace LocalRepositoryConsole
{
    /// <summary>
    /// Operation contracts
    /// </summary>
    public class OperationDescriptionEx
    {
        /// <summary>
        /// Gets or sets the operation description.
        /// </summary>
        /// <value>
        /// The operation description.
        /// </value>
        public System.ServiceModel.Description.OperationDescription OperationDescription
        {
            // There is no default. This stays null until assigned, separately from Id, Name and
            // SourceUrl.
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public string Id { get; set; }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the source URL.
        /// </summary>
        /// <value>
        /// The source URL.
        /// </value>
        public string SourceUrl { get; set; }
    }
}
