/*
 * These tests check ConfigHelper.CreateBinding, which takes a binding name, a namespace and a
 * bindings section fragment and returns the configured Binding. They cover applied settings,
 * picking one binding out of several, a custom binding's elements, and the messages thrown for an
 * unknown name and for malformed XML.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Xunit;

namespace LocalRepositoryConsole.Tests
{
    public class ConfigHelperTests
    {
        [Fact]
        public void CreateBindingAppliesTheConfiguredBinding()
        {
            var basic = (BasicHttpBinding)ConfigHelper.CreateBinding("b1", "urn:bindings",
                "<basicHttpBinding><binding name=\"b1\" maxReceivedMessageSize=\"1234\" sendTimeout=\"00:03:00\"/></basicHttpBinding>");
            Assert.Equal(1234, basic.MaxReceivedMessageSize);
            Assert.Equal(TimeSpan.FromMinutes(3), basic.SendTimeout);
            // The second argument becomes the binding's Namespace.
            Assert.Equal("urn:bindings", basic.Namespace);

            var second = (BasicHttpBinding)ConfigHelper.CreateBinding("b2", null,
                "<basicHttpBinding><binding name=\"b1\" maxReceivedMessageSize=\"1234\"/><binding name=\"b2\" maxReceivedMessageSize=\"5678\"/></basicHttpBinding>");
            // The binding is picked by name, so b2's 5678 is applied, not b1's 1234.
            Assert.Equal(5678, second.MaxReceivedMessageSize);

            var custom = (CustomBinding)ConfigHelper.CreateBinding("c1", null,
                "<customBinding><binding name=\"c1\"><textMessageEncoding messageVersion=\"Soap12WSAddressing10\"/><httpTransport/></binding></customBinding>");
            // The custom binding's elements keep the order the config lists them in.
            Assert.Equal(new[] { typeof(TextMessageEncodingBindingElement), typeof(HttpTransportBindingElement) }, custom.Elements.Select(e => e.GetType()));
        }

        [Fact]
        public void CreateBindingRefusesAMissingNameAndMalformedXml()
        {
            // Assert.Throws<Exception> matches only the exact type Exception, so throwing a
            // subclass would fail this check.
            var missing = Assert.Throws<Exception>(() => ConfigHelper.CreateBinding("other", null, "<basicHttpBinding><binding name=\"b1\"/></basicHttpBinding>"));
            Assert.Equal("Can't find binding 'other' in the collection", missing.Message);

            var malformed = Assert.Throws<Exception>(() => ConfigHelper.CreateBinding("b1", null, "<basicHttpBinding><binding name=\"b1\"></basicHttpBinding>"));
            Assert.StartsWith("DeserializeSection<System.ServiceModel.Configuration.BindingsSection> failed, ", malformed.Message);
        }
    }
}
