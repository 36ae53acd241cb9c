/*
 * Builds a two-column settings row with a title label on the left and a detail label on the right.
 * Each label binds to this view's own Title or Detail property, so setting either property updates
 * its label. The detail label's colour follows a theme resource.
 */
using Xamarin.Forms;

namespace EoWCompanion.Core.Controls
{
    /// <summary>
    /// A settings row that shows a setting (Title) and its current value (Detail) and runs its Command when it is tapped.
    /// </summary>
    public class SettingsCommandView : CommandGrid
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(SettingsCommandView));
        public static readonly BindableProperty DetailProperty = BindableProperty.Create(nameof(Detail), typeof(string), typeof(SettingsCommandView));

        public SettingsCommandView()
        {
            // The star column takes whatever width the auto column leaves. A long title therefore
            // truncates at its tail instead of pushing the detail label out of the row.
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var titleLabel = new Label { LineBreakMode = LineBreakMode.TailTruncation, VerticalOptions = LayoutOptions.Center };
            // The binding source is this view rather than its BindingContext, so the row's binding
            // context stays free for the page to bind Title and Detail.
            titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
            Children.Add(titleLabel, 0, 0);

            var detailLabel = new Label { LineBreakMode = LineBreakMode.TailTruncation, VerticalOptions = LayoutOptions.Center };
            detailLabel.SetBinding(Label.TextProperty, new Binding(nameof(Detail), source: this));
            // A dynamic resource follows later replacement of "LightTextColor", so the detail
            // recolours when a theme is applied after this row exists.
            detailLabel.SetDynamicResource(Label.TextColorProperty, "LightTextColor");
            Children.Add(detailLabel, 1, 0);
        }

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public string Detail { get => (string)GetValue(DetailProperty); set => SetValue(DetailProperty, value); }
    }
}
