/*
 * Returns the first owner level whose Owner_Level_RecID equals the given id, found by a linear
 * scan, or null when none matches.
 */
using System.Collections.Generic;

namespace VelriRen.ApiIntegration.Helpers
{
	public class OwnerLevelApiHelper
	{
		public static Models.OwnerLevel  GetOwnerLevel(List<Models.OwnerLevel> ownerLevels, int ownerLevelRecId)
		{
			foreach (Models.OwnerLevel ownerLevel in ownerLevels)
			{
				if (ownerLevel.Owner_Level_RecID == ownerLevelRecId)
					return ownerLevel;	
			}

			return null;
		}
	}
}
