using System;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Views;

namespace EoWCompanion.Core.Pages
{
    public partial class CollectableGroupingPage : MvxContentPage<CollectableGroupingViewModel>, IDisposable
    {
    }
}
