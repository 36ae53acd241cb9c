// What the phone shows: the page on top (the open menu, the navigation stack's top, a tabbed page's current tab, a modal page),
// walked element by element in the order the user reads it, each visible element as one plain line; then the open dialogs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using Acr.UserDialogs;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AndroidDevice
{
	// One shown element: the line it prints (none for a part of an item, which prints within the item's line), the text it
	// shows or its name, for finding it. A tab is the tabbed page's child page with Tabs set.
	internal sealed class Node
	{
		public Element Element;
		public string Line;
		public string Text;
		public int Depth;
		public TabbedPage Tabs;
	}

	internal static class Screen
	{
		public static string Describe()
		{
			var lines = Nodes().Where(n => n.Line != null).Select(n => new string(' ', 2 * n.Depth) + Regex.Replace(n.Line.Trim(), "\\s*\n\\s*", " ")).ToList();
			foreach (var dialog in UserDialogs.OpenDialogs)
				lines.Add($"dialog {dialog.Kind}: {Join(" | ", dialog.Title, dialog.Message, dialog.Percent == null ? null : dialog.Percent + "%")}"
					+ (dialog.Choices.Count > 0 ? " [" + string.Join(" | ", dialog.Choices) + "]" : string.Empty));
			if (PhoneActions.PendingPick != null)
				lines.Add("pick a file: " + PhoneActions.PendingPick);
			return string.Join("\n", lines);
		}

		// The shown elements, in reading order.
		public static List<Node> Nodes()
		{
			var nodes = new List<Node>();
			var app = Application.Current;
			var top = app?.ModalStack.LastOrDefault() ?? app?.MainPage;
			if (top == null)
				nodes.Add(new Node { Line = "(nothing shown yet)" });
			else
				Walk(top, 0, nodes);
			return nodes;
		}

		private static void Walk(Element element, int depth, List<Node> nodes)
		{
			if (element == null || element is VisualElement visual && !visual.IsVisible)
				return;
			switch (element)
			{
				case FlyoutPage flyout:
					if (flyout.IsPresented)
						nodes.Add(new Node { Element = flyout, Line = "menu: open", Depth = depth });
					Walk(flyout.IsPresented ? flyout.Flyout : flyout.Detail, depth, nodes);
					return;
				case NavigationPage navigation:
					Walk(navigation.CurrentPage, depth, nodes);
					return;
				case Page page:
					nodes.Add(new Node { Element = page, Line = $"page: {page.Title} ({page.GetType().Name})", Depth = depth });
					foreach (var item in page.ToolbarItems)
						nodes.Add(new Node { Element = item, Line = "toolbar: " + item.Text, Text = item.Text, Depth = depth });
					if (page is TabbedPage tabbed)
					{
						nodes.Add(new Node { Element = tabbed, Line = "tabs: " + string.Join(" | ", tabbed.Children.Select(c => c == tabbed.CurrentPage ? $"[{c.Title}]" : c.Title)), Depth = depth });
						nodes.AddRange(tabbed.Children.Select(c => new Node { Element = c, Text = c.Title, Tabs = tabbed, Depth = depth }));
						Walk(NavigationPage.GetTitleView(tabbed), depth, nodes);
						Walk(tabbed.CurrentPage, depth, nodes);
						return;
					}
					break;
				case ViewCell cell:
					Walk(cell.View, depth, nodes);
					return;
				case TableView table:
					foreach (var section in table.Root)
					{
						if (!string.IsNullOrEmpty(section.Title))
							nodes.Add(new Node { Element = table, Line = "section: " + section.Title, Depth = depth });
						foreach (var cell in section)
							Item(cell, depth, nodes);
					}
					return;
				case Layout segments when Property(segments, "SelectedSegment") is int selected:
					var options = new List<Node>();
					foreach (var option in segments.LogicalChildren)
						Walk(option, depth, options);
					nodes.Add(new Node { Element = segments, Line = "segments: " + string.Join(" | ", options.Select((o, i) => i == selected ? $"[{o.Text}]" : o.Text)), Depth = depth });
					options.ForEach(o => o.Line = null);
					nodes.AddRange(options);
					return;
				default:
					var line = LineOf(element, out var text);
					if (line != null || text != null)
						nodes.Add(new Node { Element = element, Line = line, Text = text, Depth = depth });
					break;
			}
			foreach (var child in element.LogicalChildren.ToList())
			{
				if (element is ListView || element is CollectionView)
					Item(child, depth, nodes);
				else
					Walk(child, depth, nodes);
			}
		}

		// An item of a list: one line "item: " with what its parts show, joined by " | "; its parts stay findable.
		private static void Item(Element item, int depth, List<Node> nodes)
		{
			var parts = new List<Node>();
			Walk(item, depth + 1, parts);
			var shown = parts.Where(p => p.Line != null).Select(p => p.Line.StartsWith("text: ") || p.Line.StartsWith("item: ") ? p.Line.Substring(p.Line.IndexOf(' ') + 1) : "[" + p.Line + "]").ToList();
			if (shown.Count > 0)
				nodes.Add(new Node { Element = item, Line = "item: " + string.Join(" | ", shown), Depth = depth });
			foreach (var part in parts)
				part.Line = null;
			nodes.AddRange(parts);
		}

		// The line of an element and the text it shows (null when it shows nothing).
		private static string LineOf(Element element, out string text)
		{
			text = null;
			switch (element)
			{
				case Label label:
					text = label.TextType == TextType.Html ? PlainText(label.Text) : label.Text;
					return string.IsNullOrEmpty(text) ? null : "text: " + text;
				case Button button:
					text = string.IsNullOrEmpty(button.Text) ? Source(button.ImageSource) : button.Text;
					return "button: " + text + Disabled(button);
				case ImageButton button:
					return "button: " + (text = Source(button.Source)) + Disabled(button);
				case Image image:
					return string.IsNullOrEmpty(text = Source(image.Source)) ? null : "image: " + (text = OwnName(image) ?? text);
				case InputView input:
					var kind = input is SearchBar ? "search" : input is Editor ? "editor" : "entry";
					text = input.Placeholder;
					return $"{Named(kind, Name(input))}: \"{input.Text}\"" + (string.IsNullOrEmpty(input.Placeholder) ? string.Empty : $" ({input.Placeholder})") + Disabled(input);
				case Switch toggle:
					return $"{Named("switch", Name(toggle))}: " + (toggle.IsToggled ? "on" : "off") + Disabled(toggle);
				case CheckBox check:
					return $"{Named("checkbox", Name(check))}: " + (check.IsChecked ? "checked" : "unchecked") + Disabled(check);
				case RadioButton radio:
					text = radio.Content?.ToString();
					return $"radio {text}: " + (radio.IsChecked ? "checked" : "unchecked");
				case Picker picker:
					return $"{Named("picker", Name(picker) ?? picker.Title)}: \"{(picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : picker.SelectedItem)}\" [{string.Join(" | ", picker.Items)}]";
				case Slider slider:
					return $"{Named("slider", Name(slider))}: {slider.Value}";
				case ActivityIndicator indicator:
					return indicator.IsRunning ? "busy" : null;
				case WebView web:
					return "web: " + (web.Source is HtmlWebViewSource html ? PlainText(html.Html) : (web.Source as UrlWebViewSource)?.Url);
				case TextCell cell:
					return "item: " + (text = Join(" | ", cell.Text, cell.Detail));
				case MenuItem item:
					return "swipe: " + (text = item.Text);
			}
			// A map (Mapsui's control): its ground, viewport and zoom, then each feature it shows (a tap on either taps the map there).
			if (Property(element, "Viewport") != null)
				return "map: " + (text = element.ToString());
			if (Property(element, "Feature") is object feature)
				return "feature: " + (text = feature.ToString());
			// The app's own controls: a text or an image source of their own.
			if (element.GetType().Assembly == typeof(Element).Assembly)
				return null;
			if (Property(element, "Text") is string own && own.Length > 0)
				return "text: " + (text = own);
			if (Property(element, "Source") is object source && (text = source as string ?? Source(source as ImageSource)) != null)
				return "image: " + text;
			return null;
		}

		private static object Property(object target, string name) =>
			target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance, null, null, Type.EmptyTypes, null)?.GetValue(target);

		// The x:Name of an element; for a switch, check box or entry without one (and without a placeholder), the text of the label beside it.
		public static string Name(View view)
		{
			if (!string.IsNullOrEmpty(view.StyleId) || !(view is Switch || view is CheckBox || view is InputView input && string.IsNullOrEmpty(input.Placeholder)))
				return view.StyleId;
			for (var e = (Element)view; e.Parent != null && !(e is Page); e = e.Parent)
			{
				var siblings = e.Parent.LogicalChildren.ToList();
				var index = siblings.IndexOf(e);
				var beside = siblings.Take(index).Reverse().Concat(siblings.Skip(index + 1)).Select(s => s as Label ?? s.LogicalChildren.OfType<Label>().FirstOrDefault())
					.FirstOrDefault(l => !string.IsNullOrEmpty(l?.Text));
				if (beside != null)
					return beside.Text;
			}
			return null;
		}

		private static string Source(ImageSource source) =>
			source is FileImageSource file ? file.File : source is UriImageSource uri ? uri.Uri?.ToString() : source is FontImageSource font ? font.Glyph : source == null ? null : "(image)";

		// An image the app's own control loads from a stream (a database or resource image) is named by the control's own text (e.g. its image name).
		private static string OwnName(Image image) =>
			image.Source is StreamImageSource && image.GetType().Assembly != typeof(Element).Assembly
				? image.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(p => p.PropertyType == typeof(string))
					.Select(p => p.GetValue(image) as string).FirstOrDefault(n => !string.IsNullOrEmpty(n))
				: null;

		private static string Named(string kind, string name) => string.IsNullOrEmpty(name) ? kind : kind + " " + name;

		private static string Disabled(VisualElement element) => element.IsEnabled ? string.Empty : " (disabled)";

		private static string Join(string separator, params string[] parts) => string.Join(separator, parts.Where(p => !string.IsNullOrEmpty(p)));

		private static string PlainText(string html)
		{
			var text = Regex.Replace(html ?? string.Empty, "<(script|style|head)[^>]*>.*?</\\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			return Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]+>", " ")), "\\s+", " ").Trim();
		}
	}
}
