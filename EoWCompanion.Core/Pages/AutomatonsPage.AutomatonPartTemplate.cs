/*
 * Builds the item template for automaton parts. Each item becomes a grid holding a 48-unit part
 * image bound to the item's Image and a small done marker shown while IsDone is true. Tapping the
 * grid passes the item itself to the page view model's navigation command.
 */
using System;
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    public partial class AutomatonPage : MvxContentPage<AutomatonsViewModel>, IDisposable
    {
        private DataTemplate CreateAutomatonPartTemplate()
        {
            // The factory runs for each item view created, so every item gets its own recognizer
            // and images.
            return new DataTemplate(() =>
            {
                var tapGestureRecognizer = new TapGestureRecognizer();
                // The page is the binding source, so the command resolves through the page's
                // ViewModel rather than the item's binding context.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ViewModel.NavigateToAutomatonPartCommand", source: this));
                // The path "." passes the whole bound item as the command parameter.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var partImage = new DatabaseImage
                {
                    WidthRequest = 48,
                    HeightRequest = 48,
                    VerticalOptions = LayoutOptions.Center
                };
                partImage.SetBinding(DatabaseImage.DatabaseSourceProperty, new Binding("Image"));

                var doneImage = new EmbeddedResourceImage
                {
                    ResolveImageType = true,
                    EmbeddedResourcePath = "show_done",
                    Margin = new Thickness(4),
                    WidthRequest = 16,
                    HeightRequest = 16,
                    Aspect = Aspect.AspectFit,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.End
                };
                doneImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDone"));

                // With no row or column definitions, both images share one cell, so the
                // end-aligned marker overlays the part image's bottom-right corner.
                return new Grid
                {
                    GestureRecognizers =
                    {
                        tapGestureRecognizer
                    },
                    Children =
                    {
                        partImage,
                        doneImage
                    }
                };
            });
        }
    }
}
