/*
 * Wraps the app's web service calls for products, journeys and memberships. Each public method
 * reads the stored login record, builds a GET URL from the configured base address plus the mobile
 * number and token, and deserializes the JSON reply into a model. The reply's Status is mapped to
 * StatusCode. OK returns the model; EXPIRED fetches a token through UserLoggedInState and calls
 * the same method once more with retried set; any other status throws with the server's message.
 * When the device is offline or the HTTP status is not 200, the method returns a freshly
 * constructed model instead of throwing.
 */
using System;
using Xamarin.Forms;
using System.Net.Http;
using Models;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ModernHttpClient;
using Plugin.Connectivity;
using System.Net;
using System.Collections.Generic;
using Plugin.Share.Abstractions;
namespace Data
{
	public static class WSGaming
	{
		/// <summary>
		/// One client and its native handler are shared by every request in this class rather than
		/// created per call.
		/// </summary>
		static readonly HttpClient myHttpClient = new HttpClient(new ModernHttpClient.NativeMessageHandler());

		public static async Task<LEOProducts> GetLEOProducts(bool retried = false)
		{
			// Read before the connectivity check; its mobile number and token become the last two
			// URL segments.
			var user = UserLogs.GetLogData();
			// Returned as is when offline or when the server answers with anything but 200.
			LEOProducts leoProduct = new LEOProducts();
			try
			{
				if (CrossConnectivity.Current.IsConnected)
				{
					// URL shape is base + "ai_get_products/" + mobile number + "/" + token.
					var response = await myHttpClient.GetAsync(LEOMobileBankingHelper.Constants.AppWebUrl + "ai_get_products/" + user.MobileNumber + "/" + user.Token);

					if (response.StatusCode == HttpStatusCode.OK)
					{
						var content = await response.Content.ReadAsStringAsync();
						leoProduct = JsonConvert.DeserializeObject<LEOProducts>(content);
						StatusCode status;
						// The return value is ignored; if the text does not parse, status holds
						// default(StatusCode), so the branch taken then depends on which
						// StatusCode member is zero.
						Enum.TryParse<StatusCode>(leoProduct.Status.ToString(), out status);
						switch (status)
						{
							case StatusCode.OK:
								break;
							case StatusCode.EXPIRED:
								{
									// Prevents looping: the retry call passes true, so a second
									// EXPIRED reply throws instead of refreshing again.
									if (retried)
										throw new Exception(leoProduct.Message);
									LEOMobileBankingHelper.UserLoggedInState user1 = new LEOMobileBankingHelper.UserLoggedInState();
									// Awaited so the refresh completes before the retry, which
									// reads the login record again through GetLogData.
									await user1.GetToken();
									// The retried result replaces the first reply, so the caller
									// only sees the second response.
									leoProduct = await WSGaming.GetLEOProducts(true);
								}
								break;
							default:
								throw new Exception(leoProduct.Message);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Every failure, including the status exceptions thrown above, is rethrown as a
				// plain Exception carrying only the original message.
				throw new Exception(ex.Message);
			}
			return leoProduct;
		}
		/// <summary>
		/// Gets the product details.
		/// </summary>
		/// <returns>The product details.</returns>
		public static async Task<LEOProductDetail> GetLEOProductDetails(bool retried = false)
		{
			// Same flow as GetLEOProducts against ai_get_product_details, including the single
			// token-refresh retry and the message-only rethrow.
			var user = UserLogs.GetLogData();
			LEOProductDetail productDetail = new LEOProductDetail();
			try
			{
				if (CrossConnectivity.Current.IsConnected)
				{
					var response = await myHttpClient.GetAsync(LEOMobileBankingHelper.Constants.AppWebUrl + "ai_get_product_details/" + user.MobileNumber + "/" + user.Token);

					if (response.StatusCode == HttpStatusCode.OK)
					{
						var content = await response.Content.ReadAsStringAsync();
						productDetail = JsonConvert.DeserializeObject<LEOProductDetail>(content);
						StatusCode status;
						Enum.TryParse<StatusCode>(productDetail.Status.ToString(), out status);
						switch (status)
						{
							case StatusCode.OK:
								break;
							case StatusCode.EXPIRED:
								{
									if (retried)
										throw new Exception(productDetail.Message);
									LEOMobileBankingHelper.UserLoggedInState user1 = new LEOMobileBankingHelper.UserLoggedInState();
									await user1.GetToken();
									productDetail = await WSGaming.GetLEOProductDetails(true);
								}
								break;
							default:
								throw new Exception(productDetail.Message);
						}
					}
				}
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
			return productDetail;
		}

		/// <summary>
		/// Gets the JORUNEY summary.
		/// </summary>
		/// <returns>The JORUNEY summary.</returns>
		public static async Task<LEOSummary> GetJourneySummary(bool retried = false)
		{
			// Same flow as GetLEOProducts against ai_get_my_journeys_summary.
			UserLogs user = UserLogs.GetLogData();
			LEOSummary leoSummary = new LEOSummary();
			try
			{
				if (CrossConnectivity.Current.IsConnected)
				{

					var response = await myHttpClient.GetAsync(LEOMobileBankingHelper.Constants.AppWebUrl + "ai_get_my_journeys_summary/" + user.MobileNumber + "/" + user.Token);

					if (response.StatusCode == HttpStatusCode.OK)
					{
						var content = await response.Content.ReadAsStringAsync();
						leoSummary = JsonConvert.DeserializeObject<LEOSummary>(content);
						StatusCode status;
						Enum.TryParse<StatusCode>(leoSummary.Status.ToString(), out status);
						switch (status)
						{
							case StatusCode.OK:
								break;
							case StatusCode.EXPIRED:
							{
								if (retried)
									throw new Exception(leoSummary.Message);
								LEOMobileBankingHelper.UserLoggedInState user1 = new LEOMobileBankingHelper.UserLoggedInState();
								await user1.GetToken();
								leoSummary = await WSGaming.GetJourneySummary(true);
							}
							break;
							default:
								throw new Exception(leoSummary.Message);
						}
					}
				}
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
			return leoSummary;
		}

		/// <summary>
		/// Gets the JORUNEY summary from database.
		/// </summary>
		/// <returns>The JORUNEY summary from database.</returns>
		public static async Task<LEOSummary> GetJourneySummaryFromDatabase(bool retried = false)
		{
			// Unlike the methods above there is no try/catch here, so exceptions from the request,
			// JSON parsing or the status switch reach the caller with their original type and
			// stack.
			UserLogs user = UserLogs.GetLogData();
			LEOSummary leoSummary = new LEOSummary();
			if (CrossConnectivity.Current.IsConnected)
			{
				HttpResponseMessage response = await myHttpClient.GetAsync(LEOMobileBankingHelper.Constants.AppWebUrl + "ai_get_my_journeys_summary_from_database/" + user.MobileNumber + "/" + user.Token);
				if (response.StatusCode == HttpStatusCode.OK)
				{
					var content = await response.Content.ReadAsStringAsync();
					leoSummary = JsonConvert.DeserializeObject<LEOSummary>(content);
					StatusCode status;
					Enum.TryParse<StatusCode>(leoSummary.Status.ToString(), out status);
					switch (status)
					{
						case StatusCode.OK:
							break;
						case StatusCode.EXPIRED:
						{
							if (retried)
								throw new Exception(leoSummary.Message);
							LEOMobileBankingHelper.UserLoggedInState user1 = new LEOMobileBankingHelper.UserLoggedInState();
							await user1.GetToken();
							leoSummary = await WSGaming.GetJourneySummaryFromDatabase(true);
						}
						break;
						default:
							throw new Exception(leoSummary.Message);
					}
				}
			}
			return leoSummary;
		}

		/// <summary>
		/// The caller's own mobile number and token authenticate the request, and username is
		/// appended as the final URL segment to choose whose journeys are returned.
		/// </summary>
		public static async Task<MyTeamJourney> GetMyTeamJourney(string username = "", bool retried = false)
		{
			UserLogs user = UserLogs.GetLogData();
			MyTeamJourney myTeam = new MyTeamJourney();
			if (CrossConnectivity.Current.IsConnected)
			{
				// Null or empty falls back to the logged-in number, e.g. GetMyTeamJourney() ends
				// its URL with number/token/number.
				if (String.IsNullOrEmpty(username))
				{
					username = user.MobileNumber;
				}
				HttpResponseMessage response = await myHttpClient.GetAsync(LEOMobileBankingHelper.Constants.AppWebUrl + "ai_get_my_journeys_detail/" + user.MobileNumber + "/" + user.Token + "/" + username);
				if (response.StatusCode == HttpStatusCode.OK)
				{
					var content = await response.Content.ReadAsStringAsync();
					myTeam = JsonConvert.DeserializeObject<MyTeamJourney>(content);
					StatusCode status;
					Enum.TryParse<StatusCode>(myTeam.Status.ToString(), out status);
					switch (status)
					{
						case StatusCode.OK:
							break;
						case StatusCode.EXPIRED:
						{
							if (retried)
								throw new Exception(myTeam.Message);
							LEOMobileBankingHelper.UserLoggedInState user1 = new LEOMobileBankingHelper.UserLoggedInState();
							await user1.GetToken();
							// Passes the resolved username so the retry asks for the same person's
							// journeys.
							myTeam = await WSGaming.GetMyTeamJourney(username, true);
						}
						break;
						default:
							throw new Exception(myTeam.Message);
					}
				}
			}
			return myTeam;
		}

		/// <summary>
		/// Sends the membership type as the last URL segment of a GET request; the returned
		/// ResponseStatus carries the server's status and message. There is no try/catch, so errors
		/// propagate unchanged.
		/// </summary>
		public static async Task<ResponseStatus> SavePersonalMembership(string MemberShipType, bool retried = false)
		{
			UserLogs user = UserLogs.GetLogData();
			ResponseStatus responseStatus = new ResponseStatus();
			if (CrossConnectivity.Current.IsConnected)
			{
				HttpResponseMessage response = await myHttpClient.GetAsync(LEOMobileBankingHelper.Constants.AppWebUrl + "ai_set_journey_membership_personal/" + user.MobileNumber + "/" + user.Token + "/" + MemberShipType);
				if (response.StatusCode == HttpStatusCode.OK)
				{
					var content = await response.Content.ReadAsStringAsync();                    
					responseStatus = JsonConvert.DeserializeObject<ResponseStatus>(content);
					StatusCode status;
					Enum.TryParse<StatusCode>(responseStatus.Status.ToString(), out status);
					switch (status)
					{
						case StatusCode.OK:
							break;
						case StatusCode.EXPIRED:
						{
							if (retried)
								throw new Exception(responseStatus.Message);
							LEOMobileBankingHelper.UserLoggedInState user1 = new LEOMobileBankingHelper.UserLoggedInState();
							await user1.GetToken();
							responseStatus = await WSGaming.SavePersonalMembership(MemberShipType, true);
						}
						break;
						default:
							throw new Exception(responseStatus.Message);
					}
				}
			}
			return responseStatus;
		}

		/// <summary>
		/// Same shape as SavePersonalMembership, sending TeamRule to the team membership rule
		/// endpoint.
		/// </summary>
		public static async Task<ResponseStatus> SaveMemberShipTeamRule(string TeamRule, bool retried = false)
		{
			UserLogs user = UserLogs.GetLogData();
			ResponseStatus responseStatus = new ResponseStatus();
			if (CrossConnectivity.Current.IsConnected)
			{				
				HttpResponseMessage response = await myHttpClient.GetAsync(LEOMobileBankingHelper.Constants.AppWebUrl + "ai_save_journey_team_membership_rule/" + user.MobileNumber + "/" + user.Token + "/" + TeamRule);
				if (response.StatusCode == HttpStatusCode.OK)
				{
					var content = await response.Content.ReadAsStringAsync();
					responseStatus = JsonConvert.DeserializeObject<ResponseStatus>(content);
					StatusCode status;
					Enum.TryParse<StatusCode>(responseStatus.Status.ToString(), out status);
					switch (status)
					{
						case StatusCode.OK:
							break;
						case StatusCode.EXPIRED:
						{
							if (retried)
								throw new Exception(responseStatus.Message);
							LEOMobileBankingHelper.UserLoggedInState user1 = new LEOMobileBankingHelper.UserLoggedInState();
							await user1.GetToken();
							responseStatus = await WSGaming.SaveMemberShipTeamRule(TeamRule, true);
						}
						break;
						default:
							throw new Exception(responseStatus.Message);
					}
				}
			}
			return responseStatus;
		}
		/// <summary>
		/// Fetches the user's own profile through the literal SELF segment and writes it into the
		/// local login record with UpdDBUserLogState. The returned dictionary is always empty.
		/// </summary>
		private static async Task<Dictionary<string, string>> Download(bool isDownloadProfilePic)
		{
			Dictionary<string, string> contents = new Dictionary<string, string>();
			Models.UserLogs log = UserLogs.GetLogData();

			if (CrossConnectivity.Current.IsConnected)
			{
				var response = await myHttpClient.GetAsync(LEOMobileBankingHelper.Constants.AppWebUrl + "ai_profile/" + log.MobileNumber + "/" + log.Token + "/" + "SELF");
				if (response.StatusCode == HttpStatusCode.OK)
				{
					var content = await response.Content.ReadAsStringAsync();
					var userInfo = JsonConvert.DeserializeObject<UserInfo>(content);

					UserLogs.UpdDBUserLogState(userInfo);
					// Cleared only after a 200 reply; when offline or on any other status code,
					// IsProcessing keeps its previous value.
					UserDatabase.IsProcessing = false;
				}
			}
			return contents;
		}
		/// <summary>
		/// Requests ai_profile with the stored SelfProfile value as the last segment and only
		/// writes the reply body to the console. The returned dictionary is always empty.
		/// </summary>
		static async Task<Dictionary<string, string>> Upload()
		{
			Dictionary<string, string> contents = new Dictionary<string, string>();
			var log = UserLogs.GetLogData();
			if (CrossConnectivity.Current.IsConnected)
			{
				var response = await myHttpClient.GetAsync(LEOMobileBankingHelper.Constants.AppWebUrl + "ai_profile/" + log.MobileNumber + "/" + log.Token + "/" + log.SelfProfile);
				if (response.StatusCode == HttpStatusCode.OK)
				{
					var content = await response.Content.ReadAsStringAsync();
					Console.WriteLine(content);
				}
			}

			return contents;
		}
	}
}
