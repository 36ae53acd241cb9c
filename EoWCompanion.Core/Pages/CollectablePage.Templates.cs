/*
 * Builds two data templates for the page, each producing a Grid that wraps one centered,
 * word-wrapped Label bound to the item itself. One is a bold title and the other a smaller
 * caption; the caption's top padding differs on iOS.
 */
using System;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Views;
using Xamarin.Forms;

namespace EoWCompanion.Core.Pages
{
	public partial class CollectablePage : MvxContentPage<CollectableViewModel>, IDisposable
	{
		private DataTemplate CreateTitleTemplate()
		{
			return new DataTemplate(() =>
			{
				var label = new Label
				{
					FontAttributes = FontAttributes.Bold,
					HorizontalTextAlignment = TextAlignment.Center,
					LineBreakMode = LineBreakMode.WordWrap
				};
				// The path "." binds the whole item rather than one of its properties.
				label.SetBinding(Label.TextProperty, ".");
				// A dynamic resource keeps the color in step with later changes to the "TextColor"
				// entry.
				label.SetDynamicResource(Label.TextColorProperty, "TextColor");

				var grid = new Grid
				{
					Padding = new Thickness(10d, 20d)
				};
				grid.Children.Add(label);
				return grid;
			});
		}

		private DataTemplate CreateCaptionTemplate()
		{
			return new DataTemplate(() =>
			{
				var grid = new Grid
				{
					Padding = Device.RuntimePlatform == Device.iOS
						? new Thickness(20, 30, 20, 20)
						: new Thickness(20)
				};

				var label = new Label
				{
					FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
					HorizontalTextAlignment = TextAlignment.Center,
					LineBreakMode = LineBreakMode.WordWrap
				};
				label.SetBinding(Label.TextProperty, ".");
				label.SetDynamicResource(Label.TextColorProperty, "LightTextColor");

				grid.Children.Add(label);
				return grid;
			});
		}
	}
}
