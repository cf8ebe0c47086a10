using System.Collections.Generic;

namespace LocalRepositoryConsole
{
    /// <summary>
    /// Contract
    /// </summary>
    public class ContractDescriptionEx
    {
        /// <summary>
        /// Gets or sets the contract description.
        /// </summary>
        /// <value>
        /// The contract description.
        /// </value>
        public System.ServiceModel.Description.ContractDescription ContractDescription
        {
            // Null until assigned. Nothing here keeps it in step with Operations, Name or Id.
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the operations.
        /// </summary>
        /// <value>
        /// The operations.
        /// </value>
        public List<OperationDescriptionEx> Operations
        {
            // There is no initializer, so a new instance has a null list. Assign one before adding
            // operations.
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
