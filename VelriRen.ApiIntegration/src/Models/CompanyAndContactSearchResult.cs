/*
 * Carries the result of a company and contact search: how the match was made, a readable
 * description of it, the matching companies, and the matching contacts as integers. Setting
 * ResultType also writes the read-only MatchDescription, and both constructors go through that
 * setter, so a new object always has a description for the five listed types. The two lists are
 * created empty up front, but their public setters can replace them.
 */
using System.Collections.Generic;

using VelriRen.ApiIntegration.Models.FindResult;

namespace VelriRen.ApiIntegration.Models
{
    public class CompanyAndContactSearchResult
    {        
        string matchDescription;
        CompanyAndContactSearchResultType resultType;
        IList<CompanyFindResult> _companyMatches;
        IList<int> _contactMatches;

        /// <summary>
        /// Defaults to NotFound, giving the description "Match not found." and two empty lists.
        /// </summary>
        public CompanyAndContactSearchResult() : this(CompanyAndContactSearchResultType.NotFound)
        { }
        
        public CompanyAndContactSearchResult(CompanyAndContactSearchResultType resultType)
        {
            // Assigned through the property rather than the field, so MatchDescription is filled
            // in as well.
            ResultType = resultType;
            CompanyMatches = new List<CompanyFindResult>();
            ContactMatches = new List<int>();
        }

        public IList<CompanyFindResult> CompanyMatches
        {
            get { return _companyMatches; }
            set { _companyMatches = value; }
        }

        public IList<int> ContactMatches
        {
            get { return _contactMatches; }
            set { _contactMatches = value; }
        }

        /// <summary>
        /// Read-only; it changes only as a side effect of setting ResultType.
        /// </summary>
        public string MatchDescription
        {
            get { return matchDescription; }            
        }

        public CompanyAndContactSearchResultType ResultType
        {
            get { return resultType; }
            set
            {
                // A value not listed here leaves the previous description in place, or null if
                // none was set yet.
                switch (value)
                {
                    case CompanyAndContactSearchResultType.NotFound:
                        matchDescription = "Match not found.";
                        break;
                    case CompanyAndContactSearchResultType.ExactEmail:
                        matchDescription = "Match found on email address.";
                        break;
                    case CompanyAndContactSearchResultType.EmailDomain:
                        matchDescription = "Match found on email domain.";
                        break;
                    case CompanyAndContactSearchResultType.CompanyName:
                        matchDescription = "Match found on company name.";
                        break;
                    case CompanyAndContactSearchResultType.FirstAndLastName:
                        matchDescription = "Match found on contact name.";
                        break;
                }
                
                // Stored after the switch, so the type changes even when no case matched and the
                // description did not.
                resultType = value;
            }
        }
    }
}
