// Stand-in for MvvmCross.Forms' presentation attributes: where the presenter puts a page.
using System;

namespace MvvmCross.Forms.Presenters.Attributes
{
	public enum MasterDetailPosition
	{
		Root,
		Master,
		Detail
	}

	public enum TabbedPosition
	{
		Root,
		Tab
	}

	[AttributeUsage(AttributeTargets.Class)]
	public abstract class MvxBasePresentationAttribute : Attribute
	{
		// The page is shown inside a new NavigationPage (for a detail: pushed on the detail's NavigationPage if there is one).
		public bool WrapInNavigationPage { get; set; } = true;

		// The page starts a new history instead of being pushed on the current one.
		public bool NoHistory { get; set; }
	}

	// A page without an attribute: pushed on the current NavigationPage, or the root when there is none.
	public class MvxContentPagePresentationAttribute : MvxBasePresentationAttribute
	{
	}

	public class MvxMasterDetailPagePresentationAttribute : MvxBasePresentationAttribute
	{
		public MvxMasterDetailPagePresentationAttribute(MasterDetailPosition position = MasterDetailPosition.Detail, bool wrapInNavigationPage = true)
		{
			Position = position;
			WrapInNavigationPage = wrapInNavigationPage;
		}

		public MasterDetailPosition Position { get; set; }
	}

	public class MvxTabbedPagePresentationAttribute : MvxBasePresentationAttribute
	{
		public MvxTabbedPagePresentationAttribute(TabbedPosition position = TabbedPosition.Tab)
		{
			Position = position;
		}

		public TabbedPosition Position { get; set; }
	}

	public class MvxModalPresentationAttribute : MvxBasePresentationAttribute
	{
	}
}
