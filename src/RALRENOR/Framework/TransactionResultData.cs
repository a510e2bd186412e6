/*
 * Holds the outcome of one transaction as six settable properties, all filled by the constructor.
 * ToString joins them into a single line for logging and display.
 */
using System;

namespace RALRENOR.Framework
{
	public class TransactionResultData
	{
		/// <summary>
		/// FAILED and USER_CANCELLED are shared instances with empty strings, differing only in
		/// State. Every caller gets the same object, so setting a property on one affects all later
		/// uses.
		/// </summary>
		public static TransactionResultData FAILED = new TransactionResultData(string.Empty, string.Empty, string.Empty, "Failed", false, string.Empty);
		public static TransactionResultData USER_CANCELLED = new TransactionResultData(string.Empty, string.Empty, string.Empty, "Cancelled", false, string.Empty);

		public TransactionResultData(String productId, String transactionId, String receipt, String state, Boolean isValidated, String signature)
		{
			ProductId = productId;
			TransactionId = transactionId;
			Receipt = receipt;
			State = state;
			IsValidated = isValidated;
			Signature = signature;
		}

		public String ProductId { get; set; }
		public String TransactionId { get; set; }
		public String Receipt { get; set; }
		public String State { get; set; }
		public Boolean IsValidated { get; set; }
		public String Signature { get; set; }

		public override string ToString()
		{
			// For example, FAILED prints "ProductId=" with empty values, State=Failed and
			// IsValidated=False.
			return string.Format("[TransactionResultData: ProductId={0}, TransactionId={1}, Receipt={2}, State={3}, IsValidated={4}, Signature={5}]", ProductId, TransactionId, Receipt, State, IsValidated, Signature);
		}
	}
}
