/*
 * Builds the item templates for the map's filter list and level picker by creating each view in
 * code and binding it by property name to the bound item, MapFilterEntry or MapLevel. Each
 * DataTemplate factory runs once per item view it creates, so bindings, the toggle's event hookup
 * and the converter lookup are redone for every item. Filter rows pass switch changes to
 * OnMapSettingsSwitchChanged, and level images get their tint from a converter found through
 * FindConverter.
 */
using System;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MvvmCross;
using EoWCompanion.Core.Extensions;
using FFImageLoading.Transformations;
using EoWCompanion.Core.Model.Data;
using BruTile.MbTiles;
using Mapsui.Layers;
using System.Drawing;
using Point = Xamarin.Forms.Point;
using SkiaSharp.Views.Forms;
using EoWCompanion.Core.Controls;
using MvvmCross.Plugin.Messenger;
using Plugin.SecureStorage;
using System.IO.Compression;
using MvvmCross.Base;
using Mapsui.Projection;
using BruTile;
using Mapsui.UI.Forms;
using NLog;
using NetTopologySuite.Geometries;

namespace EoWCompanion.Core.Pages
{
	public partial class MapPage : MvxContentPage<MapViewModel>, IDisposable
	{
		/// <summary>
		/// Each filter row is a SettingsGrid holding icon, name and switch in columns 0, 1 and 2.
		/// </summary>
		private DataTemplate CreateMapFilterTemplate()
		{
			return new DataTemplate(() =>
			{
				var settingsGrid = new SettingsGrid
				{
					WidthRequest = 340d
				};

				var icon = new EmbeddedResourceImage();
				Grid.SetColumn(icon, 0);
				icon.SetBinding(EmbeddedResourceImage.EmbeddedResourcePathProperty, nameof(MapFilterEntry.Icon));
				settingsGrid.Children.Add(icon);

				var name = new Label();
				Grid.SetColumn(name, 1);
				name.SetBinding(Label.TextProperty, nameof(MapFilterEntry.Name));
				name.FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label));
				name.LineBreakMode = LineBreakMode.TailTruncation;
				name.VerticalOptions = LayoutOptions.Center;
				settingsGrid.Children.Add(name);

				var toggle = new Switch();
				Grid.SetColumn(toggle, 2);
				toggle.SetBinding(Switch.IsToggledProperty, nameof(MapFilterEntry.CurrentValue));
				// Toggled follows every IsToggled change, including values pushed by the
				// CurrentValue binding when a row is bound.
				toggle.Toggled += OnMapSettingsSwitchChanged;
				toggle.VerticalOptions = LayoutOptions.Center;
				settingsGrid.Children.Add(toggle);

				return settingsGrid;
			});
		}

		private DataTemplate CreateMapLevelTemplate()
		{
			return new DataTemplate(() =>
			{
				var image = new TintedImage();
				image.SetBinding(TintedImage.SourceProperty, nameof(MapLevel.Source));
				// The selection flag goes through the MapLevelColorConverter resource to become
				// the image tint.
				image.SetBinding(TintedImage.ForegroundProperty,
					new Binding(nameof(MapLevel.Selected), converter: FindConverter("MapLevelColorConverter")));
				return image;
			});
		}

		private IValueConverter FindConverter(string key)
		{
			// Page-level resources take precedence over application-wide ones with the same key.
			if (Resources != null && Resources.TryGetValue(key, out var value))
			{
				return (IValueConverter)value;
			}

			// The indexer throws if the key is absent, and the cast fails if the resource is not
			// an IValueConverter.
			return (IValueConverter)Xamarin.Forms.Application.Current.Resources[key];
		}
	}
}
