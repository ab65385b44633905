// Client of the GenerationsQBSync configuration web service (service reference), and its handler.
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using GenerationsQBSync.Biz.ConfigurationService;

namespace GenerationsQBSync.Biz.ConfigurationService
{
    /// <summary>
    /// The client endpoint in the application's configuration file must name this ConfigurationName
    /// as its contract, or the WCF client cannot find its settings.
    /// </summary>
    [ServiceContract(ConfigurationName = "ConfigurationService.IConfigurationService")]
    public interface IConfigurationService
    {
        [OperationContract]
        ConfigurationResponse GetConfiguration(ConfigurationRequest request);

        [OperationContract]
        ConfigurationResponse SetConfigurations(ConfigurationRequest request);
    }

    /// <summary>The agency's company settings.</summary>
    [DataContract]
    public class AdminConfiguration
    {
        [DataMember]
        public string CompanyName { get; set; }

        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string Phone { get; set; }

        [DataMember]
        public string FederalTaxID { get; set; }
    }

    [DataContract]
    public class ConfigurationRequest
    {
        [DataMember]
        public string AccessToken { get; set; }

        /// <summary>Which settings to load, by name prefix.</summary>
        [DataMember]
        public string[] LoadOptions { get; set; }

        [DataMember]
        public AdminConfiguration AdminOptions { get; set; }

        [DataMember]
        public string Action { get; set; }
    }

    [DataContract]
    public class ConfigurationResponse
    {
        [DataMember]
        public GenerationsQBSync.Biz.AcknowledgeType Acknowledge { get; set; }

        [DataMember]
        public string FaultMessage { get; set; }

        [DataMember]
        public AdminConfiguration AdminConfigurations { get; set; }
    }

    /// <summary>
    /// Each operation passes the request unchanged to the base class's Call, with a lambda that
    /// invokes the same operation on the channel.
    /// </summary>
    public class ConfigurationServiceClient : ServiceClient<IConfigurationService>, IConfigurationService
    {
        public ConfigurationResponse GetConfiguration(ConfigurationRequest request)
        {
            return Call(c => c.GetConfiguration(request));
        }

        public ConfigurationResponse SetConfigurations(ConfigurationRequest request)
        {
            return Call(c => c.SetConfigurations(request));
        }
    }
}

namespace GenerationsQBSync.Biz.ServiceHandlers
{
    /// <summary>
    /// Calls the configuration service with one request, keeping its response or the exception it ended in.
    /// </summary>
    public class ConfigurationServiceHandler : IDisposable
    {
        private readonly ConfigurationRequest request;
        /// <summary>
        /// Kept in a field, not a local, so that Dispose can still reach a client left open when
        /// the operation threw before Close.
        /// </summary>
        private ConfigurationServiceClient client;

        /// <summary>
        /// The same request object is sent by both GetConfiguration and SetConfigurations, so set
        /// its Action and AdminOptions before calling either.
        /// </summary>
        public ConfigurationServiceHandler(ConfigurationRequest request)
        {
            this.request = request;
        }

        public Exception ServiceException { get; private set; }

        public ConfigurationResponse ServiceResponse { get; private set; }

        public void GetConfiguration()
        {
            Call(c => c.GetConfiguration(request));
        }

        public void SetConfigurations()
        {
            Call(c => c.SetConfigurations(request));
        }

        /// <summary>
        /// Builds a new client for each call. Exceptions are stored, never rethrown, so callers
        /// must check ServiceException after GetConfiguration or SetConfigurations. If the
        /// operation throws, ServiceResponse is not assigned.
        /// </summary>
        private void Call(Func<ConfigurationServiceClient, ConfigurationResponse> operation)
        {
            try
            {
                client = new ConfigurationServiceClient();
                ServiceResponse = operation(client);
                // Reached only after the operation returns. If the operation throws, this is
                // skipped and the channel stays open until Dispose aborts it.
                client.Close();
            }
            catch (Exception ex)
            {
                ServiceException = ex;
            }
        }

        public void Dispose()
        {
            // Abort, not Close, because in WCF Close can throw on a faulted channel, while Abort
            // tears it down at once.
            if (client != null && client.State != CommunicationState.Closed)
                client.Abort();
        }
    }
}
