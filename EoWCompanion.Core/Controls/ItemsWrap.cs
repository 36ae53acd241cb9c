using System.Collections;
using Xamarin.Forms;

namespace EoWCompanion.Core.Controls
{
    /// <summary>
    /// A wrap layout that shows one view per item of its ItemsSource, made from its ItemTemplate (a selector picks one per item).
    /// </summary>
    public class ItemsWrap : WrapLayout
    {
        /// <summary>
        /// Setting either ItemsSource or ItemTemplate rebuilds through UpdateItems. The current
        /// pair is always passed, so the order in which they are set doesn't matter.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ItemsWrap),
            propertyChanged: (b, o, n) => ((ItemsWrap)b).UpdateItems());
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(ItemsWrap),
            propertyChanged: (b, o, n) => ((ItemsWrap)b).UpdateItems());

        private readonly TemplatedItems _items;

        public ItemsWrap()
        {
            // Created before any property can be set, since each set of ItemsSource or
            // ItemTemplate uses _items.
            _items = new TemplatedItems(this);
        }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }

        private void UpdateItems() => _items.Update(ItemsSource, ItemTemplate);
    }
}
