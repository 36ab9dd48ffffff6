// Stand-in for Unity's services (not the real services): ads, in-app purchasing and the social leaderboard, answered locally.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
        public string gamerSid { get; set; }
    }

    /// <summary>Test ads: every placement is ready after Initialize (unless StandIn.AdsReady is false) and ends Finished.</summary>
    public static class Advertisement
    {
        static bool initialized;
        internal static void Reset() { initialized = false; }

        /// <summary>
        /// Always false in this stub, since no ad is ever on screen.
        /// </summary>
        public static bool isShowing { get { return false; } }
        public static void Initialize(string gameId, bool testMode) { initialized = true; }
        public static bool IsReady(string placementId) { return initialized && StandIn.AdsReady; }
        /// <summary>
        /// The result callback runs before Show returns, unlike Unity Ads, which reports only after
        /// the ad closes.
        /// </summary>
        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (!IsReady(placementId))
            {
                showOptions?.resultCallback?.Invoke(ShowResult.Failed);
                return;
            }
            StandIn.Output.WriteLine("Ad shown: " + placementId);
            StandIn.AdsShown.Add(placementId);
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum PurchaseProcessingResult { Complete, Pending }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension { }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IGooglePlayStoreExtensions : IStoreExtension { }
    public interface IPurchasingModule { }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type) { this.id = id; storeSpecificId = id; this.type = type; }
        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }
    }

    public class ProductMetadata
    {
        public ProductMetadata(string priceString, string title, string description) { localizedPriceString = priceString; localizedTitle = title; localizedDescription = description; }
        public string localizedPriceString { get; }
        public string localizedTitle { get; }
        public string localizedDescription { get; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata, bool available) { this.definition = definition; this.metadata = metadata; availableToPurchase = available; }
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public bool availableToPurchase { get; }
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] all) { this.all = all; }
        public Product[] all { get; }
        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.RemoveAll(d => d.id == id);
            definitions.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    /// <summary>The store: unpaid (fails to initialize) unless a test gave it products with StandIn.SetStore.</summary>
    internal static class Store
    {
        internal static List<(string id, string description, string price)> products;

        internal sealed class Controller : IStoreController, IExtensionProvider, IAppleExtensions, IGooglePlayStoreExtensions
        {
            internal IStoreListener listener;
            public ProductCollection products { get; internal set; }
            public void InitiatePurchase(string productId)
            {
                InitiatePurchase(products.WithID(productId) ?? new Product(new ProductDefinition(productId, ProductType.Consumable), new ProductMetadata("", "", ""), false));
            }
            /// <summary>
            /// ProcessPurchase runs at once and its Complete or Pending answer is ignored, so a
            /// pending purchase is never delivered again as Unity IAP would do.
            /// </summary>
            public void InitiatePurchase(Product product)
            {
                if (Store.products == null) listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
                else if (product == null || !product.availableToPurchase) listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                else listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
            public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }
            /// <summary>
            /// Always reports failure, where Unity's Apple restore calls back true on success.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback) { callback?.Invoke(false); }
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Calls the listener before returning, while Unity IAP initializes asynchronously; each
        /// product's title is set to its id rather than a store title.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (Store.products == null)
            {
                listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
                return;
            }
            var list = builder.definitions.Select(d =>
            {
                int i = Store.products.FindIndex(p => p.id == d.id);
                return i < 0 ? new Product(d, new ProductMetadata("", "", ""), false)
                             : new Product(d, new ProductMetadata(Store.products[i].price, d.id, Store.products[i].description), true);
            }).ToArray();
            var c = new Store.Controller { listener = listener, products = new ProductCollection(list) };
            listener.OnInitialized(c, c);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
        string userName { get; }
        string id { get; }
    }

    internal sealed class LocalUser : ILocalUser
    {
        public bool authenticated { get; internal set; }
        public string userName { get { return "LocalUser"; } }
        public string id { get { return "local"; } }
        /// <summary>
        /// Always succeeds at once in this stub, with no sign-in.
        /// </summary>
        public void Authenticate(Action<bool> callback) { authenticated = true; callback?.Invoke(true); }
    }
}

namespace UnityEngine
{
    /// <summary>A local signed-in user; scores are kept per board in StandIn.LeaderboardScores.</summary>
    public static class Social
    {
        static LocalUser user = new LocalUser();
        internal static void Reset() { user = new LocalUser(); }

        public static ILocalUser localUser { get { return user; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!user.authenticated) { callback?.Invoke(false); return; }
            if (!StandIn.LeaderboardScores.TryGetValue(board, out var list))
                StandIn.LeaderboardScores[board] = list = new List<long>();
            list.Add(score);
            callback?.Invoke(true);
        }

        public static void ShowLeaderboardUI()
        {
            var boards = StandIn.LeaderboardScores.Where(b => b.Value.Count > 0).ToList();
            if (boards.Count == 0) { StandIn.Output.WriteLine("Leaderboard: no scores"); return; }
            foreach (var b in boards)
            {
                StandIn.Output.WriteLine("Leaderboard " + b.Key + ":");
                StandIn.Output.WriteLine("  " + user.userName + " " + b.Value.Max());
            }
        }
    }
}
