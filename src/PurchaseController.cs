/*
 * Keeps one persistent billing object that requests the product list on start and forwards buy and
 * restore requests to the plugin. It hides ads when a purchase or restore matches the first entry
 * of PurchaseId. Handlers are added in OnEnable and removed in OnDisable, so only enabled
 * instances receive billing events.
 */
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;
using UnityEngine;

public class PurchaseController : MonoBehaviour {
	private static PurchaseController _instance;
	
	private PurchaseController () {}
	
	/// <summary>
	/// Finds an instance in the scene if none is set yet and marks it to survive scene loads. It
	/// returns null when the scene has none.
	/// </summary>
	public static PurchaseController Instance  {
		get  {
			if( _instance == null )  {
				_instance = GameObject.FindObjectOfType<PurchaseController>();
				if( _instance && _instance.gameObject )  {
					DontDestroyOnLoad(_instance.gameObject);
				}
			}
			
			return _instance;
		}
	}
	public string[] PurchaseId;
	void Awake (){
   	   Debug.Log("Awake called !" + name);
	   // The first instance to wake keeps itself, and any later copy destroys its own GameObject,
	   // leaving one persistent instance.
	   if(_instance==null){
			_instance = this;
			DontDestroyOnLoad(gameObject);
		}else{
			if(_instance != this){
				Destroy(gameObject);
			}
		}
   }
	
	void Start (){
			RequestBillingProducts();
		}

	public void BuyProduct ( int num )  {
		// num indexes the plugin's configured product list, not PurchaseId.
		NPBinding.Billing.BuyProduct(NPSettings.Billing.Products[num]);
	}

	public void RestoreProduct ()  {
		NPBinding.Billing.RestorePurchases();
	}

	public void RequestBillingProducts ()  {
		NPBinding.Billing.RequestForBillingProducts(NPSettings.Billing.Products);
	}

	void OnEnable ()  {
		Billing.DidFinishRequestForBillingProductsEvent += OnDidFinishProductsRequest;
		Billing.DidFinishProductPurchaseEvent += OnDidFinishTransaction;
		Billing.DidFinishRestoringPurchasesEvent += OnDidFinishRestoringPurchases;
	}


	void OnDisable ()  {
		Billing.DidFinishRequestForBillingProductsEvent -= OnDidFinishProductsRequest;
		Billing.DidFinishProductPurchaseEvent -= OnDidFinishTransaction;
		Billing.DidFinishRestoringPurchasesEvent -= OnDidFinishRestoringPurchases;
	}
	
	void OnDidFinishRestoringPurchases ( BillingTransaction[] _transactions, string _error )  {
		// Print restore response
		Debug.Log( string.Format("Received restore purchases response. Error = {0}.", _error.GetPrintableString()));

		// Check whether any information is received. This doesn't indicate error in operation as few of the platfrom doesn't send any information on restore purchases.
		if ( _transactions != null )  {
			// If array is not null then print count of transaction information received in this request
			Debug.Log( string.Format("Count of transaction information received = {0}.", _transactions.Length));

			// Iterate through all transactions
			foreach ( BillingTransaction _transaction in _transactions )  {
				Debug.Log ("Product Identifier = "+ _transaction.ProductIdentifier);
				// The first entry hides the banner and sets hideAds. PurchaseId needs a second
				// entry whenever an identifier does not match the first.
				if(_transaction.ProductIdentifier == PurchaseId[0]){
							ConsoliAds.Instance.HideBanner();
							ConsoliAds.Instance.hideAds = true;
						} else if(_transaction.ProductIdentifier == PurchaseId[1]){
						}
			}
		}
	}
	
	void OnDidFinishTransaction ( BillingTransaction _transaction )  {
		// Check whether we have got any information
		if ( _transaction != null )  {
			// Check whether transaction was success
			if ( _transaction.VerificationState == eBillingTransactionVerificationState.SUCCESS
			   && _transaction.TransactionState == eBillingTransactionState.PURCHASED)  {
					if(_transaction.ProductIdentifier == PurchaseId[0]){
							ConsoliAds.Instance.HideBanner();
							ConsoliAds.Instance.hideAds = true;
						} else if(_transaction.ProductIdentifier == PurchaseId[1]){
						}
			}
		}
	}

	void OnDidFinishProductsRequest ( BillingProduct[] _regProductsList, string _error )  {
		if ( _error == null )  {
		}
	}
}
