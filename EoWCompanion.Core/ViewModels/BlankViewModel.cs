/*
 * An MvvmCross view model with no state, commands or behaviour.
 */
using MvvmCross.ViewModels;

namespace EoWCompanion.Core.ViewModels
{
    public class BlankViewModel : MvxViewModel
    {
        public BlankViewModel()
        {
        }
    }
}
