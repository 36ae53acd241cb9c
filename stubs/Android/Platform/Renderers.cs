// Stand-in for Xamarin.Forms.Platform.Android's renderers, effects and image handlers: a renderer gets its element (OnElementChanged),
// follows its property changes (OnElementPropertyChanged) and keeps a native view (Control) that takes what is set on it; nothing is drawn.
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AColor = Android.Graphics.Color;
using AView = Android.Views.View;

namespace Xamarin.Forms.Platform.Android
{
	public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
	{
		public ElementChangedEventArgs(TElement oldElement, TElement newElement)
		{
			OldElement = oldElement;
			NewElement = newElement;
		}

		public TElement OldElement { get; }
		public TElement NewElement { get; }
	}

	public interface IVisualElementRenderer
	{
		VisualElement Element { get; }
		AView View { get; }
		void SetElement(VisualElement element);
	}

	public abstract class VisualElementRenderer<TElement> : ViewGroup, IVisualElementRenderer where TElement : VisualElement
	{
		protected VisualElementRenderer(Context context) : base(context)
		{
		}

		public TElement Element { get; private set; }
		VisualElement IVisualElementRenderer.Element => Element;
		AView IVisualElementRenderer.View => this;

		public void SetElement(VisualElement element)
		{
			var old = Element;
			if (old != null)
				old.PropertyChanged -= OnElementPropertyChanged;
			Element = (TElement)element;
			if (Element != null)
				Element.PropertyChanged += OnElementPropertyChanged;
			OnElementChanged(new ElementChangedEventArgs<TElement>(old, Element));
		}

		protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
		{
		}

		protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}
	}

	public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
	{
		protected ViewRenderer(Context context) : base(context)
		{
		}

		public TNativeView Control { get; private set; }

		// Whether the control is wrapped in a container; nothing is laid out here, so it changes nothing.
		protected bool AutoPackage { get; set; } = true;

		protected void SetNativeControl(TNativeView control)
		{
			Control = control;
			AddView(control);
		}
	}

	// The stock renderers: each makes its native control for a new element and shows the element's text on it.
	public class LabelRenderer : ViewRenderer<Label, TextView>
	{
		public LabelRenderer(Context context) : base(context)
		{
		}

		/// <summary>
		/// Only the text set when the element arrives is shown, and later changes to it are not
		/// followed, since OnElementPropertyChanged is not overridden; in Xamarin.Forms the label
		/// renderer updates its text view when the label's text changes.
		/// </summary>
		protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
		{
			base.OnElementChanged(e);
			if (e.NewElement != null && Control == null)
				SetNativeControl(new TextView(Context));
			if (Control != null)
				Control.Text = e.NewElement?.Text;
		}
	}

	// A view without a renderer of its own: a plain native view.
	internal sealed class DefaultRenderer : ViewRenderer<View, AView>
	{
		public DefaultRenderer(Context context) : base(context)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<View> e)
		{
			base.OnElementChanged(e);
			if (e.NewElement != null && Control == null)
				SetNativeControl(new AView(Context));
		}
	}

	public class PickerRenderer : ViewRenderer<Picker, TextView>
	{
		public PickerRenderer(Context context) : base(context)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
		{
			base.OnElementChanged(e);
			if (e.NewElement != null && Control == null)
				SetNativeControl(new TextView(Context));
			if (Control != null)
				Control.Text = e.NewElement?.SelectedItem?.ToString() ?? e.NewElement?.Title;
		}
	}

	public class SearchBarRenderer : ViewRenderer<SearchBar, SearchView>
	{
		public SearchBarRenderer(Context context) : base(context)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<SearchBar> e)
		{
			base.OnElementChanged(e);
			if (e.NewElement != null && Control == null)
				SetNativeControl(new SearchView(Context));
		}
	}

	public class TableViewRenderer : ViewRenderer<TableView, global::Android.Widget.ListView>
	{
		public TableViewRenderer(Context context) : base(context)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<TableView> e)
		{
			base.OnElementChanged(e);
			if (e.NewElement != null && Control == null)
				SetNativeControl(new global::Android.Widget.ListView(Context));
		}
	}

	public class WebViewRenderer : ViewRenderer<WebView, global::Android.Webkit.WebView>
	{
		public WebViewRenderer(Context context) : base(context)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
		{
			base.OnElementChanged(e);
			if (e.NewElement != null && Control == null)
				SetNativeControl(new global::Android.Webkit.WebView(Context));
		}
	}

	// The image button's renderer is itself the native image button.
	public class ImageButtonRenderer : ImageView, IVisualElementRenderer
	{
		public ImageButtonRenderer(Context context) : base(context)
		{
		}

		public ImageButton Element { get; private set; }
		VisualElement IVisualElementRenderer.Element => Element;
		AView IVisualElementRenderer.View => this;

		public void SetElement(VisualElement element)
		{
			var old = Element;
			if (old != null)
				old.PropertyChanged -= OnElementPropertyChanged;
			Element = (ImageButton)element;
			if (Element != null)
				Element.PropertyChanged += OnElementPropertyChanged;
			OnElementChanged(new ElementChangedEventArgs<ImageButton>(old, Element));
		}

		protected virtual void OnElementChanged(ElementChangedEventArgs<ImageButton> e)
		{
		}

		protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}
	}

	// Cell renderers make the native row of a cell.
	public class CellRenderer
	{
		public AView GetCell(Cell item, AView convertView, ViewGroup parent, Context context) => GetCellCore(item, convertView, parent, context);

		protected virtual AView GetCellCore(Cell item, AView convertView, ViewGroup parent, Context context) => new LinearLayout(context);
	}

	// An image cell's row: the image, then the text.
	public class ImageCellRenderer : CellRenderer
	{
		/// <summary>
		/// The image view stays empty and no detail text is added; in Xamarin.Forms an image cell's
		/// row shows the cell's image source and its detail text as well as its text.
		/// </summary>
		protected override AView GetCellCore(Cell item, AView convertView, ViewGroup parent, Context context)
		{
			var row = new LinearLayout(context);
			row.AddView(new ImageView(context));
			row.AddView(new TextView(context) { Text = (item as TextCell)?.Text });
			return row;
		}
	}

	// An effect of the platform: attached to an element's native view (Control) once the element is shown.
	public abstract class PlatformEffect : Effect
	{
		public AView Control { get; internal set; }
		/// <summary>
		/// The frame that attaches effects sets only Control, so this stays null here; in
		/// Xamarin.Forms an attached platform effect's Container is the renderer's view.
		/// </summary>
		public ViewGroup Container { get; internal set; }
	}

	public interface IImageSourceHandler
	{
		Task<Bitmap> LoadImageAsync(ImageSource imagesource, Context context, CancellationToken cancelationToken = default(CancellationToken));
	}

	public static class ColorExtensions
	{
		public static AColor ToAndroid(this Color self) =>
			new AColor(Channel(self.R), Channel(self.G), Channel(self.B), Channel(self.A));

		private static byte Channel(double value) => (byte)Math.Round(255 * Math.Max(0, value));
	}

	// The app's drawables: the head's Resources/drawable files beside its assemblies, found by name (with or without extension).
	public static class ResourceManager
	{
		/// <summary>
		/// The context is not used: drawables are read from files beside this assembly, matched
		/// without case on the name without extension, and null comes back when none matches; in
		/// Xamarin.Forms the name is looked up among the app's compiled drawable resources.
		/// </summary>
		public static Drawable GetDrawable(this Context context, string name)
		{
			var folder = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(ResourceManager).Assembly.Location), "Resources", "drawable");
			var wanted = System.IO.Path.GetFileNameWithoutExtension(name ?? string.Empty);
			var file = Directory.Exists(folder) && wanted.Length > 0
				? Directory.EnumerateFiles(folder).FirstOrDefault(f => string.Equals(System.IO.Path.GetFileNameWithoutExtension(f), wanted, StringComparison.OrdinalIgnoreCase))
				: null;
			return file == null ? null : new BitmapDrawable(file);
		}
	}
}
