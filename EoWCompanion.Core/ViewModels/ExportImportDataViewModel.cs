/*
 * Lets the user move app data out and back in as a single text file. Export takes the text from
 * GetData and passes it through StringCipher.Encrypt with Metadata.Identifier. It then writes the
 * result to the cache directory and hands the file to the platform share sheet. Import reverses
 * this: the user picks a file, its text goes through StringCipher.Decrypt with the same
 * identifier, SetData receives the result and the page closes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using Acr.UserDialogs;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Helpers;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Resources;
using EoWCompanion.Resources;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using NLog;
using Xamarin.Essentials;

namespace EoWCompanion.Core.ViewModels
{
    /// <summary>
    /// ViewModel for the ExportImportDataPage
    /// </summary>
    public class ExportImportDataViewModel : DataHandlingBaseViewModel
    {
        #region Fields

        private readonly IUserDialogs               _userDialogs;
        private readonly ILogger                    _logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region Properties

        public MvxAsyncCommand ImportCommand { get; }
        public MvxAsyncCommand ExportCommand { get; }

        #endregion

        #region Constructors

        public ExportImportDataViewModel(IAppSettings appSettings, IUserDialogs userDialogs,
                                         IVersionService versionService, IMigrationService migrationService,
                                         IMvxNavigationService navigationService) :
            base(appSettings, versionService, migrationService, navigationService)
        {
            _userDialogs = userDialogs;
            ImportCommand = new MvxAsyncCommand(OnImportCommandExecute);
            ExportCommand = new MvxAsyncCommand(OnExportCommandExecute);
        }

        #endregion

        #region Command methods

        private async Task OnImportCommandExecute()
        {
            try
            {
                var filePickerOptions = new PickOptions()
                                        {
                                            PickerTitle = AppResources.ExportImportDataViewModel_ImportTitle
                                        };

                // FilePicker.PickAsync returns null when the user cancels. The next line then
                // throws a NullReferenceException, which the first catch only logs, so a cancelled
                // pick shows no alert.
                var file = await FilePicker.PickAsync(filePickerOptions);

                using (var stream = await file.OpenReadAsync())
                {
                    using (var reader = new StreamReader(stream))
                    {
                        var text = await reader.ReadToEndAsync();

                        text = StringCipher.Decrypt(text, Metadata.Identifier);

                        SetData(text);

                        // Closing happens only when reading, decrypting and SetData all succeed.
                        // Any other failure is logged and its message is shown in an error alert,
                        // which leaves the page open.
                        CloseCommand.Execute();
                    }
                }
            }
            catch (NullReferenceException exception)
            {
                _logger.Error(exception);
            }
            catch (Exception exception)
            {
                _logger.Error(exception);
                _userDialogs.Alert(exception.Message, AppResources.AlertDialog_Title_Error, AppResources.AlertDialog_Action_OK);
            }
        }

        private async Task OnExportCommandExecute()
        {
            // The file name in the cache directory is fixed, so each export overwrites the file
            // written by the previous one.
            var path = Path.Combine(FileSystem.CacheDirectory, "EoWCompanion.data");

            var data = GetData();

            data = StringCipher.Encrypt(data, Metadata.Identifier);

            File.WriteAllText(path, data);

            // On iOS tablets the share sheet opens as a popover that needs an anchor rectangle.
            // Every other device gets Rectangle.Empty.
            await Share.RequestAsync(new ShareFileRequest
                                     {
                                         Title = AppResources.ExportImportDataViewModel_ExportTitle,
                                         File = new ShareFile(path),
                                         PresentationSourceBounds = DeviceInfo.Platform == DevicePlatform.iOS && DeviceInfo.Idiom == DeviceIdiom.Tablet
                                                            ? new Rectangle(0, 20, 0, 0)
                                                            : Rectangle.Empty
                                     });
        }

        #endregion
    }
}
