/*
 * Keeps one layout's children in step with an items source. Update swaps the source and template,
 * moves the CollectionChanged subscription from the old source to the new one, and rebuilds. Every
 * change event, whatever its kind, clears the layout and recreates a view for every item.
 */
using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace EoWCompanion.Core.Controls
{
    /// <summary>
    /// Fills a layout with one view per item of an items source, made from the item template (or the template its selector picks),
    /// and fills it anew whenever the source reports a change.
    /// </summary>
    internal sealed class TemplatedItems
    {
        private readonly Layout<View> _layout;
        private IEnumerable _itemsSource;
        private DataTemplate _itemTemplate;

        public TemplatedItems(Layout<View> layout)
        {
            _layout = layout;
        }

        public void Update(IEnumerable itemsSource, DataTemplate itemTemplate)
        {
            // Unsubscribing first stops a replaced collection from rebuilding this layout, and
            // releases the old collection's reference to this handler.
            if (_itemsSource is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= OnCollectionChanged;

            _itemsSource = itemsSource;
            _itemTemplate = itemTemplate;

            if (_itemsSource is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += OnCollectionChanged;

            // The rebuild also runs when the source or the template is null, which leaves the
            // layout empty.
            CreateChildren();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Change events can arrive off the main thread, and layout children must be changed on
            // it, so the rebuild is posted there.
            if (Device.IsInvokeRequired)
                Device.BeginInvokeOnMainThread(CreateChildren);
            else
                CreateChildren();
        }

        private void CreateChildren()
        {
            // Clearing comes before the null check, so a missing source or template empties the
            // layout rather than leaving stale views.
            _layout.Children.Clear();

            if (_itemsSource == null || _itemTemplate == null)
                return;

            foreach (var item in _itemsSource)
            {
                var template = _itemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, _layout) : _itemTemplate;
                // The template's content must be a View; any other content makes this cast throw
                // InvalidCastException.
                var view = (View)template.CreateContent();
                // Template bindings resolve against the item itself.
                view.BindingContext = item;
                _layout.Children.Add(view);
            }
        }
    }
}
