using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using VelriRen.ApiIntegration.Helpers;
using VelriRen.ApiIntegration.Interfaces;
using VelriRen.ApiIntegration.Models;

namespace VelriRen.ApiIntegration.Services
{
    /// <summary>
    /// Each call is a fresh API round trip, signed with the construction-time credential. Nothing
    /// is cached between calls.
    /// </summary>
    public class ServiceTicketService
    {
        private IApiWebService apiWebService;
        private ApiHelper apiHelper;
        private ServiceTicketApiHelper serviceTicketApiHelper;
        private AuthenticationCredential authenticationCredential;

        public ServiceTicketService(IApiWebService apiWebService, AuthenticationCredential authenticationCredential)
        {
            this.authenticationCredential = authenticationCredential;
            this.apiWebService = apiWebService;
            this.serviceTicketApiHelper = new ServiceTicketApiHelper();
            this.apiHelper = new ApiHelper();
        }

        /// <summary>
        /// Same as the other constructor, but assembles the credential from separate values.
        /// </summary>
        public ServiceTicketService(IApiWebService apiWebService, string apiWebServiceUrl, string userName, string password, string companyName, string companyId)
        {
            this.authenticationCredential = new AuthenticationCredential { Url = apiWebServiceUrl, Username = userName, Password = password, CompanyName = companyName, CompanyId = companyId };
            this.apiWebService = apiWebService;
            this.serviceTicketApiHelper = new ServiceTicketApiHelper();
            this.apiHelper = new ApiHelper();
        }

        /// <summary>
        /// Create a service ticket in VelriRen.
        /// </summary>
        /// <param name="serviceTicket">The service ticket to create.</param>
        /// <returns>Service ticket if created, null otherwise.</returns>
        public ServiceTicket CreateServiceTicket(ServiceTicket serviceTicket, string newTicketContactEmailLookup = null)
        {
            // The optional contact email lookup is handed to the helper as given, and null is the
            // default.
            var xml = serviceTicketApiHelper.ConvertServiceTicketToXml(Constants.XmlType.Create,
                                                                       serviceTicket,
                                                                       authenticationCredential.CompanyName,
                                                                       authenticationCredential.Username,
                                                                       authenticationCredential.Password,
                                                                       authenticationCredential.CompanyId,
                                                                       newTicketContactEmailLookup);
            var response = apiWebService.ProcessClientAction(xml);
            return serviceTicketApiHelper.ConvertXmlToServiceTicket(response);
        }

        /// <summary>
        /// Update a service ticket in VelriRen
        /// </summary>
        /// <param name="serviceTicket">The service ticket to update.</param>
        /// <returns>Service ticket if updated, null otherwise.</returns>
        public ServiceTicket UpdateServiceTicket(ServiceTicket serviceTicket)
        {
            //We must load the current ticket information
            var newServiceTicket = GetServiceTicketByRecId(serviceTicket.SRServiceRecID);

            // A record id below 1 marks a ticket that could not be loaded. The status-change
            // methods catch the ArgumentException thrown here.
            if (newServiceTicket.SRServiceRecID < 1) throw new ArgumentException(string.Format("Could not retrieve service ticket {0}.", serviceTicket.SRServiceRecID.ToString()));

            //Copying the fields
            serviceTicketApiHelper.CopyValuesFromOldTicketToNewTicket(newServiceTicket, serviceTicket);

            // The freshly loaded ticket, not the caller's object, is serialized. Which of the
            // caller's values reach it is decided by the copy helper.
            var xml = serviceTicketApiHelper.ConvertServiceTicketToXml(Constants.XmlType.Update,
                                                                       newServiceTicket,
                                                                       authenticationCredential.CompanyName,
                                                                       authenticationCredential.Username,
                                                                       authenticationCredential.Password,
                                                                       authenticationCredential.CompanyId);
            var response = apiWebService.ProcessClientAction(xml);

            return serviceTicketApiHelper.ConvertXmlToServiceTicket(response);
        }

        /// <summary>
        /// Get a service ticket in VelriRen
        /// </summary>
        /// <param name="serviceTicketRecid">The ID of the service ticket to load.</param>
        /// <returns>Service ticket.</returns>
        public ServiceTicket GetServiceTicketByRecId(int serviceTicketRecid)
        {

            var xmldoc = new XmlDocument();
            // The template's first node must be the action element, because all fields are
            // appended to FirstChild. A leading XML declaration would take that place.
            xmldoc.LoadXml(ServiceTicketApiHelper.StarterGetServiceTicketAction);

            var actionnode = xmldoc.FirstChild;

            // Credential elements are added before the request fields.
            apiHelper.AddCommonCredentialsToXmlDocument(xmldoc,
                                                        actionnode,
                                                        authenticationCredential.CompanyName,
                                                        authenticationCredential.Username,
                                                        authenticationCredential.Password,
                                                        authenticationCredential.CompanyId);
            apiHelper.AddElementToXmlDocument(xmldoc, actionnode, "SrServiceRecid", serviceTicketRecid.ToString());
            // Internal analysis is requested on every load, including the one made inside each
            // update.
            apiHelper.AddElementToXmlDocument(xmldoc, actionnode, "IncludeInternalAnalysis", "true");

            var response = apiWebService.ProcessClientAction(xmldoc.OuterXml);

            var serviceTicket = serviceTicketApiHelper.ConvertXmlToServiceTicket(response);

            return serviceTicket;
        }

        /// <summary>
        /// Change a ticket status.
        /// </summary>
        /// <param name="serviceTicketRecid">The ID of the service ticket to update.</param>
        /// <param name="statusDescription">The name of the status this ticket is being changed to.</param>
        /// <param name="handleTicketNotFoundIssue">If the ticket cannot be updated, this method will be called with the ticket ID, status and company ID.</param>
        /// <returns>Service ticket.</returns>
       public ServiceTicket ChangeServiceTicketStatus(int serviceTicketRecid, string statusDescription, int companyRecid, HandleTicketNotFoundIssue handleTicketNotFoundIssue)
       {
            // If the update throws ArgumentException, this empty ticket is returned instead of
            // null.
            var serviceTicket = new ServiceTicket();
            // Together with the load inside UpdateServiceTicket, this makes two reads before the
            // write.
            var serviceTicketLoaded = GetServiceTicketByRecId(serviceTicketRecid);
            serviceTicketLoaded.StatusName = statusDescription;

            // Only ArgumentException is caught. A failure in the first load or in the write itself
            // propagates.
            try
            {
                serviceTicket = UpdateServiceTicket(serviceTicketLoaded);
            }
            catch (ArgumentException)
            {
                // The callback receives the requested record id, plus the status and company id
                // that were passed in.
                handleTicketNotFoundIssue(serviceTicketRecid, statusDescription, companyRecid);
            }

            return serviceTicket;
        }

       /// <summary>
       /// Change a ticket status without processing notifications.
       /// </summary>
       /// <param name="serviceTicketRecid">The ID of the service ticket to update.</param>
       /// <param name="statusDescription">The name of the status this ticket is being changed to.</param>
       /// <param name="handleTicketNotFoundIssue">If the ticket cannot be updated, this method will be called with the ticket ID, status and company ID.</param>
       /// <returns>Service ticket.</returns>
       public ServiceTicket ChangeServiceTicketStatusWithoutNotification(int serviceTicketRecid, string statusDescription, int companyRecid, HandleTicketNotFoundIssue handleTicketNotFoundIssue)
       {
           var serviceTicket = new ServiceTicket();
           var serviceTicketLoaded = GetServiceTicketByRecId(serviceTicketRecid);
           serviceTicketLoaded.StatusName = statusDescription;
           // Same flow as ChangeServiceTicketStatus, except the update is sent with notifications
           // off.
           serviceTicketLoaded.ProcessNotifications = false;
           try
           {
               serviceTicket = UpdateServiceTicket(serviceTicketLoaded);
           }
           catch (ArgumentException)
           {
               handleTicketNotFoundIssue(serviceTicketRecid, statusDescription, companyRecid);
           }

           return serviceTicket;
       }

        /// <summary>
        /// Converts xml containing service tickets into a list containing service tickets.
        /// </summary>
        /// <param name="xml">The xml containing services from the VelriRen report Services.</param>
        /// <returns>List containing service tickets.</returns>
        public List<ServiceTicket> ConvertFromReportXmlToServices(string xml)
        {
            var services = new List<ServiceTicket>();
            var xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            // Without a resolver, external entities in the report are not fetched.
            xmlDoc.LoadXml(xml);

            foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes)
            {
                // Only the root's Results children are read, one ticket per child. No Results
                // means an empty list.
                if (node.Name != "Results")
                {
                    continue;
                }

                foreach (XmlNode serviceNode in node.ChildNodes)
                {
                    var service = new ServiceTicket();

                    // A property is matched case-sensitively against every child element's
                    // attribute values, and the last match wins. Unmatched properties keep their
                    // defaults. Children must be elements, because text and comment nodes have no
                    // attributes.
                    foreach (var property in service.GetType().GetProperties())
                    {
                        foreach (XmlNode contextNode in serviceNode.ChildNodes)
                        {
                            foreach (XmlAttribute attribute in contextNode.Attributes)
                            {
                                if (attribute.Value == property.Name)
                                {
                                    var value = contextNode.InnerText;
                                    if (property.PropertyType == typeof(Nullable<int>))
                                    {
                                        // Empty text leaves nullable properties null. A plain int
                                        // or bool needs non-empty text, or Parse throws.
                                        if (string.IsNullOrEmpty(value)) continue;
                                        property.SetValue(service, int.Parse(value), null);
                                    }
                                    else if (property.PropertyType == typeof(int))
                                    {
                                        property.SetValue(service, int.Parse(value), null);
                                    }
                                    else if (property.PropertyType == typeof(Nullable<bool>))
                                    {
                                        if (string.IsNullOrEmpty(value)) continue;
                                        property.SetValue(service, bool.Parse(value), null);
                                    }
                                    else if (property.PropertyType == typeof(bool))
                                    {                   
                                        property.SetValue(service, bool.Parse(value), null);
                                    }
                                    else if (property.PropertyType == typeof(Nullable<DateTime>))
                                    {
                                        if (string.IsNullOrEmpty(value)) continue;
                                        // Parsed with the current culture.
                                        property.SetValue(service, DateTime.Parse(value), null);
                                    }
                                    else
                                    {
                                        // Any other property type receives the raw text, so it
                                        // must be a string.
                                        property.SetValue(service, value, null);
                                    }
                                }
                            }
                        }
                    }
                    
                    services.Add(service);
                }
            }

            return services;
        }
    }
}
