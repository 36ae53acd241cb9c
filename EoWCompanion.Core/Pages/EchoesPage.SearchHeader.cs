/*
 * Wires the echo list page's header controls to its view model. Each toggle flips a filter or
 * visibility flag, dims its button to 0.5 opacity when off and full opacity when on, then asks the
 * view model to rebuild its data with UpdateData. On appearing, the page refreshes the tab and the
 * stored search, and rebuilds the toolbar with a new-echo item and a tag toggle. On disappearing,
 * it drops the image on every loaded entry.
 */
using System;
using System.Linq;
using DLToolkit.Forms.Controls;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.ViewModels;
using EoWCompanion.Resources;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxMasterDetailPagePresentation(position: MasterDetailPosition.Detail, WrapInNavigationPage = true)]
    public partial class EchoPage : MvxContentPage<EchoesViewModel>, IDisposable
    {
        public EchoPage()
        {
            InitializeComponent();

            #region Header Buttons

            // toggle text input for search
            TextInputSearchToggleButton.Pressed += (sender, args) =>
            {
                // Closing the search box keeps the typed text. The string is cleared and then
                // restored, so the final assignment is a change from empty rather than a repeat of
                // the same value, and only then is the data reloaded.
                if (TextInputSearchLayout.IsVisible)
                {
                    TextInputSearchLayout.IsVisible = false;
                    var searchString = ViewModel.SearchString;
                    ViewModel.SearchString = string.Empty;
                    ViewModel.SearchString = searchString;
                    ViewModel.UpdateData();
                    TextInputSearchToggleButton.Opacity = 0.5;
                }
                else
                {
                    TextInputSearchLayout.IsVisible = true;
                    // Focus moves to the entry as soon as it is shown, so typing can start without
                    // a second tap.
                    TextInputSearchEntry.Focus();
                    TextInputSearchToggleButton.Opacity = 1;
                }
            };

            // toggle tag selector
            TagSelectButton.Pressed += (sender, args) =>
            {
                if (TagSelectPicker.IsVisible)
                {
                    TagSelectPicker.IsVisible = false;
                    // Hiding the picker also clears the chosen tag, so a hidden picker never
                    // leaves a tag filter in effect.
                    ViewModel.SelectedTag = null;
                    ViewModel.UpdateData();
                    TagSelectButton.Opacity = 0.5;
                }
                else
                {
                    TagSelectPicker.IsVisible = true;
                    TagSelectButton.Opacity = 1;
                }
            };

            // toggle show filter for show done
            ShowDoneToggleButton.Pressed += (sender, args) =>
            {
                // Each of the three status toggles inverts its flag, derives the opacity from the
                // new value, then reloads, so the button's look and the filter state stay in step.
                ViewModel.Done = !ViewModel.Done;
                ShowDoneToggleButton.Opacity = ViewModel.Done ? 1 : 0.5;
                ViewModel.UpdateData();
            };

            // toggle show filter for show waiting
            ShowNextToggleButton.Pressed += (sender, args) =>
            {
                ViewModel.Next = !ViewModel.Next;
                ShowNextToggleButton.Opacity = ViewModel.Next ? 1 : 0.5;
                ViewModel.UpdateData();
            };

            // toggle show filter for show ready
            ShowCurrentToggleButton.Pressed += (sender, args) =>
            {
                ViewModel.Current = !ViewModel.Current;
                ShowCurrentToggleButton.Opacity = ViewModel.Current ? 1 : 0.5;
                ViewModel.UpdateData();
            };

            #endregion Header Buttons

            #region EchoList

            // A tap on a cell runs the view model's EchoTappedCommand through a binding on the
            // page's binding context.
            EchoList.SetBinding(FlowListView.FlowItemTappedCommandProperty, nameof(ViewModel.EchoTappedCommand));
            EchoList.FlowColumnMinWidth = 150;
            EchoList.FlowColumnCount = -1;

            #endregion EchoList
        }

        /// <inheritdoc />
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.ChangeTab();
            Title = Resource.Text("Echoes_Header_Text");

            #region Header Buttons

            // This is the same clear-and-restore as the search toggle, so returning to the page
            // re-applies the stored search before the reload.
            var searchString = ViewModel.SearchString;
            ViewModel.SearchString = string.Empty;
            ViewModel.SearchString = searchString;
            ViewModel.UpdateData();

            // The toolbar is rebuilt in a queued main-thread call. Clearing first means each visit
            // starts from an empty toolbar, and the Text checks keep one item per label.
            Device.BeginInvokeOnMainThread(() =>
            {
                ToolbarItems.Clear();

                var toolbarItemNew = new ToolbarItem { Text = Resource.Text("New_Button_Text") };
                toolbarItemNew.Command = ViewModel.AddEchoCommand;
                toolbarItemNew.IconImageSource = new FontImageSource()
                {
                    FontFamily = "Fa",
                    Glyph = FontAwesome.Plus,
                    Size = 22,
                };
                if (ToolbarItems.All(x => x.Text != toolbarItemNew.Text))
                {
                    ToolbarItems.Add(toolbarItemNew);
                }

                // toggle tag selector
                var toolbarItemTagSelectButton = new ToolbarItem { Text = Resource.Text("Tags_Button_Text") };
                // The toolbar tag item runs the same toggle as the header TagSelectButton and also
                // sets that button's opacity, so both controls show the same state.
                toolbarItemTagSelectButton.Command = new Command(() =>
                {
                    if (TagSelectPicker.IsVisible)
                    {
                        TagSelectPicker.IsVisible = false;
                        ViewModel.SelectedTag = null;
                        ViewModel.UpdateData();
                        TagSelectButton.Opacity = 0.5;
                    }
                    else
                    {
                        TagSelectPicker.IsVisible = true;
                        TagSelectButton.Opacity = 1;
                    }
                });
                toolbarItemTagSelectButton.IconImageSource = new FontImageSource()
                {
                    FontFamily = "Fa",
                    Glyph = FontAwesome.Tag,
                    Size = 22,
                };
                if (ToolbarItems.All(x => x.Text != toolbarItemTagSelectButton.Text))
                {
                    ToolbarItems.Add(toolbarItemTagSelectButton);
                }
            });


            #endregion Header Buttons
        }

        /// <inheritdoc />
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Setting Image to null on each loaded entry releases the entries' references to their
            // images while the page is not shown. The null check skips entries that have nothing
            // to clear.
            foreach (var echoEntry in this.ViewModel.Data)
            {
                if (echoEntry.Image != null)
                    echoEntry.Image = null;
            }
        }
    }
}
