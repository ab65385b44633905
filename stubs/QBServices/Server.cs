// Stand-in server of the GenerationsQBSync web services, hosted over basicHttpBinding on this machine.
// Authentication is a plain sign-in stand-in: agencies are those TalnoZa.Data's CustomDataConfigurationProvider
// knows, users come from users.csv beside the server, and no licence key is ever issued.
// Configuration reads and writes the agency's company settings (Admin_Options) through TalnoZa.Data.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using digitalmesh.Framework.Configuration.Data;
using GenerationsQBSync.Biz;
using GenerationsQBSync.Biz.ConfigurationService;
using GenerationsQBSync.Biz.QBAuthenticationService;
using TalnoZa.Biz.Data;
using TalnoZa.Biz.User;
using TalnoZa.Data;
using TalnoZa.Data.Configuration.Data;
using TalnoZa.Data.Repositories;

namespace QBServices
{
	public static class Program
	{
		/// <summary>Serves until killed. The first argument names the folder of the databases.</summary>
		public static void Main(string[] args)
		{
			if (args.Length > 0)
				AppDomain.CurrentDomain.SetData("DataDirectory", Path.GetFullPath(args[0]));
			using (Server server = new Server(new Uri(ConfigurationManager.AppSettings["BaseAddress"])))
			{
				Console.WriteLine("QBServices listening at {0}", ConfigurationManager.AppSettings["BaseAddress"]);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}

	public class Server : IDisposable
	{
		readonly ServiceHost[] hosts;

		/// <summary>Registers the agencies' connection strings and opens both services under the base address.</summary>
		public Server(Uri baseAddress)
		{
			DataConfiguration.Provider = new CustomDataConfigurationProvider();
			hosts = new[] {
				Open(typeof(AuthenticationService), typeof(IQBAuthenticationService), new Uri(baseAddress, "Authentication")),
				Open(typeof(ConfigurationService), typeof(IConfigurationService), new Uri(baseAddress, "Configuration")) };
		}

		static ServiceHost Open(Type service, Type contract, Uri address)
		{
			ServiceHost host = new ServiceHost(service);
			host.AddServiceEndpoint(contract, new BasicHttpBinding(), address);
			host.Open();
			return host;
		}

		public void Dispose()
		{
			foreach (ServiceHost host in hosts)
				host.Close();
		}
	}

	/// <summary>The agencies of the access tokens handed out.</summary>
	static class Sessions
	{
		static readonly Dictionary<string, string> agencies = new Dictionary<string, string>();

		public static string Add(string agency)
		{
			string token = Guid.NewGuid().ToString();
			lock (agencies)
				agencies[token] = agency;
			return token;
		}

		public static string AgencyOf(string token)
		{
			string agency = null;
			lock (agencies)
				if (token != null)
					agencies.TryGetValue(token, out agency);
			return agency;
		}
	}

	public class AuthenticationService : IQBAuthenticationService
	{
		public string ReConfigRepositoryLogin()
		{
			return string.Empty;
		}

		public TokenResponse GetToken(TokenRequest request)
		{
			if (request == null || request.ClientTag != ConfigurationManager.AppSettings["ClientTag"])
				return new TokenResponse { Acknowledge = AcknowledgeType.FAILURE, FaultMessage = "Unknown client." };
			string agency = request.Context.RepositoryName;
			if (DataConfiguration.Provider.ConnectionStrings[agency] == null)
				return new TokenResponse { Acknowledge = AcknowledgeType.FAILURE, FaultMessage = "Agency '" + agency + "' is not known." };
			return new TokenResponse { Acknowledge = AcknowledgeType.SUCCESS, AccessToken = Sessions.Add(agency) };
		}

		public LoginResponse Login(LoginRequest request)
		{
			string agency = Sessions.AgencyOf(request.AccessToken);
			if (agency == null || agency != request.AgencyId)
				return new LoginResponse { Acknowledge = AcknowledgeType.FAILURE, FaultMessage = "The access token is not valid." };
			// users.csv: agency id, e-mail, password, session timeout in minutes, date format.
			string[] user = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.csv"))
				.Where(line => !line.StartsWith("#")).Select(line => line.Split(','))
				.FirstOrDefault(u => u.Length == 5 && string.Equals(u[0], agency, StringComparison.OrdinalIgnoreCase)
					&& string.Equals(u[1], request.UserName, StringComparison.OrdinalIgnoreCase) && u[2] == request.Password);
			if (user == null)
				return new LoginResponse { Acknowledge = AcknowledgeType.FAILURE, FaultMessage = "The e-mail or password is not correct." };
			using (RepositoryManager repositories = new RepositoryManager(agency))
				return new LoginResponse {
					Acknowledge = AcknowledgeType.SUCCESS, LicenseKey = string.Empty,
					HomecareUser = new HomecareUser { SessionTimeOut = int.Parse(user[3]), DateFormat = user[4] },
					WebDBVersion = Convert.ToString(repositories.AgencyDetailses.GetAgencyVersion()) };
		}
	}

	public class ConfigurationService : IConfigurationService
	{
		public ConfigurationResponse GetConfiguration(ConfigurationRequest request)
		{
			string agency = Sessions.AgencyOf(request.AccessToken);
			if (agency == null)
				return InvalidToken();
			ConfigurationResponse response = new ConfigurationResponse { Acknowledge = AcknowledgeType.SUCCESS };
			if (request.LoadOptions != null && request.LoadOptions.Contains("AdminOptions_"))
			{
				using (HomecareDataContext context = new HomecareDataContext(agency))
				{
					Admin_Option options = context.GetTable<Admin_Option>().FirstOrDefault();
					if (options != null)
						response.AdminConfigurations = new AdminConfiguration { CompanyName = options.CompanyName,
							Address = options.Address, Phone = options.Phone, FederalTaxID = options.FederalTaxID };
				}
			}
			return response;
		}

		public ConfigurationResponse SetConfigurations(ConfigurationRequest request)
		{
			string agency = Sessions.AgencyOf(request.AccessToken);
			if (agency == null)
				return InvalidToken();
			using (RepositoryManager repositories = new RepositoryManager(agency))
			{
				Admin_Option options = repositories.AdminOptionses.FindByPK(request.AdminOptions.CompanyName);
				if (options == null)
					return new ConfigurationResponse { Acknowledge = AcknowledgeType.FAILURE, FaultMessage = "No company named '" + request.AdminOptions.CompanyName + "'." };
				options.Address = request.AdminOptions.Address;
				options.Phone = request.AdminOptions.Phone;
				options.FederalTaxID = request.AdminOptions.FederalTaxID;
				repositories.SubmitChanges();
			}
			return new ConfigurationResponse { Acknowledge = AcknowledgeType.SUCCESS };
		}

		static ConfigurationResponse InvalidToken()
		{
			return new ConfigurationResponse { Acknowledge = AcknowledgeType.FAILURE, FaultMessage = "The access token is not valid." };
		}
	}
}
