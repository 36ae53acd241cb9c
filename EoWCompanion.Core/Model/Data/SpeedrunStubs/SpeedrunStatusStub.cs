/*
 * JSON shape of a run's review status, with the examiner's user ID and an optional verify date.
 */
namespace EoWCompanion.Core.Model.Data.SpeedrunStubs
{
  using System;
  using Newtonsoft.Json;

  public class SpeedrunStatusStub
  {
    [JsonProperty("status")]
    public string Status { get; set; }
    [JsonProperty("examiner")]
    public string ExaminerUserID { get; set; }
    [JsonProperty("verify-date")]
    public DateTime? VerifyDate { get; set; }
  }
}
