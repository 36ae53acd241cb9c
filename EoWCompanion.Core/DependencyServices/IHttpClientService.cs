/*
 * HTTP client contract covering unique-ID checks, progress data transfer, a subscription-info
 * flag, support submissions, sponsoring purchase reports and the sponsor list.
 */
using EoWCompanion.Core.Model.Data;
using System;
using System.Threading.Tasks;

namespace EoWCompanion.Core.DependencyServices
{
    public interface IHttpClientService
    {
        Task<Int32> GetAffiliateCount(String uniqueID);
        Task<Boolean> VerifyUniqueID(String uniqueID);
        /// <summary>
        /// Progress data travels as strings keyed by a code; the upload code is optional and
        /// defaults to null.
        /// </summary>
        Task<String> DownloadProgressDataAsync(String code);
        Task<String> UploadProgressDataAsync(String data, String code = null);

        Task<Boolean> AllowShowSubscriptionTabInfo();

        Task SubmitSupportRequestDataAsync(String supportID, String contactType);
        Task SubmitSupportRequestLogsAsync(String supportID, String zipFile);
        Task ReportSponsoringPurchase(String name, String mail, String purchaseID, Double price, String currencyCode);

        Task<Sponsor[]> GetSponsors();
    }
}
