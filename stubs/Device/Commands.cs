// What the user does on the phone's screen, run on the main thread: tap, type, toggle, answer a dialog, open the menu.
using System;
using System.Linq;
using Acr.UserDialogs;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AndroidDevice
{
	internal static class Commands
	{
		public static bool Known(string command) => new[] { "tap", "type", "toggle", "back", "answer", "menu", "push" }.Contains(command);

		public static string Execute(string command, string argument)
		{
			switch (command)
			{
				case "tap": return Tap(argument);
				case "type": return Type(argument);
				case "toggle": return Toggle(argument);
				case "answer": return Answer(argument);
				default: return Menu();
			}
		}

		// Taps the first shown element that shows TEXT (exactly, then by its name, then containing it), or else a picker's option.
		private static string Tap(string text)
		{
			var nodes = Screen.Nodes();
			var node = nodes.Where(n => Same(n.Text, text)).OrderBy(n => Reacts(n) ? 0 : 1).FirstOrDefault() ?? nodes.FirstOrDefault(n => Same(n.Element?.StyleId, text))
				?? nodes.FirstOrDefault(n => n.Text != null && n.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
			if (node == null)
			{
				var picker = nodes.Select(n => n.Element).OfType<Picker>().FirstOrDefault(p => p.Items.Any(i => Same(i, text)));
				if (picker == null)
					return $"error: nothing shown shows \"{text}\"";
				picker.SetValueFromRenderer(Picker.SelectedIndexProperty, picker.Items.ToList().FindIndex(i => Same(i, text)));
				return $"ok: picked \"{text}\"";
			}
			var element = node.Element;
			if (node.Tabs != null)
			{
				node.Tabs.CurrentPage = (Page)element;
				return $"ok: tab \"{text}\"";
			}
			switch (element)
			{
				case SwipeItem swipe:
					swipe.OnInvoked();
					return $"ok: tapped \"{swipe.Text}\"";
				case MenuItem item:
					((IMenuItemController)item).Activate();
					return $"ok: tapped \"{item.Text}\"";
				case Button button:
					button.SendClicked();
					return $"ok: tapped button \"{node.Text}\"";
				case ImageButton button:
					button.SendClicked();
					return $"ok: tapped button \"{node.Text}\"";
				case RadioButton radio:
					radio.SetValueFromRenderer(RadioButton.IsCheckedProperty, true);
					return $"ok: checked \"{node.Text}\"";
			}
			// Else the tap reaches the nearest tap gesture, cell or list item around the element.
			for (var e = element; e != null && !(e is Page); e = e.Parent)
			{
				var taps = (e as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
				if (taps?.Count > 0)
				{
					taps.ForEach(t => t.SendTapped((View)e));
					return $"ok: tapped \"{node.Text ?? text}\"";
				}
				if (e is SwipeItemView swipe)
				{
					swipe.OnInvoked();
					return $"ok: tapped \"{node.Text ?? text}\"";
				}
				if (e is Cell cell)
				{
					cell.SendTapped();
					return $"ok: tapped item \"{node.Text ?? text}\"";
				}
				if (e.Parent is CollectionView list)
				{
					list.SendItemTapped(e.BindingContext);
					return $"ok: tapped item \"{node.Text ?? text}\"";
				}
			}
			return $"ok: tapped \"{node.Text ?? text}\" (nothing reacts to it)";
		}

		// A heading and a row may show the same text: the tap goes to the one that reacts to it.
		private static bool Reacts(Node node)
		{
			for (var e = node.Element; e != null && !(e is Page); e = e.Parent)
				if (e is Button || e is ImageButton || e is MenuItem || e is Cell || (e as View)?.GestureRecognizers.Count > 0 || e.Parent is CollectionView)
					return true;
			return node.Tabs != null;
		}

		// type NAME TEXT: NAME is the entry's name (or the label beside it) or placeholder ("quoted" when it has spaces); the text is typed key by key, then confirmed.
		private static string Type(string argument)
		{
			var (name, text) = Split(argument);
			var input = Screen.Nodes().Select(n => n.Element).OfType<InputView>().FirstOrDefault(i => Same(Screen.Name(i), name) || Same(i.Placeholder, name));
			if (input == null)
				return $"error: no entry named \"{name}\" is shown";
			if (!input.IsEnabled)
				return $"error: \"{name}\" is disabled";
			input.Focus();
			// A phone's keyboard adds to the text already there; here the entry is emptied first,
			// so TEXT replaces it.
			if (!string.IsNullOrEmpty(input.Text))
				input.SendTextInput(string.Empty);
			for (var i = 1; i <= text.Length; i++)
				input.SendTextInput(text.Substring(0, i));
			if (input is Entry entry)
				entry.SendCompleted();
			else if (input is SearchBar search)
				search.OnSearchButtonPressed();
			else
				(input as Editor)?.SendCompleted();
			input.Unfocus();
			return $"ok: typed \"{text}\" into \"{name}\"";
		}

		// NAME TEXT: the first word, or the "quoted" words, and the rest.
		public static (string Name, string Text) Split(string argument)
		{
			var name = argument.StartsWith("\"") && argument.IndexOf('"', 1) > 0 ? argument.Substring(1, argument.IndexOf('"', 1) - 1) : argument.Split(' ')[0];
			return (name, argument.Substring(Math.Min(argument.Length, name.Length + (argument.StartsWith("\"") ? 2 : 0))).TrimStart());
		}

		private static string Toggle(string name)
		{
			var view = Screen.Nodes().Select(n => n.Element).OfType<View>().Where(v => v is Switch || v is CheckBox).FirstOrDefault(v => Same(Screen.Name(v), name));
			if (view == null)
				return $"error: no switch or check box \"{name}\" is shown";
			if (!view.IsEnabled)
				return $"error: \"{name}\" is disabled";
			if (view is Switch toggle)
				toggle.SetValueFromRenderer(Switch.IsToggledProperty, !toggle.IsToggled);
			else
				view.SetValueFromRenderer(CheckBox.IsCheckedProperty, !((CheckBox)view).IsChecked);
			return $"ok: toggled \"{name}\"";
		}

		// The open dialog's button or option; else the file pick waiting for a path ("cancel" or nothing cancels it).
		private static string Answer(string text)
		{
			if (UserDialogs.Answer(text))
				return $"ok: answered \"{text}\"";
			if (PhoneActions.PendingPick != null)
			{
				var path = text.Length == 0 || Same(text, "cancel") ? null : text;
				return PhoneActions.AnswerPick(path) ? $"ok: picked {path ?? "nothing"}" : $"error: no file {text}";
			}
			return $"error: no open dialog offers \"{text}\"";
		}

		private static string Menu()
		{
			var app = Application.Current;
			var flyout = app?.MainPage as FlyoutPage ?? app?.MainPage?.Descendants().OfType<FlyoutPage>().FirstOrDefault();
			if (flyout == null)
				return "error: the app has no menu";
			flyout.IsPresented = true;
			return "ok: menu";
		}

		private static bool Same(string a, string b) => a != null && string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
	}
}
