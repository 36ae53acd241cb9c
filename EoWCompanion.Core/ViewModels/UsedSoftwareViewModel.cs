/*
 * Exposes one command that opens an address string with the device; new Uri throws if the string
 * is not a valid absolute address.
 */
using System;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Xamarin.Forms;

namespace EoWCompanion.Core.ViewModels
{
    public class UsedSoftwareViewModel : MvxViewModel
    {
        public MvxCommand<string> OpenUrlCommand { get; }

        public UsedSoftwareViewModel()
        {
            OpenUrlCommand = new MvxCommand<string>(url => Device.OpenUri(new Uri(url)));
        }
    }
}
