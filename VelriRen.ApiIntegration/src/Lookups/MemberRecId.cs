/*
 * Looks up a member by member id once, at construction. RecId is the Member_RecID of the first
 * returned row, or stays 0 when the report returns no rows.
 */
using System.Collections.Generic;
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Services;

namespace VelriRen.ApiIntegration.Lookups
{
    public class MemberRecId
    {

        protected int recId;

        public virtual int RecId
        {
            get { return recId; }
        }

        public MemberRecId(ReportService rptSvc, string memberId)
        {
            var query = ReportQueries.MemberReportQueries.GetMemberQuery(memberId);
            List<Member> member = rptSvc.RunMemberReport(query);
            if (member.Count > 0)
                recId = member[0].Member_RecID;

        }

    }
}
