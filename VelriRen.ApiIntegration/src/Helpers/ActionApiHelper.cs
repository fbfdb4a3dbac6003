/*
 * Turns action objects into request XML and response XML into typed result lists.
 * ConvertIActionToXml serializes an action, re-parses that markup as the document root, then adds
 * credentials and default namespaces to it. ConvertXmlToIResult asks a blank result for its
 * container element names and deserializes each matching element on its own. Both methods share
 * one static ApiHelper through apiHelperFactory.
 */
using System;
using System.Collections.Generic;
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Models.Company;
using System.Xml;
using VelriRen.ApiIntegration.Models.FindResult;
using VelriRen.ApiIntegration.Interfaces;
namespace VelriRen.ApiIntegration.Helpers
{
    internal class ActionApiHelper
    {
        private static readonly ApiHelper apiHelper = new ApiHelper();
        private static ApiHelper apiHelperFactory
        {
            get
            {
                return apiHelper;
            }
        }

        public static string ConvertIActionToXml<A>(IAction iAction, AuthenticationCredential authenticationCredential)
        {
            XmlDocument xmlDoc = new XmlDocument();
            ApiHelper apiHelper = new ApiHelper();
            XmlNode rootNode =
                apiHelper.XmlSerialize<A>(
                            iAction,
                            iAction.GetActionName(),
                            iAction.GetActionDataContainer(),
                            xmlDoc);

            var iActionXml = rootNode.OuterXml;

            // Reloading the same document from the serialized markup makes that node the document
            // element, which the credential and namespace steps after it work on.
            xmlDoc.LoadXml(iActionXml);

            //add common credentials customer should use to login.
            apiHelperFactory.AddCommonCredentialsToXmlDocument(xmlDoc, authenticationCredential);

            ApiHelper.AddDefaultNamspacesToDocumentElement(xmlDoc);

            return xmlDoc.OuterXml;
        }

        public static IList<R> ConvertXmlToIResult<R>(string xml) where R : IResult
        {
            var fResultList = new List<R>();

            // This instance is used only to read the container names; R needs a public
            // parameterless constructor or this throws.
            R holderR = Activator.CreateInstance<R>();

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);

            // Example: with set container Items and result container Item the path is
            // //Items/Item, matching anywhere in the document; no matches yields an empty list.
            XmlNodeList nodeList = xmlDoc.SelectNodes("//" + holderR.GetResultSetContainer() + "/" + holderR.GetResultContainer());
            R resultObject;
            foreach (XmlNode node in nodeList)
            {
                resultObject = apiHelperFactory.XmlDeserialize<R>(node.OuterXml, holderR.GetResultContainer());
                fResultList.Add(resultObject);
            }

            return fResultList;
        }
    }
}
