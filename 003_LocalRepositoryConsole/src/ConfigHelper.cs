using System;
using System.Linq;
using System.Text;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Xml;
using System.Configuration;
using System.Reflection;
using System.IO;

namespace LocalRepositoryConsole
{
    /// <summary>
    /// Create binding
    /// </summary>
    public class ConfigHelper
    {
        /// <summary>
        /// Deserialize fragment of xml from app.config file
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="config">xml text</param>
        /// <returns></returns>
        public static T DeserializeSection<T>(string config) where T : class
        {
            T section = null;

            // ASCII encoding turns any non-ASCII character into '?'. Leading CR, LF and spaces are
            // trimmed so the text starts at its first markup; tabs are kept.
            byte[] encodedString = new ASCIIEncoding().GetBytes(config.TrimStart(new Char[] { '\r', '\n', ' ' }));

            // ConformanceLevel.Fragment to avoid XML declaration exceptions.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            using (MemoryStream memoryStream = new MemoryStream(encodedString))
            using (XmlReader reader = XmlReader.Create(memoryStream, settings))
            {
                string file = Path.GetTempFileName();
                try
                {
                    // The fragment is read as the system.serviceModel section named by its root
                    // element, from a configuration mapped on a temp file, because the non-public
                    // ConfigurationSection.DeserializeSection fails outside a configuration context.
                    reader.MoveToContent();
                    File.WriteAllText(file, "<configuration><system.serviceModel>" + Encoding.ASCII.GetString(encodedString) + "</system.serviceModel></configuration>");
                    Configuration configuration = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap() { ExeConfigFilename = file }, ConfigurationUserLevel.None);
                    section = (T)(object)configuration.GetSection("system.serviceModel/" + reader.LocalName);
                }
                catch (Exception ex)
                {
                    // Configuration errors may wrap the cause, so the inner message is the useful one.
                    throw new Exception(string.Format("DeserializeSection<{0}> failed, {1}", typeof(T).ToString(), ex.InnerException == null ? ex.Message : ex.InnerException.Message));
                }
                finally
                {
                    File.Delete(file);
                }
            }
            return section;
        }

        /// <summary>
        /// Create binding for endpointConfigurationName, from app.config file
        /// Sample xml
        /// <bindings>
        /// <customBinding>
        /// <binding name="CustomSigningBinding">
        /// <security
        /// authenticationMode="SecureConversation"
        /// messageProtectionOrder="SignBeforeEncryptAndEncryptSignature"
        /// messageSecurityVersion="WSSecurity11WSTrustFebruary2005WSSecureConversationFebruary2005WSSecurityPolicy11BasicSecurityProfile10">
        /// <secureConversationBootstrap
        /// messageSecurityVersion="WSSecurity10WSTrustFebruary2005WSSecureConversationFebruary2005WSSecurityPolicy11BasicSecurityProfile10">
        /// </secureConversationBootstrap>
        /// </security>
        /// <binaryMessageEncoding/>
        /// <httpTransport maxReceivedMessageSize="20000"
        /// maxBufferSize="20000"/>
        /// </binding>
        /// </customBinding>
        /// </bindings>
        /// Also BasicHttpSecurityMode may be as in the sample
        /// <binding name="MortgageAppBinding" closeTimeout="00:03:00" openTimeout="00:03:00" receiveTimeout="00:10:00" sendTimeout="00:03:00" bypassProxyOnLocal="false" transactionFlow="false" hostNameComparisonMode="StrongWildcard" maxBufferPoolSize="524288" maxReceivedMessageSize="65536" messageEncoding="Text" textEncoding="utf-8" transferMode="Buffered" useDefaultWebProxy="true">
        /// <readerQuotas maxDepth="32" maxStringContentLength="8192" maxArrayLength="16384" maxBytesPerRead="4096" maxNameTableCharCount="16384" />
        /// <security mode="Transport">
        /// <transport clientCredentialType="Certificate" proxyCredentialType="None" realm="" />
        /// </security>
        /// </binding>
        /// </summary>
        /// <param name="bindingConfigurationName"></param>
        /// <param name="bindings"></param>
        /// <returns></returns>
        public static System.ServiceModel.Channels.Binding CreateEndpointBinding(string bindingConfigurationName, BindingsSection bindings)
        {
            System.ServiceModel.Channels.Binding binding = null;

            // The first binding collection that holds the name wins. If two binding kinds share a
            // name, BindingCollections order decides.
            BindingCollectionElement configuredBinding = bindings.BindingCollections.Find(element => FindBinding(element, bindingConfigurationName));
            if (configuredBinding == null)
            {
                throw new Exception(string.Format("Can't find binding '{0}' in the collection", bindingConfigurationName));
            }

            foreach (IBindingConfigurationElement bindingConfiguration in configuredBinding.ConfiguredBindings)
            {
                // Only the configured binding of the requested name is built.
                if (bindingConfiguration.Name != bindingConfigurationName) continue;
                if (configuredBinding.BindingType == typeof(CustomBinding))
                {
                    // CreateBindingElement is not public on the extension element, hence the
                    // reflection call.
                    MethodInfo createBindingElement = typeof(BindingElementExtensionElement).GetMethod("CreateBindingElement", BindingFlags.NonPublic | BindingFlags.Instance);
                    foreach (CustomBindingElement customBindingElement in bindings.CustomBinding.Bindings)
                    {
                        if (bindingConfigurationName == customBindingElement.Name)
                        {
                            CustomBinding customBinding = new CustomBinding();
                            // Elements are added in configuration order, and WCF expects the
                            // transport element last.
                            foreach (BindingElementExtensionElement bindingElementExtensionElement in customBindingElement)
                            {
                                customBinding.Elements.Add((BindingElement)createBindingElement.Invoke(bindingElementExtensionElement, null));
                            }
                            return customBinding;
                        }
                    }
                    // If no custom binding carries the name, the loop ends and null is returned.
                    break;
                }
                // Only the binding types listed here are built. Any other configured type throws.
                if (configuredBinding.BindingType == typeof(NetNamedPipeBinding)) binding = new NetNamedPipeBinding();
                else if (configuredBinding.BindingType == typeof(NetTcpBinding)) binding = new NetTcpBinding();
                else if (configuredBinding.BindingType.FullName == "System.ServiceModel.NetTcpContextBinding") binding = (System.ServiceModel.Channels.Binding)Activator.CreateInstance(configuredBinding.BindingType);
                else if (configuredBinding.BindingType == typeof(NetPeerTcpBinding)) binding = new NetPeerTcpBinding();
                else if (configuredBinding.BindingType == typeof(NetMsmqBinding)) binding = new NetMsmqBinding();
                else if (configuredBinding.BindingType == typeof(WSHttpBinding)) binding = new WSHttpBinding();
                else if (configuredBinding.BindingType.FullName == "System.ServiceModel.WSHttpContextBinding") binding = (System.ServiceModel.Channels.Binding)Activator.CreateInstance(configuredBinding.BindingType);
                else if (configuredBinding.BindingType == typeof(BasicHttpBinding)) binding = new BasicHttpBinding();
                else if (configuredBinding.BindingType.FullName == "System.ServiceModel.BasicHttpContextBinding") binding = (System.ServiceModel.Channels.Binding)Activator.CreateInstance(configuredBinding.BindingType);
                else if (configuredBinding.BindingType == typeof(WebHttpBinding)) binding = new WebHttpBinding();
                else if (configuredBinding.BindingType == typeof(WSDualHttpBinding)) binding = new WSDualHttpBinding();
                else if (configuredBinding.BindingType == typeof(WSFederationHttpBinding)) binding = new WSFederationHttpBinding();
                else if (configuredBinding.BindingType == typeof(WS2007FederationHttpBinding)) binding = new WS2007FederationHttpBinding();
                else if (configuredBinding.BindingType == typeof(WS2007HttpBinding)) binding = new WS2007HttpBinding();
                else
                {
                    throw new Exception(string.Format("Can't create binding for '{0}'", bindingConfigurationName));
                }
                bindingConfiguration.ApplyConfiguration(binding);
                break;
            }
            return binding;
        }

        /// <summary>
        /// Check whether the binding collection holds a binding with the given configuration name
        /// </summary>
        /// <param name="element"></param>
        /// <param name="bindingConfigurationName"></param>
        /// <returns></returns>
        private static bool FindBinding(BindingCollectionElement element, string bindingConfigurationName)
        {
            if (element.ConfiguredBindings.Count == 0) return false;
            for (int i = 0; i < element.ConfiguredBindings.Count; i++)
            {
                if (element.ConfiguredBindings[i].Name == bindingConfigurationName) return true;
            }
            return false;
        }

        /// <summary>
        /// Create binding from fragment xml, using configuration name combined with binding namespace
        /// </summary>
        /// <param name="bindingName"></param>
        /// <param name="bindingNamespace"></param>
        /// <param name="xmlBinding"></param>
        /// <returns></returns>
        public static System.ServiceModel.Channels.Binding CreateBinding(string bindingName, string bindingNamespace, string xmlBinding)
        {
            // The fragment is wrapped in a bindings root, so xmlBinding must hold binding-kind
            // elements such as basicHttpBinding.
            BindingsSection bindings = DeserializeSection<BindingsSection>(string.Format("<bindings>{0}</bindings>", xmlBinding));

            System.ServiceModel.Channels.Binding binding = ConfigHelper.CreateEndpointBinding(bindingName, bindings);
            // A null or empty namespace keeps the binding's default namespace.
            if (!String.IsNullOrEmpty(bindingNamespace)) binding.Namespace = bindingNamespace;

            return binding;
        }
    }
}
