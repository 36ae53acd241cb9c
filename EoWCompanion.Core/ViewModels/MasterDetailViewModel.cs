/*
 * A view model with no state, commands or logic of its own.
 */
using MvvmCross.ViewModels;

namespace EoWCompanion.Core.ViewModels
{
	public class MasterDetailViewModel : MvxViewModel
	{

		public MasterDetailViewModel()
		{
		}

	}
}
