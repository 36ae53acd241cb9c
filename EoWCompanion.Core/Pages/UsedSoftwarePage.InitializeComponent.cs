/*
 * Builds the page in code: styles for table sections and text cells, a custom title view, and a
 * table holding an initially empty LibrariesTable section plus a software section. Each software
 * entry is a cell bound to the view model's OpenUrlCommand, with its link as the command
 * parameter.
 */
using MvvmCross;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using MvvmCross.ViewModels;
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.Resources;
using EoWCompanion.Core.ViewModels;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using iOSSpecific = Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace EoWCompanion.Core.Pages
{
    public partial class UsedSoftwarePage : MvxContentPage<UsedSoftwareViewModel>, IDisposable
    {
        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();

            var sectionStyle = new Style(typeof(TableSection));
            sectionStyle.Setters.Add(new Setter { Property = TableSectionBase.TextColorProperty, Value = new DynamicResource("LightTextColor") });
            resources.Add(sectionStyle);

            var textCellStyle = new Style(typeof(TextCell));
            textCellStyle.Setters.Add(new Setter { Property = TextCell.TextColorProperty, Value = new DynamicResource("DefaultTextColor") });
            textCellStyle.Setters.Add(new Setter { Property = TextCell.DetailColorProperty, Value = new DynamicResource("LightTextColor") });
            resources.Add(textCellStyle);

            Resources = resources;

            Title = AppResources.UsedSoftwarePage_Title;
            SetDynamicResource(BackgroundColorProperty, "DarkBackgroundColor");

            CustomTitle = new CustomTitleView();
            CustomTitle.Title = AppResources.UsedSoftwarePage_Title;
            CustomTitle.Type = CustomTitleView.SearchType.None;
            NavigationPage.SetTitleView(this, CustomTitle);

            ContentTable = new CustomTableView();
            ContentTable.Intent = TableIntent.Form;
            ContentTable.HasUnevenRows = true;
            ContentTable.SetDynamicResource(BackgroundColorProperty, "DarkerBackgroundColor");

            var separatorColor = new OnPlatform<Color>();
            separatorColor.Platforms.Add(new On { Platform = new List<string> { Device.iOS }, Value = Application.Current.Resources["DarkerBackgroundColor"] });
            separatorColor.Platforms.Add(new On { Platform = new List<string> { Device.Android }, Value = Application.Current.Resources["LightTextColor"] });
            ContentTable.SetValue(CustomTableView.SeparatorColorProperty, (Color)separatorColor);

            var root = new TableRoot();

            LibrariesTable = new TableSection { Title = "Libraries and Frameworks" };
            root.Add(LibrariesTable);

            var softwareSection = new TableSection { Title = "Software and Programs" };
            AddSoftwareCell(softwareSection, "Adobe Photoshop CC 2024", "http://www.adobe.com/products/photoshop/features.html");
            AddSoftwareCell(softwareSection, "Apple macOS Sonoma", "https://www.apple.com/de/macos/sonoma/");
            AddSoftwareCell(softwareSection, "Apple TestFlight (App)", "https://developer.apple.com/testflight/");
            AddSoftwareCell(softwareSection, "Apple Xcode", "https://developer.apple.com/xcode/");
            AddSoftwareCell(softwareSection, "Araxis Merge 2021", "https://www.araxis.com/merge/");
            AddSoftwareCell(softwareSection, "Fournova Tower (macOS + Windows)", "https://www.git-tower.com/");
            AddSoftwareCell(softwareSection, "JetBrains ReSharper Ultimate 2024.3", "https://www.jetbrains.com/resharper/");
            AddSoftwareCell(softwareSection, "JetBrains Rider 2024.3", "https://www.jetbrains.com/rider/");
            AddSoftwareCell(softwareSection, "JetBrains dotCover 2024.3", "https://www.jetbrains.com/dotcover/");
            AddSoftwareCell(softwareSection, "JetBrains dotMemory 2024.3", "https://www.jetbrains.com/dotmemory/");
            AddSoftwareCell(softwareSection, "JetBrains dotPeek 2024.3", "https://www.jetbrains.com/decompiler/");
            AddSoftwareCell(softwareSection, "JetBrains dotTrace 2024.3", "https://www.jetbrains.com/profiler/");
            AddSoftwareCell(softwareSection, "LINQPad 7", "https://www.linqpad.net/");
            AddSoftwareCell(softwareSection, "Microsoft Azure DevOps Server 2022", "https://docs.microsoft.com/en-us/azure/devops/server/release-notes/azuredevops2022?view=azure-devops");
            AddSoftwareCell(softwareSection, "Microsoft Visual Studio 2022 Enterprise", "https://www.visualstudio.com/de/vs/whatsnew/");
            AddSoftwareCell(softwareSection, "Microsoft Visual Studio Code", "https://code.visualstudio.com");
            AddSoftwareCell(softwareSection, "Microsoft Visual Studio for Mac Enterprise", "https://www.visualstudio.com/vs/visual-studio-mac/");
            AddSoftwareCell(softwareSection, "Microsoft Windows 11 Pro 23H2", "https://www.microsoft.com/de-de/WindowsForBusiness/windows-products");
            AddSoftwareCell(softwareSection, "Microsoft Windows PowerShell", "https://docs.microsoft.com/en-us/windows-server/administration/windows-commands/powershell");
            AddSoftwareCell(softwareSection, "Microsoft Xamarin Profiler", "https://docs.microsoft.com/de-de/xamarin/tools/profiler/");
            AddSoftwareCell(softwareSection, "Notepad++", "https://notepad-plus-plus.org/");
            root.Add(softwareSection);

            ContentTable.Root = root;
            Content = ContentTable;
        }

        private static void AddSoftwareCell(TableSection section, string text, string url)
        {
            var cell = new SettingsActionCell();
            cell.Text = text;
            // The binding path resolves against the cell's inherited binding context, so the
            // command works only once the page's view model is set.
            cell.SetBinding(TextCell.CommandProperty, nameof(UsedSoftwareViewModel.OpenUrlCommand));
            cell.CommandParameter = url;
            cell.SetDynamicResource(iOSSpecific.Cell.DefaultBackgroundColorProperty, "DarkBackgroundColor");
            section.Add(cell);
        }
    }
}
