/*
 * Result of a web service call: status code, error message and a typed data payload.
 */
namespace EoWCompanion.Core.Model.Data
{
  public class WebServiceResponseData<TData>
    where TData : class, new()
  {
    public int StatusCode { get; set; }
    public string ErrorMessage { get; set; }
    public TData Data { get; set; }
  }
}
