using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Loader;
using System.Threading;
using System.Threading.Tasks;
using AndroidDevice;
using EoWCompanion.Core.Model.Migration;
using SQLite;
using Xunit;

namespace EoWCompanion.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartShowsTermsThenPrivacyThenTheMapDownload()
        {
            using var phone = Phone.Start(TestApp.NewDataFolder());
            Assert.Contains("(TermsOfServicePage)", phone.Screen());
            Assert.Contains("(DataPrivacySettingsPage)", phone.Run("tap Accept"));
            Assert.Contains("(MapDownloadPage)", phone.Run("tap Save"));

            var menu = phone.Run("menu");
            Assert.Contains("item: [image: Checklist.png] | Checklist", menu);
            Assert.Contains("Enemies | 🔒 Locked", menu);
            Assert.Contains("| Amiibos", menu);
            Assert.Contains("| Tips & tricks", menu);
            Assert.Contains("Speedrun | 🔒 Locked", menu);
        }

        [Fact]
        public void LaterStartsSkipTermsAndPrivacyAndTheFifthThanksOnce()
        {
            using var phone = TestApp.StartFresh();
            for (var start = 2; start <= 4; start++)
            {
                phone.Restart();
                Assert.Contains("(MapDownloadPage)", NoThankYou(phone));
            }

            phone.Restart();
            phone.WaitFor("(ThankYouPage)");
            Assert.Contains("(MapDownloadPage)", phone.Run("tap Close"));

            phone.Restart();
            Assert.Contains("(MapDownloadPage)", NoThankYou(phone));
        }

        // The loading page opens the thank-you page a second after the app's content.
        private static string NoThankYou(Phone phone)
        {
            Thread.Sleep(1500);
            var screen = phone.Screen();
            Assert.DoesNotContain("(ThankYouPage)", screen);
            Assert.DoesNotContain("(TermsOfServicePage)", screen);
            Assert.DoesNotContain("(DataPrivacySettingsPage)", screen);
            return screen;
        }

        [Fact]
        public void MigrationCarriesTheOldSettingsOver()
        {
            using var phone = Phone.Start(OldAppFolder());
            Assert.Contains("dialog Confirm", phone.Run("tap Migrate"));
            phone.Run("answer Start");
            phone.WaitFor("(TermsOfServicePage)");

            dynamic settings = App.Resolve(phone, "EoWCompanion.Core.Model.Settings.IAppSettings");
            Assert.Equal("old-sync-id", (string)settings.CrossPlatformSyncID);
            Assert.Equal(4, (int)settings.AppStartCounter);
            Assert.Contains("\"stamp-1\":1", (string)settings.Progress);
        }

        [Fact]
        public void SkippedMigrationGoesOnWithoutTheOldSettings()
        {
            using var phone = Phone.Start(OldAppFolder());
            phone.Run("tap Skip");
            Assert.Contains("(MigrationPage)", phone.Run("answer No"));
            phone.Run("tap Skip");
            phone.Run("answer Yes");
            phone.WaitFor("(TermsOfServicePage)");

            dynamic settings = App.Resolve(phone, "EoWCompanion.Core.Model.Settings.IAppSettings");
            Assert.NotEqual("old-sync-id", (string)settings.CrossPlatformSyncID);
            Assert.Equal(1, (int)settings.AppStartCounter);
            phone.Restart();
            Assert.DoesNotContain("(MigrationPage)", phone.Screen());
        }

        // A data folder holding the old app's settings database: started three times, a sync id and one stamp done.
        private static string OldAppFolder()
        {
            var folder = TestApp.NewDataFolder();
            using var old = new SQLiteConnection(Path.Combine(folder, "eowcompanion_settings.db"));
            old.CreateTable<___AppSettings>();
            old.CreateTable<___Progress>();
            old.Insert(new ___AppSettings { AppStartCounter = 3, ProgressSyncID = "old-sync-id" });
            old.Insert(new ___Progress { Identifier = "progress", Data = "<ArrayOfData><Data><Identifier>stamp-1</Identifier><IsDone>true</IsDone></Data></ArrayOfData>" });
            return folder;
        }

        // Each page of the build whose view model the navigation service opens without a parameter (as the menu and the start do),
        // through the app's own navigation service on the main thread; a locked one leads to the purchases. The tab pages and the
        // pages that take a parameter are opened by the pages that hand them one: their errors count as those pages' errors.
        [Fact]
        public void EveryPageOpensThroughTheNavigationService()
        {
            using var phone = TestApp.StartFresh();
            dynamic navigation = App.Resolve(phone, "MvvmCross.Navigation.IMvxNavigationService");
            var locked = ((IEnumerable<string>)App.Type(phone, "EoWCompanion.Resources.Metadata").GetMethod("GetDefaultLockedViewModels").Invoke(null, null)).ToList();
            var pages = App.Type(phone, "EoWCompanion.Core.FormsApp").Assembly.GetTypes()
                .Where(t => !t.IsAbstract && t.BaseType is { IsGenericType: true } && t.BaseType.Namespace == "MvvmCross.Forms.Views")
                .Where(t => !t.GetCustomAttributes(true).Any(a => a.GetType().Name == "MvxTabbedPagePresentationAttribute" && $"{((dynamic)a).Position}" == "Tab"))
                .Select(t => t.BaseType.GetGenericArguments()[0]).Where(vm => !vm.GetInterfaces().Any(i => i.Name == "IMvxViewModel`1"))
                .OrderBy(vm => vm.Name).ToList();
            Assert.Contains(pages, vm => vm.Name == "MasterViewModel");

            // the stand-in of MvvmCross reports a view model's failed Initialize on the error output
            var errors = new StringWriter();
            var output = Console.Error;
            Console.SetError(errors);
            try
            {
                foreach (var viewModel in pages)
                {
                    Task<bool> shown = null;
                    phone.Call("Xamarin.Forms.Device", "BeginInvokeOnMainThread", new Action(() => shown = navigation.Navigate(viewModel)));

                    Assert.True(shown.IsCompletedSuccessfully, viewModel.Name + ": " + shown.Exception);
                    if (locked.Contains(viewModel.Name))
                        Assert.Contains(App.ShownPages(phone), p => App.ViewModelOf(p)?.GetType().Name == "InAppPurchasingRootViewModel");
                    else
                        Assert.True(shown.Result, viewModel.Name + " was not shown");
                    Assert.True(errors.ToString().Length == 0, viewModel.Name + ": " + errors);
                    var screen = phone.Screen();
                    Assert.DoesNotContain("crash:", screen);
                    Assert.DoesNotContain("dialog Alert: Error", screen);
                }
            }
            finally
            {
                Console.SetError(output);
            }
        }
    }

    // The running app's own objects, for the tests' checks (the app runs in its own load context: reached with dynamic and reflection).
    static class App
    {
        public static Type Type(Phone phone, string name) =>
            AssemblyLoadContext.GetLoadContext(phone.Call("MvvmCross.Mvx", "IoCProvider").GetType().Assembly).Assemblies.Select(a => a.GetType(name)).First(t => t != null);

        // What the app's container resolves for the interface NAME.
        public static dynamic Resolve(Phone phone, string name)
        {
            dynamic ioc = phone.Call("MvvmCross.Mvx", "IoCProvider");
            return ioc.Resolve(Type(phone, name));
        }

        // Every element of the app's tree: its pages, their views and the realized cells.
        public static List<object> Elements(Phone phone)
        {
            var elements = new List<object>();
            void Walk(dynamic element)
            {
                elements.Add(element);
                foreach (var child in element.LogicalChildren)
                    Walk(child);
            }
            Walk(phone.Call("Xamarin.Forms.Application", "Current"));
            return elements;
        }

        public static object ViewModelOf(object page) => page.GetType().GetInterface("IMvxPage")?.GetProperty("ViewModel").GetValue(page);

        // The pages the app shows: the presenter's tree, the flyout's menu and the tabs of tabbed pages.
        public static List<object> ShownPages(Phone phone)
        {
            var pages = new List<object>();
            foreach (dynamic page in (IEnumerable<object>)Resolve(phone, "MvvmCross.Presenters.IMvxViewPresenter").CurrentPageTree)
            {
                pages.Add(page);
                if (page.GetType().GetProperty("Flyout") != null && page.Flyout != null)
                    pages.Add(page.Flyout);
                if (page.GetType().GetProperty("Children") != null)
                    pages.AddRange((IEnumerable<object>)page.Children);
            }
            return pages;
        }
    }
}
