// Stand-in for Plugin.Segmented's SegmentedControl: options in a row, SelectedSegment the index of the selected one.
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace Plugin.Segmented.Control
{
	// The options are the control's Children (or made from ItemsSource, one per item's text). Each option carries a
	// TapGestureRecognizer: a tap on it selects it, as the user's tap does (SelectedSegment, two-way by default, reaches its binding).
	public class SegmentedControl : Layout<SegmentedControlOption>
	{
		public static readonly BindableProperty SelectedSegmentProperty = BindableProperty.Create(nameof(SelectedSegment), typeof(int), typeof(SegmentedControl), 0, BindingMode.TwoWay);
		public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SegmentedControl), null,
			propertyChanged: (b, o, n) => ((SegmentedControl)b).OnItemsSourceChanged());
		public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(SegmentedControl), -1d);

		public int SelectedSegment { get => (int)GetValue(SelectedSegmentProperty); set => SetValue(SelectedSegmentProperty, value); }
		public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }

		[TypeConverter(typeof(FontSizeConverter))]
		public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }

		private void OnItemsSourceChanged()
		{
			Children.Clear();
			foreach (var item in ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>())
				Children.Add(new SegmentedControlOption { Text = item?.ToString() });
		}

		protected override void OnAdded(SegmentedControlOption view)
		{
			base.OnAdded(view);
			var tap = new TapGestureRecognizer();
			tap.Tapped += (s, e) =>
			{
				if (IsEnabled && Children.Contains(view))
					SetValueFromRenderer(SelectedSegmentProperty, Children.IndexOf(view));
			};
			view.GestureRecognizers.Add(tap);
		}
	}

	public class SegmentedControlOption : View
	{
		public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SegmentedControlOption));

		public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
	}
}

namespace Plugin.Segmented.Event { internal static class NamespaceMarker { } }
