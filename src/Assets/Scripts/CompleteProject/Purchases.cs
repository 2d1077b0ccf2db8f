/*
 * Sells and delivers the game's in-app products through Unity Purchasing: a piggy bank, a
 * double-experience guide, extra hearts 2 to 5, item slots 2 to 4 and 39 skins, all registered as
 * non-consumable. Start begins registration when no store controller is stored yet, and the
 * library answers asynchronously in OnInitialized, which keeps the controller in static fields and
 * copies localized prices into GameManager. UI buttons call the Purchase methods, which turn a
 * screen choice into a product ID and hand it to BuyProductID. The store then calls back either
 * ProcessPurchase, which matches the ID, writes ownership flags to PlayerPrefs and refreshes
 * menus, or OnPurchaseFailed. The ID fields link registration, buying and delivery, so each one
 * must be used consistently in all three places.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace CompleteProject
{
	// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
	public class Purchases : MonoBehaviour, IStoreListener
	{
		/// <summary>
		/// Static, so the controller outlives scene reloads and is shared by every instance of this
		/// component; it stays null until OnInitialized runs, which Start and IsInitialized rely
		/// on.
		/// </summary>
		private static IStoreController m_StoreController;          // The Unity Purchasing system.
		/// <summary>
		/// Assigned in the same callback as the controller; RestorePurchases reads the Apple store
		/// extension from it.
		/// </summary>
		private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

		/// <summary>
		/// Product IDs used to register products in InitializePurchasing, to look them up in
		/// BuyProductID and GetPrices, and to match deliveries in ProcessPurchase. AddProduct
		/// receives no store-specific IDs, so each string is used unchanged as the product ID on
		/// every store.
		/// </summary>
		public static string piggyBankPurchaseString = "tuberrunnerpiggybank";
		public static string tubersGuidePurchaseString = "tuberrunnerdoublexp";
		public static string heart2PurchaseString = "tuberrunnerhearttwo";
		public static string heart3PurchaseString = "tuberrunnerheartthree";
		public static string heart4PurchaseString = "tuberrunnerheartfour";
		public static string heart5PurchaseString = "tuberrunnerheartfive";
		public static string itemSlot2purchaseString = "tuberrunneritemslottwo";
		public static string itemSlot3purchaseString = "tuberrunneritemslotthree";
		public static string itemSlot4purchaseString = "tuberrunneritemslotfour";
		/// <summary>
		/// Skins 1 to 39; the number in each field name is the index PurchaseSkin receives from the
		/// UI and the index ProcessPurchase hands to PurchaseSkinFollowUp.
		/// </summary>
		public static string skin1purchaseString = "tuberrunnerskinone";
		public static string skin2purchaseString = "tuberrunnerskintwo";
		public static string skin3purchaseString = "tuberrunnerskinthree";
		public static string skin4purchaseString = "tuberrunnerskinfour";
		public static string skin5purchaseString = "tuberrunnerskinfive";
		public static string skin6purchaseString = "tuberrunnerskinsix";
		public static string skin7purchaseString = "tuberrunnerskinseven";
		public static string skin8purchaseString = "tuberrunnerskineight";
		public static string skin9purchaseString = "tuberrunnerskinnine";
		public static string skin10purchaseString = "tuberrunnerskinten";
		public static string skin11purchaseString = "tuberrunnerskineleven";
		public static string skin12purchaseString = "tuberrunnerskintwelve";
		public static string skin13purchaseString = "tuberrunnerskinthirteen";
		public static string skin14purchaseString = "tuberrunnerskinfourteen";
		public static string skin15purchaseString = "tuberrunnerskinfifteen";
		public static string skin16purchaseString = "tuberrunnerskinsixteen";
		public static string skin17purchaseString = "tuberrunnerskinseventeen";
		public static string skin18purchaseString = "tuberrunnerskineighteen";
		public static string skin19purchaseString = "tuberrunnerskinnineteen";
		public static string skin20purchaseString = "tuberrunnerskintwenty";
		public static string skin21purchaseString = "tuberrunnerskintwentyone";
		public static string skin22purchaseString = "tuberrunnerskintwentytwo";
		public static string skin23purchaseString = "tuberrunnerskintwentythree";
		public static string skin24purchaseString = "tuberrunnerskintwentyfour";
		public static string skin25purchaseString = "tuberrunnerskintwentyfive";
		public static string skin26purchaseString = "tuberrunnerskintwentysix";
		public static string skin27purchaseString = "tuberrunnerskintwentyseven";
		public static string skin28purchaseString = "tuberrunnerskintwentyeight";
		public static string skin29purchaseString = "tuberrunnerskintwentynine";
		public static string skin30purchaseString = "tuberrunnerskinthirty";
		public static string skin31purchaseString = "tuberrunnerskinthirtyone";
		public static string skin32purchaseString = "tuberrunnerskinthirtytwo";
		public static string skin33purchaseString = "tuberrunnerskinthirtythree";
		public static string skin34purchaseString = "tuberrunnerskinthirtyfour";
		public static string skin35purchaseString = "tuberrunnerskinthirtyfive";
		public static string skin36purchaseString = "tuberrunnerskinthirtysix";
		public static string skin37purchaseString = "tuberrunnerskinthirtyseven";
		public static string skin38purchaseString = "tuberrunnerskinthirtyeight";
		public static string skin39purchaseString = "tuberrunnerskinthirtynine";

		/// <summary>
		/// True between a skin purchase started from a skin button and its delivery or failure;
		/// PurchaseSkinFollowUp reads it to play the purchase sound only for deliveries that began
		/// with a button press.
		/// </summary>
		bool purchasingSkinFromButton;

		/// <summary>
		/// Fills GameManager's cached prices from the store's localized product metadata. A price
		/// is fetched only while its cached value is below 0.1, so a value already set, such as
		/// 0.99, is kept and an unset value of 0 is replaced. The ordinary skin price is read from
		/// skin 1's product and the rare skin price from skin 24's. It reads m_StoreController
		/// directly, so it must run only after OnInitialized has stored the controller, which is
		/// where it is called.
		/// </summary>
		public void GetPrices()
		{
			if (GameManager.iapPriceSkin < .1f)
			{
				// localizedPrice is a decimal, cast down to float for GameManager's static fields.
				GameManager.iapPriceSkin = (float)m_StoreController.products.WithID(skin1purchaseString).metadata.localizedPrice;
			}
			if (GameManager.iapPriceRareSkin < .1f)
			{
				GameManager.iapPriceRareSkin = (float)m_StoreController.products.WithID(skin24purchaseString).metadata.localizedPrice;
			}

			if (GameManager.iapPricePiggyBank < .1f)
			{
				GameManager.iapPricePiggyBank = (float)m_StoreController.products.WithID(piggyBankPurchaseString).metadata.localizedPrice;
			}
			if (GameManager.iapPriceTubersGuide < .1f)
			{
				GameManager.iapPriceTubersGuide = (float)m_StoreController.products.WithID(tubersGuidePurchaseString).metadata.localizedPrice;
			}
			// Each item slot and heart tier has its own cached price, read from its own product
			// rather than shared.
			if (GameManager.iapPriceItemSlot2 < .1f)
			{
				GameManager.iapPriceItemSlot2 = (float)m_StoreController.products.WithID(itemSlot2purchaseString).metadata.localizedPrice;
			}
			if (GameManager.iapPriceItemSlot3 < .1f)
			{
				GameManager.iapPriceItemSlot3 = (float)m_StoreController.products.WithID(itemSlot3purchaseString).metadata.localizedPrice;
			}
			if (GameManager.iapPriceItemSlot4 < .1f)
			{
				GameManager.iapPriceItemSlot4 = (float)m_StoreController.products.WithID(itemSlot4purchaseString).metadata.localizedPrice;
			}
			if (GameManager.iapPriceHeart2 < .1f)
			{
				GameManager.iapPriceHeart2 = (float)m_StoreController.products.WithID(heart2PurchaseString).metadata.localizedPrice;
			}
			if (GameManager.iapPriceHeart3 < .1f)
			{
				GameManager.iapPriceHeart3 = (float)m_StoreController.products.WithID(heart3PurchaseString).metadata.localizedPrice;
			}
			if (GameManager.iapPriceHeart4 < .1f)
			{
				GameManager.iapPriceHeart4 = (float)m_StoreController.products.WithID(heart4PurchaseString).metadata.localizedPrice;
			}
			if (GameManager.iapPriceHeart5 < .1f)
			{
				GameManager.iapPriceHeart5 = (float)m_StoreController.products.WithID(heart5PurchaseString).metadata.localizedPrice;
			}
			// Runs after every cached price is set so the collection screen shows the values just
			// read.
			CollectionManager.instance.UpdateOnlySkinPrices();
		}

		/// <summary>
		/// Because the controller field is static, a second instance or a reloaded scene after a
		/// successful initialization skips registration, while a failed initialization leaves it
		/// null and the next Start tries again.
		/// </summary>
		void Start()
		{
			if (m_StoreController == null)
			{ 
				InitializePurchasing();
			}
		}

		public void PurchaseSkin()
		{
			// Reads the skin index from the UiElementScript on the grandparent of the clicked
			// button, so this requires a selected object placed exactly two levels below an
			// element carrying that component.
			int theIndex = EventSystem.current.currentSelectedGameObject.gameObject.transform.parent.parent.GetComponent<UiElementScript>().siblingIndexi;
			// Set before BuyProductID so the flag is already true when ProcessPurchase delivers
			// the skin; PurchaseSkinFollowUp or OnPurchaseFailed clears it again.
			purchasingSkinFromButton = true;
			// Indices 1 to 39 map to skin1 to skin39; for example an index of 24 buys
			// skin24purchaseString. Any other index starts no purchase, while the flag set above
			// stays true until the next delivery or failure.
			if (theIndex == 1)
			{
				BuyProductID(skin1purchaseString);
			}
			else if (theIndex == 2)
			{
				BuyProductID(skin2purchaseString);
			}
			else if (theIndex == 3)
			{
				BuyProductID(skin3purchaseString);
			}
			else if (theIndex == 4)
			{
				BuyProductID(skin4purchaseString);
			}
			else if (theIndex == 5)
			{
				BuyProductID(skin5purchaseString);
			}
			else if (theIndex == 6)
			{
				BuyProductID(skin6purchaseString);
			}
			else if (theIndex == 7)
			{
				BuyProductID(skin7purchaseString);
			}
			else if (theIndex == 8)
			{
				BuyProductID(skin8purchaseString);
			}
			else if (theIndex == 9)
			{
				BuyProductID(skin9purchaseString);
			}
			else if (theIndex == 10)
			{
				BuyProductID(skin10purchaseString);
			}
			else if (theIndex == 11)
			{
				BuyProductID(skin11purchaseString);
			}
			else if (theIndex == 12)
			{
				BuyProductID(skin12purchaseString);
			}
			else if (theIndex == 13)
			{
				BuyProductID(skin13purchaseString);
			}
			else if (theIndex == 14)
			{
				BuyProductID(skin14purchaseString);
			}
			else if (theIndex == 15)
			{
				BuyProductID(skin15purchaseString);
			}
			else if (theIndex == 16)
			{
				BuyProductID(skin16purchaseString);
			}
			else if (theIndex == 17)
			{
				BuyProductID(skin17purchaseString);
			}
			else if (theIndex == 18)
			{
				BuyProductID(skin18purchaseString);
			}
			else if (theIndex == 19)
			{
				BuyProductID(skin19purchaseString);
			}
			else if (theIndex == 20)
			{
				BuyProductID(skin20purchaseString);
			}
			else if (theIndex == 21)
			{
				BuyProductID(skin21purchaseString);
			}
			else if (theIndex == 22)
			{
				BuyProductID(skin22purchaseString);
			}
			else if (theIndex == 23)
			{
				BuyProductID(skin23purchaseString);
			}
			else if (theIndex == 24)
			{
				BuyProductID(skin24purchaseString);
			}
			else if (theIndex == 25)
			{
				BuyProductID(skin25purchaseString);
			}
			else if (theIndex == 26)
			{
				BuyProductID(skin26purchaseString);
			}
			else if (theIndex == 27)
			{
				BuyProductID(skin27purchaseString);
			}
			else if (theIndex == 28)
			{
				BuyProductID(skin28purchaseString);
			}
			else if (theIndex == 29)
			{
				BuyProductID(skin29purchaseString);
			}
			else if (theIndex == 30)
			{
				BuyProductID(skin30purchaseString);
			}
			else if (theIndex == 31)
			{
				BuyProductID(skin31purchaseString);
			}
			else if (theIndex == 32)
			{
				BuyProductID(skin32purchaseString);
			}
			else if (theIndex == 33)
			{
				BuyProductID(skin33purchaseString);
			}
			else if (theIndex == 34)
			{
				BuyProductID(skin34purchaseString);
			}
			else if (theIndex == 35)
			{
				BuyProductID(skin35purchaseString);
			}
			else if (theIndex == 36)
			{
				BuyProductID(skin36purchaseString);
			}
			else if (theIndex == 37)
			{
				BuyProductID(skin37purchaseString);
			}
			else if (theIndex == 38)
			{
				BuyProductID(skin38purchaseString);
			}
			else if (theIndex == 39)
			{
				BuyProductID(skin39purchaseString);
			}
		}

		/// <summary>
		/// Applies a delivered skin numbered skinIndex, whether the delivery followed a button
		/// press or a restore. It passes the index and the "SkinOwnage" key to
		/// GameManager.WriteSaveString together with the skin selection holder, then records in
		/// PlayerPrefs that a purchase happened and turns ads off, as the other products do on
		/// first delivery.
		/// </summary>
		public void PurchaseSkinFollowUp(int skinIndex)
		{
				GameManager.instance.WriteSaveString(false, "b", skinIndex, "SkinOwnage", GameManager.instance.skinSelectionContentHolder);
				PlayerPrefs.SetInt("PurchasedSomething", 1);
				PlayerPrefs.SetInt("AdsOn", 0);
			// The new skin is equipped only once the tutorial is completed; within that branch the
			// sound plays only when PurchaseSkin started the purchase in this run.
			if (PlayerPrefs.GetInt("TutorialCompleted") == 1)
			{
				CollectionManager.instance.SelectSkin(skinIndex);
				if (purchasingSkinFromButton)
				{
					AudioManager.instance.PurchaseSound();
				}
			}
			// Cleared whether or not the tutorial branch ran, so a later delivery without a button
			// press stays silent.
			purchasingSkinFromButton = false;
			
			
		}

		/// <summary>
		/// Entry point for the piggy bank product; what it grants is applied in ProcessPurchase
		/// once the store confirms.
		/// </summary>
		public void PurchasePiggyBank()
		{
			BuyProductID(piggyBankPurchaseString);
		}

		/// <summary>
		/// Same as PurchasePiggyBank for the double-experience product.
		/// </summary>
		public void PurchaseTubersGuide()
		{
			BuyProductID(tubersGuidePurchaseString);
		}

		/// <summary>
		/// Chooses what to buy from the string GameManager keeps for the item the player opened.
		/// The checks are separate ifs, but a string can equal only one of the four values, so at
		/// most one purchase starts; any other value does nothing.
		/// </summary>
		public void PurchaseGlobal()
		{
			if (GameManager.currentItemSelectedForIapPurchase == "HeartSlot")
			{
				PurchaseExtraHeart();
			}
			if (GameManager.currentItemSelectedForIapPurchase == "ItemSlot")
			{
				PurchaseItemSlot();
			}
			if (GameManager.currentItemSelectedForIapPurchase == "PiggyBank")
			{
				PurchasePiggyBank();
			}
			if (GameManager.currentItemSelectedForIapPurchase == "DoubleXpIap")
			{
				PurchaseTubersGuide();
			}
		}

		/// <summary>
		/// Buys the lowest item slot the player does not yet have. A slot counts as held when its
		/// HasPurchased flag is 1 or when the player's next level, playerLevel + 1, reaches its
		/// level requirement. Example: with playerLevel 4 and requirements 5, 10 and 15 for slots
		/// 2, 3 and 4, slot 2 counts as held because 5 &gt;= 5, slot 3 does not because 5 &lt; 10,
		/// so slot 3 is bought.
		/// </summary>
		public void PurchaseItemSlot()
		{
			// The checks nest, so a higher slot is considered only after every lower one counts as
			// held.
			if ((GameManager.playerLevel + 1) >= GameManager.itemSlot2levelRequirement || PlayerPrefs.GetInt("HasPurchasedItemSlot2") == 1)
			{
				if ((GameManager.playerLevel + 1) >= GameManager.itemSlot3levelRequirement || PlayerPrefs.GetInt("HasPurchasedItemSlot3") == 1)
				{
					// When slot 4 is held as well, every slot is available and nothing is bought.
					if ((GameManager.playerLevel + 1) >= GameManager.itemSlot4levelRequirement || PlayerPrefs.GetInt("HasPurchasedItemSlot4") == 1)
					{
						
					}
					else
					{
						BuyProductID(itemSlot4purchaseString);
					}
				}
				else
				{
					BuyProductID(itemSlot3purchaseString);
				}
			}
			else
			{
				BuyProductID(itemSlot2purchaseString);
			}
		}

		/// <summary>
		/// Same scheme as PurchaseItemSlot for hearts 2 to 5: it climbs the tiers and buys the
		/// first heart that is neither bought nor reached by playerLevel + 1. Example: with Heart2
		/// and Heart3 bought and playerLevel + 1 below the heart 4 requirement, heart 4 is bought.
		/// </summary>
		public void PurchaseExtraHeart()
		{
			if ((GameManager.playerLevel + 1) >= GameManager.heart2levelRequirement || PlayerPrefs.GetInt("HasPurchasedHeart2") == 1)
			{

				if ((GameManager.playerLevel + 1) >= GameManager.heart3levelRequirement || PlayerPrefs.GetInt("HasPurchasedHeart3") == 1)
				{

					if ((GameManager.playerLevel + 1) >= GameManager.heart4levelRequirement || PlayerPrefs.GetInt("HasPurchasedHeart4") == 1)
					{
						// If heart 5 is held too, every heart is available and nothing is bought.
						if ((GameManager.playerLevel + 1) >= GameManager.heart5levelRequirement || PlayerPrefs.GetInt("HasPurchasedHeart5") == 1)
						{

						}
						else
						{
							BuyProductID(heart5PurchaseString);
						}
					}
					else
					{
						BuyProductID(heart4PurchaseString);
					}
				}
				else
				{
					BuyProductID(heart3PurchaseString);
				}
			}
			else
			{
				BuyProductID(heart2PurchaseString);
			}
		}

		/// <summary>
		/// Registers every product ID with Unity Purchasing and starts the asynchronous
		/// initialization; this instance receives the result through OnInitialized or
		/// OnInitializeFailed. A product must be added here before BuyProductID or GetPrices can
		/// find it through the controller.
		/// </summary>
		public void InitializePurchasing()
		{
			// If we have already connected to Purchasing ...
			if (IsInitialized())
			{
				// ... we are done here.
				return;
			}

			// Create a builder, first passing in a suite of Unity provided stores.
			var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

			// Add a product to sell / restore by way of its identifier, associating the general identifier
			// with its store-specific identifiers.
			builder.AddProduct(piggyBankPurchaseString, ProductType.NonConsumable);
			// Every product is non-consumable, so the store ties it to the player's account and
			// can deliver it again through ProcessPurchase, for example during a restore.
			builder.AddProduct(tubersGuidePurchaseString, ProductType.NonConsumable);
			builder.AddProduct(heart2PurchaseString, ProductType.NonConsumable);
			builder.AddProduct(heart3PurchaseString, ProductType.NonConsumable);
			builder.AddProduct(heart4PurchaseString, ProductType.NonConsumable);
			builder.AddProduct(heart5PurchaseString, ProductType.NonConsumable);
			builder.AddProduct(itemSlot2purchaseString, ProductType.NonConsumable);
			builder.AddProduct(itemSlot3purchaseString, ProductType.NonConsumable);
			builder.AddProduct(itemSlot4purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin1purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin2purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin3purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin4purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin5purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin6purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin7purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin8purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin9purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin10purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin11purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin12purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin13purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin14purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin15purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin16purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin17purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin18purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin19purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin20purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin21purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin22purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin23purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin24purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin25purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin26purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin27purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin28purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin29purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin30purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin31purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin32purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin33purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin34purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin35purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin36purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin37purchaseString, ProductType.NonConsumable);
			builder.AddProduct(skin38purchaseString, ProductType.NonConsumable);
			// 48 products in all: the piggy bank, the guide, four hearts, three item slots and 39
			// skins.
			builder.AddProduct(skin39purchaseString, ProductType.NonConsumable);

			// Initialize UnityPurchasing.
			UnityPurchasing.Initialize(this, builder);
		}

		/// <summary>
		/// Both references are assigned in the same callback, so before OnInitialized runs this is
		/// false and purchases and restores only log.
		/// </summary>
		private bool IsInitialized()
		{
			// Only say we are initialized if both the Purchasing references are set.
			return m_StoreController != null && m_StoreExtensionProvider != null;
		}

		/// <summary>
		/// Starts a purchase for one registered product ID and returns at once; the outcome arrives
		/// later through ProcessPurchase on success or OnPurchaseFailed otherwise. When the store
		/// is not ready, or the product is unknown or unavailable, it only logs and no callback
		/// follows, so purchasingSkinFromButton is not reset on that path.
		/// </summary>
		private void BuyProductID(string productId)
		{
			// If Purchasing has been initialized ...
			if (IsInitialized())
			{
				// ... look up the Product reference with the general product identifier and the Purchasing 
				// system's products collection.
				Product product = m_StoreController.products.WithID(productId);

				// If the look up found a product for this device's store and that product is ready to be sold ... 
				if (product != null && product.availableToPurchase)
				{
					// definition.id is the general ID that was passed in, not the store-specific
					// one.
					Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
					// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
					// asynchronously.
					m_StoreController.InitiatePurchase(product);
				}
				// Otherwise ...
				else
				{
					// ... report the product look-up failure situation  
					Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				}
			}
			// Otherwise ...
			else
			{
				// ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
				// retrying initiailization.
				Debug.Log("BuyProductID FAIL. Not initialized.");
			}
		}

		// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
		// Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
		public void RestorePurchases()
		{
			// If Purchasing has not yet been set up ...
			if (!IsInitialized())
			{
				// ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
				Debug.Log("RestorePurchases FAIL. Not initialized.");
				return;
			}

			// If we are running on an Apple device ... 
			if (Application.platform == RuntimePlatform.IPhonePlayer ||
				Application.platform == RuntimePlatform.OSXPlayer)
			{
				// ... begin restoring purchases
				Debug.Log("RestorePurchases started ...");

				// Fetch the Apple store-specific subsystem.
				var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
				// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
				// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
				apple.RestoreTransactions((result) => {
					// The first phase of restoration. If no more responses are received on ProcessPurchase then 
					// no purchases are available to be restored.
					Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
				});
			}
			// Otherwise ...
			else
			{
				// We are not running on an Apple device. No work is necessary to restore purchases.
				Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
			}
		}

		/// <summary>
		/// Settings-screen entry point that only forwards to RestorePurchases, so restored products
		/// arrive through ProcessPurchase exactly like new purchases.
		/// </summary>
		public void ClickRestoreFromSettings()
		{
			RestorePurchases();
		}

		//  --- IStoreListener                ---

		public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			// Purchasing has succeeded initializing. Collect our Purchasing references.
			Debug.Log("OnInitialized: PASS");

			// Overall Purchasing system, configured with products for this application.
			m_StoreController = controller;
			// Store specific subsystem, for accessing device-specific store features.
			m_StoreExtensionProvider = extensions;
			// Called only after both fields are set, because GetPrices reads product metadata from
			// m_StoreController.
			GetPrices();
		}

		/// <summary>
		/// Leaves the static fields null, so later purchase and restore calls log and return, and
		/// the next Start retries initialization.
		/// </summary>
		public void OnInitializeFailed(InitializationFailureReason error)
		{
			// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
			Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
		}

		/// <summary>
		/// Receives each successful or restored purchase and applies it by comparing the general
		/// product ID ordinally with the fields above. Non-skin products set "PurchasedSomething"
		/// and their own "HasPurchased..." flag, and on first delivery turn ads off; skins go
		/// through PurchaseSkinFollowUp with their number. Every branch, including an unknown ID,
		/// returns Complete, so the store treats the transaction as finished and does not hold it
		/// for the next launch.
		/// </summary>
		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
		{
			// A non-consumable product has been purchased by this user.
			if (String.Equals(args.purchasedProduct.definition.id, piggyBankPurchaseString, StringComparison.Ordinal))
			{
				// Logged on every delivery of this product, first or repeated.
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				PlayerPrefs.SetInt("PurchasedSomething", 1);
				// The UI feedback runs only on the first delivery on this device, while the flag
				// key does not yet exist; a repeated delivery, such as a restore after the flag
				// was saved, skips it but still writes the flag and refreshes the multipliers
				// below.
				if (!PlayerPrefs.HasKey("HasPurchasedPiggyBank"))
				{
					PlayerPrefs.SetInt("HasPurchasedPiggyBank", 1);
					PlayerPrefs.SetInt("AdsOn", 0);
					// The store selection view is refreshed and the sound played only when that
					// view is open; the purchase screen is closed separately if it is showing.
					if (GameManager.instance.iapStoreSelectionMasterHolder.activeInHierarchy)
					{
						CollectionManager.instance.UpdateIapStoreSelection();
						AudioManager.instance.PurchaseSound();
					}

					if (GameManager.instance.purchaseScreen.activeInHierarchy)
					{
						GameManager.instance.purchaseScreen.SetActive(false);
					}
				}
				// Written outside the first-delivery check as well, so the flag is 1 after every
				// delivery path.
				PlayerPrefs.SetInt("HasPurchasedPiggyBank", 1);
				// Runs after the flag is written, on every delivery of this product.
				GameManager.instance.UpdateCoinAndExperienceMultipliers();
			}
			else if (String.Equals(args.purchasedProduct.definition.id, tubersGuidePurchaseString, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				PlayerPrefs.SetInt("PurchasedSomething", 1);
				// Same first-delivery rule as the piggy bank, keyed on "HasPurchasedTubersGuide".
				if (!PlayerPrefs.HasKey("HasPurchasedTubersGuide"))
				{
					PlayerPrefs.SetInt("HasPurchasedTubersGuide", 1);
					PlayerPrefs.SetInt("AdsOn", 0);
					if (GameManager.instance.iapStoreSelectionMasterHolder.activeInHierarchy)
					{
						CollectionManager.instance.UpdateIapStoreSelection();
						AudioManager.instance.PurchaseSound();
					}
					if (GameManager.instance.purchaseScreen.activeInHierarchy)
					{
						GameManager.instance.purchaseScreen.SetActive(false);
					}
				}
				PlayerPrefs.SetInt("HasPurchasedTubersGuide", 1);
				// Also refreshed on every delivery, after the flag above is written.
				GameManager.instance.UpdateCoinAndExperienceMultipliers();
			}

			else if (String.Equals(args.purchasedProduct.definition.id, heart2PurchaseString, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				PlayerPrefs.SetInt("PurchasedSomething", 1);
				// For hearts the purchase screen branch closes the screen, refreshes the menu
				// hearts and plays the sound; the store selection branch refreshes that view and
				// highlights the bought tier by name, here "Heart2", without a sound.
				if (!PlayerPrefs.HasKey("HasPurchasedHeart2"))
				{
					PlayerPrefs.SetInt("HasPurchasedHeart2", 1);
					PlayerPrefs.SetInt("AdsOn", 0);
					if (GameManager.instance.purchaseScreen.activeInHierarchy)
					{
						GameManager.instance.purchaseScreen.SetActive(false);
						// UpdateMenuHearts runs only when the purchase screen was open; otherwise
						// the menu hearts are not refreshed here.
						GameManager.instance.UpdateMenuHearts();
						AudioManager.instance.PurchaseSound();
					}
					if (GameManager.instance.iapStoreSelectionMasterHolder.activeInHierarchy)
					{
						CollectionManager.instance.UpdateIapStoreSelection();
						CollectionManager.instance.HandleHighlightAfterIapStorePurchase("Heart2");
					}
				}
				PlayerPrefs.SetInt("HasPurchasedHeart2", 1);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, heart3PurchaseString, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				PlayerPrefs.SetInt("PurchasedSomething", 1);
				// Same pattern as Heart2, keyed on "HasPurchasedHeart3" with the "Heart3"
				// highlight.
				if (!PlayerPrefs.HasKey("HasPurchasedHeart3"))
				{
					PlayerPrefs.SetInt("HasPurchasedHeart3", 1);
					PlayerPrefs.SetInt("AdsOn", 0);
					if (GameManager.instance.purchaseScreen.activeInHierarchy)
					{
						GameManager.instance.purchaseScreen.SetActive(false);
						GameManager.instance.UpdateMenuHearts();
						AudioManager.instance.PurchaseSound();
					}
					if (GameManager.instance.iapStoreSelectionMasterHolder.activeInHierarchy)
					{
						CollectionManager.instance.UpdateIapStoreSelection();
						CollectionManager.instance.HandleHighlightAfterIapStorePurchase("Heart3");
					}
				}
				PlayerPrefs.SetInt("HasPurchasedHeart3", 1);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, heart4PurchaseString, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				PlayerPrefs.SetInt("PurchasedSomething", 1);
				if (!PlayerPrefs.HasKey("HasPurchasedHeart4"))
				{
					PlayerPrefs.SetInt("HasPurchasedHeart4", 1);
					PlayerPrefs.SetInt("AdsOn", 0);
					if (GameManager.instance.purchaseScreen.activeInHierarchy)
					{
						GameManager.instance.purchaseScreen.SetActive(false);
						GameManager.instance.UpdateMenuHearts();
						AudioManager.instance.PurchaseSound();
					}
					if (GameManager.instance.iapStoreSelectionMasterHolder.activeInHierarchy)
					{
						CollectionManager.instance.UpdateIapStoreSelection();
						CollectionManager.instance.HandleHighlightAfterIapStorePurchase("Heart4");
					}
				}
				PlayerPrefs.SetInt("HasPurchasedHeart4", 1);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, heart5PurchaseString, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				PlayerPrefs.SetInt("PurchasedSomething", 1);
				// Same pattern again for the top heart tier, keyed on "HasPurchasedHeart5" with
				// the "Heart5" highlight.
				if (!PlayerPrefs.HasKey("HasPurchasedHeart5"))
				{
					PlayerPrefs.SetInt("HasPurchasedHeart5", 1);
					PlayerPrefs.SetInt("AdsOn", 0);
					if (GameManager.instance.purchaseScreen.activeInHierarchy)
					{
						GameManager.instance.purchaseScreen.SetActive(false);
						GameManager.instance.UpdateMenuHearts();
						AudioManager.instance.PurchaseSound();
					}
					if (GameManager.instance.iapStoreSelectionMasterHolder.activeInHierarchy)
					{
						CollectionManager.instance.UpdateIapStoreSelection();
						CollectionManager.instance.HandleHighlightAfterIapStorePurchase("Heart5");
					}
				}
				PlayerPrefs.SetInt("HasPurchasedHeart5", 1);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, itemSlot2purchaseString, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				PlayerPrefs.SetInt("PurchasedSomething", 1);
				// Item slots follow the heart pattern but refresh the menu item slots instead; the
				// highlight name here is "Item2".
				if (!PlayerPrefs.HasKey("HasPurchasedItemSlot2"))
				{
					PlayerPrefs.SetInt("HasPurchasedItemSlot2", 1);
					PlayerPrefs.SetInt("AdsOn", 0);
					if (GameManager.instance.purchaseScreen.activeInHierarchy)
					{
						GameManager.instance.purchaseScreen.SetActive(false);
						GameManager.instance.UpdateMenuItemSlots();
						AudioManager.instance.PurchaseSound();
					}
					if (GameManager.instance.iapStoreSelectionMasterHolder.activeInHierarchy)
					{
						CollectionManager.instance.UpdateIapStoreSelection();
						CollectionManager.instance.HandleHighlightAfterIapStorePurchase("Item2");
					}
				}
				PlayerPrefs.SetInt("HasPurchasedItemSlot2", 1);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, itemSlot3purchaseString, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				PlayerPrefs.SetInt("PurchasedSomething", 1);
				if (!PlayerPrefs.HasKey("HasPurchasedItemSlot3"))
				{
					PlayerPrefs.SetInt("HasPurchasedItemSlot3", 1);
					PlayerPrefs.SetInt("AdsOn", 0);
					if (GameManager.instance.purchaseScreen.activeInHierarchy)
					{
						GameManager.instance.purchaseScreen.SetActive(false);
						GameManager.instance.UpdateMenuItemSlots();
						AudioManager.instance.PurchaseSound();
					}
					if (GameManager.instance.iapStoreSelectionMasterHolder.activeInHierarchy)
					{
						CollectionManager.instance.UpdateIapStoreSelection();
						CollectionManager.instance.HandleHighlightAfterIapStorePurchase("Item3");
					}
				}
				PlayerPrefs.SetInt("HasPurchasedItemSlot3", 1);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, itemSlot4purchaseString, StringComparison.Ordinal))
			{
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				PlayerPrefs.SetInt("PurchasedSomething", 1);
				// Unlike slots 2 and 3, slot 4's store selection branch only refreshes the view,
				// with no highlight call.
				if (!PlayerPrefs.HasKey("HasPurchasedItemSlot4"))
				{
					PlayerPrefs.SetInt("HasPurchasedItemSlot4", 1);
					PlayerPrefs.SetInt("AdsOn", 0);
					if (GameManager.instance.purchaseScreen.activeInHierarchy)
					{
						GameManager.instance.purchaseScreen.SetActive(false);
						GameManager.instance.UpdateMenuItemSlots();
						AudioManager.instance.PurchaseSound();
					}
					if (GameManager.instance.iapStoreSelectionMasterHolder.activeInHierarchy)
					{
						CollectionManager.instance.UpdateIapStoreSelection();
					}
				}
				PlayerPrefs.SetInt("HasPurchasedItemSlot4", 1);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin1purchaseString, StringComparison.Ordinal))
			{
				// Skin deliveries pass the number from the field name; this mapping must match the
				// one in PurchaseSkin, for example skin24purchaseString is index 24 in both.
				PurchaseSkinFollowUp(1);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin2purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(2);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin3purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(3);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin4purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(4);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin5purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(5);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin6purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(6);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin7purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(7);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin8purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(8);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin9purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(9);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin10purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(10);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin11purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(11);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin12purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(12);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin13purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(13);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin14purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(14);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin15purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(15);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin16purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(16);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin17purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(17);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin18purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(18);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin19purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(19);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin20purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(20);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin21purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(21);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin22purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(22);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin23purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(23);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin24purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(24);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin25purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(25);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin26purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(26);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin27purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(27);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin28purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(28);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin29purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(29);
			}

			else if (String.Equals(args.purchasedProduct.definition.id, skin30purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(30);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin31purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(31);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin32purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(32);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin33purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(33);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin34purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(34);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin35purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(35);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin36purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(36);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin37purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(37);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin38purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(38);
			}
			else if (String.Equals(args.purchasedProduct.definition.id, skin39purchaseString, StringComparison.Ordinal))
			{
				PurchaseSkinFollowUp(39);
			}


			// Or ... an unknown product has been purchased by this user. Fill in additional products here....
			else
			{
				// An unmatched ID is only logged and changes no saved data; the method still
				// returns Complete below.
				Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
			}

			// Return a flag indicating whether this product has completely been received, or if the application needs 
			// to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
			// saving purchased products to the cloud, and when that save is delayed. 
			return PurchaseProcessingResult.Complete;
		}

		/// <summary>
		/// Called by the store when a purchase started through InitiatePurchase does not succeed.
		/// It logs the store-specific ID and the reason and leaves PlayerPrefs untouched.
		/// </summary>
		public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
		{
			// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
			// this reason with the user to guide their troubleshooting actions.
			Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
				product.definition.storeSpecificId, failureReason));
			// Cleared so a skin delivered later without a button press, such as through a restore,
			// does not play the purchase sound.
			purchasingSkinFromButton = false;
		}
	}
}
