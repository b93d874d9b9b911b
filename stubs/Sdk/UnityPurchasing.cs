// Stand-in for the Unity IAP package (namespace UnityEngine.Purchasing), only what the game's UnityIAP
// class uses. No store is reached and nothing is ever paid for: the store knows the products it is
// given, and every purchase fails as cancelled by the user; a restore finds nothing. Only a test may
// switch the store to paid (UnityPurchasing.answersPaid = true); then a purchase succeeds with a
// receipt, bought non-consumables are kept in UnityPurchasing.ownedProducts and a restore replays them.
// Answers come on a later frame, like the store's.
using System;
using System.Collections.Generic;
using SdkStandIns;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum InitializationFailureReason { NoProductsAvailable = 1 }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { ProductUnavailable = 2, UserCancelled = 4 }

	public class ProductDefinition
	{
		public string id { get; private set; }
		public ProductType type { get; private set; }

		public ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			this.type = type;
		}
	}

	/// <summary>Store listing: the title set in UnityPurchasing.titles (else the id); the price set in UnityPurchasing.prices, if any.</summary>
	public class ProductMetadata
	{
		public string localizedPriceString { get; internal set; } = "";
		public string localizedTitle { get; internal set; } = "";
		public string localizedDescription { get; internal set; } = "";
		public string isoCurrencyCode { get; internal set; } = "";
		public decimal localizedPrice { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public bool availableToPurchase { get { return true; } }
		public bool hasReceipt { get { return receipt != null; } }
		public string receipt { get; internal set; }
		public string transactionID { get; internal set; }

		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
			metadata = new ProductMetadata();
			string title;
			metadata.localizedTitle = UnityPurchasing.titles.TryGetValue(definition.id, out title) ? title : definition.id;
			decimal price;
			if (UnityPurchasing.prices.TryGetValue(definition.id, out price))
			{
				metadata.localizedPrice = price;
				metadata.isoCurrencyCode = "USD";
				metadata.localizedPriceString = "$" + price.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
			}
		}
	}

	public class ProductCollection
	{
		readonly Dictionary<string, Product> byId = new Dictionary<string, Product>();

		public Product[] all { get { return new List<Product>(byId.Values).ToArray(); } }

		public Product WithID(string id)
		{
			Product p;
			return id != null && byId.TryGetValue(id, out p) ? p : null;
		}

		internal void Add(ProductDefinition definition)
		{
			if (!byId.ContainsKey(definition.id))
				byId.Add(definition.id, new Product(definition));
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product product)
		{
			purchasedProduct = product;
		}
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
		void FetchAdditionalProducts(HashSet<ProductDefinition> additionalProducts, Action successCallback, Action<InitializationFailureReason> failCallback);
	}

	public interface IStoreExtension { }

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IGooglePlayStoreExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IPurchasingModule { }

	public class StandardPurchasingModule : IPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

		public static StandardPurchasingModule Instance()
		{
			return instance;
		}
	}

	public class ConfigurationBuilder
	{
		public HashSet<ProductDefinition> products { get; } = new HashSet<ProductDefinition>();

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>Test hook: false (the default) makes every purchase fail as cancelled. Only tests set it.</summary>
		public static bool answersPaid = false;
		/// <summary>The store console's price list (product id to price in USD); products not in it have no price.</summary>
		public static readonly Dictionary<string, decimal> prices = new Dictionary<string, decimal>();
		/// <summary>The store console's product titles (product id to title); products not in it show their id.</summary>
		public static readonly Dictionary<string, string> titles = new Dictionary<string, string>();
		/// <summary>Non-consumables bought while paid (product id to transaction id); a restore replays them.</summary>
		public static readonly Dictionary<string, string> ownedProducts = new Dictionary<string, string>();

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new StandInStore(listener);
			foreach (var d in builder.products)
				store.products.Add(d);
			SdkRunner.Later(() =>
			{
				if (store.products.all.Length == 0)
					listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				else
					listener.OnInitialized(store, store);
			});
		}

		sealed class StandInStore : IStoreController, IExtensionProvider, IGooglePlayStoreExtensions
		{
			readonly IStoreListener listener;
			public ProductCollection products { get; } = new ProductCollection();
			static int lastTransaction;

			public StandInStore(IStoreListener listener)
			{
				this.listener = listener;
			}

			public T GetExtension<T>() where T : IStoreExtension
			{
				return this is T ? (T)(object)this : default(T);
			}

			public void FetchAdditionalProducts(HashSet<ProductDefinition> additionalProducts, Action successCallback, Action<InitializationFailureReason> failCallback)
			{
				foreach (var d in additionalProducts)
					products.Add(d);
				SdkRunner.Later(() => successCallback());
			}

			public void InitiatePurchase(string productId)
			{
				Product product = products.WithID(productId);
				SdkRunner.Later(() =>
				{
					if (product == null)
					{
						listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
						return;
					}
					if (!answersPaid)
					{
						listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
						return;
					}
					SetReceipt(product, "GPA.stand-in." + (++lastTransaction));
					if (product.definition.type != ProductType.Consumable)
						ownedProducts[productId] = product.transactionID;
					listener.ProcessPurchase(new PurchaseEventArgs(product));
				});
			}

			static void SetReceipt(Product product, string transactionId)
			{
				product.transactionID = transactionId;
				product.receipt = "{\"Store\":\"GooglePlay\",\"TransactionID\":\"" + transactionId + "\",\"Payload\":\"" + product.definition.id + "\"}";
			}

			public void RestoreTransactions(Action<bool> callback)
			{
				SdkRunner.Later(() =>
				{
					if (answersPaid)
					{
						foreach (var owned in ownedProducts)
						{
							Product product = products.WithID(owned.Key);
							if (product == null)
								continue;
							SetReceipt(product, owned.Value);
							listener.ProcessPurchase(new PurchaseEventArgs(product));
						}
					}
					callback(true);
				});
			}
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	// The game only imports this namespace (PlayerProgress.Save.cs); this holder lets the import resolve.
	internal static class NamespaceHolder
	{
	}
}
