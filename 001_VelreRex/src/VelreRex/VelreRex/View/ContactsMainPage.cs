/*
 * Runs a six-tab contacts screen whose lists are all filled from the app's local database, with
 * one tab shown at a time. The active tab is tracked only through the opacity of its header stack:
 * 1 marks the selected tab and .5 marks the others, and later refresh and search code reads those
 * values back to decide which list to reload. Importing phone contacts and pulling server contacts
 * write into the database, then reload the visible list. Much of the flow goes through
 * MessagingCenter messages that the page sends and also subscribes to itself.
 */
#pragma warning disable 105
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Models;

using VelreRex.Messages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;

using Plugin.Messaging;

using System.Net.Http;
using Plugin.DeviceInfo;
using VelreRex.Renders;
using Data;
using Xamarin.Essentials;

namespace VelreRex
{
	public partial class ContactsMainPage : ContentPage
	{
		
		/// <summary>
		/// Resolved once when the page is built. The same instance is shown by the tab and sync
		/// methods and dismissed in OnSyncCompleted and LEOTab.
		/// </summary>
		IHud hud = DependencyService.Get<IHud>();

		public ObservableCollection<UserContacts> contacts;
		UserInfo user;

		public ContactsMainPage()
		{
			InitializeComponent();
			// MessagingCenter calls subscribers synchronously inside Send, so when this page sends
			// one of these messages its own handler starts right away. The "LoadImportData"
			// handler ignores the message content and always runs GetContacts with
			// ImportSource.None.
			MessagingCenter.Subscribe<Object, LoadMessage>(this, "LoadData", (sender, message) => OnRefreshTab(message));
			MessagingCenter.Subscribe<ContactsMainPage, LoadMessage>(this, "LoadImportData", (sender, message) => GetContacts(ImportSource.None));
			MessagingCenter.Subscribe<ContactsMainPage>(this, "LoadLimitContacts", sender => OnLoadLimitContacts());
			MessagingCenter.Subscribe<ContactsMainPage>(this, "loadSavedTotalContact", sender => OnOfflineMode());
			// Fills the New list at startup, matching the New header that NewTab later sets to
			// opacity 1.
			UpdateNewTabContacts();
		}

		/// <summary>
		/// The tab name is not read, so this builds the same page as the parameterless constructor.
		/// </summary>
		public ContactsMainPage(string tabName)
			: this()
		{
		}

		/// <summary>
		/// Shows the New tab, then decides whether to import. The first import happens only when
		/// online, when the local database is empty or App.requiredContact is set, and when the
		/// server also reports zero contacts.
		/// </summary>
		async public void NewTab(object sender, System.EventArgs e)
		{
			inviteTabContainer.IsVisible = false;
			contacts_lastsync_date.Text = "";
			leo_tab_list.IsVisible = false;
			invite_tab_list.IsVisible = false;
			follow_up_tab_list.IsVisible = false;
			joined_tab_list.IsVisible = false;
			ignore_tab_list.IsVisible = false;

			newTabStack.Opacity = 1;
			leoTabStack.Opacity = .5;
			inviteTabStack.Opacity = .5;
			followUpTabStack.Opacity = .5;
			joinedTabStack.Opacity = .5;
			ignoredTabStack.Opacity = .5;

			new_tab_list.IsVisible = true;
			new_tab_list.Opacity = 0;
			new_tab_list.TranslationY = 50;
			new_tab_list.FadeTo(1);
			new_tab_list.TranslateTo(0, 0);
			UpdateNewTabContacts();

			if (CrossConnectivity.Current.IsConnected)
			{
				// Example: local count 0 and server count 0 leads to a phone import. Local count 0
				// and server count 12 skips the import, and only the server pull below runs.
				if (await App.Database.GetTotalContactCounts() == 0 || App.requiredContact)
				{
					string token = Preferences.Get("token", "");
					ResponseStatus status = await HandleRequest.Get("/contact/count?token=" + token);
					if (status.count == 0)
					{
						Device.BeginInvokeOnMainThread(() =>
						{
							hud.Show("Syncing Contacts");
						});
						// Both branches send "LoadImportData" and differ only in the message text.
						// The page's own handler ignores that text, so on this page the import
						// runs the same way in either case.
						Boolean iosSyncMsgs = Preferences.Get("iosSyncMessage", false);
						if (iosSyncMsgs)
						{
							LoadMessage loadObj = new LoadMessage("Yes");
							MessagingCenter.Send(this, "LoadImportData", loadObj);
						}
						if (!iosSyncMsgs)
						{
							LoadMessage loadObj = new LoadMessage("No");
							MessagingCenter.Send(this, "LoadImportData", loadObj);
						}
						
					}
				}
				// "LoadLimitContacts" runs OnLoadLimitContacts on this page. Because that handler
				// is async void, App.isLoading is cleared below once the handler reaches its first
				// await, not after the server contacts are stored.
				MessagingCenter.Send(this, "LoadTotalContactsCount");
				MessagingCenter.Send(this, "LoadLimitContacts");
				App.isLoading = false;
			}
			else
            {
                // Offline, the message ends in UpdateUIForOfflineMode, which reloads only the New
                // list from the database.
                MessagingCenter.Send(this, "loadSavedTotalContact");
            }
		}

		/// <summary>
		/// The hud shown here is dismissed by OnSyncCompleted, which GetContacts calls at its end.
		/// </summary>
		async private void LoadAndSyncContacts(object sender, System.EventArgs e)
		{
			hud.Show("Loading Contacts...");
			await GetContacts(ImportSource.None);
		}

		/// <summary>
		/// Replaces the picker's visible content with a round flag image and a "+code" label for
		/// the chosen country. Any exception leaves the picker as it was, with nothing reported.
		/// </summary>
		void CountrySelected(object sender, System.EventArgs e)
		{
			try
			{
				countryObj = (Country)countryPicker.SelectedItem;
				String code = "";
				
				byte[] iconBytes = countryObj.icon;
				AESRenderer img = new AESRenderer();
				// The key used to decrypt the flag bytes comes from an embedded resource and is
				// read on every selection.
				Stream stream = typeof(App).GetTypeInfo().Assembly.GetManifestResourceStream("VelreRex.css_key");
				using StreamReader reader = new StreamReader(stream);
				String css_key = reader.ReadToEnd();
				img.isBlur = false;
				img.blurRadius = 0;
				// The lambda runs only when the image source opens its stream, so the decryption
				// and hex conversion happen at that later point, outside this try block.
				img.Image = ImageSource.FromStream(() => img.HexToStream(AESEncryptionHelper.Decrypt(iconBytes, css_key)));

				// Example: a CountryCode of "44" is shown as "+44".
				code = "+"+countryObj.CountryCode;
				
				lblCountryPicker.IsVisible = false;
				Grid temp = (Grid)countryPicker.Content;

				// This assumes the picker's content is a Grid whose second child is a StackLayout.
				// Its children are cleared so that repeated selections do not stack flags and
				// labels.
				StackLayout wrapper = (StackLayout)temp.Children[1];
				wrapper.Children.Clear();

				var flagImgObj = new ImageCircle.Forms.Plugin.Abstractions.CircleImage
				{
					Source = img.Image,
					WidthRequest = 16,
					HeightRequest = 16,
					BorderThickness = 1,
					BorderColor = Color.Transparent
				};

				var label = new LeoFontLabel
				{
					Text = code,
					TextColor = Color.Black,
					FontFamily = Device.OnPlatform("OpenSans-Semibold", null, null),
					WidthRequest = 30,
					FontSize = 13,
					VerticalOptions = LayoutOptions.Center
				};


				wrapper.Children.Add(flagImgObj);
				wrapper.Children.Add(label);

				countryPicker.Content = temp;
			}
			catch 
			{
			}
		}

		void OpenPicker(object sender, EventArgs e)
		{
			
			// The country list is loaded before Focus so that the picker opens with items.
			UpdateCountryList();

			countryPicker.Focus();	
		}

		/// <summary>
		/// Dims the re-sync icon while the import runs and restores it afterwards. If GetContacts
		/// throws, the icon stays dimmed.
		/// </summary>
		async public void ReSyncContacts(object sender, System.EventArgs e)
		{
			this.icn_re_sync.Opacity = .2;
			await GetContacts(ImportSource.None);
			this.icn_re_sync.Opacity = 1;
		}

		/// <summary>
		/// The hud wraps the reload. The method never awaits, so UpdateLeoTabContacts has finished
		/// when the hud is dismissed.
		/// </summary>
		async public void LEOTab(object sender, EventArgs e)
		{
			hud.Show("Loading Contacts...");
			new_tab_list.IsVisible = false;
			follow_up_tab_list.IsVisible = false;
			joined_tab_list.IsVisible = false;
			invite_tab_list.IsVisible = false;
			ignore_tab_list.IsVisible = false;
			inviteTabContainer.IsVisible = false;
			contacts_lastsync_date.Text = "";

			leoTabStack.Opacity = 1;
			newTabStack.Opacity = .5;
			inviteTabStack.Opacity = .5;
			followUpTabStack.Opacity = .5;
			joinedTabStack.Opacity = .5;
			ignoredTabStack.Opacity = .5;

			leo_tab_list.IsVisible = true;
			leo_tab_list.Opacity = 0;
			leo_tab_list.TranslationY = 50;
			leo_tab_list.FadeTo(1);
			leo_tab_list.TranslateTo(0, 0);
			UpdateLeoTabContacts();

			hud.Dismiss();
		}

		/// <summary>
		/// The invite tab is the only tab switch that shows inviteTabContainer. The other tab
		/// methods hide it.
		/// </summary>
		async public void InviteTab(object sender, EventArgs e)
		{
			inviteTabContainer.IsVisible = true;
			contacts_lastsync_date.Text = "";
			new_tab_list.IsVisible = false;
			leo_tab_list.IsVisible = false;
			follow_up_tab_list.IsVisible = false;
			joined_tab_list.IsVisible = false;
			ignore_tab_list.IsVisible = false;



			newTabStack.Opacity = .5;
			leoTabStack.Opacity = .5;
			inviteTabStack.Opacity = 1;
			followUpTabStack.Opacity = .5;
			joinedTabStack.Opacity = .5;
			ignoredTabStack.Opacity = .5;

			invite_tab_list.IsVisible = true;
			invite_tab_list.Opacity = 0;
			invite_tab_list.TranslationY = 50;
			invite_tab_list.FadeTo(1);
			invite_tab_list.TranslateTo(0, 0);
			UpdateInviteTabContacts();

		}

		/// <summary>
		/// The "HideInviteBar" message reaches every "LoadData" subscriber, including this page's
		/// own OnRefreshTab.
		/// </summary>
		async private void DisplayNoification()
		{
			
			LoadMessage msg = new LoadMessage("HideInviteBar");
			MessagingCenter.Send<Object, LoadMessage>(this, "LoadData", msg);
		}

		async private void DisplayActionSheetInvite(object sender, EventArgs e)
		{
			await ContactInviteActions.DisplayActionSheet(sender);

		}

		async private void Invite(object sender, EventArgs e)
		{
			await ContactInviteActions.Invite(this, invite_tab_list, sender);

		}

		async private void DeleteInvite(object sender, EventArgs e)
		{
			// Passes invite_count, presumably the label holding the invite count, so the action
			// can update it alongside the list.
			await ContactInviteActions.Delete(this, invite_tab_list, invite_count, sender);

		}

		private void SearchBtnPressed(object sender, EventArgs e)
		{
			pbtContainer.IsVisible = false;
			searchBar.Focus();
		}

		/// <summary>
		/// A search needs at least 3 characters: "abc" queries, "ab" does nothing, and clearing the
		/// text restores the active tab's full list. Results always go into the invite list,
		/// whichever tab is active.
		/// </summary>
		void SearchTxtChanged(object sender, TextChangedEventArgs e)
		{
			if(e.OldTextValue==e.NewTextValue)
			{
				return;
			}
			string text = e.NewTextValue;
			if (text?.Length >= 3)
			{
				GetUserContactByQuery(text);
			}
			else
			{
				if (string.IsNullOrEmpty(text))
				{
					// Finds the active tab as the first header stack at opacity 1 and reads the
					// text of its first child. First throws if no stack is at 1, and the cast
					// fails if that child is not a Label.
					switch (((Label)new[] { newTabStack, leoTabStack, inviteTabStack, followUpTabStack, joinedTabStack, ignoredTabStack }.First(t => t.Opacity == 1).Children[0]).Text)
					{
						case "NEW CONTACT":
							UpdateNewTabContacts();
							break;
						case "LEO":
							UpdateLeoTabContacts();
							break;
						case "INVITE":
							UpdateInviteTabContacts();
							break;
						case "FOLLOW UP":
							UpdateFollowUpContacts();
							break;
						case "JOINED":
							UpdateJoinedTabContacts();
							break;
						case "IGNORED":
							UpdateIgnoredTabContacts();
							break;
						default:
							System.Diagnostics.Debug.WriteLine("No Match Found!");
							break;
					}
				}
			}
		}

		public void GetUserContactByQuery(String text)
		{
			ContactInviteActions.GetUserContactByQuery(invite_tab_list, text);
			
		}

		async public void FollowUpTab(object sender, EventArgs e)
		{
			inviteTabContainer.IsVisible = false;
			contacts_lastsync_date.Text = "";
			new_tab_list.IsVisible = false;
			leo_tab_list.IsVisible = false;
			invite_tab_list.IsVisible = false;
			joined_tab_list.IsVisible = false;
			ignore_tab_list.IsVisible = false;


			newTabStack.Opacity = .5;
			leoTabStack.Opacity = .5;
			inviteTabStack.Opacity = .5;
			followUpTabStack.Opacity = 1;
			joinedTabStack.Opacity = .5;
			ignoredTabStack.Opacity = .5;

			follow_up_tab_list.IsVisible = true;
			follow_up_tab_list.Opacity = 0;
			follow_up_tab_list.TranslationY = 50;
			follow_up_tab_list.FadeTo(1);
			follow_up_tab_list.TranslateTo(0, 0);
			UpdateFollowUpContacts();


		}
	
		async private void DisplayActionSheetFollow(object sender, EventArgs e)
		{
			await ContactInviteActions.DisplayActionSheet(sender);

		}

		/// <summary>
		/// After the shared delete action finishes, the follow-up list is reloaded so that it
		/// reflects the database.
		/// </summary>
		async private void Delete(object sender, EventArgs e)
		{
			await ContactInviteActions.Delete(this, follow_up_tab_list, invite_count, sender);
			UpdateFollowUpContacts();
			
		}

		async private void Resend(object sender, EventArgs e)
		{
			await ContactInviteActions.Resend(this, sender);
			UpdateFollowUpContacts();
			

		
		}

		async public void JoinedTab(object sender, EventArgs e)
		{
			inviteTabContainer.IsVisible = false;
			contacts_lastsync_date.Text = "";
			new_tab_list.IsVisible = false;
			leo_tab_list.IsVisible = false;
			invite_tab_list.IsVisible = false;
			follow_up_tab_list.IsVisible = false;
			ignore_tab_list.IsVisible = false;


			newTabStack.Opacity = .5;
			leoTabStack.Opacity = .5;
			inviteTabStack.Opacity = .5;
			followUpTabStack.Opacity = .5;
			joinedTabStack.Opacity = 1;
			ignoredTabStack.Opacity = .5;

			joined_tab_list.IsVisible = true;
			joined_tab_list.Opacity = 0;
			joined_tab_list.TranslationY = 50;
			joined_tab_list.FadeTo(1);
			joined_tab_list.TranslateTo(0, 0);
			UpdateJoinedTabContacts();


		}

		async public void IgnoreTab(object sender, EventArgs e)
		{
			inviteTabContainer.IsVisible = false;
			contacts_lastsync_date.Text = "";
			new_tab_list.IsVisible = false;
			leo_tab_list.IsVisible = false;
			invite_tab_list.IsVisible = false;
			follow_up_tab_list.IsVisible = false;
			joined_tab_list.IsVisible = false;


			newTabStack.Opacity = .5;
			leoTabStack.Opacity = .5;
			inviteTabStack.Opacity = .5;
			followUpTabStack.Opacity = .5;
			joinedTabStack.Opacity = .5;
			ignoredTabStack.Opacity = 1;

			ignore_tab_list.IsVisible = true;
			ignore_tab_list.Opacity = 0;
			ignore_tab_list.TranslationY = 50;
			ignore_tab_list.FadeTo(1);
			ignore_tab_list.TranslateTo(0, 0);
			UpdateIgnoredTabContacts();
		}

		/// <summary>
		/// Used by the ignored tab's rows. Its actions come from ContactIgnoreActions, not
		/// ContactInviteActions.
		/// </summary>
		async private void DisplayActionSheet(object sender, EventArgs e)
		{
			await ContactIgnoreActions.DisplayActionSheet(sender);
			
		}

		async private void Move(object sender, EventArgs e)
		{
			MoveContacts();
			
		}

		/// <summary>
		/// countryIndex and position are public. position is written by OnMoveRequested. countryObj
		/// holds the last country picked in CountrySelected.
		/// </summary>
		public int countryIndex;
		Country countryObj;
		/// <summary>
		/// Loaded on first use by UpdateCountryList and kept for the life of the page.
		/// </summary>
		private IEnumerable<Country> countryList;
		public int position; 

		/// <summary>
		/// Runs only while App.isLoading is true. It stores in position the database count for the
		/// selected row of the tab named in the message. A tab name that does not match any case
		/// leaves position unchanged.
		/// </summary>
		async void OnMoveRequested(VelreRex.Messages.MoveMessage message)
		{
			if (App.isLoading == true)
			{
				switch (message.tabName)
				{
					case "NEW CONTACT":
						UserContacts selectedItemNew = (UserContacts)new_tab_list.SelectedItem;
						position = await App.Database.TotalNewContact(selectedItemNew);
						break;
					case "LEO":
						UserContacts selectedItemLeo = (UserContacts)leo_tab_list.SelectedItem;
						position = await App.Database.TotalLeoContact(selectedItemLeo);

						break;
					case "INVITE":
						UserContacts selectedItemInvite = (UserContacts)invite_tab_list.SelectedItem;
						position = await App.Database.TotalInviteContact(selectedItemInvite);
						break;
					case "FOLLOW UP":
						UserContacts selectedItemFollowUp = (UserContacts)follow_up_tab_list.SelectedItem;
						position = await App.Database.TotalFollowUpContact(selectedItemFollowUp);

						break;
					case "JOINED":
						UserContacts selectedItemJoined = (UserContacts)joined_tab_list.SelectedItem;
						position = await App.Database.TotalJoinedContact(selectedItemJoined);
						break;
					case "IGNORED":
						UserContacts selectedItemIgnore = (UserContacts)ignore_tab_list.SelectedItem;
						position = await App.Database.TotalIgnoreContact(selectedItemIgnore);

						break;
					default:
						System.Diagnostics.Debug.WriteLine("No Match Found!");
						break;
				}
			}
			else
			{
				// When App.isLoading is false, a "LoadData" message is sent instead. This page's
				// own OnRefreshTab receives it too.
				LoadMessage msg = new LoadMessage("Is loading Wait for it to sync");
				MessagingCenter.Send<Object, LoadMessage>(this, "LoadData", msg);
			}
		}

		/// <summary>
		/// Requires contacts to be non-null because it is cleared first. It takes the stored
		/// contact from GeneralSettings, or a blank one with empty properties if nothing is stored.
		/// It blanks MOVED_TO, saves the contact back, then runs the move.
		/// </summary>
		void ClearMovedTo()
		{
			contacts.Clear();
			UserContacts contact = new UserContacts
			{
				properties = new UserProperty()
			};

			String parseContact = Helpers.Settings.GeneralSettings;
			if (parseContact != "")
			{
				contact = Newtonsoft.Json.JsonConvert.DeserializeObject<UserContacts>(parseContact);
			}


			contact.properties.MOVED_TO = "";
			Helpers.Settings.GeneralSettings = Newtonsoft.Json.JsonConvert.SerializeObject(contact);
			MoveContacts();
		}

		void OnReloadTab(LoadMessage message)
		{
			switch (message.tab)
			{
				case "NEW CONTACT":
					UpdateNewTabContacts();
					break;
				case "LEO":
					UpdateLeoTabContacts();
					break;
				case "INVITE":
					UpdateInviteTabContacts();
					break;
				case "FOLLOW UP":
					UpdateFollowUpContacts();
					break;
				case "JOINED":
					UpdateJoinedTabContacts();
					break;
				case "IGNORED":
					UpdateIgnoredTabContacts();
					break;
				default:
					System.Diagnostics.Debug.WriteLine("No Match Found!");
					break;
			}
		}

		void OnSyncPushMessage(SyncPuchMessage message)
		{
			System.Diagnostics.Debug.WriteLine(message.Message);
		}

		void OnOfflineMode()
		{
			UpdateUIForOfflineMode();
		}

		/// <summary>
		/// Reloads the list named by message.tab. The refresh spinners are stopped only while
		/// App.isLoading is true, and any exception while stopping them is swallowed.
		/// </summary>
		void OnRefreshTab(LoadMessage message)
		{
			switch (message.tab)
			{
				case "NEW CONTACT":
					UpdateNewTabContacts();
					break;
				case "LEO":
					UpdateLeoTabContacts();
					break;
				case "INVITE":
					UpdateInviteTabContacts();
					break;
				case "FOLLOW UP":
					UpdateFollowUpContacts();
					break;
				case "JOINED":
					UpdateJoinedTabContacts();
					break;
				case "IGNORED":
					UpdateIgnoredTabContacts();
					break;
				default:
					System.Diagnostics.Debug.WriteLine("No Match Found!");
					break;
			}
			try
			{
				if (App.isLoading == true)
				{
					new_tab_list.IsRefreshing = false;
					leo_tab_list.IsRefreshing = false;
					invite_tab_list.IsRefreshing = false;
					follow_up_tab_list.IsRefreshing = false;
					joined_tab_list.IsRefreshing = false;
					ignore_tab_list.IsRefreshing = false;
				}
			}
			catch (Exception e)
			{
				
			}
		}

		void OnSyncPushProgress(SyncPuchMessage message)
		{
			System.Diagnostics.Debug.WriteLine(message.Message);
		}

		/// <summary>
		/// The "LoadData" message with "none" also reaches this page's OnRefreshTab. The switches
		/// below then reload only the tab whose header is at exactly 1. Header opacities are
		/// assigned directly, never animated, so exact comparison holds.
		/// </summary>
		async void OnSyncCompleted()
		{
			hud.Dismiss();
			LoadMessage msg = new LoadMessage("none");
			MessagingCenter.Send<Object, LoadMessage>(this, "LoadData", msg);

			switch (this.newTabStack.Opacity)
			{
				case 1:
					UpdateNewTabContacts();
					break;
				case .5:
					break;
			}

			switch (this.leoTabStack.Opacity)
			{
				case 1:
					UpdateLeoTabContacts();
					break;
				case .5:
					break;
			}

			switch (this.inviteTabStack.Opacity)
			{
				case 1:
					UpdateInviteTabContacts();
					break;
				case .5:
					break;
			}

			switch (this.followUpTabStack.Opacity)
			{
				case 1:
					UpdateFollowUpContacts();
					break;
				case .5:
					break;
			}

			switch (this.joinedTabStack.Opacity)
			{
				case 1:
					UpdateJoinedTabContacts();
					break;
				case .5:
					break;
			}

			switch (this.ignoredTabStack.Opacity)
			{
				case 1:
					UpdateIgnoredTabContacts();
					break;
				case .5:
					break;
			}
		}

		/// <summary>
		/// Checks the new, LEO, follow-up, joined and ignored header stacks. It then broadcasts
		/// "Check" on "LoadData".
		/// </summary>
		void OnCheckActiveTab()
		{
			switch (this.newTabStack.Opacity)
			{
				case 1:
					UpdateNewTabContacts();
					break;
				case .5:
					break;
			}

			switch (this.leoTabStack.Opacity)
			{
				case 1:
					UpdateLeoTabContacts();
					break;
				case .5:
					break;
			}

			switch (this.followUpTabStack.Opacity)
			{
				case 1:
					UpdateFollowUpContacts();
					break;
				case .5:
					break;
			}

			switch (this.joinedTabStack.Opacity)
			{
				case 1:
					UpdateJoinedTabContacts();
					break;
				case .5:
					break;
			}

			switch (this.ignoredTabStack.Opacity)
			{
				case 1:
					UpdateIgnoredTabContacts();
					break;
				case .5:
					break;
			}
				LoadMessage msg = new LoadMessage("Check");
				MessagingCenter.Send<Object, LoadMessage>(this, "LoadData", msg);
		}

		/// <summary>
		/// Refreshes LoadDataSyncContacts from the stored GeneralSettings JSON and decrypts it. It
		/// then resets every tab and opens the tab whose index matches MOVED_TO. If nothing is
		/// stored, the previously loaded LoadDataSyncContacts is used, and it must be non-null.
		/// </summary>
		async void OnMovedContactSynced()
		{
			
			MessagingCenter.Send<Object, LoadMessage>(this, "GetAfterSync", null);
			
			String parseContact = Helpers.Settings.GeneralSettings;
			if (parseContact != "")
			{
				Helpers.Settings.LoadDataSyncContacts = Newtonsoft.Json.JsonConvert.DeserializeObject<UserContacts>(parseContact);
				EncryptDecryptService _aesEncryption = new EncryptDecryptService();
				Helpers.Settings.LoadDataSyncContacts.DecryptContactsData(_aesEncryption);
			}
			newTabStack.Opacity = .5;
			leoTabStack.Opacity = .5;
			inviteTabStack.Opacity = .5;
			followUpTabStack.Opacity = .5;
			joinedTabStack.Opacity = .5;
			ignoredTabStack.Opacity = .5;
			new_tab_list.IsVisible = false;
			leo_tab_list.IsVisible = false;
			invite_tab_list.IsVisible = false;
			follow_up_tab_list.IsVisible = false;
			joined_tab_list.IsVisible = false;
			ignore_tab_list.IsVisible = false;

	
			// Example: MOVED_TO "3" opens Follow Up. The index order is 0 New, 1 LEO, 2 Invite, 3
			// Follow Up, 4 Joined, 5 Ignored. Cases 0, 1 and 5 leave inviteTabContainer as it was,
			// and an unknown value leaves every tab hidden.
			switch (Helpers.Settings.LoadDataSyncContacts.properties.MOVED_TO)
			{
				case "0":
					System.Diagnostics.Debug.WriteLine("NEW CONTACT");
					newTabStack.Opacity = 1;
					new_tab_list.IsVisible = true;
					new_tab_list.Opacity = 0;
					new_tab_list.TranslationY = 50;
					new_tab_list.FadeTo(1);
					new_tab_list.TranslateTo(0, 0);
					UpdateNewTabContacts();
					break;
				case "1":
					leoTabStack.Opacity = 1;
					leo_tab_list.IsVisible = true;
					leo_tab_list.Opacity = 0;
					leo_tab_list.TranslationY = 50;
					leo_tab_list.FadeTo(1);
					leo_tab_list.TranslateTo(0, 0);
					UpdateLeoTabContacts();
					break;
				case "2":
					inviteTabStack.Opacity = 1;
					inviteTabContainer.IsVisible = true;
					invite_tab_list.IsVisible = true;
					invite_tab_list.Opacity = 0;
					invite_tab_list.TranslationY = 50;
					invite_tab_list.FadeTo(1);
					invite_tab_list.TranslateTo(0, 0);
					UpdateInviteTabContacts();
					break;
				case "3":
					followUpTabStack.Opacity = 1;
					inviteTabContainer.IsVisible = false;
					follow_up_tab_list.IsVisible = true;
					follow_up_tab_list.Opacity = 0;
					follow_up_tab_list.TranslationY = 50;
					follow_up_tab_list.FadeTo(1);
					follow_up_tab_list.TranslateTo(0, 0);
					UpdateFollowUpContacts();
					break;
				case "4":
					joinedTabStack.Opacity = 1;
					inviteTabContainer.IsVisible = false;
					joined_tab_list.IsVisible = true;
					joined_tab_list.Opacity = 0;
					joined_tab_list.TranslationY = 50;
					joined_tab_list.FadeTo(1);
					joined_tab_list.TranslateTo(0, 0);
					UpdateJoinedTabContacts();
					break;
				case "5":
					ignoredTabStack.Opacity = 1;
					ignore_tab_list.IsVisible = true;
					ignore_tab_list.Opacity = 0;
					ignore_tab_list.TranslationY = 50;
					ignore_tab_list.FadeTo(1);
					ignore_tab_list.TranslateTo(0, 0);
					UpdateIgnoredTabContacts();
					break;
				default:
					System.Diagnostics.Debug.WriteLine("No Match Found!");
					break;
			}
		}

		/// <summary>
		/// Asks listeners for a fresh total and the after-sync data, both with a null message. It
		/// then reloads and decrypts the stored contact the same way as OnMovedContactSynced, but
		/// changes no tab.
		/// </summary>
		async void OnLoadAfterSync()
		{
			MessagingCenter.Send<Object, LoadMessage>(this, "LoadTotalContactsCount", null);
			MessagingCenter.Send<Object, LoadMessage>(this, "GetAfterSync", null);

			String parseContact = Helpers.Settings.GeneralSettings;
			if (parseContact != "")
			{
				Helpers.Settings.LoadDataSyncContacts = Newtonsoft.Json.JsonConvert.DeserializeObject<UserContacts>(parseContact);

				EncryptDecryptService _aesEncryption = new EncryptDecryptService();

				Helpers.Settings.LoadDataSyncContacts.DecryptContactsData(_aesEncryption);
			}
		}

		/// <summary>
		/// Requests an updated total count, then reloads only the list whose header stack is at
		/// opacity 1.
		/// </summary>
		async void OnReloadActiveTab()
		{
			MessagingCenter.Send<Object, LoadMessage>(this, "LoadTotalContactsCount", null);
			switch (this.newTabStack.Opacity)
			{
				case 1:
					UpdateNewTabContacts();
					break;
				case .5:
					break;
			}

			switch (this.leoTabStack.Opacity)
			{
				case 1:
					UpdateLeoTabContacts();
					break;
				case .5:
					break;
			}

			switch (this.inviteTabStack.Opacity)
			{
				case 1:
					UpdateInviteTabContacts();
					break;
				case .5:
					break;
			}

			switch (this.followUpTabStack.Opacity)
			{
				case 1:
					UpdateFollowUpContacts();
					break;
				case .5:
					break;
			}

			switch (this.joinedTabStack.Opacity)
			{
				case 1:
					UpdateJoinedTabContacts();
					break;
				case .5:
					break;
			}

			switch (this.ignoredTabStack.Opacity)
			{
				case 1:
					UpdateIgnoredTabContacts();
					break;
				case .5:
					break;
			}

		}

		// The server's contacts kept in the app's database, matched by their server id.
		async void OnLoadLimitContacts()
		{
			foreach (var contact in await NetworkManager.Instance.GetUserContacts())
			{
				// Example: a server contact with Contact_id 7 that is stored locally with ID 3
				// takes ID 3 before Update, so the existing row is overwritten instead of a second
				// row being added.
				var saved = App.Database.Table<UserContacts>().FirstOrDefault(c => c.Contact_id == contact.Contact_id);
				if (saved == null)
					App.Database.Insert(contact);
				else
				{
					contact.ID = saved.ID;
					App.Database.Update(contact);
				}
			}
			// Reloads the visible list once after the whole batch, not once per contact.
			OnReloadActiveTab();
		}

		/// <summary>
		/// Adds only phone contacts whose MobileNumber is not already in the database, so repeated
		/// imports do not duplicate stored numbers. It then calls OnSyncCompleted, which dismisses
		/// the hud shown by the callers.
		/// </summary>
		async System.Threading.Tasks.Task GetContacts(ImportSource source)
		{
			foreach (var contact in await DependencyService.Get<IPoneContacts>().GetContacts())
				if (App.Database.Table<UserContacts>().FirstOrDefault(c => c.MobileNumber == contact.MobileNumber) == null)
					App.Database.Insert(contact);
			OnSyncCompleted();
		}

		/// <summary>
		/// Reads the embedded countries JSON once. Each call still assigns a fresh list copy as the
		/// picker's source.
		/// </summary>
		void UpdateCountryList()
		{
			if (countryList == null)
				using (var reader = new StreamReader(typeof(App).GetTypeInfo().Assembly.GetManifestResourceStream("VelreRex.countries.json")))
					countryList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Country>>(reader.ReadToEnd());
			countryPicker.ItemsSource = countryList.ToList();
		}

		/// <summary>
		/// Each Update method replaces its list's ItemsSource with a new database query, so no
		/// state carries over between reloads.
		/// </summary>
		void UpdateNewTabContacts()
		{
			new_tab_list.ItemsSource = App.Database.NewContacts();
		}

		void UpdateLeoTabContacts()
		{
			leo_tab_list.ItemsSource = App.Database.LeoContacts();
		}

		void UpdateInviteTabContacts()
		{
			invite_tab_list.ItemsSource = App.Database.InviteContacts();
		}

		void UpdateFollowUpContacts()
		{
			follow_up_tab_list.ItemsSource = App.Database.FollowUpContacts();
		}

		void UpdateJoinedTabContacts()
		{
			joined_tab_list.ItemsSource = App.Database.JoinedContacts();
		}

		void UpdateIgnoredTabContacts()
		{
			ignore_tab_list.ItemsSource = App.Database.IgnoreContacts();
		}

		/// <summary>
		/// Waits for the ignore-tab move action to finish before reloading, so the active list
		/// reflects where the contact now sits.
		/// </summary>
		async void MoveContacts()
		{
			await ContactIgnoreActions.Move(this);
			OnReloadActiveTab();
		}

		/// <summary>
		/// Offline mode reloads only the New list from the local database.
		/// </summary>
		void UpdateUIForOfflineMode()
		{
			UpdateNewTabContacts();
		}
	}
}
#pragma warning restore
