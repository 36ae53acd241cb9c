/*
 * Holds the Android style resource class, whose resource IDs are refreshed through the Android
 * runtime when the class is first used.
 */
#pragma warning disable 1591

[assembly: global::Android.Runtime.ResourceDesignerAttribute("EoWCompanion.Droid.Resource", IsApplication=true)]

namespace EoWCompanion.Droid
{
	
	
	public partial class Resource
	{
		
		private Resource()
		{
		}
		
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]
		public partial class Style
		{
			
			/// <summary>
			/// The static constructor runs once, before Style is first accessed, so the ID update
			/// happens before any use.
			/// </summary>
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
	}
}
#pragma warning restore 1591
