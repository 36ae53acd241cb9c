using EoWCompanion.Core.ViewModels;
using MvvmCross.Navigation;

// The URIs the app builds (map entry guides, automaton parts); "entry" reaches the view model's Init(string entry).
[assembly: MvxNavigation(typeof(EchoesViewModel), @"^mvx://echoes/\?entry=(?<entry>.+)$")]
[assembly: MvxNavigation(typeof(ItemsViewModel), @"^mvx://items/\?entry=(?<entry>.+)$")]
