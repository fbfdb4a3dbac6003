/*
 * Wraps the editable list of free-mail domain fragments that is stored as JSON, together with a
 * fixed ReadMe text that is serialized alongside it so the saved file explains how to edit it.
 */
using System.Collections.Generic;

namespace LeadApi.Model.Entities
{
    public class Freemail
    {
        /// <summary>
        /// The only constructor; when deserializing, Json.NET passes it the stored list by matching
        /// the parameter name to FreemailList.
        /// </summary>
        public Freemail(IList<string> freemailList)
        {
            FreemailList = freemailList;
        }

        public virtual string ReadMe
        {
            get { return "This file can be modified to add or delete freemails. Freemails exclude form submissions from finding a company by email domain. Freemails must be formatted with a domain and extension. The final file can be validated by going to http://jsonviewer.stack.hu/, pasting the file contents into the text field, then click the Viewer tab. It should load the freemails into a read-only view. If the message Invalid JSON variable appears, check the formatting of the text file. At any time this file can be reverted by deleting it and performing a new submisison."; }
        }

        public virtual IList<string> FreemailList { get; set; }
    }
}
