using System.Collections.Generic;
using Promises;
using UnityEngine;
using UnityEngine.Purchasing;
using RENNETRA.Services.Facebooks;

namespace RENNETRA.Payment {
    ////IAP Docs: https://unity3d.com/learn/tutorials/topics/analytics/integrating-unity-iap?playlist=17141
    public class BCDXIAPPaymentResult {
        public int Diamonds { get; set; }
        public int Gold { get; set; }
        public int ReferralReward { get; set; }

        public int NumProductsRestored { get; set; }
    }

    /// <summary>
    /// Wraps Unity IAP behind promises. At most one buy, one restore and one initialization can be
    /// pending at a time, each tracked by its own promise field.
    /// </summary>
    public class BCDXIAPPayment : Singleton<BCDXIAPPayment>, IStoreListener {

        public bool IsIAPSupports { get; private set; }

        private static IStoreController _storeController;
        private static IExtensionProvider _storeExtensionProvider;

        private bool _isRestoring;
        private int _totalProductRestored;

        // General product identifiers for the consumable, non-consumable, and subscription products.
        public static string kProductIDConsumable = "consumable";
        public static string kProductIDNonConsumable = "nonconsumable";
        public static string kProductIDSubscription = "subscription";

        // Used to indicate total diamonds we have got for this transaction restoration
        private int _totalDiamonds;
        // Used to indicate total gold we have bought for this transaction restoration
        private int _totalGold;
        private int _totalReferralReward;

        private Promise _initializePromise;
        private Promise<BCDXIAPPaymentResult> _buyingPromise;
        private Promise<BCDXIAPPaymentResult> _restoringPromise;

        /// <summary>
        /// Resolves at once when both store references are set. A second call during an
        /// initialization is rejected rather than joined to the one in progress.
        /// </summary>
        public IPromise InitializeIfNeeded() {
            if (IsInitialized()) {
                return Promise.Resolved();
            } else {
                if (_initializePromise != null) {
                    // another initialization in progress
                    return Promise.Rejected(new RENNETRAServiceException(BCDXAPIServerErrorCodes.TOP_UP_IAP_INIT_FAILED_OR_NOT_SUPPORT));
                }
                // Only the diamond and gold Google Play packs are registered, all as consumables.
                var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
                AddProducts(builder, RENNETRAShopTabType.GooglePlay);
                AddProducts(builder, RENNETRAShopTabType.GoldGooglePlay);

                _initializePromise = new Promise();
                // The field is copied because the store callbacks null it out, and this keeps the
                // caller's promise reachable.
                var promisedResult = _initializePromise;

                UnityPurchasing.Initialize(this, builder);

                return promisedResult;
            }
        }

        private void AddProducts(ConfigurationBuilder builder, RENNETRAShopTabType payment) {
            var packs = RENNETRAShop.configPack.GetPacksByPaymentMethod((int)payment);
            for (int i = 0; i < packs.Count; ++i) {
                builder.AddProduct(packs[i].itemId, ProductType.Consumable);
            }
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
            Debug.Log("OnInitialized: PASS");

            // Overall Purchasing system, configured with products for this application.
            _storeController = controller;
            // Store specific subsystem, for accessing device-specific store features.
            _storeExtensionProvider = extensions;

            // Set before resolving so continuations already see IAP as supported.
            IsIAPSupports = true;

            if (_initializePromise != null) {
                _initializePromise.Resolve();
                _initializePromise = null;
            }
        }


        public void OnInitializeFailed(InitializationFailureReason error) {
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);

            IsIAPSupports = false;

            // The dialog is shown on every failed initialization, whether or not anyone is
            // awaiting the promise.
            BCDXGUIMessageDialog.Show((RENNETRADialogResult result) => { return true; }, ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.IAB_NOT_SUPPORT), string.Empty, RENNETRAMessageBoxButtons.OK);

            if (_initializePromise != null) {
                _initializePromise.Reject(new RENNETRAServiceException(BCDXAPIServerErrorCodes.TOP_UP_IAP_INIT_FAILED_OR_NOT_SUPPORT));
                _initializePromise = null;
            }
        }


        private bool IsInitialized() {
            // Only say we are initialized if both the Purchasing references are set.
            return _storeController != null && _storeExtensionProvider != null;
        }


        /// <summary>
        /// Rejects while an earlier purchase is still unresolved. The promise is cleared only
        /// through OnPurchaseFailed or CompleteTransaction.
        /// </summary>
        public IPromise<BCDXIAPPaymentResult> BuyItem(string itemId) {

            if (_buyingPromise != null) {
                return Promise<BCDXIAPPaymentResult>.Rejected(new RENNETRAServiceException(BCDXAPIServerErrorCodes.TOP_UP_IAP_IN_PROCESS_OTHER_PURCHASING));
            }

            return BuyProductID(itemId);
        }

        private IPromise<BCDXIAPPaymentResult> BuyProductID(string productId) {
            // Totals are reset per purchase, so they reflect only this transaction.
            _totalDiamonds = 0;
            _totalGold = 0;
            _totalReferralReward = 0;

            // If Purchasing has been initialized ...
            if (IsInitialized()) {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = _storeController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase) {
                    _buyingPromise = new Promise<BCDXIAPPaymentResult>();
                    var promisedResult = _buyingPromise;

                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.
                    _storeController.InitiatePurchase(product);

                    return promisedResult;
                }
                // Otherwise ...
                else {
                    // ... report the product look-up failure situation  
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                    return Promise<BCDXIAPPaymentResult>.Rejected(
                        new RENNETRAServiceException(BCDXAPIServerErrorCodes.TOP_UP_IAP_PRODUCT_NOT_FOUND));
                }
            }
            // Otherwise ...
            else {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                // retrying initialization.
                Debug.Log("BuyProductID FAIL. Not initialized.");
                return Promise<BCDXIAPPaymentResult>.Rejected(
                        new RENNETRAServiceException(BCDXAPIServerErrorCodes.TOP_UP_IAP_INIT_FAILED_OR_NOT_SUPPORT));
            }
        }

        //
        // --- IStoreListener
        //

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
            PurchaseProductOnServer(args.purchasedProduct);
            return PurchaseProcessingResult.Pending;
        }


        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
            // A product purchase attempt did not succeed. Check failureReason for more detailed information.
            // Method OnInitializeFailed only indicates that we were unable to initialize. This method occurs after 
            // purchase; though Store did initialize.
            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

            if (_buyingPromise != null) {
                // A user cancel gets its own code so callers can stay silent. Every other reason
                // is reported as a generic failure with the numeric reason attached.
                _buyingPromise.Reject(new RENNETRAServiceException(failureReason == PurchaseFailureReason.UserCancelled ?
                    BCDXAPIServerErrorCodes.TOP_UP_IAP_USER_CANCEL : BCDXAPIServerErrorCodes.TOP_UP_IAP_FAILED, "Code: " + (int)failureReason));
                _buyingPromise = null;
            }
        }

        /// <summary>
        /// Gold packs are told apart only by this product id prefix, which picks the server
        /// endpoint.
        /// </summary>
        public static bool IsGoldItem(string productId) {
            if (string.IsNullOrEmpty(productId)) {
                return false;
            }
            return productId.StartsWith("google_play_gold_item");
        }

        private void PurchaseProductOnServer(Product product) {
            // The flag is captured now because a restore callback may change _isRestoring before
            // the server replies.
            bool isRestoring = _isRestoring;
            string receiptToken;

            Debug.Log("[GoogleIAB] shop_item: " + product.definition.id);
            Debug.Log("[GoogleIAB] receipt_token received, length: " + (product.receipt != null ? product.receipt.Length : 0));

            receiptToken = null;
            // The receipt is nested JSON: the outer Payload is a JSON string whose "json" field is
            // itself JSON holding purchaseToken. Each level has to be parsed separately.
            SimpleJSON.JSONNode receipt = SimpleJSON.JSONNode.Parse(product.receipt);
            string payload = receipt["Store"];
            string url = null;

            SimpleJSON.JSONNode payloadOfPayload = SimpleJSON.JSONNode.Parse(receipt["Payload"]);
            SimpleJSON.JSONNode jsonOfPayload = SimpleJSON.JSONNode.Parse(payloadOfPayload["json"]);
            string signatureOfPayload = payloadOfPayload["signature"];
            string origJsonOfPayload = jsonOfPayload["purchaseToken"];
            Debug.Log("[GoogleIAB] signature: " + signatureOfPayload);
            Debug.Log("[GoogleIAB] purchaseToken received: " + !string.IsNullOrEmpty(origJsonOfPayload));
            receiptToken = origJsonOfPayload;
            url = "/api/top-up-by-google-play/";
            if (IsGoldItem(product.definition.id)) {
                url = "/api/top-up-gold-by-google-play/";
            }

            BCDXHTTPClient client = SingletonMono<BCDXHTTPClient>.instance;

            client.SendRequestAndRefreshAccessTokenIfNeeded(HttpMethod.POST, url, new Dictionary<string, object> {
                { "shop_item", product.definition.id },
                { "receipt_token", receiptToken },
            }, delegate(BCDXAPIServerErrorCodes code, SimpleJSON.JSONNode data) {
                // A used or invalid receipt is also confirmed, so the store stops redelivering a
                // receipt the server will never accept. Other errors leave the purchase pending
                // for a later retry.
                if (code == BCDXAPIServerErrorCodes.TOP_UP_RECEIPT_USED ||
                    code == BCDXAPIServerErrorCodes.TOP_UP_RECEIPT_INVALID ||
                    code == BCDXAPIServerErrorCodes.SUCCESS) {
                    // Signal that the application has processed the product's receipt.
                    _storeController.ConfirmPendingPurchase(product);
                }

                if (code == BCDXAPIServerErrorCodes.SUCCESS) {
                    // Even with SUCCESS, the transaction counts only when the server status is
                    // Paid. Any other status ends as a failure.
                    RENNETRAShopPaymentStatus status = (RENNETRAShopPaymentStatus)data["status"].AsInt;
                    if (status == RENNETRAShopPaymentStatus.Paid) {
                        if (isRestoring) {
                            _totalProductRestored++;
                        }
                        TopupClose(product.definition.id, data);
                    } else {
                        CompleteTransaction(product.definition.id, BCDXAPIServerErrorCodes.TOP_UP_IAP_FAILED);
                    }
                } else {
                    CompleteTransaction(product.definition.id, code);
                }
            });
        }

        /// <summary>
        /// The grant is reported to the caller only after the top-up-close call succeeds. The
        /// purchase event is logged to Facebook before that call, so it is logged even if closing
        /// fails.
        /// </summary>
        private void TopupClose(string productId, SimpleJSON.JSONNode transaction) {
            int coin = transaction["coin"].AsInt;
            int transactionId = transaction["transaction_id"].AsInt;

            FacebookServices.AppEvents.LogPurchase(transaction["cash"].AsInt, "VND");

            BCDXHTTPClient client = SingletonMono<BCDXHTTPClient>.instance;

            client.SendRequestAndRefreshAccessTokenIfNeeded(HttpMethod.POST, "/api/top-up-close/", new Dictionary<string, object> {
                    { "transaction_id", transactionId },
            }, delegate(BCDXAPIServerErrorCodes code, SimpleJSON.JSONNode data) {
                if (code != BCDXAPIServerErrorCodes.SUCCESS) {
                    CompleteTransaction(productId, code);
                    return;
                }

                CompleteTransaction(productId, BCDXAPIServerErrorCodes.SUCCESS, transaction);
            });
        }

        private void CompleteTransaction(string productId, BCDXAPIServerErrorCodes errorCode, SimpleJSON.JSONNode data = null) {
            if (errorCode == BCDXAPIServerErrorCodes.SUCCESS && data != null) {
                // Diamonds and gold add up across restored products, while the referral reward
                // keeps only the last value. For example, two restores of 100 and 50 coin give 150
                // diamonds.
                _totalDiamonds += data["coin"].AsInt;
                _totalGold += data["bonus"].AsInt;
                _totalReferralReward = data["referral_reward"].AsInt;

                RENNETRAUtils.RequestRefreshProfile();
            }

            if (_buyingPromise != null) {
                // The field is cleared before settling so a continuation can start a new purchase
                // straight away.
                var promiseToNotify = _buyingPromise;
                _buyingPromise = null;

                if (errorCode == BCDXAPIServerErrorCodes.SUCCESS) {
                    promiseToNotify.Resolve(new BCDXIAPPaymentResult {
                        Diamonds = _totalDiamonds,
                        Gold = _totalGold,
                        ReferralReward = _totalReferralReward,
                    });
                } else {
                    promiseToNotify.Reject(new RENNETRAServiceException(errorCode));
                }
            }

            // Outside a restore, each completion also settles any pending restore promise. During
            // a restore nothing here settles it.
            if (!_isRestoring) {
                OnRestoreFinished();
            }
        }

        public IPromise<BCDXIAPPaymentResult> RestorePurchases() {
            // If Purchasing has not yet been set up ...
            if (!IsInitialized()) {
                // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
                Debug.LogError("RestorePurchases FAIL. Not initialized.");
                return Promise<BCDXIAPPaymentResult>.Rejected(new RENNETRAServiceException(BCDXAPIServerErrorCodes.TOP_UP_IAP_INIT_FAILED_OR_NOT_SUPPORT));
            }

            // Totals are reset per restore, so they reflect only what this restore brings back.
            _totalProductRestored = 0;
            _totalDiamonds = 0;
            _totalGold = 0;
            _totalReferralReward = 0;

            // If we are running on an Apple device ... 
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer) {
                _isRestoring = true;
                _restoringPromise = new Promise<BCDXIAPPaymentResult>();
                var promiseToNotify = _restoringPromise;

                // ... begin restoring purchases
                Debug.Log("RestorePurchases started ...");

                // Fetch the Apple store-specific subsystem.
                var apple = _storeExtensionProvider.GetExtension<IAppleExtensions>();
                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                apple.RestoreTransactions((result) => {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                    // no purchases are available to be restored.
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");

                    // The restore has ended, whatever the result: the flag is cleared and the
                    // restore promise settled with what has been restored so far.
                    _isRestoring = false;
                    OnRestoreFinished();
                });

                return promiseToNotify;
            }
            // Otherwise ...
            else {
                // We are not running on an Apple device. No work is necessary to restore purchases.
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
                // On other platforms this resolves with null, not an empty result, so callers must
                // handle null.
                return Promise<BCDXIAPPaymentResult>.Resolved(null);
            }
        }


        /// <summary>
        /// Safe to call repeatedly. Only the first call after a restore starts does anything.
        /// </summary>
        private void OnRestoreFinished() {
            if (_restoringPromise != null) {
                var promiseToNotify = _restoringPromise;
                _restoringPromise = null;
                promiseToNotify.Resolve(new BCDXIAPPaymentResult {
                    Diamonds = _totalDiamonds,
                    Gold = _totalGold,
                    ReferralReward = _totalReferralReward,
                    NumProductsRestored = _totalProductRestored,
                });
            }
        }
    }
}
