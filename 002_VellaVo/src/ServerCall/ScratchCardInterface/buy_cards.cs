namespace ServerCall.ScratchCardInterface
{
	/// <summary>
	/// Buy scratch cards
	/// </summary>
	public class buy_cards : SingleReturnClassMethod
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
		public buy_cards(int iRequestedAmount)
			: base("ScratchCardInterface", "buy_cards", iRequestedAmount.ToString())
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
