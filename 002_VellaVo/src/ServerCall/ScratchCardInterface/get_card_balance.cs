namespace ServerCall.ScratchCardInterface
{
	/// <summary>
	/// Retrieves the server call balance, which means it returns
	/// the number of paid and free scratch cards the user has.
	/// </summary>
	public class get_card_balance : SingleReturnClassMethod
	{
		/// <summary>
		/// How many paid cards the user still has.
		/// </summary>
		public int paid_cards;

		/// <summary>
		/// How many free cards the user still has.
		/// </summary>
		public int free_cards;

		/// <summary>
		/// Constructor
		/// </summary>
		public get_card_balance()
			: base("ScratchCardInterface", "get_card_balance")
		{
		}

		/// <summary>
		/// Deserializes the result value
		/// </summary>
		protected override void DeserializeValueData()
		{
			RPC.Populate(result.value.ToString(), this);
		}
	}
}
