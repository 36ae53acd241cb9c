using Xamarin.Forms;

namespace EoWCompanion.Core.Controls
{
    /// <summary>
    /// A settings row that shows a setting (Text) and its current value (Detail) and runs its Command when it is tapped.
    /// </summary>
    public class SettingsCommandView : CommandGrid
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SettingsCommandView));
        public static readonly BindableProperty DetailProperty = BindableProperty.Create(nameof(Detail), typeof(string), typeof(SettingsCommandView));

        public SettingsCommandView()
        {
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var textLabel = new Label { LineBreakMode = LineBreakMode.TailTruncation, VerticalOptions = LayoutOptions.Center };
            textLabel.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
            Children.Add(textLabel, 0, 0);

            var detailLabel = new Label { LineBreakMode = LineBreakMode.TailTruncation, VerticalOptions = LayoutOptions.Center };
            detailLabel.SetBinding(Label.TextProperty, new Binding(nameof(Detail), source: this));
            detailLabel.SetDynamicResource(Label.TextColorProperty, "LightTextColor");
            Children.Add(detailLabel, 1, 0);
        }

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public string Detail { get => (string)GetValue(DetailProperty); set => SetValue(DetailProperty, value); }
    }
}
