/*
 * Builds the subscriptions page in code: a scrolling restore/list/manage column under two hidden,
 * dimmed popups wired to view-model commands.
 */
using System.Collections.Generic;
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.Extensions;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    public partial class InAppPurchasingSubscriptionPage : MvxContentPage<InAppPurchasingSubscriptionViewModel>
    {
        /// <summary>
        /// Overlays join rootGrid after the scroll view, so when visible they draw above it and
        /// take taps.
        /// </summary>
        private void InitializeComponent()
        {
            var rootGrid = new Grid();
            var contentScrollView = new ScrollView();
            var contentGrid = new Grid();
            var tabInfoBackground = new Grid();
            var tabInfoPopup = new StackLayout();
            var termsBackground = new Grid();
            var termsScrollView = new ScrollView();
            var termsPopup = new StackLayout();

            ContentPage = this;
            ContentGrid = contentGrid;
            TabInfoBackground = tabInfoBackground;
            TabInfoPopup = tabInfoPopup;
            SubscriptionTermsBackground = termsBackground;
            SubscriptionTermsPopup = termsPopup;

            Title = (string)new TranslateExtension { Text = "InAppPurchasingPage_Label_Subscriptions" }.ProvideValue(null);
            SetDynamicResource(VisualElement.BackgroundColorProperty, "DarkBackgroundColor");
            IconImageSource = "Tab_Subscription.png";

            contentGrid.Margin = new Thickness(10, 15);
            contentGrid.RowSpacing = 0;
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var restoreButton = new Button
            {
                Text = (string)new TranslateExtension { Text = "InAppPurchasingPage_Button_Restore" }.ProvideValue(null),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(20, 5),
                WidthRequest = 420
            };
            Grid.SetRow(restoreButton, 0);
            restoreButton.SetBinding(Button.CommandProperty, "RestoreCommand");
            contentGrid.Children.Add(restoreButton);

            var separator = new BoxView
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(50, 0, 50, 20),
                WidthRequest = 500
            };
            Grid.SetRow(separator, 1);
            separator.SetDynamicResource(VisualElement.BackgroundColorProperty, "DefaultTextColor");
            contentGrid.Children.Add(separator);

            var subscriptionTemplate = new DataTemplate();
            var subscriptionsStack = new ItemsStack();
            Grid.SetRow(subscriptionsStack, 1);
            subscriptionsStack.SetBinding(ItemsStack.ItemsSourceProperty, "Subscriptions");
            subscriptionsStack.SetValue(StackLayout.OrientationProperty, StackOrientation.Vertical);
            subscriptionsStack.SetValue(StackLayout.SpacingProperty, 2.0);
            subscriptionsStack.HorizontalOptions = LayoutOptions.CenterAndExpand;
            subscriptionsStack.Margin = new Thickness(10, 0, 10, 20);
            subscriptionsStack.WidthRequest = 580;
            subscriptionsStack.BackgroundColor = Color.Transparent;
            var templateLoader = new SubscriptionDataTemplate
            {
                parentValues = new object[] { subscriptionTemplate, subscriptionsStack, contentGrid, contentScrollView, rootGrid, this },
                root = this
            };
            ((IDataTemplate)subscriptionTemplate).LoadTemplate = templateLoader.LoadDataTemplate;
            subscriptionsStack.SetValue(ItemsStack.ItemTemplateProperty, subscriptionTemplate);
            contentGrid.Children.Add(subscriptionsStack);

            var manageButton = new Button
            {
                Text = (string)new TranslateExtension { Text = "InAppPurchasingPage_Button_ManageSubs" }.ProvideValue(null),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(20, 0, 20, 20),
                WidthRequest = 420
            };
            Grid.SetRow(manageButton, 2);
            manageButton.SetBinding(Button.CommandProperty, "ManageSubscriptionsCommand");
            contentGrid.Children.Add(manageButton);

            contentScrollView.Content = contentGrid;
            rootGrid.Children.Add(contentScrollView);

            tabInfoBackground.IsVisible = false;
            tabInfoBackground.BackgroundColor = new Color(0, 0, 0, 0.6666666865348816);
            tabInfoBackground.Margin = new Thickness(0);
            tabInfoBackground.Padding = new Thickness(0);
            var tabInfoTap = new TapGestureRecognizer();
            tabInfoTap.SetBinding(TapGestureRecognizer.CommandProperty, "HideTabInfoCommand");
            tabInfoBackground.GestureRecognizers.Add(tabInfoTap);

            tabInfoPopup.Orientation = StackOrientation.Vertical;
            tabInfoPopup.Padding = new Thickness(20, 60);
            tabInfoPopup.Margin = new Thickness(10, 0);
            tabInfoPopup.Spacing = 8;
            tabInfoPopup.WidthRequest = 420;
            tabInfoPopup.HorizontalOptions = LayoutOptions.Center;
            tabInfoPopup.VerticalOptions = LayoutOptions.EndAndExpand;
            tabInfoPopup.InputTransparent = true;

            var tabInfoTitle = new Label
            {
                Text = (string)new TranslateExtension { Text = "InAppPurchasingPage_Label_TabInfo_Title" }.ProvideValue(null),
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                InputTransparent = true
            };
            tabInfoTitle.SetDynamicResource(Label.TextColorProperty, "DefaultTextColor");
            tabInfoPopup.Children.Add(tabInfoTitle);

            var tabInfoText = new Label
            {
                Text = (string)new TranslateExtension { Text = "InAppPurchasingPage_Label_TabInfo_Text" }.ProvideValue(null),
                FontSize = 14,
                InputTransparent = true
            };
            tabInfoText.SetDynamicResource(Label.TextColorProperty, "DefaultTextColor");
            tabInfoPopup.Children.Add(tabInfoText);

            var tabArrow = new Path();
            tabArrow.SetDynamicResource(Shape.StrokeProperty, "DefaultTextColor");
            tabArrow.SetDynamicResource(Shape.FillProperty, "DefaultTextColor");
            tabArrow.Aspect = Stretch.Uniform;
            tabArrow.Data = (Geometry)new PathGeometryConverter().ConvertFromInvariantString("M 35 0 55 0 55 30 75 30 45 60 15 30 35 30 Z");
            tabArrow.HorizontalOptions = LayoutOptions.Center;
            tabArrow.Margin = new Thickness(0, 30, 0, 0);
            tabArrow.InputTransparent = true;
            tabInfoPopup.Children.Add(tabArrow);

            tabInfoBackground.Children.Add(tabInfoPopup);
            rootGrid.Children.Add(tabInfoBackground);

            termsBackground.IsVisible = false;
            termsBackground.BackgroundColor = new Color(0, 0, 0, 0.6666666865348816);
            termsBackground.Margin = new Thickness(0);
            termsBackground.Padding = new Thickness(0);
            var termsTap = new TapGestureRecognizer();
            termsTap.SetBinding(TapGestureRecognizer.CommandProperty, "HideInfoCommand");
            termsBackground.GestureRecognizers.Add(termsTap);

            termsScrollView.VerticalOptions = LayoutOptions.EndAndExpand;

            termsPopup.Orientation = StackOrientation.Vertical;
            termsPopup.Padding = new Thickness(10);
            termsPopup.Margin = new Thickness(10, 0);
            termsPopup.Spacing = 8;
            termsPopup.WidthRequest = 620;
            termsPopup.HorizontalOptions = LayoutOptions.Center;

            var termsFrame = new Frame();
            termsFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "DarkerBackgroundColor");
            termsFrame.CornerRadius = 5f;
            termsFrame.SetDynamicResource(Frame.BorderColorProperty, "DefaultTextColor");
            var termsPadding = new OnPlatform<Thickness>();
            termsPadding.Platforms.Add(new On { Platform = new List<string> { Device.iOS }, Value = new Thickness(16) });
            termsPadding.Platforms.Add(new On { Platform = new List<string> { Device.Android }, Value = new Thickness(16, 16, 16, 8) });
            termsFrame.Padding = termsPadding;

            var termsLabel = new Label { TextType = TextType.Html };
            termsLabel.SetBinding(Label.TextProperty, "SubscriptionTerms");
            termsLabel.SetDynamicResource(Label.TextColorProperty, "DefaultTextColor");
            termsFrame.Content = termsLabel;
            termsPopup.Children.Add(termsFrame);

            var termsOfServiceButton = new Button
            {
                Text = (string)new TranslateExtension { Text = "ViewCell_TermsOfService" }.ProvideValue(null),
                CornerRadius = 5,
                BorderWidth = 1
            };
            termsOfServiceButton.SetBinding(Button.CommandProperty, "ShowTermsOfServiceCommand");
            termsOfServiceButton.SetDynamicResource(Button.BorderColorProperty, "DefaultTextColor");
            termsPopup.Children.Add(termsOfServiceButton);

            var privacyPolicyButton = new Button
            {
                Text = (string)new TranslateExtension { Text = "ViewCell_PrivacyPolicy" }.ProvideValue(null),
                CornerRadius = 5,
                BorderWidth = 1
            };
            privacyPolicyButton.SetBinding(Button.CommandProperty, "ShowPrivacyPolicyCommand");
            privacyPolicyButton.SetDynamicResource(Button.BorderColorProperty, "DefaultTextColor");
            termsPopup.Children.Add(privacyPolicyButton);

            var cancelButton = new Button
            {
                Text = (string)new TranslateExtension { Text = "AlertDialog_Action_Cancel" }.ProvideValue(null),
                Margin = new Thickness(0, 16, 0, 0),
                CornerRadius = 5,
                BorderWidth = 1,
                BackgroundColor = Color.IndianRed,
                TextColor = Color.White
            };
            cancelButton.SetBinding(Button.CommandProperty, "HideInfoCommand");
            cancelButton.SetDynamicResource(Button.BorderColorProperty, "DefaultTextColor");
            termsPopup.Children.Add(cancelButton);

            termsScrollView.Content = termsPopup;
            termsBackground.Children.Add(termsScrollView);
            rootGrid.Children.Add(termsBackground);

            Content = rootGrid;
        }
    }
}
