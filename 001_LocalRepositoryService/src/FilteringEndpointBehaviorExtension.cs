/*
 * Lets the address filter be set up from WCF configuration: the required prefix attribute, at most
 * 128 characters, is read into Prefix, and CreateBehavior builds a FilteringEndpointBehavior from
 * it whenever the configuration system asks for the behavior.
 */
using System;
using System.Configuration;
using System.ServiceModel.Configuration;

namespace LocalRepositoryService
{
    /// <summary>
    /// Filtering behavior for endpoints, matching configuration values
    /// </summary>
    public class FilteringEndpointBehaviorExtension : BehaviorExtensionElement
    {
        public const string ExtensionName = "addressFilter";
        protected override object CreateBehavior()
        {
            return new FilteringEndpointBehavior(this.Prefix);
        }

        public override Type BehaviorType
        {
            get { return typeof(FilteringEndpointBehavior); }
        }

        [ConfigurationProperty("prefix", IsRequired = true)]
        [StringValidator(MaxLength=128)]
        public string Prefix
        {
            get { return (string)base["prefix"]; }
            set { base["prefix"] = value; }
        }
    }
}
