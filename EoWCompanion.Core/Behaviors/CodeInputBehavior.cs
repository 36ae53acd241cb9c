/*
 * Attached to an Entry, the behavior rewrites each text change in place. Assigning the rewritten
 * text raises TextChanged again, so the handler runs on its own output until a pass leaves the
 * text as it was.
 */
using Xamarin.Forms;

namespace EoWCompanion.Core.Behaviors
{
    /// <summary>
    /// Keeps the text of an entry a code: the typed text is transformed by TextTransform, then whatever matches Regex is removed.
    /// </summary>
    public class CodeInputBehavior : Behavior<Entry>
    {
        public string Regex { get; set; }
        public TextTransform TextTransform { get; set; }

        protected override void OnAttachedTo(Entry entry)
        {
            base.OnAttachedTo(entry);
            entry.TextChanged += OnTextChanged;
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= OnTextChanged;
            base.OnDetachingFrom(entry);
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var text = e.NewTextValue;
            // Null and empty text return before any change, so clearing the entry is never
            // rewritten.
            if (string.IsNullOrEmpty(text))
                return;

            if (TextTransform == TextTransform.Uppercase)
                text = text.ToUpperInvariant();
            else if (TextTransform == TextTransform.Lowercase)
                text = text.ToLowerInvariant();

            if (!string.IsNullOrEmpty(Regex))
                text = System.Text.RegularExpressions.Regex.Replace(text, Regex, string.Empty);

            // Only a changed text is assigned, and this is what ends the re-entry. For example,
            // with Uppercase and Regex "[^A-Z0-9]", "ab-1" becomes "AB1" and is set, and the next
            // pass leaves "AB1" unchanged.
            if (text != e.NewTextValue)
                ((Entry)sender).Text = text;
        }
    }
}
