/*
 * Builds the purchase page in code: a scrolling grid of bound unlock, sponsor and tip sections,
 * covered by a dimmed loading and message panel.
 */
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.Extensions;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
	public partial class InAppPurchasingPage : MvxContentPage<InAppPurchasingViewModel>
	{
		/// <summary>
		/// Looks up localized text for a key through TranslateExtension, with no service provider.
		/// </summary>
		private static string Translate(string key)
		{
			return (string)new TranslateExtension { Text = key }.ProvideValue(null);
		}

		private void InitializeComponent()
		{
			Title = Translate("InAppPurchasingPage_Title");
			SetDynamicResource(BackgroundColorProperty, "DarkBackgroundColor");

			ContentGrid = new Grid
			{
				Margin = new Thickness(10, 15),
				RowSpacing = 15
			};
			for (int row = 0; row < 6; row++)
			{
				ContentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			}

			var restoreButton = new Button
			{
				Text = Translate("InAppPurchasingPage_Button_Restore"),
				Margin = new Thickness(10, 5)
			};
			restoreButton.SetBinding(Button.CommandProperty, "RestoreCommand");
			restoreButton.SetBinding(IsEnabledProperty, "AllowExecution");
			restoreButton.SetBinding(IsVisibleProperty, "ContainsUnlockProducts");
			Grid.SetRow(restoreButton, 0);
			ContentGrid.Children.Add(restoreButton);

			var unlockProductsLabel = new Label
			{
				Text = Translate("InAppPurchasingPage_Label_UnlockProducts"),
				FontSize = 21,
				FontAttributes = FontAttributes.Bold,
				Margin = new Thickness(10, 0)
			};
			unlockProductsLabel.SetBinding(IsVisibleProperty, "ContainsUnlockProducts");
			Grid.SetRow(unlockProductsLabel, 1);
			ContentGrid.Children.Add(unlockProductsLabel);

			var unlockProductsStack = new ItemsStack
			{
				Orientation = StackOrientation.Vertical,
				Margin = new Thickness(0, -15, 0, 5)
			};
			unlockProductsStack.SetBinding(ItemsStack.ItemsSourceProperty, "UnlockProducts");
			unlockProductsStack.SetBinding(IsVisibleProperty, "ContainsUnlockProducts");
			var unlockProductsTemplate = new UnlockProductsTemplate { root = this };
			unlockProductsStack.SetValue(ItemsStack.ItemTemplateProperty, new DataTemplate(unlockProductsTemplate.LoadDataTemplate));
			Grid.SetRow(unlockProductsStack, 2);
			ContentGrid.Children.Add(unlockProductsStack);

			var tipProductsLabel = new Label
			{
				Text = Translate("InAppPurchasingPage_Label_TipProducts"),
				FontSize = 21,
				FontAttributes = FontAttributes.Bold,
				Margin = new Thickness(10, 0)
			};
			tipProductsLabel.SetBinding(IsVisibleProperty, "ContainsTipProducts");
			Grid.SetRow(tipProductsLabel, 3);
			ContentGrid.Children.Add(tipProductsLabel);

			var sponsorStack = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing = 0,
				Margin = new Thickness(0, -10, 0, 5)
			};
			sponsorStack.SetBinding(IsVisibleProperty, "ContainsTipProducts");
			Grid.SetRow(sponsorStack, 4);

			var sponsorCheckboxStack = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Spacing = Device.RuntimePlatform == Device.iOS ? -8 : 0
			};

			SponsorCheckbox = new CheckBox
			{
				VerticalOptions = LayoutOptions.Center
			};
			SponsorCheckbox.SetBinding(CheckBox.IsCheckedProperty, "ListAsSponsor");
			sponsorCheckboxStack.Children.Add(SponsorCheckbox);

			var sponsorCheckboxLabel = new Label
			{
				Text = Translate("InAppPurchasingPage_Label_SponsorCheckbox"),
				FontSize = 14,
				LineBreakMode = LineBreakMode.TailTruncation,
				VerticalOptions = LayoutOptions.Center
			};
			var toggleCheckboxGesture = new TapGestureRecognizer
			{
				CommandParameter = SponsorCheckbox
			};
			toggleCheckboxGesture.SetBinding(TapGestureRecognizer.CommandProperty, "ToggleCheckboxCommand");
			sponsorCheckboxLabel.GestureRecognizers.Add(toggleCheckboxGesture);
			sponsorCheckboxStack.Children.Add(sponsorCheckboxLabel);
			sponsorStack.Children.Add(sponsorCheckboxStack);

			sponsorStack.Children.Add(new Label
			{
				Text = Translate("InAppPurchasingPage_Label_Name"),
				FontAttributes = FontAttributes.Bold,
				Margin = new Thickness(4, 4, 4, 0)
			});

			var nameEntry = new Entry();
			nameEntry.SetBinding(Entry.TextProperty, "Name");
			sponsorStack.Children.Add(nameEntry);

			sponsorStack.Children.Add(new Label
			{
				Text = Translate("InAppPurchasingPage_Label_Mail"),
				FontAttributes = FontAttributes.Bold,
				Margin = new Thickness(4, 8, 4, 0)
			});

			var mailEntry = new Entry
			{
				Keyboard = Keyboard.Email
			};
			mailEntry.SetBinding(Entry.TextProperty, "Mail");
			sponsorStack.Children.Add(mailEntry);

			sponsorStack.Children.Add(new Label
			{
				Text = Translate("InAppPurchasingPage_Label_SponsorFooter"),
				FontSize = 10,
				LineBreakMode = LineBreakMode.WordWrap,
				Margin = new Thickness(10, 5, 10, 0)
			});
			ContentGrid.Children.Add(sponsorStack);

			var tipProductsStack = new ItemsStack
			{
				Orientation = StackOrientation.Vertical,
				Margin = new Thickness(0, -15, 0, 20)
			};
			tipProductsStack.SetBinding(ItemsStack.ItemsSourceProperty, "TipProducts");
			tipProductsStack.SetBinding(IsVisibleProperty, "ContainsTipProducts");
			var tipProductsTemplate = new TipProductsTemplate { root = this };
			tipProductsStack.SetValue(ItemsStack.ItemTemplateProperty, new DataTemplate(tipProductsTemplate.LoadDataTemplate));
			Grid.SetRow(tipProductsStack, 5);
			ContentGrid.Children.Add(tipProductsStack);

			var outerGrid = new Grid();
			outerGrid.Children.Add(new ScrollView { Content = ContentGrid });

			var infoBackground = new BoxView
			{
				BackgroundColor = Color.FromRgba(0, 0, 0, 96),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			infoBackground.SetBinding(IsVisibleProperty, "ShowInfoBackground");
			outerGrid.Children.Add(infoBackground);

			var infoStack = new StackLayout
			{
				Spacing = 0,
				VerticalOptions = LayoutOptions.Center
			};
			infoStack.SetBinding(IsVisibleProperty, "ShowInfoBackground");

			var loadingIndicator = new ActivityIndicator
			{
				Color = Color.White,
				Margin = new Thickness(10),
				HorizontalOptions = LayoutOptions.Center
			};
			loadingIndicator.SetBinding(IsVisibleProperty, "ShowLoading");
			loadingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "ShowLoading");
			infoStack.Children.Add(loadingIndicator);

			var messageLabel = new Label
			{
				TextColor = Color.White,
				Margin = new Thickness(10),
				HorizontalTextAlignment = TextAlignment.Center,
				HorizontalOptions = LayoutOptions.Center
			};
			messageLabel.SetBinding(Label.TextProperty, "Message");
			messageLabel.SetBinding(IsVisibleProperty, "ShowMessage");
			infoStack.Children.Add(messageLabel);
			outerGrid.Children.Add(infoStack);

			Content = outerGrid;
		}
	}
}
