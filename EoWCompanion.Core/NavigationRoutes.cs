using EoWCompanion.Core.ViewModels;
using MvvmCross.Navigation;

// The URIs the app builds (map entry guides, automaton parts); "entry" reaches the view model's Init(string entry).
// A guide may link to the image viewer: Init(string image, string caption) gets the image and the base64 caption.
[assembly: MvxNavigation(typeof(EchoesViewModel), @"^mvx://echoes/\?entry=(?<entry>.+)$")]
[assembly: MvxNavigation(typeof(ItemsViewModel), @"^mvx://items/\?entry=(?<entry>.+)$")]
[assembly: MvxNavigation(typeof(ImageViewerViewModel), @"^mvx://imageviewer/\?image=(?<image>[^&]+)(&caption=(?<caption>.*))?$")]
