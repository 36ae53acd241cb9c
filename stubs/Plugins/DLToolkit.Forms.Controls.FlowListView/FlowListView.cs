// Stand-in for DLToolkit.Forms.Controls' FlowListView: a ListView whose FlowItemsSource is laid out in rows of columns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace DLToolkit.Forms.Controls
{
	public enum FlowColumnExpand
	{
		None
	}

	// Each row is a ViewCell with a Grid of columns; a column is made from FlowColumnTemplate (a DataTemplate or DataTemplateSelector)
	// with its item as BindingContext. The number of columns: the width divided by FlowColumnMinWidth when both are known, else FlowColumnCount.
	// Grouped (IsGroupingEnabled), each group of FlowItemsSource has its header from GroupHeaderTemplate (BindingContext: a group of rows whose Key is the source's group) and its own rows.
	// The rows follow INotifyCollectionChanged of the source and of its groups. Each column sits in a ContentView whose TapGestureRecognizer
	// is the tap on the item (FlowItemTappedCommand with the item).
	public class FlowListView : ListView
	{
		public static readonly BindableProperty FlowItemsSourceProperty = BindableProperty.Create(nameof(FlowItemsSource), typeof(IEnumerable), typeof(FlowListView), null,
			propertyChanged: (b, o, n) => ((FlowListView)b).Rebuild());
		public static readonly BindableProperty FlowColumnTemplateProperty = BindableProperty.Create(nameof(FlowColumnTemplate), typeof(DataTemplate), typeof(FlowListView), null,
			propertyChanged: (b, o, n) => ((FlowListView)b).Rebuild(true));
		public static readonly BindableProperty FlowColumnCountProperty = BindableProperty.Create(nameof(FlowColumnCount), typeof(int), typeof(FlowListView), 1,
			propertyChanged: (b, o, n) => ((FlowListView)b).Rebuild());
		public static readonly BindableProperty FlowColumnMinWidthProperty = BindableProperty.Create(nameof(FlowColumnMinWidth), typeof(double), typeof(FlowListView), 0d,
			propertyChanged: (b, o, n) => ((FlowListView)b).Rebuild());
		public static readonly BindableProperty FlowColumnExpandProperty = BindableProperty.Create(nameof(FlowColumnExpand), typeof(FlowColumnExpand), typeof(FlowListView), FlowColumnExpand.None);
		public static readonly BindableProperty FlowItemTappedCommandProperty = BindableProperty.Create(nameof(FlowItemTappedCommand), typeof(ICommand), typeof(FlowListView));

		private readonly List<INotifyCollectionChanged> _watched = new List<INotifyCollectionChanged>();
		private Dictionary<object, FlowGroup> _groups = new Dictionary<object, FlowGroup>(ReferenceEqualityComparer.Instance);
		private List<FlowRow> _rows = new List<FlowRow>();
		private int _columns;

		public FlowListView()
		{
			SelectionMode = ListViewSelectionMode.None;
		}

		// The platform part of the real library registers its renderer here; nothing to do without one.
		public static void Init()
		{
		}

		public IEnumerable FlowItemsSource { get => (IEnumerable)GetValue(FlowItemsSourceProperty); set => SetValue(FlowItemsSourceProperty, value); }
		public DataTemplate FlowColumnTemplate { get => (DataTemplate)GetValue(FlowColumnTemplateProperty); set => SetValue(FlowColumnTemplateProperty, value); }
		public int FlowColumnCount { get => (int)GetValue(FlowColumnCountProperty); set => SetValue(FlowColumnCountProperty, value); }
		public double FlowColumnMinWidth { get => (double)GetValue(FlowColumnMinWidthProperty); set => SetValue(FlowColumnMinWidthProperty, value); }
		public FlowColumnExpand FlowColumnExpand { get => (FlowColumnExpand)GetValue(FlowColumnExpandProperty); set => SetValue(FlowColumnExpandProperty, value); }
		public ICommand FlowItemTappedCommand { get => (ICommand)GetValue(FlowItemTappedCommandProperty); set => SetValue(FlowItemTappedCommandProperty, value); }

		private int ColumnCount => FlowColumnMinWidth > 0 && Width > 0 ? Math.Max(1, (int)(Width / FlowColumnMinWidth)) : Math.Max(1, FlowColumnCount);

		// Scrolls to the row that holds ITEM.
		public void FlowScrollTo(object item, ScrollToPosition position, bool animated)
		{
			var row = _rows.FirstOrDefault(r => r.Items.Contains(item));
			if (row != null)
				ScrollTo(row, position, animated);
		}

		// The rows of the items; a row whose items are unchanged is kept, so that its cell is too.
		private void Rebuild(bool recreate = false)
		{
			foreach (var watched in _watched)
				watched.CollectionChanged -= OnCollectionChanged;
			_watched.Clear();
			recreate |= _columns != ColumnCount;
			_columns = ColumnCount;
			var old = recreate ? new Dictionary<object, FlowRow>() : _rows.GroupBy(r => r.Items[0], ReferenceEqualityComparer.Instance).ToDictionary(g => g.Key, g => g.First(), ReferenceEqualityComparer.Instance);
			_rows = new List<FlowRow>();
			List<FlowRow> RowsOf(IEnumerable items)
			{
				Watch(items);
				var rows = (items?.Cast<object>() ?? Enumerable.Empty<object>()).Chunk(_columns)
					.Select(chunk => old.TryGetValue(chunk[0], out var row) && row.Items.SequenceEqual(chunk, ReferenceEqualityComparer.Instance) ? row : new FlowRow(chunk))
					.ToList();
				_rows.AddRange(rows);
				return rows;
			}
			var source = FlowItemsSource;
			if (!IsGroupingEnabled || source == null)
			{
				ItemsSource = source == null ? null : RowsOf(source);
				return;
			}
			Watch(source);
			var groups = source.Cast<object>().Select(g => _groups.TryGetValue(g, out var group) && !recreate ? group : new FlowGroup(g)).ToList();
			foreach (var group in groups)
				group.Rows = RowsOf(group.Source as IEnumerable);
			_groups = groups.ToDictionary(g => g.Source, ReferenceEqualityComparer.Instance);
			ItemsSource = groups;
		}

		private void Watch(object collection)
		{
			if (collection is INotifyCollectionChanged changing)
			{
				changing.CollectionChanged += OnCollectionChanged;
				_watched.Add(changing);
			}
		}

		private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (Device.IsInvokeRequired)
				Device.BeginInvokeOnMainThread(() => Rebuild());
			else
				Rebuild();
		}

		protected override void OnPropertyChanged(string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);
			if (propertyName == IsGroupingEnabledProperty.PropertyName)
				Rebuild(true);
		}

		protected override void OnSizeAllocated(double width, double height)
		{
			base.OnSizeAllocated(width, height);
			if (ColumnCount != _columns)
				Rebuild();
		}

		// The cell of a row (the ListView has no ItemTemplate: it asks for a default cell).
		protected override Cell CreateDefault(object item)
		{
			if (!(item is FlowRow row))
				return base.CreateDefault(item);
			var grid = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
			for (var column = 0; column < _columns; column++)
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			for (var column = 0; column < row.Items.Length; column++)
			{
				var columnItem = row.Items[column];
				var tap = new TapGestureRecognizer();
				tap.Tapped += (s, e) =>
				{
					if (FlowItemTappedCommand?.CanExecute(columnItem) == true)
						FlowItemTappedCommand.Execute(columnItem);
				};
				var columnView = new ContentView { Content = CreateColumn(columnItem), BindingContext = columnItem, GestureRecognizers = { tap } };
				Grid.SetColumn(columnView, column);
				grid.Children.Add(columnView);
			}
			return new ViewCell { View = grid };
		}

		private View CreateColumn(object item)
		{
			var template = FlowColumnTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : FlowColumnTemplate;
			var content = template?.CreateContent();
			if (content is ViewCell cell)
			{
				var view = cell.View;
				cell.View = null;
				return view;
			}
			return content as View ?? new Label { Text = item?.ToString() };
		}

		private sealed class FlowRow
		{
			public FlowRow(object[] items) => Items = items;

			public object[] Items { get; }
		}

		// The rows of one group of the source; the ListView shows it as a group.
		private sealed class FlowGroup : IEnumerable
		{
			public FlowGroup(object source) => Source = source;

			public object Source { get; }
			public object Key => Source;
			public List<FlowRow> Rows { get; set; } = new List<FlowRow>();

			public IEnumerator GetEnumerator() => Rows.GetEnumerator();

			public override string ToString() => Source?.ToString();
		}
	}
}
