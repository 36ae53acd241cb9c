/*
 * Holds the fields of one push message for a detail view. They are filled once from the PushData
 * passed in at navigation, and their setters are private.
 */
using System;
using System.Linq;
using MvvmCross.ViewModels;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Resources;

namespace EoWCompanion.Core.ViewModels
{
	public class PushMessageViewModel : MvxViewModel<PushData>
	{
		private string _title;
		private DateTime _received;
		private string _content;
		private string _extendedContent;
		private string _headerImage;
		private string _footerImage;

		public string Title
		{
			get => _title;
			private set
			{
				if (string.Equals(_title, value, StringComparison.Ordinal))
					return;

				_title = value;
				RaisePropertyChanged(() => Title);
			}
		}
		public DateTime Received
		{
			get => _received;
			private set
			{
				if (DateTime.Equals(_received, value))
					return;

				_received = value;
				RaisePropertyChanged(() => Received);
			}
		}
		public string Content
		{
			get => _content;
			private set
			{
				if (string.Equals(_content, value, StringComparison.Ordinal))
					return;

				_content = value;
				RaisePropertyChanged(() => Content);
			}
		}
		public string ExtendedContent
		{
			get => _extendedContent;
			private set
			{
				if (string.Equals(_extendedContent, value, StringComparison.Ordinal))
					return;

				_extendedContent = value;
				RaisePropertyChanged(() => ExtendedContent);
			}
		}
		public string HeaderImage
		{
			get => _headerImage;
			private set
			{
				if (string.Equals(_headerImage, value, StringComparison.Ordinal))
					return;

				_headerImage = value;
				RaisePropertyChanged(() => HeaderImage);
			}
		}
		public string FooterImage
		{
			get => _footerImage;
			private set
			{
				if (string.Equals(_footerImage, value, StringComparison.Ordinal))
					return;

				_footerImage = value;
				RaisePropertyChanged(() => FooterImage);
			}
		}


		/// <summary>
		/// An empty or null title falls back to a resource text.
		/// </summary>
		public override void Prepare(PushData parameter)
		{
			Title = !string.IsNullOrEmpty(parameter.Title)
				? parameter.Title
				: AppResources.PushMessageViewModel_Title_Fallback;
			Received = parameter.Received;
			// Removes carriage returns and turns each line feed into an HTML line break, so
			// "a\r\nb" becomes "a<br />b".
			Content = parameter.Message.Replace("\r", string.Empty).Replace("\n", "<br />");

			// The header image, footer image and extended content come from the optional custom
			// data keys "header", "footer" and "extended". A missing key leaves its property
			// unset, and null or empty custom data skips all three.
			if (parameter.CustomData is object && parameter.CustomData.Any())
			{
				if (parameter.CustomData.ContainsKey("header"))
					HeaderImage = parameter.CustomData["header"];

				if (parameter.CustomData.ContainsKey("footer"))
					FooterImage = parameter.CustomData["footer"];

				if (parameter.CustomData.ContainsKey("extended"))
					ExtendedContent = parameter.CustomData["extended"];
			}
		}
	}
}
