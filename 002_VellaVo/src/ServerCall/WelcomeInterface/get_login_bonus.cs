/*
 * Server call WelcomeInterface.get_login_bonus without arguments. It deserialises the reply's
 * value into a new SData struct stored in m_sData, instead of populating fields of this object.
 * SData holds the bonus entries keyed by int and the milestones as an array.
 */
using System.Collections.Generic;

namespace ServerCall.WelcomeInterface
{
	public class get_login_bonus : SingleReturnClassMethod
	{
		public struct SLoginBonus
		{
			public int login_day;
			public int welcome_item_type_id;
			public int resource_group_id;
			public int resource_type_id;
			public int amount;
		}

		public struct SMilestone
		{
			public int login_day;
			public int welcome_item_type_id;
		}

		public struct SData
		{
			public int login_count;
			public int bonus_resource_type;
			public int bonus_remaining_duration;
			public Dictionary<int, SLoginBonus> bonus_list;
			public SMilestone[] milestones;
		}

		public SData m_sData;

		public get_login_bonus()
			: base("WelcomeInterface", "get_login_bonus")
		{

		}

		protected override void DeserializeValueData()
		{
			// Replaces m_sData as a whole; until this runs it holds the struct defaults, with zero
			// counts and null collections.
			m_sData = RPC.Deserialise<SData>(result.value.ToString());
		}
	}
}
