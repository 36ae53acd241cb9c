// Stand-in for Android's native views, colours and drawables as the Forms renderers touch them: nothing is drawn,
// each view keeps what was set on it (text, gravity, shadow, colour filter, drawable, divider, layer type).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Views
{
	[Flags]
	public enum GravityFlags
	{
		CenterHorizontal = 0x01,
		Start = 0x800003,
		End = 0x800005,
	}

	public enum LayerType
	{
		None = 0,
		Software = 1,
		Hardware = 2,
	}

	public class View : Java.Lang.Object
	{
		public View(Context context) => Context = context;

		public Context Context { get; }
		public int Id { get; set; }
		public Drawable Background { get; private set; }
		public LayerType LayerType { get; private set; }

		public virtual View FindViewById(int id) => id != 0 && Id == id ? this : null;

		public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

		/// <summary>
		/// The paint is ignored; only the layer type is kept, while Android uses the paint when
		/// compositing the layer.
		/// </summary>
		public void SetLayerType(LayerType layerType, Paint paint) => LayerType = layerType;
	}

	public class ViewGroup : View
	{
		private readonly List<View> _children = new List<View>();

		public ViewGroup(Context context) : base(context)
		{
		}

		public int ChildCount => _children.Count;

		public void AddView(View child) => _children.Add(child);

		public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

		public override View FindViewById(int id)
		{
			var found = base.FindViewById(id);
			for (var i = 0; found == null && i < _children.Count; i++)
				found = _children[i].FindViewById(id);
			return found;
		}
	}
}

namespace Android.Widget
{
	using Android.Views;

	public class TextView : View
	{
		public TextView(Context context) : base(context)
		{
		}

		public string Text { get; set; }
		/// <summary>
		/// Android's TextView starts at TOP and START gravity; this stub starts at Start alone,
		/// without the top bit.
		/// </summary>
		public GravityFlags Gravity { get; set; } = GravityFlags.Start;
		public float ShadowRadius { get; private set; }
		public float ShadowDx { get; private set; }
		public float ShadowDy { get; private set; }
		public int ShadowColor { get; private set; }

		public void SetShadowLayer(float radius, float dx, float dy, Color color)
		{
			ShadowRadius = radius;
			ShadowDx = dx;
			ShadowDy = dy;
			ShadowColor = color;
		}
	}

	public class ImageView : View
	{
		private ScaleType _scaleType = ScaleType.FitCenter;

		public ImageView(Context context) : base(context)
		{
		}

		public sealed class ScaleType
		{
			private readonly string _name;

			private ScaleType(string name) => _name = name;

			public static ScaleType Center { get; } = new ScaleType("CENTER");
			public static ScaleType FitCenter { get; } = new ScaleType("FIT_CENTER");

			public override string ToString() => _name;
		}

		public Drawable Drawable { get; private set; }
		public ColorFilter ColorFilter { get; private set; }

		public ScaleType GetScaleType() => _scaleType;

		public void SetScaleType(ScaleType scaleType) => _scaleType = scaleType;

		public void SetColorFilter(Color color) => ColorFilter = new PorterDuffColorFilter(color);

		public void SetImageDrawable(Drawable drawable) => Drawable = drawable;
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context)
		{
		}
	}

	public class ListView : ViewGroup
	{
		public ListView(Context context) : base(context)
		{
		}

		/// <summary>
		/// Setting Divider here leaves DividerHeight as it was, while Android's ListView sets the
		/// height from the drawable's intrinsic height, or 0 for none.
		/// </summary>
		public Drawable Divider { get; set; }
		public int DividerHeight { get; set; }
	}

	// A search field: the magnifier icon (android:id/search_mag_icon), then the query text.
	public class SearchView : LinearLayout
	{
		public SearchView(Context context) : base(context)
		{
			AddView(new ImageView(context) { Id = Android.Content.Res.Resources.IdOf("android:id/search_mag_icon") });
			// The query field is a plain TextView with no id, unlike Android's search_src_text, so
			// looking it up by that id finds nothing.
			AddView(new TextView(context));
		}
	}
}

namespace Android.Webkit
{
	public class WebView : Android.Views.ViewGroup
	{
		public WebView(Context context) : base(context)
		{
		}
	}
}

namespace Android.Graphics
{
	// An ARGB colour; as an int it is 0xAARRGGBB.
	public struct Color
	{
		private readonly int _argb;

		public Color(int argb) => _argb = argb;

		public Color(byte r, byte g, byte b, byte a) => _argb = (a << 24) | (r << 16) | (g << 8) | b;

		public static Color Transparent => new Color(0);

		public byte A => (byte)(_argb >> 24);
		public byte R => (byte)(_argb >> 16);
		public byte G => (byte)(_argb >> 8);
		public byte B => (byte)_argb;

		public int ToArgb() => _argb;

		public static implicit operator int(Color color) => color._argb;

		public override string ToString() => "#" + ((uint)_argb).ToString("X8");
	}

	public class Paint : Java.Lang.Object
	{
	}

	public class Bitmap : Java.Lang.Object
	{
	}

	public class ColorFilter : Java.Lang.Object
	{
	}

	// Multiplies each channel by MUL and adds ADD (both RGB colours).
	public class LightingColorFilter : ColorFilter
	{
		public LightingColorFilter(int mul, int add)
		{
			Mul = mul;
			Add = add;
		}

		public int Mul { get; }
		public int Add { get; }

		public override string ToString() => $"lighting mul #{(uint)Mul:X8} add #{(uint)Add:X8}";
	}

	// Paints the colour over the image (what ImageView.SetColorFilter(Color) uses).
	public class PorterDuffColorFilter : ColorFilter
	{
		public PorterDuffColorFilter(Color color) => Color = color;

		public Color Color { get; }

		public override string ToString() => "tint " + Color;
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
		public int Alpha { get; set; } = 255;
		public ColorFilter ColorFilter { get; private set; }

		// The drawable itself, now free to change without changing others loaded from the same resource.
		public virtual Drawable Mutate() => this;

		public void SetColorFilter(ColorFilter colorFilter) => ColorFilter = colorFilter;
	}

	public class ColorDrawable : Drawable
	{
		public ColorDrawable(Color color) => Color = color;

		public Color Color { get; }
	}

	// A drawable of the app's resources, by its file.
	public class BitmapDrawable : Drawable
	{
		public BitmapDrawable(string path) => Path = path;

		public string Path { get; }
	}
}
