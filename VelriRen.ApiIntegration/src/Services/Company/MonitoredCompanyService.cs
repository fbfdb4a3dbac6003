using VelriRen.ApiIntegration.Interfaces;
using VelriRen.ApiIntegration.Models.Company;

namespace VelriRen.ApiIntegration.Services.Company
{
	/// <summary>
	/// This class is used to count the number of inserts/updates done on this service's CompanyService
	/// </summary>
	public class MonitoredCompanyService : CompanyService, IMonitoredService
	{
		/// <summary>
		/// These counts are per instance and not synchronized, so concurrent calls can lose
		/// increments.
		/// </summary>
		private int createCount = 0;
		private int updateCount = 0;

		public MonitoredCompanyService(IApiWebService apiWebService, AuthenticationCredential authenticationCredential) : base(apiWebService, authenticationCredential) { }
		
		public int getCreateCount() { return createCount; }
		public int getUpdateCount() { return updateCount; }
		public int getTouchedCount() { return createCount + updateCount; }
		public override Models.Company.Company CreateCompany(Models.Company.Company company, bool cleanseCompany)
		{
			// Counted after the call, so failed creates and rejected inputs are not counted.
			var created = base.CreateCompany(company, cleanseCompany);
			createCount++;
			return created;
		}
		public override Models.Company.Company UpdateCompany(Models.Company.Company company, bool cleanseCompany)
		{
			// Counted after the call, even when the base class sends the update as a create because
			// no rec id is set.
			var updated = base.UpdateCompany(company, cleanseCompany);
			updateCount++;
			return updated;
		}
	}
}
