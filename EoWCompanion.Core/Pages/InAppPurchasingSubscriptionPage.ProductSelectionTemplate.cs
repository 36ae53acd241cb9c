/*
 * Builds the row template for the subscription page's product list, with a radio button bound to
 * each item's IsSelected flag beside a label that shows its SelectionText. Tapping a label sends
 * that row's radio button to the page view model's ToggleRadioButtonCommand, while Handle_Tapped
 * marks the page's own binding context selected when it is a SelectablePurchasableProduct.
 */
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    public partial class InAppPurchasingSubscriptionPage : MvxContentPage<InAppPurchasingSubscriptionViewModel>
    {
		void Handle_Tapped(object sender, System.EventArgs e)
		{
			if (BindingContext is SelectablePurchasableProduct selectablePurchasableProduct)
			{
				selectablePurchasableProduct.IsSelected = true;
			}
		}

		DataTemplate CreateProductSelectionTemplate(BindableObject entryGrid)
		{
			return new DataTemplate(() =>
			{
				var stackLayout = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Spacing = Device.RuntimePlatform == Device.iOS ? -4 : 0
				};

				var radioButton = new RadioButton
				{
					StyleId = "LocalRadioButton",
					BackgroundColor = Color.Transparent,
					Content = " ",
					VerticalOptions = LayoutOptions.Center
				};
				radioButton.SetBinding(RadioButton.IsCheckedProperty, nameof(SelectablePurchasableProduct.IsSelected));
				// Every row built for the same entryGrid takes its group name from that grid's
				// Identifier, so only one of those radio buttons can be checked at a time.
				radioButton.SetBinding(RadioButton.GroupNameProperty, new Binding("BindingContext.Identifier", source: entryGrid));
				radioButton.SetDynamicResource(RadioButton.TextColorProperty, "DefaultTextColor");
				stackLayout.Children.Add(radioButton);

				var label = new Label
				{
					FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
					LineBreakMode = LineBreakMode.TailTruncation,
					VerticalOptions = LayoutOptions.Center
				};
				label.SetBinding(Label.TextProperty, nameof(SelectablePurchasableProduct.SelectionText));

				var tapGestureRecognizer = new TapGestureRecognizer
				{
					CommandParameter = radioButton
				};
				// The source is the page itself, because each row's binding context is the product
				// rather than the view model.
				tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ViewModel.ToggleRadioButtonCommand", source: this));
				label.GestureRecognizers.Add(tapGestureRecognizer);
				stackLayout.Children.Add(label);

				return stackLayout;
			});
		}
    }
}
