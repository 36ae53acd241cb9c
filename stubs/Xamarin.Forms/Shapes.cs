// Stands in for Xamarin.Forms: Shapes (Path with its geometry parsed from path markup) and PlatformConfiguration.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
    public enum Stretch { None, Fill, Uniform, UniformToFill }

    public interface IConfigPlatform { }

    public interface IConfigElement<out T> where T : Element
    {
        T Element { get; }
    }

    public interface IPlatformElementConfiguration<out TPlatform, out TElement> : IConfigElement<TElement>
        where TPlatform : IConfigPlatform where TElement : Element
    {
    }

    public interface IElementConfiguration<out TElement> where TElement : Element
    {
        IPlatformElementConfiguration<T, TElement> On<T>() where T : IConfigPlatform;
    }

    internal sealed class PlatformConfigurations<TElement> where TElement : Element
    {
        private sealed class Configuration<TPlatform> : IPlatformElementConfiguration<TPlatform, TElement> where TPlatform : IConfigPlatform
        {
            public Configuration(TElement element) { Element = element; }
            public TElement Element { get; }
        }

        private static readonly ConditionalWeakTable<TElement, Dictionary<Type, object>> Table = new ConditionalWeakTable<TElement, Dictionary<Type, object>>();

        public static IPlatformElementConfiguration<TPlatform, TElement> For<TPlatform>(TElement element) where TPlatform : IConfigPlatform
        {
            var map = Table.GetOrCreateValue(element);
            if (!map.TryGetValue(typeof(TPlatform), out var config))
                map[typeof(TPlatform)] = config = new Configuration<TPlatform>(element);
            return (IPlatformElementConfiguration<TPlatform, TElement>)config;
        }
    }
}

namespace Xamarin.Forms.PlatformConfiguration
{
    public sealed class iOS : IConfigPlatform { }
}

namespace Xamarin.Forms.PlatformConfiguration.AndroidSpecific
{
    public enum ToolbarPlacement { Default, Top, Bottom }
}

// iOS-only settings are kept on the element (no effect on Android, as on a real Android build).
namespace Xamarin.Forms.PlatformConfiguration.iOSSpecific
{
    using FormsCell = Xamarin.Forms.Cell;
    using FormsPage = Xamarin.Forms.Page;

    public enum UIModalPresentationStyle { FullScreen, FormSheet, Automatic, OverFullScreen, PageSheet }

    public static class Page
    {
        public static readonly BindableProperty ModalPresentationStyleProperty = BindableProperty.Create("ModalPresentationStyle", typeof(UIModalPresentationStyle), typeof(Page), UIModalPresentationStyle.FullScreen);
        public static readonly BindableProperty SafeAreaInsetsProperty = BindableProperty.Create("SafeAreaInsets", typeof(Thickness), typeof(Page), default(Thickness));
        public static readonly BindableProperty UseSafeAreaProperty = BindableProperty.Create("UseSafeArea", typeof(bool), typeof(Page), false);

        public static IPlatformElementConfiguration<iOS, FormsPage> SetModalPresentationStyle(this IPlatformElementConfiguration<iOS, FormsPage> config, UIModalPresentationStyle value)
        {
            config.Element.SetValue(ModalPresentationStyleProperty, value);
            return config;
        }

        public static UIModalPresentationStyle ModalPresentationStyle(this IPlatformElementConfiguration<iOS, FormsPage> config) =>
            (UIModalPresentationStyle)config.Element.GetValue(ModalPresentationStyleProperty);

        public static Thickness SafeAreaInsets(this IPlatformElementConfiguration<iOS, FormsPage> config) => (Thickness)config.Element.GetValue(SafeAreaInsetsProperty);

        public static IPlatformElementConfiguration<iOS, FormsPage> SetUseSafeArea(this IPlatformElementConfiguration<iOS, FormsPage> config, bool value)
        {
            config.Element.SetValue(UseSafeAreaProperty, value);
            return config;
        }
    }

    public static class Cell
    {
        public static readonly BindableProperty DefaultBackgroundColorProperty = BindableProperty.Create("DefaultBackgroundColor", typeof(Color), typeof(Cell), Color.Default);

        public static Color GetDefaultBackgroundColor(BindableObject element) => (Color)element.GetValue(DefaultBackgroundColorProperty);
        public static void SetDefaultBackgroundColor(BindableObject element, Color value) => element.SetValue(DefaultBackgroundColorProperty, value);
        public static Color DefaultBackgroundColor(this IPlatformElementConfiguration<iOS, FormsCell> config) => GetDefaultBackgroundColor(config.Element);

        public static IPlatformElementConfiguration<iOS, FormsCell> SetDefaultBackgroundColor(this IPlatformElementConfiguration<iOS, FormsCell> config, Color value)
        {
            SetDefaultBackgroundColor(config.Element, value);
            return config;
        }
    }
}

namespace Xamarin.Forms.Shapes
{
    public enum FillRule { EvenOdd, Nonzero }

    public abstract class Shape : View
    {
        public static readonly BindableProperty FillProperty = BindableProperty.Create(nameof(Fill), typeof(Brush), typeof(Shape));
        public static readonly BindableProperty StrokeProperty = BindableProperty.Create(nameof(Stroke), typeof(Brush), typeof(Shape));
        public static readonly BindableProperty StrokeThicknessProperty = BindableProperty.Create(nameof(StrokeThickness), typeof(double), typeof(Shape), 1d);
        public static readonly BindableProperty AspectProperty = BindableProperty.Create(nameof(Aspect), typeof(Stretch), typeof(Shape), Stretch.None);

        public Brush Fill { get => (Brush)GetValue(FillProperty); set => SetValue(FillProperty, value); }
        public Brush Stroke { get => (Brush)GetValue(StrokeProperty); set => SetValue(StrokeProperty, value); }
        public double StrokeThickness { get => (double)GetValue(StrokeThicknessProperty); set => SetValue(StrokeThicknessProperty, value); }
        public Stretch Aspect { get => (Stretch)GetValue(AspectProperty); set => SetValue(AspectProperty, value); }
    }

    public sealed class Path : Shape
    {
        public static readonly BindableProperty DataProperty = BindableProperty.Create(nameof(Data), typeof(Geometry), typeof(Path));
        public Path() { }
        public Path(Geometry data) { Data = data; }
        [TypeConverter(typeof(PathGeometryConverter))]
        public Geometry Data { get => (Geometry)GetValue(DataProperty); set => SetValue(DataProperty, value); }
    }

    public abstract class Geometry : BindableObject { }

    public abstract class PathSegment : BindableObject { }

    public class LineSegment : PathSegment
    {
        public LineSegment() { }
        public LineSegment(Point point) { Point = point; }
        public Point Point { get; set; }
    }

    public class BezierSegment : PathSegment
    {
        public BezierSegment() { }
        public BezierSegment(Point point1, Point point2, Point point3) { Point1 = point1; Point2 = point2; Point3 = point3; }
        public Point Point1 { get; set; }
        public Point Point2 { get; set; }
        public Point Point3 { get; set; }
    }

    public class QuadraticBezierSegment : PathSegment
    {
        public QuadraticBezierSegment() { }
        public QuadraticBezierSegment(Point point1, Point point2) { Point1 = point1; Point2 = point2; }
        public Point Point1 { get; set; }
        public Point Point2 { get; set; }
    }

    public sealed class PathSegmentCollection : ObservableCollection<PathSegment> { }
    public sealed class PathFigureCollection : ObservableCollection<PathFigure> { }

    public sealed class PathFigure : BindableObject
    {
        public Point StartPoint { get; set; }
        public bool IsClosed { get; set; }
        public bool IsFilled { get; set; } = true;
        public PathSegmentCollection Segments { get; } = new PathSegmentCollection();
    }

    public sealed class PathGeometry : Geometry
    {
        public PathFigureCollection Figures { get; set; } = new PathFigureCollection();
        public FillRule FillRule { get; set; }
    }

    // Path markup: F0/F1, M/L/H/V/C/Q/Z (absolute upper case, relative lower case); a command letter may be left out to repeat.
    public class PathGeometryConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            var geometry = new PathGeometry();
            var tokens = Tokenize(value ?? "");
            var i = 0;
            var command = 'M';
            var current = new Point();
            PathFigure figure = null;
            double Next() => double.Parse(tokens[i++], CultureInfo.InvariantCulture);
            Point NextPoint(bool relative)
            {
                var x = Next();
                var y = Next();
                return relative ? new Point(current.X + x, current.Y + y) : new Point(x, y);
            }
            while (i < tokens.Count)
            {
                if (char.IsLetter(tokens[i][0]))
                    command = tokens[i++][0];
                var relative = char.IsLower(command);
                switch (char.ToUpperInvariant(command))
                {
                    case 'F':
                        geometry.FillRule = Next() == 1 ? FillRule.Nonzero : FillRule.EvenOdd;
                        break;
                    case 'M':
                        current = NextPoint(relative);
                        figure = new PathFigure { StartPoint = current };
                        geometry.Figures.Add(figure);
                        command = relative ? 'l' : 'L';
                        break;
                    case 'L':
                        current = NextPoint(relative);
                        figure?.Segments.Add(new LineSegment(current));
                        break;
                    case 'H':
                        current = new Point(relative ? current.X + Next() : Next(), current.Y);
                        figure?.Segments.Add(new LineSegment(current));
                        break;
                    case 'V':
                        current = new Point(current.X, relative ? current.Y + Next() : Next());
                        figure?.Segments.Add(new LineSegment(current));
                        break;
                    case 'C':
                        var c1 = NextPoint(relative);
                        var c2 = NextPoint(relative);
                        current = NextPoint(relative);
                        figure?.Segments.Add(new BezierSegment(c1, c2, current));
                        break;
                    case 'Q':
                        var q1 = NextPoint(relative);
                        current = NextPoint(relative);
                        figure?.Segments.Add(new QuadraticBezierSegment(q1, current));
                        break;
                    case 'Z':
                        if (figure != null)
                        {
                            figure.IsClosed = true;
                            current = figure.StartPoint;
                        }
                        break;
                    // Arc (A) and smooth curve (S, T) commands end up here and throw in this stub.
                    // The Xamarin.Forms path markup parser accepts them.
                    default:
                        throw new FormatException($"Unsupported path command '{command}' in \"{value}\"");
                }
            }
            return geometry;
        }

        private static List<string> Tokenize(string value)
        {
            var tokens = new List<string>();
            var number = "";
            void Flush()
            {
                if (number.Length > 0)
                    tokens.Add(number);
                number = "";
            }
            foreach (var c in value)
            {
                if (char.IsLetter(c) && c != 'e' && c != 'E')
                {
                    Flush();
                    tokens.Add(c.ToString());
                }
                else if (c == ',' || char.IsWhiteSpace(c))
                    Flush();
                else if (c == '-' && number.Length > 0 && !number.EndsWith("e") && !number.EndsWith("E"))
                {
                    Flush();
                    number = "-";
                }
                else
                    number += c;
            }
            Flush();
            return tokens;
        }
    }
}
