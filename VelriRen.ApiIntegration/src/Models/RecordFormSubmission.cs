/*
 * Describes a form submission: the base class holds nullable optional values that stay null when
 * unset, while the derived class adds non-nullable CampaignRecId, which reads 0 when unset, and
 * Url.
 */
using System;

namespace VelriRen.ApiIntegration.Models
{
	public class RecordFormSubmissionOptionalFields
	{
		public RecordFormSubmissionOptionalFields()
		{
		}

		#region Parameters

		public virtual int? ContactRecId { get; set; }
		public string PageType { get; set; }
		public string PageSubType { get; set; }
		public string Topic { get; set; }
		public string Version { get; set; }
		public string Status { get; set; }
		public DateTime? DateSubmitted { get; set; }

		#endregion
	}
	public class RecordFormSubmission : RecordFormSubmissionOptionalFields
	{
		public RecordFormSubmission()
		{
		}

		/// <summary>
		/// The Url setter does not check this length, so callers must compare before assigning.
		/// </summary>
		public static readonly Int32 URL_MAX_LENGTH = 2083;

		#region Parameters

		public virtual int CampaignRecId { get; set; }
		public virtual string Url { get; set; }
		
		#endregion
	}
}
