/*
 * A library the app uses: its name, used and latest versions, icon, description and project URL.
 */
namespace EoWCompanion.Core.Model.Data
{
  public class UsedLibrary
  {
    public string Name { get; set; }
    public string UsedVersion { get; set; }
    public string Icon { get; set; }
    public string LatestVersion { get; set; }
    public string Description { get; set; }
    public string ProjectUrl { get; set; }
  }
}
