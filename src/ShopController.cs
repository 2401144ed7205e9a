/*
 * Sells in-game currency and hero upgrades through the UM_InAppService client, then applies what
 * was bought to SaveLocalGame. Start calls init, which registers the nested IapTransactionObserver
 * and connects the shared client, or reuses an existing connection. It then calls
 * GetPriceFromServer to copy store prices into the static price strings and the on-screen labels.
 * Button handlers and the static Buy methods route a product id into Buy, which queues a payment.
 * The store later reports the result to the observer, whose Purchased and Restored cases pass the
 * product id to UnlockProducts for crediting. The client, the observer and every price string are
 * static, so they are shared by all ShopController instances.
 */
using System.Collections.Generic;
using UnityEngine;
using SA.Foundation.Templates;
using SA.CrossPlatform.InApp;

public class ShopController: MonoBehaviour
{
	/// <summary>
	/// Root object of the shop panel, which CloseShop deactivates.
	/// </summary>
	public GameObject Shop;
	public GameObject RestoreOb;
	
	/// <summary>
	/// Labels filled by GetPriceFromServer for the five diamond packs and five stone packs. If a
	/// product is not found or is inactive, its label keeps whatever text it had before.
	/// </summary>
	public tk2dTextMesh txt10000Diamons;
	public tk2dTextMesh txt25000Diamons;
	public tk2dTextMesh txt60000Diamons;
	public tk2dTextMesh txt150000Diamons;
	public tk2dTextMesh txt350000Diamons;
	public tk2dTextMesh txt5Stones;
	public tk2dTextMesh txt12Stones;
	public tk2dTextMesh txt25Stones;
	public tk2dTextMesh txt60Stones;
	public tk2dTextMesh txt150Stones;

	/// <summary>
	/// Hero price strings start with these fallback values. GetPriceFromServer overwrites them only
	/// when the store returns an active product. They are public static, so they can be read
	/// without a ShopController instance.
	/// </summary>
	public static string buy_linaPR = "0.99$";
	public static string buy_winPR = "1.99$";
	public static string buy_encPR = "1.99$";
	public static string max_droPR = "4.99$";
	public static string max_earPR = "9.99$";
	public static string max_slaPR = "14.99$";
	public static string max_gorPR = "9.99$";
	public static string max_priPR = "9.99$";
	public static string max_panPR = "9.99$";
	public static string max_winPR = "14.99$";
	public static string max_yurPR = "4.99$";
	public static string max_NVMPR = "19.99$";
	public static string max_TinyPR = "14.99$";
	public static string max_encPR = "14.99$";

	//dia mua
	public static string _10000DiamonPR;
	/// <summary>
	/// Pack prices have no fallback and stay null until GetPriceFromServer finds an active product.
	/// </summary>
	public static string _25000DiamonPR;
	public static string _60000DiamonPR;
	public static string _150000DiamonPR;
	public static string _350000DiamonPR;

	//da mua
	public static string _5stonesPR;
	public static string _12stonesPR;
	public static string _25stonesPR;
	public static string _60stonesPR;
	public static string _150stonesPR;

	//dia mua
	public const string _10000Diamon = "com.brinovo.game.defense.heroes.premium.10000diamonds";
	/// <summary>
	/// Store product ids. The same constants are used to look up prices, to request payments and as
	/// switch labels in UnlockProducts, so a changed id must be changed once here to keep all three
	/// in step.
	/// </summary>
	public const string _25000Diamon = "com.brinovo.game.defense.heroes.premium.25000diamonds";
	public const string _60000Diamon = "com.brinovo.game.defense.heroes.premium.60000diamonds";
	public const string _150000Diamon = "com.brinovo.game.defense.heroes.premium.150000diamonds";
	public const string _350000Diamon = "com.brinovo.game.defense.heroes.premium.350000diamonds";

	//da mua
	public const string _5stones = "com.brinovo.game.defense.heroes.premium.5stones";
	public const string _12stones = "com.brinovo.game.defense.heroes.premium.12stones";
	public const string _25stones = "com.brinovo.game.defense.heroes.premium.25stones";
	public const string _60stones = "com.brinovo.game.defense.heroes.premium.60stones";
	public const string _150stones = "com.brinovo.game.defense.heroes.premium.150stones";

	//3 buylock
	public const string buy_lina = "com.brinovo.game.defense.heroes.premium.lina";
	/// <summary>
	/// Buying one of these adds one level to a hero slot in UnlockProducts.
	/// </summary>
	public const string buy_win = "com.brinovo.game.defense.heroes.premium.windrunner";
	public const string buy_enc = "com.brinovo.game.defense.heroes.premium.enchantress";

	//4 max

	public const string max_dro = "com.brinovo.game.defense.heroes.premium.max.traxex";
	public const string max_ear = "com.brinovo.game.defense.heroes.premium.max.es";
	public const string max_sla = "com.brinovo.game.defense.heroes.premium.max.slayer";
	public const string max_gor = "com.brinovo.game.defense.heroes.premium.max.medusa";
	public const string max_pri = "com.brinovo.game.defense.heroes.premium.max.mirana";
	public const string max_pan = "com.brinovo.game.defense.heroes.premium.max.panda";
	public const string max_win = "com.brinovo.game.defense.heroes.premium.max.windrunner";
	public const string max_yur = "com.brinovo.game.defense.heroes.premium.max.yur";
	public const string max_nvm = "com.brinovo.game.defense.heroes.premium.max.nevermore";
	public const string max_tiny = "com.brinovo.game.defense.heroes.premium.max.tiny";
	public const string max_enc = "com.brinovo.game.defense.heroes.premium.max.enchantress";
	
	public static bool inited = false;
	
	/// <summary>
	/// Client cached by init. Buy and RestorePurchase read IsConnected on it, so init must have run
	/// before either is called.
	/// </summary>
	private static SA.CrossPlatform.InApp.UM_iInAppClient inAppClient;
	
	/// <summary>
	/// Observer that holds a reference to the controller that created it. A new one is built only
	/// when init finds the client disconnected.
	/// </summary>
	private static IapTransactionObserver iapObserver;

	private static Dictionary<string, int> gm;
	// Use this for initialization
	void Start()
	{
		// Prices and the observer are set up as soon as the shop object starts.
		init ();
	}
	
	/// <summary>
	/// When the client is already connected, init skips registering a new observer and only
	/// refreshes prices. Otherwise it sets the observer before calling Connect, so the observer is
	/// in place by the time any transaction is reported. The Connect callback ignores its result,
	/// and GetPriceFromServer's own IsConnected check makes a failed connect a no-op.
	/// </summary>
	public void init()
	{
		
		inAppClient = UM_InAppService.Client;
		
		if (!inAppClient.IsConnected) {
			
			
			iapObserver = new IapTransactionObserver(this);
			UM_InAppService.Client.SetTransactionObserver(iapObserver);

			inAppClient.Connect (result => {


				
				GetPriceFromServer ();
				
			});
		} else {
			
			
			
			GetPriceFromServer ();
		}
	}


	void GetPriceFromServer()
	{
		// Without a connection there are no product details to read, so all prices and labels are
		// left unchanged.
		if (!inAppClient.IsConnected)
			return;
		
		// The same lookup is repeated for every product id. A null result means the id is unknown,
		// and IsActive false means the product is not offered. Either way that product's previous
		// price and label stay as they were.
		UM_iProduct prod;

		prod = UM_InAppService.Client.GetProductById(_10000Diamon);
		if (prod != null) {
			if (prod.IsActive) {

				_10000DiamonPR = prod.Price;
				txt10000Diamons.text = _10000DiamonPR;

			}
		}
		
		prod = null;
		prod = UM_InAppService.Client.GetProductById(_25000Diamon);
		if (prod != null) {
			if (prod.IsActive) {
				
				_25000DiamonPR = prod.Price;
				txt25000Diamons.text = _25000DiamonPR;
				
			}
		}

		prod = null;
		prod = UM_InAppService.Client.GetProductById(_60000Diamon);
		if (prod != null) {
			if (prod.IsActive) {
				
				_60000DiamonPR = prod.Price;
				txt60000Diamons.text = _60000DiamonPR;
				
			}
		}

		prod = null;
		prod = UM_InAppService.Client.GetProductById(_150000Diamon);
		if (prod != null) {
			if (prod.IsActive) {
				
				_150000DiamonPR = prod.Price;
				txt150000Diamons.text = _150000DiamonPR;
				
			}
		}

		prod = null;
		prod = UM_InAppService.Client.GetProductById(_350000Diamon);
		if (prod != null) {
			if (prod.IsActive) {
				
				_350000DiamonPR = prod.Price;
				txt350000Diamons.text = _350000DiamonPR;
				
			}
		}
		
		prod = null;
		prod = UM_InAppService.Client.GetProductById(_5stones);
		if (prod != null) {
			if (prod.IsActive) {
				
				_5stonesPR = prod.Price;
				txt5Stones.text = _5stonesPR;
				
			}
		}
		
		prod = null;
		prod = UM_InAppService.Client.GetProductById(_12stones);
		if (prod != null) {
			if (prod.IsActive) {
				
				_12stonesPR = prod.Price;
				txt12Stones.text = _12stonesPR;
				
			}
		}
		
		prod = null;
		prod = UM_InAppService.Client.GetProductById(_25stones);
		if (prod != null) {
			if (prod.IsActive) {
				
				_25stonesPR = prod.Price;
				txt25Stones.text = _25stonesPR;
				
			}
		}
		
		prod = null;
		prod = UM_InAppService.Client.GetProductById(_60stones);
		if (prod != null) {
			if (prod.IsActive) {
				
				_60stonesPR = prod.Price;
				txt60Stones.text = _60stonesPR;
				
			}
		}

		prod = null;
		prod = UM_InAppService.Client.GetProductById(_150stones);
		if (prod != null) {
			if (prod.IsActive) {
				
				_150stonesPR = prod.Price;
				txt150Stones.text = _150stonesPR;
				
			}
		}
		
		// From here on, the hero products update only their static price strings, because this
		// class has no label for them.
		prod = null;
		prod = UM_InAppService.Client.GetProductById(buy_lina);
		if (prod != null) {
			if (prod.IsActive) {
			
				buy_linaPR = prod.Price;
			
			}
		}

		prod = null;
		prod = UM_InAppService.Client.GetProductById(buy_win);
		if (prod != null) {
			if (prod.IsActive) {
				
				buy_winPR = prod.Price;
				
			}
		}

		prod = null;
		prod = UM_InAppService.Client.GetProductById(buy_enc);
		if (prod != null) {
			if (prod.IsActive) {
				
				buy_encPR = prod.Price;
				
			}
		}
		
		prod = null;
		prod = UM_InAppService.Client.GetProductById(max_dro);
		if (prod != null) {
			if (prod.IsActive) {
				
				max_droPR = prod.Price;
				
			}
		}
		
		prod = null;
		prod = UM_InAppService.Client.GetProductById(max_ear);
		if (prod != null) {
			if (prod.IsActive) {
				
				max_earPR = prod.Price;
				
			}
		}	
		
		prod = null;
		prod = UM_InAppService.Client.GetProductById(max_sla);
		if (prod != null) {
			if (prod.IsActive) {
				
				max_slaPR = prod.Price;
				
			}
		}
		
		prod = null;
		prod = UM_InAppService.Client.GetProductById(max_gor);
		if (prod != null) {
			if (prod.IsActive) {
				
				max_gorPR = prod.Price;
				
			}
		}
		
		prod = null;
		prod = UM_InAppService.Client.GetProductById(max_pri);
		if (prod != null) {
			if (prod.IsActive) {
				
				max_priPR = prod.Price;
				
			}
		}
		
		prod = null;
		prod = UM_InAppService.Client.GetProductById(max_pan);
		if (prod != null) {
			if (prod.IsActive) {
				
				max_panPR = prod.Price;
				
			}
		}
		
		prod = null;
		prod = UM_InAppService.Client.GetProductById(max_win);
		if (prod != null) {
			if (prod.IsActive) {
				
				max_winPR = prod.Price;
				
			}
		}
		
		prod = null;
		prod = UM_InAppService.Client.GetProductById(max_yur);
		if (prod != null) {
			if (prod.IsActive) {
				
				max_yurPR = prod.Price;
				
			}
		}
		
		prod = null;
		prod = UM_InAppService.Client.GetProductById(max_nvm);
		if (prod != null) {
			if (prod.IsActive) {
				
				max_NVMPR = prod.Price;
				
			}
		}
		
		prod = null;
		prod = UM_InAppService.Client.GetProductById(max_tiny);
		if (prod != null) {
			if (prod.IsActive) {
				
				max_TinyPR = prod.Price;
				
			}
		}
		
		prod = null;
		prod = UM_InAppService.Client.GetProductById(max_enc);
		if (prod != null) {
			if (prod.IsActive) {
				
				max_encPR = prod.Price;
				
			}
		}
	}
	
	/// <summary>
	/// Called with the product id of each purchased or restored transaction. isPur is set before
	/// the switch, so an id that matches no case still sets it and still shows the success dialog,
	/// with nothing credited.
	/// </summary>
	public void UnlockProducts(string productIdentifier)
	{

		SaveLocalGame.isPur = true;

		switch(productIdentifier)
		{
		
		//dia mua
		case _10000Diamon:
			// Each diamond pack adds its amount to _goldGame. For example, a balance of 500 plus
			// _10000Diamon becomes 10500.
			SaveLocalGame._goldGame+= 10000;
			break;
			
		case _25000Diamon:
			SaveLocalGame._goldGame+= 25000;
			break;
			
		case _60000Diamon:
			SaveLocalGame._goldGame+= 60000;
			break;

		case _150000Diamon:
			SaveLocalGame._goldGame+= 150000;
			break;

		case _350000Diamon:
			SaveLocalGame._goldGame+= 350000;
			break;
			
		case _5stones:
			// Stone packs add to _gemGame instead. For example, _12stones raises 3 to 15.
			SaveLocalGame._gemGame += 5;
			break;
			
		case _12stones:
			SaveLocalGame._gemGame += 12;
			break;
			
		case _25stones:
			SaveLocalGame._gemGame += 25;
			break;

		case _60stones:
			SaveLocalGame._gemGame += 60;
			break;


		case _150stones:
			SaveLocalGame._gemGame += 150;
			break;
			
			
		//mua tuong
		case buy_lina:
				// Unlock purchases add one to the slot's level and then call GetInforHero with the
				// same index. They depend on an object tagged "Manager" that carries an
				// UpgradeManager being present in the scene.
				SaveLocalGame.arrTowerLevel[7] += 1;
				GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(7);
				break;
 			
		case buy_win:
				SaveLocalGame.arrTowerLevel[5] += 1;
				GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(5);
				break;
			
		case buy_enc:
				SaveLocalGame.arrTowerLevel[10] += 1;
				GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(10);
				break;
			
		//nang cap max
		case max_pri:
				// Max purchases assign level 6 rather than adding to it, so buying or restoring
				// the same one twice leaves the level at 6. After the change, the slot's hero info
				// is refreshed through UpgradeManager, as in the unlock cases.
				SaveLocalGame.arrTowerLevel[0] = 6;
				GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(0);
				break;
			
		case max_yur:
				SaveLocalGame.arrTowerLevel[1] = 6;
				GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(1);
				break;
			
		case max_pan:
				SaveLocalGame.arrTowerLevel[2] = 6;
				GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(2);
				break;
			
		case max_dro:
				SaveLocalGame.arrTowerLevel[3] = 6;
				GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(3);
				break;
			
		case max_ear:
				SaveLocalGame.arrTowerLevel[4] = 6;
				GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(4);
				break;
			
		case max_win:
				SaveLocalGame.arrTowerLevel[5] = 6;
				GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(5);
				break;
			
		case max_gor:
				SaveLocalGame.arrTowerLevel[6] = 6;
				GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(6);
				break;
			
		case max_sla:
				SaveLocalGame.arrTowerLevel[7] = 6;
				GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(7);
				break;
			
		case max_nvm:
				SaveLocalGame.arrTowerLevel[8] = 6;
				GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(8);
				break;
			
		case max_tiny:
				SaveLocalGame.arrTowerLevel[9] = 6;
				GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(9);
				break;
			
		case max_enc:
				SaveLocalGame.arrTowerLevel[10] = 6;
				GameObject.FindGameObjectWithTag("Manager").GetComponent<UpgradeManager>().GetInforHero(10);
				break;
		}

		// Shown after every call, whichever case ran.
		NativeDialogManager.ShowMessageDialog("Success", "Purchase Completed.");
	}

	public void CloseShop()
	{
		Shop.SetActive(false);
	}
	
	/// <summary>
	/// Only queues the payment. The outcome comes later through
	/// IapTransactionObserver.OnTransactionUpdated, not through a return value. When the client is
	/// disconnected, the user sees an error dialog and nothing is queued.
	/// </summary>
	private static void Buy(string productId) {
		
		
		
		
		
		
		if (inAppClient.IsConnected) {
			UM_InAppService.Client.AddPayment (productId);
		} else {
			NativeDialogManager.ShowMessageDialog("Opps", "Connection attempt failed. Please try again.");
		}
	}
	
	
	/// <summary>
	/// Instance handlers for the shop buttons, one per pack, each passing its fixed product id to
	/// Buy.
	/// </summary>
	public void BuyDiamon1() {
		Buy(_10000Diamon);
	}
	
	public void BuyDiamon2() {
		Buy(_25000Diamon);
	}
	
	public void BuyDiamon3() {
		Buy(_60000Diamon);
	}

	public void BuyDiamon4() {
		Buy(_150000Diamon);
	}

	public void BuyDiamon5() {
		Buy(_350000Diamon);
	}

	public void BuyStone1() {
		Buy(_5stones);
	}
	
	public void BuyStone2() {
		Buy(_12stones);
	}
	
	public void BuyStone3() {
		Buy(_25stones);
	}
	
	public void BuyStone4() {
		Buy(_60stones);
	}

	public void BuyStone5() {
		Buy(_150stones);
	}

	/// <summary>
	/// Static, so hero unlocks can be started without a ShopController instance, as long as init
	/// has already set inAppClient.
	/// </summary>
	public static void BuyLina()
	{
		Buy (buy_lina);
	}

	public static void BuyEnc()
	{
		Buy (buy_enc);
	}

	public static void BuyWind()
	{
		Buy (buy_win);
	}

	/// <summary>
	/// Maps a hero slot from 0 to 10 to its max product. For example, type 7 requests max_sla, and
	/// a successful purchase then sets arrTowerLevel[7] to 6 in UnlockProducts. Any other value
	/// matches no case and requests nothing.
	/// </summary>
	public static void BuyMax(int type)
	{
		switch (type) {
		
		//mirana
		case 0:
			Buy(max_pri);
			break;

		//yurnero
		case 1:
			Buy(max_yur);
			break;
		//panda

		case 2:
			Buy(max_pan);
			break;
			
		//dromina
		case 3:
			Buy(max_dro);
			break;

		//earthshaker
		case 4:
			Buy(max_ear);
			break;

		//winRanger
		case 5:
			Buy(max_win);
			break;

		//gorgon
		case 6:
			Buy(max_gor);
			break;

		//slayer
		case 7:
			Buy(max_sla);
			break;

		//neverMore
		case 8:
			Buy(max_nvm);
			break;

		//tiny
		case 9:
			Buy(max_tiny);
			break;

		//enchantress
		case 10:
			Buy(max_enc);
			break;
		}
	}
	
	
	
	/// <summary>
	/// Restored items come back one by one through OnTransactionUpdated with the Restored state and
	/// are credited by UnlockProducts exactly like new purchases.
	/// </summary>
	public void RestorePurchase() {
		
		if (inAppClient.IsConnected) {
			UM_InAppService.Client.RestoreCompletedTransactions();
		} else {
			
			NativeDialogManager.ShowMessageDialog("Opps", "Connection attempt failed. Please try again.");
		}
	}
	
	
	/// <summary>
	/// Receives transaction updates from the store client and hands successful ones to the
	/// ShopController passed in at construction.
	/// </summary>
	public class IapTransactionObserver: UM_iTransactionObserver {
		private ShopController m_Controller;
		
		public IapTransactionObserver(ShopController controller) {
			m_Controller = controller;
		}
		
		
		/// <summary>
		/// Completion of a restore triggers nothing here, because each restored item has already
		/// arrived through OnTransactionUpdated.
		/// </summary>
		public void OnRestoreTransactionsComplete(SA.Foundation.Templates.SA_Result result) {
			
		}
		
		/// <summary>
		/// For Purchased and Restored, the item is credited before FinishTransaction is called.
		/// States without a case here match nothing, so their transactions are neither credited nor
		/// finished at this point.
		/// </summary>
		public void OnTransactionUpdated(UM_iTransaction transaction) {
			switch (transaction.State) {
			
			case UM_TransactionState.Purchased:
				UnlockProduct(transaction);
				UM_InAppService.Client.FinishTransaction(transaction);
				break;


			case UM_TransactionState.Restored:
				UnlockProduct(transaction);
				UM_InAppService.Client.FinishTransaction(transaction);
				break;
			
			// A deferred transaction is finished without crediting anything.
			case UM_TransactionState.Deferred:
				UM_InAppService.Client.FinishTransaction(transaction);
				break;
			
			case UM_TransactionState.Failed:
				// The user is told the payment failed, and the transaction is then finished.
				NativeDialogManager.ShowMessageDialog("Error", "Payment failed!");
				UM_InAppService.Client.FinishTransaction(transaction);
				break;
			}
		}
		
		private void UnlockProduct(UM_iTransaction transaction) {
			// Only the product id is passed on, and UnlockProducts decides what to grant from it.
			m_Controller.UnlockProducts(transaction.ProductId);
		}
	}

}
