/*
 * Builds a page listing the libraries the app uses, with one tappable cell per library whose
 * command opens that library's project URL. The cells are created in code at construction, given a
 * dark background on iOS, and on Android each titled section gets an empty trailing cell as
 * spacing. Dispose releases the custom title when one is set.
 */
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxMasterDetailPagePresentation(WrapInNavigationPage = true,
                                     Position = MasterDetailPosition.Detail)]
    public partial class UsedSoftwarePage : MvxContentPage<UsedSoftwareViewModel>, IDisposable
    {
        public UsedSoftwarePage()
        {
            InitializeComponent();

            foreach (var library in DependencyService.Get<ICoreService>().GetUsedLibraries())
            {
                var cell = new SettingsActionCell
                {
                    Text = GetLibraryName(library.Name, library.UsedVersion),
                    Detail = library.Description,
                    CommandParameter = library.ProjectUrl
                };
                // With no explicit source, the binding resolves OpenUrlCommand against the cell's
                // binding context, and the URL arrives as CommandParameter.
                cell.SetBinding(TextCell.CommandProperty, new Binding("OpenUrlCommand"));

                if (Device.RuntimePlatform == Device.iOS)
                    Xamarin.Forms.PlatformConfiguration.iOSSpecific.Cell.SetDefaultBackgroundColor(cell.On<Xamarin.Forms.PlatformConfiguration.iOS>(), (Color)Application.Current.Resources["DarkBackgroundColor"]);

                LibrariesTable.Add(cell);
            }

            if (Device.RuntimePlatform == Device.Android)
            {
                foreach (var section in ContentTable.Root.Where(s => !string.IsNullOrEmpty(s.Title)))
                {
                    // Disabled so this spacer cannot be tapped.
                    var padding = new TextCell { Text = string.Empty };
                    padding.IsEnabled = false;
                    section.Add(padding);
                }
            }
        }

        private string GetLibraryName(string name, string version)
        {
            // Takes the first dotted number run, so "v2.1.3-beta" yields "Foo (2.1.3)", while a
            // version without digits leaves just the name.
            var match = Regex.Match(version, @"(?<version>\d+(\.\d+)*)");
            if (!match.Success)
                return name;
            return name + " (" + match.Groups["version"].Value + ")";
        }

        public void Dispose()
        {
            CustomTitle?.Dispose();
        }
    }
}
