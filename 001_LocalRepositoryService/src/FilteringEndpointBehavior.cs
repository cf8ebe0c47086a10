/*
 * Routes requests to one service endpoint by URL path. Added as an endpoint behavior, it installs
 * itself as the endpoint dispatcher's address filter, so WCF hands that endpoint only messages
 * whose To path equals the prefix given to the constructor. The prefix is normalized once there,
 * and Match lowercases each incoming path the same way before comparing.
 */
using System;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;

namespace LocalRepositoryService
{
    internal class FilteringEndpointBehavior : MessageFilter, IEndpointBehavior
    {
        private string _prefix = string.Empty;
        
        /// <summary>
        /// Initializes a new instance of the FilteringEndpointBehavior class.
        /// </summary>
        /// <param name="prefix">First URL sub-directory that is mapped with the current endpoint</param>
        /// <example>http://localhost:8080/DistributedApplicationDLL/MyService, where Prefix='DistributedApplicationDLL'</example>
        public FilteringEndpointBehavior(string prefix)
        {
            // Outer slashes are stripped, one is put back in front and case is dropped, so
            // "Repository/Mex/" becomes "/repository/mex"; a null prefix throws here.
            _prefix = ("/" + prefix.Trim(new char[] { '/' })).ToLower();
        }

        #region MessageFilter
        public override bool Match(Message message)
        {
            // AbsolutePath leaves out the query, so "/Repository/MEX?Orders" matches
            // "/repository/mex", but the test is exact equality, so "/repository/mex/x" does not.
            return message.Headers.To.AbsolutePath.ToLower() == _prefix;
        }

        public override bool Match(MessageBuffer buffer)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region IEndpointBehavior
        public void AddBindingParameters(ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        {
            //not used
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            throw new InvalidOperationException("This behavior is supported only in the service."); //this behavior is supported only in the service
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            // Replaces the dispatcher's address filter with this object, so Match decides which
            // messages this endpoint accepts.
            endpointDispatcher.AddressFilter = this;
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
        #endregion
    }
}
