// Stand-in for the native billing plug-in (VoxelBusters.NativePlugins) and its string helper
// (VoxelBusters.Utility). The store answers unpaid: only a test's own MarkPaid call makes a
// product paid, and then buying or restoring it answers purchased and verified.
using System;
using System.Collections.Generic;
using System.Linq;

namespace VoxelBusters.NativePlugins {

	public enum eBillingTransactionState { PURCHASED, FAILED }

	public enum eBillingTransactionVerificationState { SUCCESS, FAILED }

	public class BillingProduct {
		public string ProductIdentifier;
	}

	public class BillingTransaction {
		public string ProductIdentifier;
		public eBillingTransactionState TransactionState;
		public eBillingTransactionVerificationState VerificationState;
	}

	public class Billing {
		public static event Action<BillingProduct[], string> DidFinishRequestForBillingProductsEvent;
		public static event Action<BillingTransaction> DidFinishProductPurchaseEvent;
		public static event Action<BillingTransaction[], string> DidFinishRestoringPurchasesEvent;

		readonly HashSet<string> paid = new HashSet<string> ();

		/// <summary>For tests only: the store now holds this product as paid.</summary>
		public void MarkPaid (string productIdentifier) {
			paid.Add (productIdentifier);
		}

		public void RequestForBillingProducts (BillingProduct[] products) {
			DidFinishRequestForBillingProductsEvent?.Invoke (products, null);
		}

		public void BuyProduct (BillingProduct product) {
			DidFinishProductPurchaseEvent?.Invoke (Transaction (product.ProductIdentifier));
		}

		public void RestorePurchases () {
			DidFinishRestoringPurchasesEvent?.Invoke (paid.Select (Transaction).ToArray (), null);
		}

		BillingTransaction Transaction (string productIdentifier) {
			bool isPaid = paid.Contains (productIdentifier);
			return new BillingTransaction {
				ProductIdentifier = productIdentifier,
				TransactionState = isPaid ? eBillingTransactionState.PURCHASED : eBillingTransactionState.FAILED,
				VerificationState = isPaid ? eBillingTransactionVerificationState.SUCCESS : eBillingTransactionVerificationState.FAILED
			};
		}
	}

	public static class NPBinding {
		public static Billing Billing = new Billing ();
	}

	public class BillingSettings {
		public BillingProduct[] Products = new BillingProduct[0];
	}

	public static class NPSettings {
		public static readonly BillingSettings Billing = new BillingSettings ();
	}
}

namespace VoxelBusters.Utility {

	public static class StringExtensions {
		public static string GetPrintableString (this string value) {
			return value ?? "null";
		}
	}
}
