/*
 * Turns partner opportunity response XML into an Opportunity model, and builds the request XML for
 * updating or fetching one. On the read path, ConvertXmlToOpportunity copies simple properties by
 * reflection, matching each property name to a child element of Opportunity. It then fills
 * forecast details, items, company, contact, address and custom fields through dedicated methods
 * and other helpers. On the write path, the Opportunity element is built the same way in reverse,
 * and the company, address, forecast and contact helpers supply nested objects as fragments. The
 * two type lists must name the same nested types, so that reflection leaves those types to the
 * dedicated steps.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

using VelriRen.ApiIntegration.Helpers.Company;
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Models.Company;
using VelriRen.ApiIntegration.Models.Opportunity;

namespace VelriRen.ApiIntegration.Helpers.Opportunity
{
	internal class OpportunityApiHelper
	{
		#region "Local Variable"

		private ApiHelper apiHelper;

		#endregion

		#region ctor
		public OpportunityApiHelper()
		{
			apiHelper = new ApiHelper();
		}
		#endregion

		/// <summary>
		/// Request skeletons that hold only the root element and its namespace declarations. With
		/// no XML declaration, FirstChild of the loaded document is this root, which the builders
		/// rely on.
		/// </summary>
		public static readonly string StarterUpdateOpportunityAction = "<UpdatePartnerOpportunityAction xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></UpdatePartnerOpportunityAction>";
		public static readonly string StarterGetOpportunityAction = "<GetPartnerOpportunityAction xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></GetPartnerOpportunityAction>";

		#region Conversion Methods
		public Models.Opportunity.Opportunity ConvertXmlToOpportunity(string xml)
		{
			Models.Opportunity.Opportunity opportunity = new Models.Opportunity.Opportunity();

			XmlDocument xmlDoc = new XmlDocument();
			// Without a resolver, external resources referenced by the input are not fetched while
			// loading.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(xml);
			
			List<Type> typesToIgnore = getTypesToIgnoreWhenConvertingXmlToOpportunity();

			// Index 1 expects the root to be the document's second child, typically after an XML
			// declaration. The Opportunity element is then taken from directly under that root,
			// and a missing one makes the loop below throw.
			XmlNode oppNode = xmlDoc.ChildNodes[1].SelectSingleNode("Opportunity");

			// Each public property is looked up as a direct child element of the same name.
			// Properties with no such element keep the value the new Opportunity gave them.
			foreach (PropertyInfo opportunityPropertyInfo in opportunity.GetType().GetProperties())
			{
				XmlNode childNode = oppNode.SelectSingleNode(opportunityPropertyInfo.Name);
				if (childNode == null)
					continue;

				// Nested collections and objects are skipped here because the add methods after
				// the loop build them from their own elements.
				if (typesToIgnore.Contains(opportunityPropertyInfo.PropertyType))
					continue;

				Type type = opportunityPropertyInfo.PropertyType;

				if (type == typeof(string))
				{
					opportunityPropertyInfo.SetValue(opportunity, childNode.InnerText, null);
				}
				else if (type == typeof(int))
				{
					// Numeric parsing uses the current culture and throws on empty or malformed
					// text. The date branch differs: it skips empty text.
					opportunityPropertyInfo.SetValue(opportunity, int.Parse(childNode.InnerText), null);
				}
				else if (type == typeof(DateTime?) || type == typeof(DateTime))
				{
					// An empty date element leaves the property at its default, which is null for
					// DateTime? and DateTime.MinValue for DateTime.
					if (string.IsNullOrEmpty(childNode.InnerText))
						continue;
					opportunityPropertyInfo.SetValue(opportunity, DateTime.Parse(childNode.InnerText), null);
				}
				else if (type == typeof(double))
				{
					opportunityPropertyInfo.SetValue(opportunity, double.Parse(childNode.InnerText), null);
				}
				else if (type == typeof(float))
				{
					opportunityPropertyInfo.SetValue(opportunity, float.Parse(childNode.InnerText), null);
				}
				else if (type == typeof(short))
				{
					opportunityPropertyInfo.SetValue(opportunity, short.Parse(childNode.InnerText), null);
				}
				else if (type == typeof(long))
				{
					opportunityPropertyInfo.SetValue(opportunity, long.Parse(childNode.InnerText), null);
				}
				else
				{
					opportunityPropertyInfo.SetValue(opportunity, childNode.InnerText, null);
				}
			}

			// These run after the reflection pass and fill only the properties it excluded, so
			// they overwrite nothing it set. Each list step needs its container element to be
			// present.
			addForecastDetailsToOpportunity(opportunity, oppNode);
			addOpportunityItemsToOpportunity(opportunity, oppNode);
			addCompanyToOpportunity(opportunity, oppNode);
			addPartnerContactToOpportunity(opportunity, oppNode);
			addCompanyAddressToOpportunity(opportunity, oppNode);
			AddCustomFields(opportunity, oppNode);

			return opportunity;
		}

		/// <summary>
		/// Must list the same nested types as getIgnorableTypes; a type dropped from here would
		/// reach the reflection branches instead of its own add method.
		/// </summary>
		private List<Type> getTypesToIgnoreWhenConvertingXmlToOpportunity()
		{
			return new List<Type>
				{
					typeof(List<ForecastDetail>),
					typeof(List<OpportunityItem>),
					typeof(Models.Company.Company),
					typeof(PartnerContact),
					typeof(CompanyAddress),
					typeof(List<OpportunityCustomField>)
				};
		}

		/// <summary>
		/// Every child of ForecastDetails becomes one ForecastDetail. A missing ForecastDetails
		/// element gives null, and the loop then throws.
		/// </summary>
		private void addForecastDetailsToOpportunity(Models.Opportunity.Opportunity opp, XmlNode oppNode)
		{
			opp.ForecastDetails = new List<ForecastDetail>();
			XmlElement forecastDetailsNode = oppNode["ForecastDetails"];
			foreach (XmlNode forecastDetailNode in forecastDetailsNode.ChildNodes)
			{
				ForecastDetail forecastDetail = new ForecastDetail();

				// Each value comes from the like-named child of the ForecastDetail node via
				// ApiHelper.GetValueFromChildNode, converted to the requested type.
				forecastDetail.Id = apiHelper.GetValueFromChildNode<int>(forecastDetailNode, "Id");
				forecastDetail.BillCycle = apiHelper.GetValueFromChildNode<string>(forecastDetailNode, "BillCycle");
				forecastDetail.Cost = apiHelper.GetValueFromChildNode<double>(forecastDetailNode, "Cost");
				forecastDetail.CycleBasis = apiHelper.GetValueFromChildNode<string>(forecastDetailNode, "CycleBasis");
				forecastDetail.Description = apiHelper.GetValueFromChildNode<string>(forecastDetailNode, "Description");

				// ForecastType is read directly so that an absent element gives an empty string.
				var subNode = forecastDetailNode.SelectSingleNode("ForecastType");
				forecastDetail.ForecastType = subNode == null ? string.Empty : subNode.InnerText;

				forecastDetail.Included = apiHelper.GetValueFromChildNode<bool>(forecastDetailNode, "Included");
				forecastDetail.Linked = apiHelper.GetValueFromChildNode<bool>(forecastDetailNode, "Linked");
				forecastDetail.OpportunityId = apiHelper.GetValueFromChildNode<int>(forecastDetailNode, "OpportunityId");
				forecastDetail.RecurringCost = apiHelper.GetValueFromChildNode<double>(forecastDetailNode, "RecurringCost");
				forecastDetail.RecurringEndDate = apiHelper.GetValueFromChildNode<DateTime?>(forecastDetailNode, "RecurringEndDate");
				forecastDetail.RecurringRevenue = apiHelper.GetValueFromChildNode<double>(forecastDetailNode, "RecurringRevenue");
				forecastDetail.RecurringStartDate = apiHelper.GetValueFromChildNode<DateTime?>(forecastDetailNode, "RecurringStartDate");
				forecastDetail.Revenue = apiHelper.GetValueFromChildNode<double>(forecastDetailNode, "Revenue");
				opp.ForecastDetails.Add(forecastDetail);
			}
		}
		
		private void addOpportunityItemsToOpportunity(Models.Opportunity.Opportunity opp, XmlNode oppNode)
		{
			opp.OpportunityItems = new List<OpportunityItem>();
			// As with forecast details, OpportunityItems must be present; the indexer returns null
			// otherwise and the loop throws. An empty element gives an empty list.
			XmlElement opportunityItemsNode = oppNode["OpportunityItems"];
			foreach (XmlNode opportunityItemNode in opportunityItemsNode.ChildNodes)
			{
				OpportunityItem opportunityItem = new OpportunityItem();
				opportunityItem.Id = apiHelper.GetValueFromChildNode<int>(opportunityItemNode, "Id");
				opportunityItem.ForecastDetailId = apiHelper.GetValueFromChildNode<int>(opportunityItemNode, "ForecastDetailId");
				opportunityItem.Cost = apiHelper.GetValueFromChildNode<double>(opportunityItemNode, "Cost");
				opportunityItem.Description = apiHelper.GetValueFromChildNode<string>(opportunityItemNode, "Description");
				opportunityItem.Dropship = apiHelper.GetValueFromChildNode<bool>(opportunityItemNode, "Dropship");
				opportunityItem.Invoice = apiHelper.GetValueFromChildNode<bool>(opportunityItemNode, "Invoice");
				opportunityItem.Taxable = apiHelper.GetValueFromChildNode<bool>(opportunityItemNode, "Taxable");
				opportunityItem.Billable = apiHelper.GetValueFromChildNode<bool>(opportunityItemNode, "Billable");
				opportunityItem.OpportunityId = apiHelper.GetValueFromChildNode<int>(opportunityItemNode, "OpportunityId");
				opportunityItem.Price = apiHelper.GetValueFromChildNode<double>(opportunityItemNode, "Price");
				opportunityItem.Quantity = apiHelper.GetValueFromChildNode<double>(opportunityItemNode, "Quantity");
				opportunityItem.ItemId = apiHelper.GetValueFromChildNode<int>(opportunityItemNode, "ItemId");
				opp.OpportunityItems.Add(opportunityItem);
			}
		}
		
		private void addCompanyToOpportunity(Models.Opportunity.Opportunity opp, XmlNode oppNode)
		{
			// The whole Opportunity element is handed over, so the company converter reads from
			// the opportunity's markup rather than from a separate company document.
			Models.Company.Company company = new CompanyApiHelper().ConvertXmlToCompany(oppNode.OuterXml, 0);
			opp.Company = company;
		}
		
		private void addPartnerContactToOpportunity(Models.Opportunity.Opportunity opp, XmlNode oppNode)
		{
			// The Contact child must exist; SelectSingleNode returns null otherwise and OuterXml
			// throws.
			PartnerContact partnerContact = new PartnerContactServiceApiHelper().ConvertXmlToPartnerContact(oppNode.SelectSingleNode("Contact").OuterXml);
			opp.Contact = partnerContact;
		}
		
		private void addCompanyAddressToOpportunity(Models.Opportunity.Opportunity opp, XmlNode oppNode)
		{
			// The address converter receives the Opportunity node itself and finds its own
			// elements within it.
			CompanyAddress companyAddress = new CompanyAddressApiHelper().ConvertXmlToCompanyAddress(oppNode);
			opp.CompanyAddress = companyAddress;
		}

		/// <summary>
		/// Each child of OpportunityCustomFields yields a field with Id, CustomValue and
		/// CustomField. The container element is required in the same way as for the other lists.
		/// </summary>
		protected void AddCustomFields(Models.Opportunity.Opportunity opp, XmlNode oppNode)
		{
			opp.OpportunityCustomFields = new List<OpportunityCustomField>();
			XmlElement customFieldsNode = oppNode["OpportunityCustomFields"];
			
			foreach (XmlNode customFieldNode in customFieldsNode.ChildNodes)
			{
				OpportunityCustomField customField = new OpportunityCustomField();
				customField.Id = apiHelper.GetValueFromChildNode<int>(customFieldNode, "Id");
				customField.CustomValue = apiHelper.GetValueFromChildNode<string>(customFieldNode, "CustomValue");
				customField.CustomField = apiHelper.GetValueFromChildNode<string>(customFieldNode, "CustomField");
				opp.OpportunityCustomFields.Add(customField);
			}            
		}
		#endregion

		#region Xml Building
		/// <summary>
		/// Builds the update request: credentials first, then an Opportunity element that every
		/// later step reaches as xmlDoc.FirstChild.LastChild. Nothing else may be appended to the
		/// root after that element, or those steps would write into the wrong node.
		/// </summary>
		public string ConvertOpportunityToAddOrUpdateXml( Models.Opportunity.Opportunity opportunity, AuthenticationCredential authenticationCredential)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(StarterUpdateOpportunityAction);

			apiHelper.AddCommonCredentialsToXmlDocument(xmlDoc, xmlDoc.FirstChild, authenticationCredential.CompanyName, authenticationCredential.Username, authenticationCredential.Password, authenticationCredential.CompanyId);
			xmlDoc.FirstChild.AppendChild(xmlDoc.CreateElement("Opportunity"));
			// The nested lists and objects are left to their own fragments below.
			List<Type> ignorableTypes = getIgnorableTypes();

			foreach (PropertyInfo propertyInfo in opportunity.GetType().GetProperties())
			{
				if (ignorableTypes.Contains(propertyInfo.PropertyType))
					continue;

				XmlElement propertyElement = xmlDoc.CreateElement(propertyInfo.Name);
				string dataPoint = apiHelper.GetStringValue(opportunity, propertyInfo);

				// Values that ApiHelper.DataIsValid rejects for the property's type are left out
				// entirely.
				if (!apiHelper.DataIsValid(propertyInfo.PropertyType, dataPoint))
					continue;

				Type type = propertyInfo.PropertyType;

				// Empty text is dropped for nullable and string properties, so an unset DateTime?
				// or a null string sends no element. Other types still get an empty element.
				if (string.IsNullOrEmpty(dataPoint))
				{
					if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
						continue;

					if (type == typeof(string))
						continue; 
				}

				propertyElement.AppendChild(xmlDoc.CreateTextNode(dataPoint));
				xmlDoc.FirstChild.LastChild.AppendChild(propertyElement);
			}

			CompanyAddressApiHelper companyAddressApiHelper = new CompanyAddressApiHelper();
			// Nested fragments follow the simple properties in a fixed order: address, company,
			// forecast details, contact, then custom fields.
			XmlElement companyAddressNode = companyAddressApiHelper.ConvertCompanyAddressToXmlFragment(opportunity.CompanyAddress, xmlDoc);
			xmlDoc.FirstChild.LastChild.AppendChild(companyAddressNode);

			CompanyApiHelper companyApiHelper = new CompanyApiHelper();
			XmlElement companyNode = companyApiHelper.ConvertCompanyToXmlFragment(opportunity.Company, xmlDoc);
			xmlDoc.FirstChild.LastChild.AppendChild(companyNode);

			OpportunityForecastRevenueHelper forecastRevenueHelper = new OpportunityForecastRevenueHelper();
			// The forecast helper returns an empty ForecastDetails element when the list is null,
			// so this append always has a node.
			XmlElement forecastDetailsNode = forecastRevenueHelper.ConvertForecastDetailToNestedOpportunityXmlFragment(opportunity.ForecastDetails, xmlDoc);
			xmlDoc.FirstChild.LastChild.AppendChild(forecastDetailsNode);

			PartnerContactServiceApiHelper contactHelper = new PartnerContactServiceApiHelper();
			xmlDoc.FirstChild.LastChild.AppendChild(contactHelper.CreateContactAddOrUpdateXml(opportunity.Contact, xmlDoc));

			// Custom fields are written only when the list has entries, and each carries just Id
			// and CustomValue; the CustomField text read on conversion is not sent.
			if (opportunity.OpportunityCustomFields != null && opportunity.OpportunityCustomFields.Count > 0)
			{
				XmlElement opportunityCustomFieldsElement = xmlDoc.CreateElement("OpportunityCustomFields");

				foreach (OpportunityCustomField opportunityCustomField in opportunity.OpportunityCustomFields)
				{
					XmlElement opportunityCustomFieldElement = xmlDoc.CreateElement("OpportunityCustomField");

					XmlElement idElement = xmlDoc.CreateElement("Id");
					idElement.AppendChild(xmlDoc.CreateTextNode(opportunityCustomField.Id.ToString()));

					XmlElement customValueElement = xmlDoc.CreateElement("CustomValue");
					customValueElement.AppendChild(xmlDoc.CreateTextNode(opportunityCustomField.CustomValue));

					opportunityCustomFieldElement.AppendChild(idElement);
					opportunityCustomFieldElement.AppendChild(customValueElement);

					opportunityCustomFieldsElement.AppendChild(opportunityCustomFieldElement);
				}

				xmlDoc.FirstChild.LastChild.AppendChild(opportunityCustomFieldsElement);
			}

			return xmlDoc.OuterXml;
		}

		/// <summary>
		/// Builds a fetch request whose root holds the credentials followed by OpportunityId, e.g.
		/// &lt;OpportunityId&gt;42&lt;/OpportunityId&gt; for id 42.
		/// </summary>
		public string FormatGetOpportunityByRecIdXml(int id, AuthenticationCredential authenticationCredential)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(StarterGetOpportunityAction);
			apiHelper.AddCommonCredentialsToXmlDocument(xmlDoc, xmlDoc.FirstChild, authenticationCredential.CompanyName, authenticationCredential.Username, authenticationCredential.Password, authenticationCredential.CompanyId);
			XmlElement opportunityIdElement = xmlDoc.CreateElement("OpportunityId");
			opportunityIdElement.AppendChild(xmlDoc.CreateTextNode(id.ToString()));
			xmlDoc.FirstChild.AppendChild(opportunityIdElement);

			return xmlDoc.OuterXml;
		}

		/// <summary>
		/// Holds the same six types as getTypesToIgnoreWhenConvertingXmlToOpportunity in a
		/// different order. Order does not matter, since callers only test with Contains.
		/// </summary>
		private List<Type> getIgnorableTypes()
		{
			List<Type> ignorableTypes = new List<Type>(new[] { typeof(List<ForecastDetail>), typeof(List<OpportunityItem>), typeof(PartnerContact), typeof(Models.Company.Company), typeof(CompanyAddress), typeof(List<OpportunityCustomField>) });
			return ignorableTypes;
		}
		#endregion 
	}
}
