/*
 * Holds two calls, each creating its own HttpClient. RefreshToken asks the server for a new token
 * for the stored mobile number and saves the reply through TokenInfo.UpdDBState. UpdateLog reports
 * the stored location and phone serial number with the current token. Both return an empty
 * ResponseStatus when offline or when the reply is not 200.
 */
using System;
using LEOMobileBankingHelper;
using System.Net.Http;
using System.Threading.Tasks;
using ModernHttpClient;
using Models;
using Plugin.Connectivity;
using Xamarin.Forms;
using System.Net;
using Newtonsoft.Json;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Plugin.Media.Abstractions;
namespace Data
{
	public static class WSUtils
	{
		public static async Task<ResponseStatus> RefreshToken()
		{
			ResponseStatus response = new ResponseStatus();
			if (CrossConnectivity.Current.IsConnected)
			{
				string username = UserLogs.GetLogData().MobileNumber;
				HttpClient myHttpClient = new HttpClient(new ModernHttpClient.NativeMessageHandler());
				// Only the mobile number is sent here, not the current token, and the path adds a
				// leading slash after the base URL.
				HttpResponseMessage httpResponse = await myHttpClient.GetAsync(LEOMobileBankingHelper.Constants.AppWebUrl + "/refresh_token/" + username);
				if (httpResponse.StatusCode == HttpStatusCode.OK)
				{
					var content = await httpResponse.Content.ReadAsStringAsync();
					TokenInfo tokenInfo = JsonConvert.DeserializeObject<TokenInfo>(content);
					// Called whatever status the reply carries, before Status and Message are
					// copied into the result.
					TokenInfo.UpdDBState(tokenInfo);
					response.Status = tokenInfo.Status;
					response.Message = tokenInfo.Message;
				}
			}
			return response;
		}
		public static async Task<ResponseStatus> UpdateLog()
		{
			UserLogs log = UserLogs.GetLogData();
			ResponseStatus r1 = new ResponseStatus();
			if (CrossConnectivity.Current.IsConnected)
			{
				HttpClient myHttpClient = new HttpClient(new ModernHttpClient.NativeMessageHandler());
				// Segments are sent in this order: mobile number, longitude, latitude, phone
				// serial number, token.
				HttpResponseMessage response = await myHttpClient.GetAsync(LEOMobileBankingHelper.Constants.AppWebUrl + "update_log/" + log.MobileNumber + "/" + log.Longitude + "/" + log.Latitude + "/" + log.PhoneSerialNumber + "/" + log.Token);
				if (response.StatusCode == HttpStatusCode.OK)
				{
					var content = await response.Content.ReadAsStringAsync();
					r1 = JsonConvert.DeserializeObject<ResponseStatus>(content);
				}
			}

			return r1;
		}
	}
}
