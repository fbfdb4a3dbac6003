/*
 * Runs a member report filtered by rec id, first name and last name once, at construction. Exists
 * is true only when at least one row comes back, and it does not change afterwards.
 */
using System.Collections.Generic;
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Services;

namespace VelriRen.ApiIntegration.Lookups
{
    public class MemberExists
    {

        protected bool exists = false;

        public virtual bool Exists
        {
            get { return exists; }
        }

        public MemberExists(ReportService rptSvc, int recId, string firstName, string lastName)
        {
            var query = ReportQueries.MemberReportQueries.GetMemberExistsQuery(recId, firstName, lastName);
            List<Member> member = rptSvc.RunMemberReport(query);
            if (member.Count > 0)
                exists = true;
        }

    }
}
