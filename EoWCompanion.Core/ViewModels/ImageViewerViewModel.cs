/*
 * Holds an image and an optional caption for a full-screen viewer. The values come either from
 * Prepare, with a navigation tuple, or from Init, which Base64-decodes the caption. CloseCommand
 * closes this view model through the navigation service. A change to Caption also raises
 * HasCaption so bindings that depend on it update.
 */
using EoWCompanion.Core.Extensions;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace EoWCompanion.Core.ViewModels
{
    public class ImageViewerViewModel : MvxViewModel<(string image, string caption)>
    {
        private string _Image;

        public string Image
        {
            get => _Image;
            private set
            {
                if (string.Equals(_Image, value))
                    return;
                _Image = value;
                RaisePropertyChanged();
            }
        }

        private string _Caption;

        public string Caption
        {
            get => _Caption;
            private set
            {
                if (string.Equals(_Caption, value))
                    return;
                _Caption = value;
                // HasCaption is computed from Caption and has no setter of its own, so it has to
                // be raised here.
                RaisePropertyChanged(nameof(HasCaption));
                RaisePropertyChanged();
            }
        }

        public bool HasCaption => !string.IsNullOrEmpty(Caption);
        public MvxAsyncCommand CloseCommand { get; }

        public ImageViewerViewModel(IMvxNavigationService navigationService)
        {
            CloseCommand = new MvxAsyncCommand(async () =>
            {
                // Closes this instance; the navigation service was captured by the lambda in the
                // constructor.
                await navigationService.Close(this);
            });
        }

        public void Init(string image, string caption)
        {
            Image = image;
            // Init leaves the caption unchanged when it is null or empty, while Prepare assigns
            // the tuple caption as given, without decoding.
            if (!string.IsNullOrEmpty(caption))
            {
                Caption = caption.Base64Decode();
            }
        }

        public override void Prepare((string image, string caption) parameter)
        {
            Image = parameter.image;
            Caption = parameter.caption;
        }
    }
}
