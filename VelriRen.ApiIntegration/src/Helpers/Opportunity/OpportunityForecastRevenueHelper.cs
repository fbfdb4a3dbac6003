/*
 * Produces the forecast revenue request for a single forecast detail, reads one back from XML, and
 * builds the ForecastDetails fragment that OpportunityApiHelper nests in an opportunity update.
 * The standalone request places Id and OpportunityId under the root. It then splits the detail's
 * properties by name into a ForecastItem and a RecurringRevenueItem container, using the two name
 * lists. Reading searches the whole document for each property name and lets ApiHelper.SetValue
 * convert the text.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Xml;

using VelriRen.ApiIntegration.Models.Opportunity;

namespace VelriRen.ApiIntegration.Helpers.Opportunity
{
	internal class OpportunityForecastRevenueHelper
	{
		#region "Local Variables"

		public static readonly string StarterUpdatePartnerForecastRevenueAction = "<UpdatePartnerForecastRevenueAction xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></UpdatePartnerForecastRevenueAction>";
		/// <summary>
		/// Property names routed to each container. A name that matches no ForecastDetail property
		/// adds nothing, and a property named in neither list is left out of the standalone
		/// request.
		/// </summary>
		private static readonly ReadOnlyCollection<string> ForecastItemProperties = new ReadOnlyCollection<string>(new List<string> { "ForecastType", "Revenue", "Cost", "Included", "Description", "Linked", "Status" });
		private static readonly ReadOnlyCollection<string> RecurringRevenueItemProperties = new ReadOnlyCollection<string>(new List<string> { "RecurringRevenue", "RecurringCost", "BillCycle", "CycleBasis", "RecurringStartDate", "RecurringEndDate" });


		private ApiHelper apiHelper;

		#endregion

		#region ctor
		public OpportunityForecastRevenueHelper()
		{
			apiHelper = new ApiHelper();
		}
		#endregion

		#region "Conversion Methods"

		public string ConvertForecastDetailToAddOrUpdateXml( ForecastDetail forecastDetail, AuthenticationCredential credential)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(StarterUpdatePartnerForecastRevenueAction);

			apiHelper.AddCommonCredentialsToXmlDocument(xmlDoc, credential);

			// Integers always format to non-empty text, so these two elements always carry a
			// value.
			xmlDoc.FirstChild.AppendChild(GenerateNode("Id", forecastDetail.Id.ToString(), xmlDoc));
			xmlDoc.FirstChild.AppendChild(GenerateNode("OpportunityId", forecastDetail.OpportunityId.ToString(), xmlDoc));
			xmlDoc.FirstChild.AppendChild(GenerateForecastItemNode(forecastDetail, xmlDoc));
			xmlDoc.FirstChild.AppendChild(GenerateRecurringRevenueItemNode(forecastDetail, xmlDoc));

			return xmlDoc.OuterXml;
		}

		public ForecastDetail ConvertXmlToForecastDetail(string xml)
		{
			ForecastDetail revenue = new ForecastDetail();

			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(xml);

			foreach (PropertyInfo propertyInfo in revenue.GetType().GetProperties())
			{
				// The descendant search takes the first element of that name anywhere in the
				// document, so a name repeated in nested markup resolves to its first occurrence
				// in document order.
				XmlNode xmlNode = xmlDoc.SelectSingleNode("//" + propertyInfo.Name);
				if (xmlNode != null)
				{
					apiHelper.SetValue(revenue, xmlNode, propertyInfo);
				}
			}

			return revenue;
		}

		#region "Xml Generation"

		private XmlNode GenerateForecastItemNode(ForecastDetail forecastDetail, XmlDocument xmlDoc)
		{
			return GenerateItemNode(forecastDetail, "ForecastItem", ForecastItemProperties, xmlDoc);
		}

		private XmlNode GenerateRecurringRevenueItemNode(ForecastDetail forecastDetail, XmlDocument xmlDoc)
		{
			return GenerateItemNode(forecastDetail, "RecurringRevenueItem", RecurringRevenueItemProperties, xmlDoc);
		}

		private XmlNode GenerateItemNode(ForecastDetail forecastDetail, string containerElement, ReadOnlyCollection<string> applicableProperties, XmlDocument xmlDoc)
		{
			XmlNode xmlNode = GenerateNode(containerElement, string.Empty, xmlDoc);

			// Children are appended in the reflection order of the properties, not in the order of
			// the name list.
			foreach (PropertyInfo propertyInfo in forecastDetail.GetType().GetProperties())
			{
				if (!applicableProperties.Contains(propertyInfo.Name))
					continue;

				string dataPoint = apiHelper.GetStringValue(forecastDetail, propertyInfo);
				if (!apiHelper.DataIsValid(propertyInfo.PropertyType, dataPoint))
				{
					continue;
				}

				XmlNode xmlSubNode = GenerateNode(propertyInfo.Name, dataPoint, xmlDoc);
				xmlNode.AppendChild(xmlSubNode);
			}

			return xmlNode;
		}

		/// <summary>
		/// Creates an empty element, the same as passing an empty value to the overload below.
		/// </summary>
		private static XmlNode GenerateNode(string element, XmlDocument xmlDoc)
		{
			return GenerateNode(element, string.Empty, xmlDoc);
		}

		private static XmlNode GenerateNode(string element, string value, XmlDocument xmlDoc)
		{
			XmlElement xmlElement = xmlDoc.CreateElement(element);

			// A null or empty value yields an element with no text, such as <ForecastItem/>.
			if (!string.IsNullOrEmpty(value))
			{
				XmlText xmlText = xmlDoc.CreateTextNode(value);
				xmlElement.AppendChild(xmlText);
			}

			return xmlElement;
		}
		#endregion
		#endregion

		/// <summary>
		/// A null list gives an empty ForecastDetails element. Each detail becomes a ForecastDetail
		/// child holding every property that passes DataIsValid, with no split into item
		/// containers.
		/// </summary>
		public XmlElement ConvertForecastDetailToNestedOpportunityXmlFragment(List<ForecastDetail> forecastDetails, XmlDocument xmlDoc)
		{
			XmlElement forecastDetailsNode = xmlDoc.CreateElement("ForecastDetails");

			if (forecastDetails != null)
			{
				foreach (ForecastDetail forecastDetail in forecastDetails)
				{
					XmlElement forecastDetailNode = xmlDoc.CreateElement("ForecastDetail");

					foreach (PropertyInfo forecastDetailPropertyInfo in forecastDetail.GetType().GetProperties())
					{
						// Properties typed as List<ForecastDetail> are skipped. Every other
						// property is written as text, empty strings included if DataIsValid
						// accepts them.
						if (forecastDetailPropertyInfo.PropertyType == typeof(List<ForecastDetail>))
							continue;

						XmlElement propertyElement = xmlDoc.CreateElement(forecastDetailPropertyInfo.Name);
						string dataPoint = apiHelper.GetStringValue(forecastDetail, forecastDetailPropertyInfo);

						if (!apiHelper.DataIsValid(forecastDetailPropertyInfo.PropertyType, dataPoint))
							continue;


						propertyElement.AppendChild(xmlDoc.CreateTextNode(dataPoint));
						forecastDetailNode.AppendChild(propertyElement);
					}

					forecastDetailsNode.AppendChild(forecastDetailNode);
				}
			}

			return forecastDetailsNode;
		}
	}
}
