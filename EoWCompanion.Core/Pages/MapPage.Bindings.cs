/*
 * Declares the Xamarin.Forms bindings used by the map page's popups, zoom slider and user markers,
 * resolved against the page's binding context. Each property is expression-bodied, so every read
 * creates a new Binding instance, and one binding object is never shared between controls.
 */
using System;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using EoWCompanion.Core.ViewModels;

namespace EoWCompanion.Core.Pages
{
    public partial class MapPage : MvxContentPage<MapViewModel>, IDisposable
    {
        // Custom user markers
        private static BindingBase PlaceUserMarkerCommandBinding => new Binding(nameof(MapViewModel.PlaceUserMarkerCommand));

        /// <summary>
        /// No mode is given, so the binding uses the default mode of whichever bindable property it
        /// is attached to.
        /// </summary>
        private static BindingBase ShowMapZoomSliderBinding => new Binding(nameof(MapViewModel.ShowMapZoomSlider));

        // Search results popup if more than one result
        private static BindingBase ShowSearchResultsBinding => new Binding(nameof(MapViewModel.ShowSearchResults));

        /// <summary>
        /// The nameof paths are checked when the code compiles, so renaming a view model member
        /// updates them.
        /// </summary>
        private static BindingBase HideSearchResultCommandBinding => new Binding(nameof(MapViewModel.HideSearchResultCommand));

        private static BindingBase SearchResultsBinding => new Binding(nameof(MapViewModel.SearchResults));

        // Entry popup of a map entry if user can choice between more than one
        private static BindingBase ShowEntrySelectionPopupBinding => new Binding(nameof(MapViewModel.ShowEntrySelectionPopup), BindingMode.TwoWay);

        /// <summary>
        /// TwoWay lets the view write the visibility flag and the chosen entry back to the view
        /// model, not only read them.
        /// </summary>
        private static BindingBase HideMapEntrySelectionCommandBinding => new Binding(nameof(MapViewModel.HideMapEntrySelectionCommand));

        private static BindingBase MapEntrySelectionBinding => new Binding(nameof(MapViewModel.MapEntrySelection), BindingMode.TwoWay);

        // Popup of a user selected entry
        private static BindingBase ShowEntryPopupBinding => new Binding(nameof(MapViewModel.ShowEntryPopup), BindingMode.TwoWay);

        private static BindingBase HideMapEntryCommandBinding => new Binding(nameof(MapViewModel.HideMapEntryCommand));

        /// <summary>
        /// The string paths through SelectedEntry are not checked when the code compiles, so
        /// renaming an entry property silently breaks them. While SelectedEntry is null, targets
        /// receive their fallback or default value.
        /// </summary>
        private static BindingBase SelectedEntryNameBinding => new Binding("SelectedEntry.Name", BindingMode.TwoWay);

        private static BindingBase SelectedEntryIsUserGeneratedBinding => new Binding("SelectedEntry.IsUserGenerated", BindingMode.TwoWay);

        private static BindingBase SelectedEntryRegionBinding => new Binding("SelectedEntry.Region", BindingMode.TwoWay);

        /// <summary>
        /// The Has… flags take the default mode and are normally only read to show or hide
        /// sections.
        /// </summary>
        private static BindingBase SelectedEntryHasRegionBinding => new Binding("SelectedEntry.HasRegion");

        private static BindingBase SelectedEntryShortNameBinding => new Binding("SelectedEntry.ShortName", BindingMode.TwoWay);

        private static BindingBase SelectedEntryAdditionalDataBinding => new Binding("SelectedEntry.AdditionalData");

        private static BindingBase SelectedEntryHasAdditionalDataBinding => new Binding("SelectedEntry.HasAdditionalData");

        private static BindingBase SelectedEntryImageBinding => new Binding("SelectedEntry.Image", BindingMode.TwoWay);

        private static BindingBase SelectedEntryDescriptionBinding => new Binding("SelectedEntry.Description", BindingMode.TwoWay);

        private static BindingBase SelectedEntryShortDescriptionBinding => new Binding("SelectedEntry.ShortDescription", BindingMode.TwoWay);

        /// <summary>
        /// TwoWay lets a control such as a toggle write IsDone straight onto the selected entry.
        /// </summary>
        private static BindingBase SelectedEntryIsDoneBinding => new Binding("SelectedEntry.IsDone", BindingMode.TwoWay);
    }
}
