/*
 * Delegate signatures only. Each passes the sender plus a payload: an entry to scroll to, map
 * coordinates, a layer type key or a purchase response.
 */
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Messages;

namespace EoWCompanion.Core.ViewModels
{
    // the events view models raise for their pages
    public delegate void ScrollToMapEntryHandler(object sender, MapEntry entry);

    public delegate void ScrollToEnemyHandler(object sender, Enemy entry);

    public delegate void ScrollToEchoEntryHandler(object sender, EchoEntry entry);

    public delegate void ScrollToItemEntryHandler(object sender, ItemEntry entry);

    public delegate void ScrollToSmoothieRecipeEntryHandler(object sender, SmoothieRecipe entry);

    public delegate void ScrollToAutomatonHandler(object sender, Automaton entry);

    /// <summary>
    /// Carries the wrapper rather than the bare SpeedrunStep, so a handler also receives its
    /// IsActive, IsDone and Time state.
    /// </summary>
    public delegate void ScrollToStepHandler(object sender, SpeedrunStepWrapperViewModel step);

    /// <summary>
    /// Longitude comes before latitude. Resolution is nullable, so a handler must cope with a call
    /// that gives no resolution.
    /// </summary>
    public delegate void NavigateToMapPosition(object sender, double longitude, double latitude, double? resolution);

    /// <summary>
    /// The type string names the layer to update; handlers receive no other detail.
    /// </summary>
    public delegate void UpdateLayerForType(object sender, string type);

    public delegate void InAppPurchaseResponseEventHandler(object sender, InAppPurchaseResponse response);
}
