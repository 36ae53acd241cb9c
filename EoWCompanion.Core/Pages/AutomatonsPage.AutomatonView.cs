/*
 * Builds the card view for one Automaton and returns it as a Frame. Inside is a grid with the
 * item's image, name, attack and health, repair costs, HTML description, required parts, a done
 * switch and a map button. Almost every binding path is relative to the Automaton in the frame's
 * BindingContext. The map button's command is the exception: it resolves against this page. The
 * parts row renders each entry of the automaton's part list through CreateAutomatonPartView.
 * Colors and the width converter come from the page's resources first and the application's
 * second.
 */
using System;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MvvmCross.Forms.Views;
using EoWCompanion.Core.ViewModels;
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.Extensions;
using EoWCompanion.Core.Model.Data;

namespace EoWCompanion.Core.Pages
{
    public partial class AutomatonPage : MvxContentPage<AutomatonsViewModel>, IDisposable
    {
        #region Templates
        /// <summary>
        /// Each call creates a new view tree, including its own parts stack, so no view instance is
        /// shared between two returned cards.
        /// </summary>
        private View CreateAutomatonView()
        {
            // Looks in the page's own ResourceDictionary first and only then in the application
            // dictionary, so a page-level entry overrides an app-wide one of the same key.
            object FindResource(string key)
            {
                // The application dictionary is read with its indexer, so a key missing from both
                // dictionaries throws KeyNotFoundException instead of returning null.
                return Resources.TryGetValue(key, out var value) ? value : Application.Current.Resources[key];
            }

            // Sets the four Grid attached properties and hands the same view back, which lets
            // placement be written inline inside a Children collection initializer.
            T At<T>(T view, int row, int column, int rowSpan = 1, int columnSpan = 1) where T : View
            {
                // Spans default to 1, Grid's own default, so a call without spans also clears any
                // span set on the view earlier.
                Grid.SetRow(view, row);
                Grid.SetColumn(view, column);
                Grid.SetRowSpan(view, rowSpan);
                Grid.SetColumnSpan(view, columnSpan);
                return view;
            }

            // Adds one binding and returns the same object. Calls can therefore be nested, as with
            // the map button, to bind two properties of one view.
            T Bound<T>(T view, BindableProperty property, string path, object source = null) where T : BindableObject
            {
                // With a null source the path is resolved against the view's BindingContext, the
                // automaton. With a source the path is resolved against that object. The map
                // button passes this page so "ViewModel.NavigateToMapCommand" is read from the
                // page, while its CommandParameter still reads the automaton's Quest.
                view.SetBinding(property, new Binding(path, source: source));
                return view;
            }

            // Horizontal row that lists the automaton's required parts, placed below the
            // "Required" caption.
            var partsStack = new ItemsStack
            {
                Orientation = StackOrientation.Horizontal
            };
            // nameof ties the path to Automaton's members at compile time, so renaming
            // AutomatonParts breaks the build rather than silently leaving the row empty.
            partsStack.SetBinding(ItemsStack.ItemsSourceProperty, nameof(Automaton.AutomatonParts));
            // DataTemplate with a factory calls CreateAutomatonPartView once per item. The
            // template is a fixed value, so SetValue is used rather than a binding.
            partsStack.SetValue(ItemsStack.ItemTemplateProperty, new DataTemplate(CreateAutomatonPartView));

            // Column 0 is 72 wide to fit the 64x64 image plus its 4 margin on each side (64 + 4 +
            // 4 = 72). Column 1 takes the remaining width and column 2 sizes to the switch and map
            // button. The four auto rows hold name, stats, description and required parts. The
            // image spans rows 0–2, the switch rows 0–1 and the map button rows 2–3. The required
            // block sits in row 3 across columns 1–2.
            var frame = new Frame
            {
                HorizontalOptions = LayoutOptions.Center,
                Margin = 8,
                Padding = 10,
                CornerRadius = 5,
                Content = new Grid
                {
                    RowSpacing = 4,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition{ Width = 72 },
                        new ColumnDefinition{ Width = new GridLength(1.0, GridUnitType.Star) },
                        new ColumnDefinition{ Width = GridLength.Auto }
                    },
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                    Children =
                    {
                        At(Bound(new DatabaseImage
                        {
                            WidthRequest = 64,
                            HeightRequest = 64,
                            Margin = 4,
                            VerticalOptions = LayoutOptions.Center,
                        }, DatabaseImage.DatabaseSourceProperty, nameof(Automaton.Image)), 0, 0, rowSpan: 3),

                        // Automaton name
                        At(Bound(new Label
                        {
                            FontAttributes = FontAttributes.Bold,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            LineBreakMode = LineBreakMode.TailTruncation
                        }, Label.TextProperty, nameof(Automaton.Name)), 0, 1),

                        // Automaton stats
                        At(new Grid
                        {
                            ColumnDefinitions =
                            {
                                new ColumnDefinition { Width = GridLength.Auto },
                                new ColumnDefinition { Width = new GridLength(3.0, GridUnitType.Star) },
                                new ColumnDefinition { Width = GridLength.Auto },
                                new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Star) }
                            },
                            Margin = new Thickness(0, -4, 0, 0),
                            Children =
                            {
                                // Attack
                                At(new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    Spacing = 4,
                                    Children =
                                    {
                                        new CachedImage
                                        {
                                            // Attack group for column 0 of the stats grid: sword
                                            // icon with Attack, then heart icon with Health. The
                                            // stats grid's -4 top margin cancels the outer
                                            // RowSpacing of 4. Its 3* and 1* spacer columns split
                                            // free width 3:1 around the repair group in column 2.
                                            // With 80 spare units, for example, 60 go before the
                                            // repair group and 20 after it.
                                            Source = "Sword.png",
                                            HeightRequest = 14,
                                            Aspect = Aspect.AspectFit,
                                            DownsampleToViewSize = true,
                                            VerticalOptions = LayoutOptions.Center
                                        },
                                        Bound(new Label
                                        {
                                            FontSize = 12,
                                            LineBreakMode = LineBreakMode.NoWrap,
                                            VerticalOptions = LayoutOptions.Center
                                        }, Label.TextProperty, nameof(Automaton.Attack)),
                                        new CachedImage
                                        {
                                            Source = "Heart.png",
                                            HeightRequest = 14,
                                            Aspect = Aspect.AspectFit,
                                            DownsampleToViewSize = true,
                                            VerticalOptions = LayoutOptions.Center,
                                            Margin = new Thickness(4, 0, 0, 0)
                                        },
                                        Bound(new Label
                                        {
                                            FontSize = 12,
                                            LineBreakMode = LineBreakMode.NoWrap,
                                            VerticalOptions = LayoutOptions.Center
                                        }, Label.TextProperty, nameof(Automaton.Health))
                                    } // -Attack Elements
                                }, 0, 0), // -Attack

                                // Must Repair
                                At(new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    Spacing = 4,
                                    Children =
                                    {
                                        new CachedImage
                                        {
                                            // Repair group, read as "rupee cost, rupee icon, /,
                                            // monster-stone cost, stone icon". Each cost is a
                                            // separate label bound to its own property. The icons
                                            // are 14 high and downsampled to that size.
                                            Source = "Anvil.png",
                                            HeightRequest = 14,
                                            Aspect = Aspect.AspectFit,
                                            DownsampleToViewSize = true,
                                            VerticalOptions = LayoutOptions.Center
                                        },
                                        Bound(new Label
                                        {
                                            FontSize = 12,
                                            LineBreakMode = LineBreakMode.NoWrap,
                                            VerticalOptions = LayoutOptions.Center
                                        }, Label.TextProperty, nameof(Automaton.RepairCostRupee)),
                                        new CachedImage
                                        {
                                            Source = "Rupee.png",
                                            HeightRequest = 14,
                                            Aspect = Aspect.AspectFit,
                                            DownsampleToViewSize = true,
                                            VerticalOptions = LayoutOptions.Center
                                        },

                                        new Label
                                        {
                                            Text = "/",
                                            FontSize = 12,
                                            LineBreakMode = LineBreakMode.NoWrap,
                                            VerticalOptions = LayoutOptions.Center
                                        },
                                        Bound(new Label
                                        {
                                            FontSize = 12,
                                            LineBreakMode = LineBreakMode.NoWrap,
                                            VerticalOptions = LayoutOptions.Center
                                        }, Label.TextProperty, nameof(Automaton.RepairCostMonsterStone)),
                                        new CachedImage
                                        {
                                            Source = "MonsterStone.png",
                                            HeightRequest = 14,
                                            Aspect = Aspect.AspectFit,
                                            DownsampleToViewSize = true,
                                            VerticalOptions = LayoutOptions.Center
                                        }
                                    }
                                }, 0, 2) // -Must Repair
                            } // -Automaton stats Elements
                        }, 1, 1), // -Automaton stats

                        // Tip
                        At(Bound(new Label
                        {
                            TextType = TextType.Html,
                            FontSize = 12,
                            LineBreakMode = LineBreakMode.WordWrap
                        }, Label.TextProperty, nameof(Automaton.Description)), 2, 1),

                        // Automaton Required
                        At(new StackLayout
                        {
                            Children =
                            {
                                new Label
                                {
                                    // The caption is translated once, while the view is built, and
                                    // assigned as a plain string. It does not change afterwards.
                                    // ProvideValue gets a null service provider, and the cast
                                    // requires the extension to return a string.
                                    Text = (string)new TranslateExtension { Text = "AutomatonsPage_Label_Required" }.ProvideValue(null),
                                    FontAttributes = FontAttributes.Bold,
                                    FontSize = 12,
                                    LineBreakMode = LineBreakMode.TailTruncation,
                                    HorizontalOptions = LayoutOptions.FillAndExpand
                                },

                                // Automaton Parts
                                partsStack
                            }
                        }, 3, 1, columnSpan: 2),

                        At(Bound(new Switch
                        {
                            VerticalOptions = LayoutOptions.Center
                        }, Switch.IsToggledProperty, nameof(Automaton.IsDone)), 0, 2, rowSpan: 2),

                        At(Bound(Bound(new TintedImageButton
                        {
                            Source = "Map.png",
                            HeightRequest = 40,
                            Margin = new Thickness(0, 16, 0, 0),
                            Padding = 8,
                            VerticalOptions = LayoutOptions.Start,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            BackgroundColor = (Color)FindResource("DarkerBackgroundColor")
                        }, ImageButton.CommandProperty, "ViewModel.NavigateToMapCommand", this),
                            ImageButton.CommandParameterProperty, nameof(Automaton.Quest)), 2, 2, rowSpan: 2)
                    } // Grid Elements
                }  // Grid
            };

            // Binds the frame width to the whole binding context ("." path) through the
            // FlowColumnWidthConverter resource, passing the string "324" as parameter. Whatever
            // that converter returns becomes WidthRequest. The cast throws if the resource found
            // is not an IValueConverter.
            frame.SetBinding(VisualElement.WidthRequestProperty, new Binding(".", converter: (IValueConverter)FindResource("FlowColumnWidthConverter"), converterParameter: "324"));
            // A dynamic resource, so the card background follows later changes to
            // DarkerBackgroundColor. The map button's BackgroundColor was instead read once
            // through FindResource and keeps that value.
            frame.SetDynamicResource(VisualElement.BackgroundColorProperty, "DarkerBackgroundColor");
            // No BindingContext is set here, so every relative binding above stays unresolved
            // until the frame gets or inherits one.
            return frame;
        }
        #endregion
    }
}
