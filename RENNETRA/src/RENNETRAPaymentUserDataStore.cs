/*
 * Keeps per-user lists of purchase transactions and moves them to and from JSON.
 * RENNETRAPaymentDataStore holds one RENNETRAUserPaymentData per user name, and each of those
 * holds RENNETRAPaymentTransactionData records keyed by product id. Decode builds each level from
 * the nested arrays under userPaymentDataList and transactions, and Encode writes the same shape
 * back. Save serializes the whole store into RENNETRAUserData.PaymentData.
 */
using System.Collections.Generic;
using SimpleJSON;

public class RENNETRAPaymentTransactionData {
	private string productId;
	private string transactionId;
	private string transactionReceipt;

	public RENNETRAPaymentTransactionData(string productId, string transactionId, string transactionReceipt) {
		this.productId = productId;
		this.transactionId = transactionId;
		this.transactionReceipt = transactionReceipt;
	}

	public RENNETRAPaymentTransactionData(JSONNode data) {
		Decode(data);
	}

	public string ProductId {
		get { return productId; }
	}

	public string TransactionId {
		get { return transactionId; }
	}

	public string TransactionReceipt {
		get { return transactionReceipt; }
	}

	/// <summary>
	/// Reads the same three keys that Encode writes, so Encode followed by Decode gives back the
	/// same record.
	/// </summary>
	public void Decode(JSONNode data) {
		productId = data["productId"];
		transactionId = data["transactionId"];
		transactionReceipt = data["transactionReceipt"];
	}

	public JSONNode Encode() {
		return new JSONClass {
			{ "productId", productId },
			{ "transactionId", transactionId },
			{ "transactionReceipt", transactionReceipt },
		};
	}


}

public class RENNETRAUserPaymentData {
	private string userName;
	private List<RENNETRAPaymentTransactionData> transactions;

	public RENNETRAUserPaymentData(string userName) {
		this.userName = userName;
		this.transactions = new List<RENNETRAPaymentTransactionData>();
	}

	/// <summary>
	/// Decode sets both fields here, including a fresh transactions list.
	/// </summary>
	public RENNETRAUserPaymentData(JSONNode data) {
		Decode(data);
	}

	public string UserName {
		get { return userName; }
	}

	public List<RENNETRAPaymentTransactionData> Transactions {
		get { return transactions; }
	}

	/// <summary>
	/// Replaces any existing list rather than appending to it, so decoding twice keeps only the
	/// second data's transactions.
	/// </summary>
	public void Decode(JSONNode data) {
		userName = data["userName"];
		transactions = new List<RENNETRAPaymentTransactionData>();

		JSONArray jsonTransactions = data["transactions"].AsArray;
		foreach (JSONNode transaction in jsonTransactions) {
			transactions.Add(new RENNETRAPaymentTransactionData(transaction));
		}
	}

	public JSONNode Encode() {
		JSONClass ret = new JSONClass();
		ret["userName"] = userName;
		JSONArray jsonTransactions = new JSONArray();
		foreach (RENNETRAPaymentTransactionData transaction in transactions) {
			jsonTransactions.Add(transaction.Encode());
		}
		ret["transactions"] = jsonTransactions;

		return ret;
	}

	/// <summary>
	/// Keeps at most one record per product id. A later transaction for a product already present
	/// is dropped and the first one stays.
	/// </summary>
	public void AddTransaction(RENNETRAPaymentTransactionData newTransaction) {
		if (GetTransactionByProductId(newTransaction.ProductId) == null) {
			transactions.Add(newTransaction);
		}
	}

	public RENNETRAPaymentTransactionData GetTransactionByProductId(string productId) {
		foreach (RENNETRAPaymentTransactionData transaction in transactions) {
			// string.Compare with no options is case-sensitive and treats two nulls as equal, so a
			// null product id matches a record whose id is null.
			if (string.Compare(transaction.ProductId, productId) == 0) {
				return transaction;
			}
		}
		return null;
	}
}

public class RENNETRAPaymentDataStore {
	private List<RENNETRAUserPaymentData> userPaymentDataList;

	/// <summary>
	/// The whole store is rebuilt from the string, and Decode handles a null parse result by
	/// leaving the list empty.
	/// </summary>
	public RENNETRAPaymentDataStore(string data) {
		JSONNode jsonData = JSON.Parse(data);

		Decode(jsonData);
	}

	public void Decode(JSONNode data) {
		// The list is reset before the null check, so the store is usable even when there is no
		// data.
		userPaymentDataList = new List<RENNETRAUserPaymentData>();

		if (data == null) {
			return;
		}

		JSONArray jsonUserPaymentDataList = data["userPaymentDataList"].AsArray;
		foreach (JSONNode userPaymentData in jsonUserPaymentDataList) {
			userPaymentDataList.Add(new RENNETRAUserPaymentData(userPaymentData));
		}
	}

	public JSONNode Encode() {
		JSONClass ret = new JSONClass();
		JSONArray jsonUserPaymentDataList = new JSONArray();

		foreach (RENNETRAUserPaymentData userPaymentData in userPaymentDataList) {
			jsonUserPaymentDataList.Add(userPaymentData.Encode());
		}

		ret["userPaymentDataList"] = jsonUserPaymentDataList;

		return ret;
	}

	/// <summary>
	/// GetUserPaymentData creates the user entry when it is missing, so no null check is needed
	/// here. The change stays in memory until Save.
	/// </summary>
	public void AddTransaction(string userName, RENNETRAPaymentTransactionData transaction) {
		RENNETRAUserPaymentData userPaymentData = GetUserPaymentData(userName);

		userPaymentData.AddTransaction(transaction);
	}

	public void Save() {
		// The encoded string is stored in PaymentData, and then ForceSave is called.
		SingletonMono<RENNETRAUserData>.instance.PaymentData = Encode().ToString();
		SingletonMono<RENNETRAUserData>.instance.ForceSave();
	}

	/// <summary>
	/// Returns the first entry whose name matches by string.Compare, or adds a new empty one. A
	/// user name therefore maps to one entry, unless decoded data already held duplicates.
	/// </summary>
	public RENNETRAUserPaymentData GetUserPaymentData(string userName) {
		RENNETRAUserPaymentData existingUserPayment = null;

		foreach (RENNETRAUserPaymentData userPaymentData in userPaymentDataList) {
			if (string.Compare(userPaymentData.UserName, userName) == 0) {
				existingUserPayment = userPaymentData;
				break;
			}
		}

		if (existingUserPayment == null) {
			existingUserPayment = new RENNETRAUserPaymentData(userName);
			userPaymentDataList.Add(existingUserPayment);
		}

		return existingUserPayment;
	}
}
