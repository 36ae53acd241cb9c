/*
 * Wraps one SpeedrunStep with bindable run state: whether it is active, whether it is done, and
 * its recorded time. Two derived properties, BackgroundColor and Opacity, are re-raised only when
 * their source flag actually changes.
 */
using EoWCompanion.Core.Model.Data;
using MvvmCross.ViewModels;
using Xamarin.Forms;

namespace EoWCompanion.Core.ViewModels
{
    public class SpeedrunStepWrapperViewModel : MvxNotifyPropertyChanged
    {
        private bool _isActive;
        private bool _isDone;
        /// <summary>
        /// Starts at SpeedrunViewModel.DEFAULT_TIME, so a step that has no recorded time still
        /// shows the default text.
        /// </summary>
        private string _time = SpeedrunViewModel.DEFAULT_TIME;

        public SpeedrunStepWrapperViewModel(SpeedrunStep step)
        {
            Step = step;
        }

        public SpeedrunStep Step { get; }

        public bool IsActive
        {
            get => _isActive;
            set
            {
                // SetProperty returns true only on a real change. BackgroundColor has no setter,
                // so this is the only place its change notice is raised.
                if (SetProperty(ref _isActive, value))
                {
                    RaisePropertyChanged(nameof(BackgroundColor));
                }
            }
        }

        public bool IsDone
        {
            get => _isDone;
            set
            {
                if (SetProperty(ref _isDone, value))
                {
                    RaisePropertyChanged(nameof(Opacity));
                }
            }
        }

        public string Time
        {
            get => _time;
            set => SetProperty(ref _time, value);
        }

        /// <summary>
        /// Looks up HighlightColor in the application resources on every read; the indexer throws
        /// if the key is absent.
        /// </summary>
        public Color BackgroundColor => IsActive ? (Color)Application.Current.Resources["HighlightColor"] : Color.Transparent;

        /// <summary>
        /// A done step fades to half strength: IsDone true gives 0.5, and false gives 1.0.
        /// </summary>
        public double Opacity => IsDone ? 0.5 : 1.0;
    }
}
