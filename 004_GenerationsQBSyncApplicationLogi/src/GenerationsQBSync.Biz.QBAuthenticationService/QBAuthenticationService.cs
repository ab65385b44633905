// Client of the GenerationsQBSync authentication web service (service reference).
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading;
using TalnoZa.Biz.User;

namespace GenerationsQBSync.Biz
{
    /// <summary>
    /// A web service client whose calls wait for their reply outside the window's synchronization context:
    /// Mono's WCF posts the reply to that context, which the waiting window thread never runs again.
    /// </summary>
    public class ServiceClient<TChannel> : ClientBase<TChannel> where TChannel : class
    {
        /// <summary>
        /// The context is restored in finally, even when the operation throws. A null current
        /// context is restored as null.
        /// </summary>
        protected TResult Call<TResult>(Func<TChannel, TResult> operation)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            // With no context, the reply completes on a worker thread while the calling thread
            // blocks in the operation.
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                return operation(Channel);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }
    }

    /// <summary>
    /// EnumMember serializes these by name, so renaming a member breaks the exchange with the
    /// service.
    /// </summary>
    [DataContract]
    public enum AcknowledgeType
    {
        [EnumMember]
        SUCCESS,
        [EnumMember]
        FAILURE
    }
}

namespace GenerationsQBSync.Biz.DataFetcher
{
    // Named by CompanySettingsController's usings.
}

namespace GenerationsQBSync.Biz.QBAuthenticationService
{
    /// <summary>
    /// ConfigurationName must match the contract named by the endpoint in the config file.
    /// </summary>
    [ServiceContract(ConfigurationName = "QBAuthenticationService.IQBAuthenticationService")]
    public interface IQBAuthenticationService
    {
        /// <summary>The address that tells the repository's remote host, or an empty string.</summary>
        [OperationContract]
        string ReConfigRepositoryLogin();

        [OperationContract]
        TokenResponse GetToken(TokenRequest request);

        [OperationContract]
        LoginResponse Login(LoginRequest request);
    }

    /// <summary>
    /// DataMember names default to the property names, so renaming a property here changes the
    /// message the service receives.
    /// </summary>
    [DataContract]
    public class RequestContext
    {
        [DataMember]
        public string RepositoryName { get; set; }

        [DataMember]
        public string RemoteHostAddress { get; set; }
    }

    [DataContract]
    public class TokenRequest
    {
        [DataMember]
        public string ClientTag { get; set; }

        [DataMember]
        public RequestContext Context { get; set; }
    }

    [DataContract]
    public class TokenResponse
    {
        [DataMember]
        public GenerationsQBSync.Biz.AcknowledgeType Acknowledge { get; set; }

        [DataMember]
        public string FaultMessage { get; set; }

        [DataMember]
        public string AccessToken { get; set; }
    }

    [DataContract]
    public class LoginRequest
    {
        [DataMember]
        public string AccessToken { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string AgencyId { get; set; }
    }

    /// <summary>
    /// HomecareUser carries its own data contract namespace, which must stay as the service sends
    /// it or the member deserializes as null.
    /// </summary>
    [DataContract]
    public class LoginResponse
    {
        [DataMember]
        public GenerationsQBSync.Biz.AcknowledgeType Acknowledge { get; set; }

        [DataMember]
        public string FaultMessage { get; set; }

        [DataMember]
        public string CustomerType { get; set; }

        [DataMember]
        public string LicenseKey { get; set; }

        [DataMember]
        public HomecareUser HomecareUser { get; set; }

        [DataMember]
        public int ActiveUsers { get; set; }

        [DataMember]
        public int LicensedUsers { get; set; }

        [DataMember]
        public string WebDBVersion { get; set; }
    }

    /// <summary>
    /// Each operation goes through ServiceClient.Call to keep the window's context out of the wait.
    /// </summary>
    public class QBAuthenticationServiceClient : ServiceClient<IQBAuthenticationService>, IQBAuthenticationService
    {
        public string ReConfigRepositoryLogin()
        {
            return Call(c => c.ReConfigRepositoryLogin());
        }

        public TokenResponse GetToken(TokenRequest request)
        {
            return Call(c => c.GetToken(request));
        }

        public LoginResponse Login(LoginRequest request)
        {
            return Call(c => c.Login(request));
        }
    }
}
