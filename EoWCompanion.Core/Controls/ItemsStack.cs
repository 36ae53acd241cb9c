/*
 * Lets a StackLayout show a bound collection. A change of either property passes the current
 * ItemsSource and ItemTemplate together to one TemplatedItems helper, which is created with this
 * layout.
 */
using System.Collections;
using Xamarin.Forms;

namespace EoWCompanion.Core.Controls
{
    /// <summary>
    /// A stack layout that shows one view per item of its ItemsSource, made from its ItemTemplate.
    /// </summary>
    public class ItemsStack : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ItemsStack),
            propertyChanged: (b, o, n) => ((ItemsStack)b).UpdateItems());
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(ItemsStack),
            propertyChanged: (b, o, n) => ((ItemsStack)b).UpdateItems());

        private readonly TemplatedItems _items;

        public ItemsStack()
        {
            // The helper is created in the constructor, before any property callback can call
            // UpdateItems. Callbacks fire only on change, so a layout with neither property set
            // never calls it.
            _items = new TemplatedItems(this);
        }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }

        private void UpdateItems() => _items.Update(ItemsSource, ItemTemplate);
    }
}
