// Stand-in for FFImageLoading.Forms' CachedImage and FFImageLoading.Transformations: an image view with its source and transformations; nothing is loaded or drawn.
using System.Collections.Generic;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Work
{
	// A change made to the loaded image before it is shown.
	public interface ITransformation
	{
	}
}

namespace FFImageLoading.Forms
{
	public class CachedImage : View
	{
		public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(CachedImage));
		public static readonly BindableProperty AspectProperty = BindableProperty.Create(nameof(Aspect), typeof(Aspect), typeof(CachedImage), Aspect.AspectFit);
		public static readonly BindableProperty DownsampleToViewSizeProperty = BindableProperty.Create(nameof(DownsampleToViewSize), typeof(bool), typeof(CachedImage), false);
		public static readonly BindableProperty TransformationsProperty = BindableProperty.Create(nameof(Transformations), typeof(List<ITransformation>), typeof(CachedImage), null,
			defaultValueCreator: b => new List<ITransformation>());

		[TypeConverter(typeof(ImageSourceConverter))]
		public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
		public Aspect Aspect { get => (Aspect)GetValue(AspectProperty); set => SetValue(AspectProperty, value); }
		public bool DownsampleToViewSize { get => (bool)GetValue(DownsampleToViewSizeProperty); set => SetValue(DownsampleToViewSizeProperty, value); }
		public List<ITransformation> Transformations { get => (List<ITransformation>)GetValue(TransformationsProperty); set => SetValue(TransformationsProperty, value); }
	}

	// Text to an image source: an absolute http(s) address is a UriImageSource, anything else a file.
	public class ImageSourceConverter : Xamarin.Forms.ImageSourceConverter
	{
	}
}

namespace FFImageLoading.Transformations
{
	public class CircleTransformation : ITransformation
	{
	}

	public enum CornerTransformType
	{
		AllRounded
	}

	public class CornersTransformation : ITransformation
	{
		public double TopLeftCornerSize { get; set; }
		public double TopRightCornerSize { get; set; }
		public double BottomLeftCornerSize { get; set; }
		public double BottomRightCornerSize { get; set; }
		public CornerTransformType CornersTransformType { get; set; }
	}
}
