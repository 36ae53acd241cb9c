/*
 * Turns taps on a view into a command call through a tap recognizer bound to the view's own
 * Command and CommandParameter, set up once in the constructor.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace EoWCompanion.Core.Controls
{
    /// <summary>
    /// A grid that runs its Command (with CommandParameter) when it is tapped.
    /// </summary>
    public class CommandGrid : Grid
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(CommandGrid));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(CommandGrid));

        public CommandGrid()
        {
            AddTapGesture(this);
        }

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        // A tap on the view runs the view's Command with its CommandParameter.
        internal static void AddTapGesture(View view)
        {
            var tapGestureRecognizer = new TapGestureRecognizer();
            // The bindings take the view itself as source, not its BindingContext, and look the
            // property up by name. Any view with properties named Command and CommandParameter can
            // reuse this, and later changes of either reach the recognizer.
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(Command), source: view));
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(nameof(CommandParameter), source: view));
            view.GestureRecognizers.Add(tapGestureRecognizer);
        }
    }
}
