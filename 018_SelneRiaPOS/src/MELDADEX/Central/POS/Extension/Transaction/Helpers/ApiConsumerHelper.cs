using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using SelneRia.POS.Core.Shared.Service.Logging;

namespace MELDADEX.Central.POS.Extension.Transaction.Helpers
{
	/// <summary>
	/// This class is used to consume our API
	/// </summary>
	public static class ApiConsumerHelper
	{
		/// <summary>
		/// Gets or sets the message SERVER_CONNECT_ERROR.
		/// </summary>
		/// <value>
		/// The SERVER_CONNECT_ERROR.
		/// </value>
		public static string SERVER_CONNECT_ERROR = "Failed to connect to central service. Ensure MELDADEX Central Server service is running.";

		/// <summary>
		/// Gets or sets the identifier of the store.
		/// </summary>
		/// <value>
		/// The identifier of the store.
		/// </value>
		public static int StoreID { get; set; }

		/// <summary>
		/// Gets or sets the register number.
		/// </summary>
		/// <value>
		/// The register number.
		/// </value>
		public static int RegisterNumber { get; set; }

		/// <summary>
		/// Gets or sets the cashier number.
		/// </summary>
		/// <value>
		/// The cashier number.
		/// </value>
		public static string CashierNumber { get; set; }

		/// <summary>
		/// Gets or sets the rest server URL (the one ApplicationContext keeps).
		/// </summary>
		public static string RestServerUrl
		{
			get { return ApplicationContext.RestServerUrl; }
			set { ApplicationContext.RestServerUrl = value; }
		}

		/// <summary>
		/// Posts the API and return result.
		/// </summary>
		/// <param name="api">The API.</param>
		/// <param name="compressJsonData">The compress json data.</param>
		/// <returns>System.String.</returns>
		public static async Task<string> PostApiAndReturnResult(string api, string compressJsonData)
		{
			// When the ping fails, the error message itself is returned as the result. Callers
			// must compare against SERVER_CONNECT_ERROR to tell it apart from a response body.
			if (!(await CheckServerHealth()))
			{
				return SERVER_CONNECT_ERROR;
			}
			try
			{
				// The payload is wrapped in quotes to form a JSON string literal without escaping.
				// It must therefore be text such as base64 that holds no quotes or backslashes.
				string content = "\"" + compressJsonData + "\"";
				HttpClient httpClient = new HttpClient();
				// Content-Type is a content header, so Add on request headers would throw.
				// TryAddWithoutValidation is used, and the StringContent below also sets the type.
				httpClient.DefaultRequestHeaders.TryAddWithoutValidation("content-type", "application/json");
				httpClient.DefaultRequestHeaders.Add("StoreID", StoreID.ToString());
				httpClient.DefaultRequestHeaders.Add("RegisterNumber", RegisterNumber.ToString());
				httpClient.DefaultRequestHeaders.Add("CashierNumber", CashierNumber);
				// TrimStart keeps "/api//x" from forming when api begins with '/'. PostApi and
				// QueryApi do not trim, so their api must not start with '/'.
				string requestUri = Uri.EscapeUriString(ApplicationContext.RestServerUrl + "/api/" + api.TrimStart('/'));
				HttpResponseMessage httpResponseMessage = await httpClient.PostAsync(requestUri, new StringContent(content, Encoding.UTF8, "application/json"));
				// A non-success status throws HttpRequestException, which the catch below turns
				// into an empty result.
				httpResponseMessage.EnsureSuccessStatusCode();
				return await httpResponseMessage.Content.ReadAsStringAsync();
			}
			catch (HttpRequestException e)
			{
				// Only HttpRequestException is caught. A timeout surfaces as TaskCanceledException
				// and reaches the caller.
				Logger.WriteErrorWithoutPopError(e);
				return String.Empty;
			}
		}

		/// <summary>
		/// This method persist the selected store in the server.
		/// </summary>
		/// <param name="api">The api url to call.</param>
		/// <param name="compressJsonData">The Byte data in base64.</param>
		public static async Task PostApi(string api, string compressJsonData)
		{
			if (!(await CheckServerHealth()))
			{
				// When the server is unreachable, PostApi only logs and completes normally, so
				// callers cannot detect the failure.
				Logger.WriteError(SERVER_CONNECT_ERROR);
			}
			else
			{
				try
				{

					string content = "\"" + compressJsonData + "\"";
					HttpClient httpClient = new HttpClient();
					httpClient.DefaultRequestHeaders.TryAddWithoutValidation("content-type", "application/json");
					httpClient.DefaultRequestHeaders.Add("StoreID", StoreID.ToString());
					httpClient.DefaultRequestHeaders.Add("RegisterNumber", RegisterNumber.ToString());
					httpClient.DefaultRequestHeaders.Add("CashierNumber", CashierNumber);
					string requestUri = Uri.EscapeUriString(ApplicationContext.RestServerUrl + "/api/" + api);
					HttpResponseMessage httpResponseMessage = (await httpClient.PostAsync(requestUri, new StringContent(content, Encoding.UTF8, "application/json")));
					httpResponseMessage.EnsureSuccessStatusCode();
					// The response body is read and discarded.
					await httpResponseMessage.Content.ReadAsStringAsync();
				}
				catch (HttpRequestException e)
				{
					Logger.WriteErrorWithoutPopError(e);
				}
			}
		}

		/// <summary>
		/// This method is used to consume our API
		/// </summary>
		/// <param name="api">The name of the api.</param>
		/// <returns>string of response.</returns>
		public static async Task<string> QueryApi(string api)
		{
			if (!(await CheckServerHealth()))
			{
				return SERVER_CONNECT_ERROR;
			}
			try
			{
				// GetStringAsync throws on a non-success status, which yields "" below. The three
				// possible results are the body, "" or SERVER_CONNECT_ERROR.
				return await new HttpClient
				{
					DefaultRequestHeaders = 
				{ 
					{ 
						"StoreID", 
						StoreID.ToString()
					}, 
					{ 
						"RegisterNumber", 
						RegisterNumber.ToString()
					}, 
					{ 
						"CashierNumber", 
						CashierNumber
					}
				}
				}.GetStringAsync(Uri.EscapeUriString(ApplicationContext.RestServerUrl + "/api/" + api));
			}
			catch (HttpRequestException e)
			{
				Logger.WriteErrorWithoutPopError(e);
				return "";
			}
		}
		/// <summary>
		/// Tests the server health.
		/// </summary>
		/// <param name="url">The URL.</param>
		/// <returns>System.Boolean.</returns>
		public static async Task<bool> TestServerHealth(string url)
		{
			try
			{
				HttpClient httpClient = new HttpClient
				{
					Timeout = TimeSpan.FromSeconds(5.0)
				};
				// Any exception, including the 5-second timeout or a null url, gives false. An
				// empty ping body also counts as unhealthy.
				string requestUri = Uri.EscapeUriString(url + "/api/ping");
				return (await httpClient.GetStringAsync(requestUri)) != string.Empty;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// This method receive a response from the server to confirm its at usable status.
		/// </summary>
		/// <returns>bool.</returns>
		public static async Task<bool> CheckServerHealth()
		{
			try
			{
				HttpClient httpClient = new HttpClient
				{
					Timeout = TimeSpan.FromSeconds(5.0)
				};
				// This is the same check as TestServerHealth but against
				// ApplicationContext.RestServerUrl.
				string requestUri = Uri.EscapeUriString(ApplicationContext.RestServerUrl + "/api/ping");
				return (await httpClient.GetStringAsync(requestUri)) != string.Empty;
			}
			catch
			{

				return false;
			}
		}
	}
}
