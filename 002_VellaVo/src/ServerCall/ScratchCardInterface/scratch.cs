namespace ServerCall.ScratchCardInterface
{
	/// <summary>
	/// Scratch a scratch card.
	/// </summary>
	public class scratch : SingleReturnClassMethod
	{
		/// <summary>
		/// Prize value.
		/// </summary>
		public prize_info prize;

		/// <summary>
		/// Weekly prize info.
		/// </summary>
		public SWeeklyPrize weekly_prize;

		/// <summary>
		/// Sturct containing information about the left cards.
		/// </summary>
		public card_balance_info card_balance;

		/// <summary>
		/// Structure containing weekly prize info
		/// </summary>
		public struct SWeeklyPrize
		{
			/// <summary>
			/// is 1 if the current prize can be doubled; otherwise 0
			/// </summary>
			public int price_possible;
			/// <summary>
			/// is an UNIX Timestamp as long as the prize can be doubled;
			/// </summary>
			public int end_time;
			/// <summary>
			/// is the icon id;
			/// </summary>
			public int icon_id;
			/// <summary>
			/// is e.g. the coin amount as long as the weekly prize icon is shown;
			/// </summary>
			public float amount;
			/// <summary>
			/// is the product group of the weekly prize.
			/// </summary>
			public int product_group;
		}

		/// <summary>
		/// Structure containing remaining card info
		/// </summary>
		public struct card_balance_info
		{
			/// <summary>
			/// shows how many paid cards the user has left;
			/// </summary>
			public int paid_cards;
			/// <summary>
			/// shows how many free cards the user has left.
			/// </summary>
			public int free_cards;
		}

		/// <summary>
		/// Structure containing prize info
		/// </summary>
		public struct prize_info
		{
			/// <summary>
			/// is the type of prize (ID)
			/// </summary>
			public int prize_type_id;
			/// <summary>
			/// is for further prize type usage
			/// </summary>
			public int prize_type_parameter;
			/// <summary>
			/// is the amount of the prize
			/// </summary>
			public int amount;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public scratch()
			: base("ScratchCardInterface", "scratch")
		{
		}

		/// <summary>
		/// Deserializes the result value
		/// </summary>
		protected override void DeserializeValueData()
		{
			RPC.Populate(result.value.ToString(), this);
		}

		/// <summary>
		/// Async callback delegate
		/// </summary>
		public delegate void AsyncCB(scratch clScratch);

		/// <summary>
		/// Async callback
		/// </summary>
		private AsyncCB m_asyncCB;

		/// <summary>
		/// Constructor
		/// </summary>
		public scratch(AsyncCB asyncCB)
		{
			// Save callback
			m_asyncCB = asyncCB;

			// Start call
			StartCalling();
		}

		/// <summary>
		/// Async call implementation
		/// </summary>
		public override void DoCalling(object stateInfo)
		{
			// First receive result
			scratch scratch = new scratch();

			// Send
			m_asyncCB(scratch);
		}
	}
}
