/*
 * The store's side of the bank: the product ids behind the store buttons, what each one gives, where
 * a product sits in Example.allProducts, and whether coins or tokens are on sale or on a special offer
 * (PlayerProgress holds that state; a special offer ends when its time stamp has passed).
 */
using UnityEngine;

public class Exchange : MonoBehaviour
{
	static private Exchange m_component;
	public static Exchange comp {get {return m_component;}}

	// in the order the store buttons number them
	string[] tokensPackItemIDs = new string[] {"wbpc.tokens1", "wbpc.tokens2", "wbpc.tokens3", "wbpc.tokens4"};
	int[] tokensPackAmounts = new int[] {10, 25, 60, 150};
	string[] coinsPackItemIDs = new string[] {"wbpc.coins1", "wbpc.coins2", "wbpc.coins3", "wbpc.coins4", "wbpc.coins5"};
	int[] coinsPackAmounts = new int[] {500, 1200, 2500, 6000, 15000};
	// 0 coin doubler, 1 no adverts
	string[] specialItemIDs = new string[] {"wbpc.coindoubler", "wbpc.noadverts"};
	string[] packPackItemIDs = new string[] {"wbpc.unlockpack"};

	void Awake()
	{
		m_component = this;
	}

	public string GetItemIDForTokensPackNumber(int pack)
	{
		return tokensPackItemIDs[pack];
	}

	public string GetItemIDForCoinsPackNumber(int pack)
	{
		return coinsPackItemIDs[pack];
	}

	public string GetItemIDForSpecialNumber(int pack)
	{
		return specialItemIDs[pack];
	}

	public string GetItemIDForPackPackNumber(int pack)
	{
		return packPackItemIDs[pack];
	}

	// every product the store sells, for the product request
	public string[] GetAllItemIDs()
	{
		string[] ids = new string[tokensPackItemIDs.Length + coinsPackItemIDs.Length + specialItemIDs.Length + packPackItemIDs.Length];
		tokensPackItemIDs.CopyTo(ids, 0);
		coinsPackItemIDs.CopyTo(ids, tokensPackItemIDs.Length);
		specialItemIDs.CopyTo(ids, tokensPackItemIDs.Length + coinsPackItemIDs.Length);
		packPackItemIDs.CopyTo(ids, tokensPackItemIDs.Length + coinsPackItemIDs.Length + specialItemIDs.Length);
		return ids;
	}

	// index of the product in Example.comp.allProducts, -1 if the store did not return it
	public int getProductNumInList(string itemId)
	{
		IAP.Product[] products = Example.comp.allProducts;
		if (products == null)
		{
			return -1;
		}
		for (int i = 0; i < products.Length; i++)
		{
			if (products[i].id == itemId)
			{
				return i;
			}
		}
		return -1;
	}

	// tokens the product gives, with the sale or offer bonus; 0 if it is not a tokens pack
	public int GetTokensForItemID(string itemId)
	{
		int pack = System.Array.IndexOf(tokensPackItemIDs, itemId);
		if (pack < 0)
		{
			return 0;
		}
		int amount = tokensPackAmounts[pack];
		if (AreTokensOnSale() || AreTokensOnSpecialOffer())
		{
			amount += amount * GetTokensBonusPercentage() / 100;
		}
		return amount;
	}

	// coins the product gives, with the sale or offer bonus; 0 if it is not a coins pack
	public int GetCoinsForItemID(string itemId)
	{
		int pack = System.Array.IndexOf(coinsPackItemIDs, itemId);
		if (pack < 0)
		{
			return 0;
		}
		int amount = coinsPackAmounts[pack];
		if (AreCoinsOnSale() || AreCoinsOnSpecialOffer())
		{
			amount += amount * GetCoinsBonusPercentage() / 100;
		}
		return amount;
	}

	// coins or tokens the pack gives without any sale or offer bonus
	public int GetBaseAmountForItemID(string itemId)
	{
		int pack = System.Array.IndexOf(coinsPackItemIDs, itemId);
		if (pack >= 0)
		{
			return coinsPackAmounts[pack];
		}
		pack = System.Array.IndexOf(tokensPackItemIDs, itemId);
		return (pack >= 0) ? tokensPackAmounts[pack] : 0;
	}

	// the special's number, -1 if the product is not a special
	public int GetSpecialNumberForItemID(string itemId)
	{
		return System.Array.IndexOf(specialItemIDs, itemId);
	}

	public bool IsPackItemID(string itemId)
	{
		return System.Array.IndexOf(packPackItemIDs, itemId) >= 0;
	}

	public bool AreCoinsOnSale()
	{
		return PlayerProgress.CoinsOnSale;
	}

	public bool AreTokensOnSale()
	{
		return PlayerProgress.TokensOnSale;
	}

	public bool AreCoinsOnSpecialOffer()
	{
		EndSpecialOfferIfTimeIsUp();
		return PlayerProgress.CoinsOnSpecialOffer == 1;
	}

	public bool AreTokensOnSpecialOffer()
	{
		EndSpecialOfferIfTimeIsUp();
		return PlayerProgress.TokensOnSpecialOffer == 1;
	}

	public int GetCoinsBonusPercentage()
	{
		return PlayerProgress.CoinsExtraPercentage;
	}

	public int GetTokensBonusPercentage()
	{
		return PlayerProgress.TokensExtraPercentage;
	}

	// On the map, once no sale or offer runs: starts the first of the four special offers whose config
	// conditions hold (1 and 2 put coins on offer, 3 and 4 tokens; 2 and 4 also wait TimeSinceLastPurchase
	// days after the last coins or tokens purchase), for TimeOnOffer seconds, at most
	// once every DaysBetween days each, and promotes it; a running sale is promoted once a session
	// after SectionsCompleteBeforePromotingSale sections.
	public void StartSpecialOfferIfDue()
	{
		if (AreCoinsOnSpecialOffer() || AreTokensOnSpecialOffer())
		{
			return;
		}
		int completed = PlayerProgress.GetTotalNumberofSectionsCompletedOverallPacks();
		if (AreCoinsOnSale() || AreTokensOnSale())
		{
			if (!salePromoted && completed >= Supersonic.ConfigHandler.GetInt("SectionsCompleteBeforePromotingSale"))
			{
				salePromoted = true;
				Popup.comp.QueueAPopup(Popup.popupid.PROMOTE_THE_SALE, false);
			}
			return;
		}
		int coins = PlayerProgress.GetCoins();
		int lastPurchase = System.Math.Max(PlayerProgress.DateOfLastCoinsPurchase, PlayerProgress.DateOfLastTokensPurchase);
		if (OfferDue(PlayerProgress.SpecialOffer1Available, coins < PlayerProgress.SpecialOffer1LowCoinsThreshold, completed >= PlayerProgress.SpecialOffer1CompletedPuzzles, PlayerProgress.SpecialOffer1LastDateOffered, PlayerProgress.SpecialOffer1DaysBetween))
		{
			PlayerProgress.SetSpecialOffer1LastDateOffered();
			StartSpecialOffer(true, PlayerProgress.SpecialOffer1Extra, PlayerProgress.SpecialOffer1TimeOnOffer, Popup.popupid.PROMOTE_SPECIALOFFER1);
		}
		else if (OfferDue(PlayerProgress.SpecialOffer2Available, coins < PlayerProgress.SpecialOffer2LowCoinsThreshold && DaysSince(lastPurchase) >= PlayerProgress.SpecialOffer2TimeSinceLastPurchase, completed >= PlayerProgress.SpecialOffer2CompletedPuzzles, PlayerProgress.SpecialOffer2LastDateOffered, PlayerProgress.SpecialOffer2DaysBetween))
		{
			PlayerProgress.SetSpecialOffer2LastDateOffered();
			StartSpecialOffer(true, PlayerProgress.SpecialOffer2Extra, PlayerProgress.SpecialOffer2TimeOnOffer, Popup.popupid.PROMOTE_SPECIALOFFER2);
		}
		else if (OfferDue(PlayerProgress.SpecialOffer3Available, PlayerProgress.GetTokens() < PlayerProgress.SpecialOffer3LowTokensThreshold, completed >= PlayerProgress.SpecialOffer3CompletedPuzzles, PlayerProgress.SpecialOffer3LastDateOffered, PlayerProgress.SpecialOffer3DaysBetween))
		{
			PlayerProgress.SetSpecialOffer3LastDateOffered();
			StartSpecialOffer(false, PlayerProgress.SpecialOffer3Extra, PlayerProgress.SpecialOffer3TimeOnOffer, Popup.popupid.PROMOTE_SPECIALOFFER3);
		}
		else if (OfferDue(PlayerProgress.SpecialOffer4Available, coins < PlayerProgress.SpecialOffer4LowCoinsThreshold && DaysSince(lastPurchase) >= PlayerProgress.SpecialOffer4TimeSinceLastPurchase, completed >= PlayerProgress.SpecialOffer4CompletedPuzzles, PlayerProgress.SpecialOffer4LastDateOffered, PlayerProgress.SpecialOffer4DaysBetween))
		{
			PlayerProgress.SetSpecialOffer4LastDateOffered();
			StartSpecialOffer(false, PlayerProgress.SpecialOffer4Extra, PlayerProgress.SpecialOffer4TimeOnOffer, Popup.popupid.PROMOTE_SPECIALOFFER4);
		}
	}

	bool salePromoted;

	static bool OfferDue(int available, bool low, bool completed, int lastDateOffered, int daysBetween)
	{
		return available == 1 && low && completed && DaysSince(lastDateOffered) >= daysBetween;
	}

	// whole days from a yyyymmdd date to today; a very large number for never (-1)
	static int DaysSince(int date)
	{
		if (date <= 0)
		{
			return int.MaxValue;
		}
		System.DateTime then = new System.DateTime(date / 10000, (date / 100) % 100, date % 100);
		return (int)(System.DateTime.Today - then).TotalDays;
	}

	static void StartSpecialOffer(bool coins, int extra, int seconds, Popup.popupid promote)
	{
		if (coins)
		{
			PlayerProgress.CoinsOnSpecialOffer = 1;
			PlayerProgress.CoinsExtraPercentage = extra;
		}
		else
		{
			PlayerProgress.TokensOnSpecialOffer = 1;
			PlayerProgress.TokensExtraPercentage = extra;
		}
		PlayerProgress.SetSpecialOfferTimeStamp(seconds);
		Popup.comp.QueueAPopup(promote, false);
	}

	void EndSpecialOfferIfTimeIsUp()
	{
		if ((PlayerProgress.CoinsOnSpecialOffer == 1 || PlayerProgress.TokensOnSpecialOffer == 1)
		    && PlayerProgress.GetTimeStamp() > PlayerProgress.SpecialOfferTimeStamp)
		{
			PlayerProgress.SwitchOffSpecialOffer();
		}
	}
}
