/*
 * Builds the list of support channels for a help screen and runs whichever one the user picks.
 * Initialize assembles the HelpEntry items, adding the mail and WhatsApp entries only when the
 * device can open them. Each contact command first calls GenerateTicketID, which makes an
 * 8-character upper-case alphanumeric code from GUIDs. When UploadExtendedReport is set, that call
 * also uploads request data and a zipped log archive under the code while the shared progress
 * dialog is shown. The code then goes into a browser URL, a mail subject or a WhatsApp message.
 * ViewAppeared keeps offering the FAQ until opening it sets the FaqOpenedOnce setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Helpers;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Resources;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using NLog;
using Xamarin.Essentials;
using Xamarin.Forms;
using BrowserLaunchOptions = Xamarin.Essentials.BrowserLaunchOptions;

namespace EoWCompanion.Core.ViewModels
{
	public class HelpViewModel : MvxViewModel, IDisposable
	{
		/// <summary>
		/// The {0} placeholder receives the URL-encoded message body built in
		/// OnSendWhatsAppCommandExecute.
		/// </summary>
		private const string WHATSAPP_BASE_URL = "whatsapp://send?phone=4900000000000&text={0}&source=&data=";

		private readonly ILogger _logger = LogManager.GetCurrentClassLogger();
		private readonly IAppSettings _appSettings;
		private readonly ICoreService _coreService;
		private readonly IVersionService _versionService;
		private readonly IHttpClientService _httpClientService;
		private readonly IUserDialogs _userDialogs;
		/// <summary>
		/// Created once in the constructor and shared by every upload; it is visible only between
		/// Show and Hide in GenerateTicketID and is released in Dispose.
		/// </summary>
		private readonly IProgressDialog _progressDialog;

		/// <summary>
		/// Defaults to true, so unless it is cleared, every contact action uploads data before the
		/// channel opens.
		/// </summary>
		private bool _uploadExtendedReport = true;
		public bool UploadExtendedReport
		{
			get => _uploadExtendedReport;
			set
			{
				if (_uploadExtendedReport.Equals(value))
					return;

				_uploadExtendedReport = value;
				RaisePropertyChanged();
			}
		}

		private HelpEntry[] _entries;
		public HelpEntry[] Entries
		{
			get => _entries;
			private set
			{
				// Equals compares array references here, so assigning any new array raises a
				// change even when its contents match.
				if (Equals(_entries, value))
					return;

				_entries = value;
				RaisePropertyChanged();
			}
		}

		public MvxCommand<CheckBox> ToggleCheckboxCommand { get; }

		public HelpViewModel(
			IAppSettings appSettings,
			IUserDialogs userDialogs,
			ICoreService coreService,
			IVersionService versionService,
			IHttpClientService httpClientService)
		{
			_appSettings = appSettings;
			_coreService = coreService;
			_versionService = versionService;
			_httpClientService = httpClientService;
			_userDialogs = userDialogs;
			// AutoShow is false so the dialog stays hidden until GenerateTicketID calls Show,
			// which also replaces this title.
			_progressDialog = userDialogs.Progress(new ProgressDialogConfig
			{
				Title = AppResources.ProgressDialog_Loading,
				IsDeterministic = false,
				AutoShow = false
			});

			ToggleCheckboxCommand = new MvxCommand<CheckBox>(OnToggleCheckboxCommandExecute);
		}

		public override async Task Initialize()
		{
			await base.Initialize();

			var entries = new List<HelpEntry>();

			// Only the bug report entry overrides the colours; the other entries fall back to the
			// HelpEntry defaults.
			entries.Add(new HelpEntry(AppResources.BugreportPage_Title,
				"Bugreport.png",
				new MvxAsyncCommand(OnShowBugReportCommandExecute),
				color: Application.Current.Resources["ErrorColor"],
				foreground: Color.White));

			entries.Add(new HelpEntry(AppResources.ContactFormPage_Title, "Chat.png", new MvxAsyncCommand(OnShowContactFormCommandExecute)));

			// Entries keep this order: bug report, contact form, mail if available, WhatsApp if
			// available, then FAQ.
			var mailAppAvailable = await Launcher.CanOpenAsync("mailto:");
			if (mailAppAvailable)
				entries.Add(new HelpEntry(AppResources.Mail, "Mail.png", new MvxAsyncCommand(OnSendMailCommandExecute)));

			var whatsAppAppAvailable = _coreService.AppIsAvailable("com.whatsapp", "whatsapp://");
			if (whatsAppAppAvailable)
				entries.Add(new HelpEntry(AppResources.WhatsApp, "WhatsApp.png", new MvxAsyncCommand(OnSendWhatsAppCommandExecute)));

			entries.Add(new HelpEntry(AppResources.FAQ, "Faq.png", new MvxAsyncCommand(OnShowFaqSectionCommandExecute)));

			Entries = entries.ToArray();
		}

		public override void ViewAppeared()
		{
			base.ViewAppeared();

			// The prompt comes back on each appearance until OnShowFaqSectionCommandExecute sets
			// the flag; the second option has no action and only dismisses the sheet.
			if (!_appSettings.FaqOpenedOnce)
			{
				var actionSheetConfig = new ActionSheetConfig
				{
					Title = AppResources.FaqPrompt_Title,
					Message = AppResources.FaqPrompt_Message,
					Options = new List<ActionSheetOption>
					{
						new ActionSheetOption(AppResources.FaqPrompt_Open, async () =>
						{
							await OnShowFaqSectionCommandExecute();
						}),
						new ActionSheetOption(AppResources.FaqPrompt_NeedHelp)
					}
				};

				_userDialogs.ActionSheet(actionSheetConfig);
			}
		}

		private async Task OnShowBugReportCommandExecute()
		{
			// The ticket ID and any upload come first, so an exception from the upload propagates
			// and the browser is not opened.
			var ticketID = await GenerateTicketID("Bugreport");
			var url = $"https://helpdesk.example/bugreport/?appName=EoW Companion&appVersion={_versionService.GetAppVersion()}&mobileOS={Device.RuntimePlatform} {_versionService.GetOSVersion()}&identifier={_coreService.GetIdentifier()}&ticketID={ticketID}";
			var options = new BrowserLaunchOptions
			{
				LaunchMode = BrowserLaunchMode.SystemPreferred,
				TitleMode = BrowserTitleMode.Show,
				PreferredToolbarColor = (System.Drawing.Color)(Color)Application.Current.Resources["PrimaryDarkColor"],
				PreferredControlColor = (System.Drawing.Color)(Color)Application.Current.Resources["DefaultTextColor"],
			};
			await Browser.OpenAsync(url, options);
		}

		private async Task OnShowContactFormCommandExecute()
		{
			var ticketID = await GenerateTicketID("Contact");
			var url = $"https://helpdesk.example/contact/?subject={GetDefaultSubject()}&ticketID={ticketID}";
			var options = new BrowserLaunchOptions
			{
				LaunchMode = BrowserLaunchMode.SystemPreferred,
				TitleMode = BrowserTitleMode.Show,
				PreferredToolbarColor = (System.Drawing.Color)(Color)Application.Current.Resources["PrimaryDarkColor"],
				PreferredControlColor = (System.Drawing.Color)(Color)Application.Current.Resources["DefaultTextColor"],
			};
			await Browser.OpenAsync(url, options);
		}

		private async Task OnSendMailCommandExecute()
		{
			var ticketID = await GenerateTicketID("Mail");
			// The ticket ID reaches the mail only through the subject; the body is empty.
			await Email.ComposeAsync(new EmailMessage(GetDefaultSubject(ticketID), string.Empty, "support@helpdesk.example"));
		}

		private async Task OnSendWhatsAppCommandExecute()
		{
			var ticketID = await GenerateTicketID("WhatsApp");
			// The WhatsAppSupportRequest resource takes the subject in its {0} placeholder, and
			// the whole body is then URL-encoded before it goes into WHATSAPP_BASE_URL.
			var body = string.Format(AppResources.WhatsAppSupportRequest, GetDefaultSubject(ticketID));
			await Launcher.OpenAsync(string.Format(WHATSAPP_BASE_URL, System.Web.HttpUtility.UrlEncode(body)));
		}

		private async Task OnShowFaqSectionCommandExecute()
		{
			// The flag is set before the browser opens, so the ViewAppeared prompt stops even if
			// opening the page fails.
			_appSettings.FaqOpenedOnce = true;

			var url = "https://helpdesk.example/faq";
			var options = new BrowserLaunchOptions
			{
				LaunchMode = BrowserLaunchMode.SystemPreferred,
				TitleMode = BrowserTitleMode.Show,
				PreferredToolbarColor = (System.Drawing.Color)(Color)Application.Current.Resources["PrimaryDarkColor"],
				PreferredControlColor = (System.Drawing.Color)(Color)Application.Current.Resources["DefaultTextColor"],
			};
			await Browser.OpenAsync(url, options);
		}

		private void OnToggleCheckboxCommandExecute(CheckBox checkBox)
		{
			checkBox.IsChecked = !checkBox.IsChecked;
		}

		/// <summary>
		/// Without a ticket ID (the contact form sends it as a separate URL parameter) the subject
		/// ends after the OS version; with one, for example X1Y2Z3W4, it ends with " - [X1Y2Z3W4]".
		/// </summary>
		private string GetDefaultSubject(string ticketID = null)
		{
			if (string.IsNullOrEmpty(ticketID))
			{
				return $"EoW Companion ({_versionService.GetAppVersion()}) - {Device.RuntimePlatform} {_versionService.GetOSVersion()}";
			}
			return $"EoW Companion ({_versionService.GetAppVersion()}) - {Device.RuntimePlatform} {_versionService.GetOSVersion()} - [{ticketID}]";
		}

		/// <summary>
		/// One GUID gives 22 Base64 characters plus "==" padding, and CleanCode strips the
		/// non-alphanumeric ones, so the loop usually doesn't run; it appends more GUIDs only while
		/// the code is shorter than codeLength, then the first codeLength characters are kept.
		/// </summary>
		private async Task<string> GenerateTicketID(string contactType, int codeLength = 8)
		{
			var code = CreateGuid();

			while (code.Length < codeLength)
			{
				code += CreateGuid();
			}

			var ticketID = code.Substring(0, codeLength).ToUpper();

			// When uploading is off, no network call is made and the ID only labels the request.
			if (UploadExtendedReport)
			{
				try
				{
					_progressDialog.Title = AppResources.ProgressDialog_UploadingData;
					_progressDialog.Show();

					// Request data is sent before the logs; if either call throws, the finally
					// block hides the dialog and the exception reaches the calling command.
					await _httpClientService.SubmitSupportRequestDataAsync(ticketID, contactType);

					var zipFileName = ZipHelper.CreateContactZipFile(ticketID);

					// An empty or whitespace name means no archive was produced, so the log upload
					// is skipped.
					if (!string.IsNullOrWhiteSpace(zipFileName))
					{
						await _httpClientService.SubmitSupportRequestLogsAsync(ticketID, zipFileName);
					}
				}
				finally
				{
					// Hide runs only when the dialog is showing.
					if (_progressDialog.IsShowing)
					{
						_progressDialog.Hide();
					}
				}
			}
			return ticketID;
		}

		private string CreateGuid()
		{
			var g = Guid.NewGuid();
			var b = g.ToByteArray();
			var code = Convert.ToBase64String(b);
			// Base64 output can contain '+', '/' and '=' padding, which CleanCode removes.
			return CleanCode(code.ToUpper());
		}

		private string CleanCode(string code)
		{
			// Null or empty input is returned unchanged.
			if (string.IsNullOrEmpty(code))
			{
				return code;
			}
			// Only A–Z and 0–9 survive, so "AB+C/D==" becomes "ABCD".
			return Regex.Replace(code.ToUpper(), "[^A-Z0-9]+", string.Empty);
		}

		public void Dispose()
		{
			_progressDialog?.Dispose();
		}

		/// <summary>
		/// One tile on the help screen; Color and Foreground are typed as object because they hold
		/// values taken straight from the application resource dictionary.
		/// </summary>
		public class HelpEntry
		{
			public string Title { get; }
			public string Icon { get; }

			public ICommand Command { get; }

			public object Color { get; }

			public object Foreground { get; }

			public HelpEntry(string title, string icon, ICommand command, object color = null, object foreground = null)
			{
				Title = title;
				Icon = icon;
				Command = command;
				// Missing colours are looked up in the application resources at construction time,
				// so DarkerBackgroundColor and DefaultTextColor must be defined there.
				if (color == null)
				{
					color = Application.Current.Resources["DarkerBackgroundColor"];
				}
				if (foreground == null)
				{
					foreground = Application.Current.Resources["DefaultTextColor"];
				}
				Color = color;
				Foreground = foreground;
			}
		}
	}
}
