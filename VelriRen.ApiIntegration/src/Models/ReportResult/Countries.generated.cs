/*
 * Holds one row of the Countries report: a record id plus the country name and the captions for
 * its city, state and zip fields, all stored exactly as given. GetReportName returns the fixed
 * report name.
 */
using System;

using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.ReportResult
{
	public class CountriesReportResult : IReportResult
	{
		private Int32 __country_recid__;
		private String __country__;
		private String __city_caption__;
		private String __state_caption__;
		private String __zip_caption__;

		/// <summary>
		/// The properties are virtual, so a subclass can override any of them; GetReportName is not
		/// virtual.
		/// </summary>
		public virtual Int32 Country_RecID
		{
			get { return __country_recid__; }
			set { __country_recid__ = value; }
		}

		public virtual String Country
		{
			get { return __country__; }
			set { __country__ = value; }
		}

		public virtual String City_Caption
		{
			get { return __city_caption__; }
			set { __city_caption__ = value; }
		}

		public virtual String State_Caption
		{
			get { return __state_caption__; }
			set { __state_caption__ = value; }
		}

		public virtual String Zip_Caption
		{
			get { return __zip_caption__; }
			set { __zip_caption__ = value; }
		}

		public String GetReportName()
		{
			return "Countries";
		}

	}
}
