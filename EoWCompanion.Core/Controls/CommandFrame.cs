/*
 * Gives a Frame the tap-to-command behavior of CommandGrid by registering the same kind of tap
 * recognizer on itself.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace EoWCompanion.Core.Controls
{
    /// <summary>
    /// A frame that runs its Command (with CommandParameter) when it is tapped.
    /// </summary>
    public class CommandFrame : Frame
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(CommandFrame));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(CommandFrame));

        public CommandFrame()
        {
            // The shared helper binds by the property names Command and CommandParameter on the
            // view passed in, so a tap uses this frame's properties of those names.
            CommandGrid.AddTapGesture(this);
        }

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
    }
}
