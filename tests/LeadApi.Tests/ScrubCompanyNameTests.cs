using VelriRen.ApiIntegration.Services;
using Xunit;

namespace LeadApi.Tests
{
    public class ScrubCompanyNameTests
    {
        [Fact]
        public void RemovesEachSuffixOnceInItsOrder()
        {
            Assert.Equal("Acme", CompanyAndContactSearchService.ScrubCompanyName("Acme, Inc."));
            Assert.Equal("Acme", CompanyAndContactSearchService.ScrubCompanyName("Acme Corp"));
            // Co is checked before LLC, so a Co left in front of LLC stays.
            Assert.Equal("Widget Co", CompanyAndContactSearchService.ScrubCompanyName("Widget Co LLC"));
            Assert.Equal("Disco", CompanyAndContactSearchService.ScrubCompanyName("Disco"));
        }
    }
}
