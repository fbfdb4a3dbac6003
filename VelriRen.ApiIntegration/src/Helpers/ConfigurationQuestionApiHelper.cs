/*
 * Converts configuration questions between XML and objects for ConfigurationApiHelper's read and
 * write paths. The list reader finds the ConfigurationQuestions element and passes each direct
 * ConfigurationQuestion child's markup to the single-question reader, which fills every same-named
 * public property. The writers build elements inside the caller's document so they can be appended
 * there, skipping values that fail DataIsValid.
 */
using VelriRen.ApiIntegration.Models;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace VelriRen.ApiIntegration.Helpers
{
    public class ConfigurationQuestionApiHelper
    {
        private ApiHelper apiHelper;

        #region Elements
        public static readonly string CONFIGURATION_QUESTIONS = "ConfigurationQuestions";
        public static readonly string CONFIGURATION_QUESTION = "ConfigurationQuestion";
        #endregion
        public ConfigurationQuestionApiHelper()
        {
            apiHelper = new ApiHelper();
        }

        public ConfigurationQuestion ConvertXmlToConfigurationQuestion(string xml)
        {
            var configurationQuestion = new ConfigurationQuestion();

            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(xml);

            foreach (var property in configurationQuestion.GetType().GetProperties())
            {
                // Every public property is looked up, with no supported-type filter; the
                // fragment's root is ConfigurationQuestion, so this matches its direct children,
                // and missing ones keep their defaults.
                var node = document.SelectSingleNode("//" + CONFIGURATION_QUESTION + "/" + property.Name);
                if (node != null)
                {
                    apiHelper.SetValue<ConfigurationQuestion>(configurationQuestion, node, property);
                }
            }

            return configurationQuestion;
        }

        public IList<ConfigurationQuestion> ConvertXmlToConfigurationQuestions(string xml)
        {
            var configurationQuestions = new List<ConfigurationQuestion>();

            //first find the <ConfigurationQuestions> element
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(xml);
            // Takes the first ConfigurationQuestions element anywhere in the document; if there is
            // none this is null and the next call throws.
            XmlNode nodeConfigurationQuestions = document.SelectSingleNode("//" + CONFIGURATION_QUESTIONS);
            // The relative path selects only direct ConfigurationQuestion children, so deeper
            // descendants are not read; an empty container gives an empty list.
            XmlNodeList nodeConfigurationQuestionList = nodeConfigurationQuestions.SelectNodes(CONFIGURATION_QUESTION);
            ConfigurationQuestion configurationQuestion;
            foreach (XmlNode xn in nodeConfigurationQuestionList)
            {
                configurationQuestion = ConvertXmlToConfigurationQuestion(xn.OuterXml);
                configurationQuestions.Add(configurationQuestion);
            }
            return configurationQuestions;
        }

        public XmlNode ConvertConfigurationQuestionToXmlNode(ConfigurationQuestion configurationQuestion, XmlDocument xmlDoc)
        {
            // Created in the caller's document because a node made by another XmlDocument cannot
            // be appended to it.
            XmlElement cxq = xmlDoc.CreateElement(CONFIGURATION_QUESTION);


            foreach (var property in configurationQuestion.GetType().GetProperties())
            {
                string strVal = apiHelper.GetStringValue<ConfigurationQuestion>(configurationQuestion, property);
                // The value is checked before the element is created, so a failing property adds
                // nothing.
                if (!apiHelper.DataIsValid(property.PropertyType, strVal))
                    continue;

                XmlElement el = xmlDoc.CreateElement(property.Name);
                XmlText txt = xmlDoc.CreateTextNode(strVal);
                el.AppendChild(txt);

                cxq.AppendChild(el);
            }

            return cxq;
        }

        public XmlNode ConvertConfigurationQuestionsToXmlNode(IList<ConfigurationQuestion> configurationQuestions, XmlDocument xmlDoc)
        {
            //Add <ConfigurationQuestions>
            XmlElement cxqRoot = xmlDoc.CreateElement(CONFIGURATION_QUESTIONS);

            // A null list still returns an empty ConfigurationQuestions element; otherwise each
            // question becomes one child in list order.
            if (configurationQuestions != null)
            {
                XmlNode configXml;
                foreach (var configQuestion in configurationQuestions)
                {
                    configXml = ConvertConfigurationQuestionToXmlNode(configQuestion, xmlDoc);
                    cxqRoot.AppendChild(configXml);
                }
            }
            return cxqRoot;
        }
    }
}
