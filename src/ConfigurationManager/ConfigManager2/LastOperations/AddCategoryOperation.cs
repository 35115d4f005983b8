/*
 * Carries a single settable ConfigurationGroupInfo value as its only member.
 */
using LORRIVEX.Utils.ConfigManager2;

namespace LORRIVEX.Utils.ConfigurationManager.ConfigManager2.LastOperations
{
	public class AddCategoryOperation
	{
		public ConfigurationGroupInfo AddedItem { get; set; }
	}
}
