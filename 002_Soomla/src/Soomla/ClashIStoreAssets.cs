/*
 * Declares the store economy for Soomla: two virtual currencies, two lifetime characters and ten
 * currency packs, five per currency, each sold through the platform market at a fixed price. The
 * static fields are the shared definitions. Buy reads their ItemIds, and the four Get methods hand
 * the same instances to Soomla.
 */
using Soomla.Store;


namespace Soomla
{
    /// <summary>
    /// This class defines our game's economy, which contains virtual goods, virtual currencies,
    /// virtual currency packs, and virtual categories.
    /// </summary>
    public class ClashIStoreAssets : IStoreAssets
    {

        /// <summary>
        /// Item ids are the keys Soomla keeps balances under. Each purchasable id is also passed as
        /// the market product id, so it has to match the product set up in the platform store.
        /// </summary>
        public const string SONIC_ID = "sonic_exe";
        public const string VINCENT_ID = "vincent";

        public const string SOULS_ID = "souls";
        public const string SPIRITS_ID = "spirits";

        public const string NINE_SOULS_ID = "9_souls";
        public const string TWENTYSEVEN_SOULS_ID = "27_souls";
        public const string FORTYEIGHT_SOULS_ID = "48_souls";
        public const string ONEHUNDRED_SOULS_ID = "100_souls";
        public const string TWOHUNDREDFIFTY_SOULS_ID = "250_souls";

        public const string SPIRITS_15_ID = "15_spirits";
        public const string SPIRITS_45_ID = "45_spirits";
        public const string SPIRITS_80_ID = "80_spirits";
        public const string SPIRITS_165_ID = "165_spirits";
        public const string SPIRITS_335_ID = "335_spirits";




        // Virtual Currencies
        public static VirtualCurrency SOULS = new VirtualCurrency(
                "souls", // name
                "",                          // description
                SOULS_ID                                   // item id
            );

        /// <summary>
        /// SOULS and SPIRITS must stay declared above the packs. Static initializers run in textual
        /// order, and each pack reads SOULS.ItemId or SPIRITS.ItemId while it is built, which would
        /// throw if the currency were still null.
        /// </summary>
        public static VirtualCurrency SPIRITS = new VirtualCurrency(
                "spirits", // name
                "",                          // description
                SPIRITS_ID                                   // item id
            );




        // Virtual Goods
        public static VirtualGood SONIC_ = new LifetimeVG( 
                "sanic!",                                    // name
                "hyjggv",     // description
                SONIC_ID,                                // item id
                new PurchaseWithMarket(SONIC_ID, 3.99)
            );
        /// <summary>
        /// A lifetime good is owned once bought and never used up. Its balance is 0 before purchase
        /// and 1 after, which is the value Buy checks to choose between buying and selecting the
        /// character.
        /// </summary>
        public static VirtualGood VINCENT_ = new LifetimeVG(
                "Vincent The Killer",                                    // name
                "hyjggv",     // description
                VINCENT_ID,                                // item id
                new PurchaseWithMarket(VINCENT_ID, 2.99)
            );





        // Soul Packs
        public static VirtualCurrencyPack NINE_SOULS = new VirtualCurrencyPack(
                "9 Souls",                                    // name
                "hyjggv",     // description
                NINE_SOULS_ID,                                // item id
                9,
                SOULS.ItemId,
                new PurchaseWithMarket(NINE_SOULS_ID, 0.99)
            );

        /// <summary>
        /// The integer argument is how much of the currency named in the next argument the pack
        /// grants; buying this pack for 2.99 adds 27 to the souls balance.
        /// </summary>
        public static VirtualCurrencyPack TWENTYSEVEN_SOULS = new VirtualCurrencyPack(
                "27 Souls",                                    // name
                "hyjggv",     // description
                TWENTYSEVEN_SOULS_ID,                                // item id
                27,
                SOULS.ItemId,
                new PurchaseWithMarket(TWENTYSEVEN_SOULS_ID, 2.99)
            );

        public static VirtualCurrencyPack FORTYEIGHT_SOULS = new VirtualCurrencyPack(
                "48 Souls",                                    // name
                "hyjggv",     // description
                FORTYEIGHT_SOULS_ID,                                // item id
                48,
                SOULS.ItemId,
                new PurchaseWithMarket(FORTYEIGHT_SOULS_ID, 4.99)
            );

        public static VirtualCurrencyPack ONEHUNDRED_SOULS = new VirtualCurrencyPack(
                "100 Souls",                                    // name
                "hyjggv",     // description
                ONEHUNDRED_SOULS_ID,                                // item id
                100,
                SOULS.ItemId,
                new PurchaseWithMarket(ONEHUNDRED_SOULS_ID, 9.99)
            );

        /// <summary>
        /// Soul packs run from 9 for 0.99 to 250 for 19.99, so the largest gives about 12.5 souls
        /// per unit of price against about 9.1 for the smallest.
        /// </summary>
        public static VirtualCurrencyPack TWOHUNDREDFIFTY_SOULS = new VirtualCurrencyPack(
                "250 Souls",                                    // name
                "hyjggv",     // description
                TWOHUNDREDFIFTY_SOULS_ID,                                // item id
                250,
                SOULS.ItemId,
                new PurchaseWithMarket(TWOHUNDREDFIFTY_SOULS_ID, 19.99)
            );





        // Spirit Packs
        public static VirtualCurrencyPack SPIRITS_15 = new VirtualCurrencyPack(
                "15 spirits",                                    // name
                "hyjggv",     // description
                SPIRITS_15_ID,                                // item id
                15,
                SPIRITS.ItemId,
                new PurchaseWithMarket(SPIRITS_15_ID, 0.99)
            );

        /// <summary>
        /// Spirit packs reuse the soul packs' five price points but grant 15, 45, 80, 165 and 335
        /// spirits.
        /// </summary>
        public static VirtualCurrencyPack SPIRITS_45 = new VirtualCurrencyPack(
                "45 spirits",                                    // name
                "hyjggv",     // description
                SPIRITS_45_ID,                                // item id
                45,
                SPIRITS.ItemId,
                new PurchaseWithMarket(SPIRITS_45_ID, 2.99)
            );

        public static VirtualCurrencyPack SPIRITS_80 = new VirtualCurrencyPack(
                "80 spirits",                                    // name
                "hyjggv",     // description
                SPIRITS_80_ID,                                // item id
                80,
                SPIRITS.ItemId,
                new PurchaseWithMarket(SPIRITS_80_ID, 4.99)
            );

        public static VirtualCurrencyPack SPIRITS_165 = new VirtualCurrencyPack(
                "165 spirits",                                    // name
                "hyjggv",     // description
                SPIRITS_165_ID,                                // item id
                165,
                SPIRITS.ItemId,
                new PurchaseWithMarket(SPIRITS_165_ID, 9.99)
            );

        public static VirtualCurrencyPack SPIRITS_335 = new VirtualCurrencyPack(
                "335 spirits",                                    // name
                "hyjggv",     // description
                SPIRITS_335_ID,                                // item id
                335,
                SPIRITS.ItemId,
                new PurchaseWithMarket(SPIRITS_335_ID, 19.99)
            );


        public int GetVersion()
        {
            return 1;
        }

        /// <summary>
        /// see parent.
        /// </summary>
        public VirtualCurrency[] GetCurrencies() { 
			// Each Get method builds a new array on every call but fills it with the same static
			// instances, so Buy and the store share one object per item.
			return new VirtualCurrency[] { SOULS, SPIRITS };
		}

		/// <summary>
        /// see parent.
        /// </summary>
        public VirtualGood[] GetGoods() { 
			// Only the two lifetime characters are goods; the packs are returned separately by
			// GetCurrencyPacks.
			return new [] { SONIC_, VINCENT_ };
		}

		/// <summary>
        /// see parent.
        /// </summary>
        public VirtualCurrencyPack[] GetCurrencyPacks() { 
			// Lists all ten packs; a pack defined above but left out of this array would not be
			// handed to Soomla.
			return new [] { NINE_SOULS, TWENTYSEVEN_SOULS, FORTYEIGHT_SOULS, ONEHUNDRED_SOULS, TWOHUNDREDFIFTY_SOULS, SPIRITS_15, SPIRITS_45, SPIRITS_80, SPIRITS_165, SPIRITS_335 };
		}

		/// <summary>
        /// see parent.
        /// </summary>
        public VirtualCategory[] GetCategories() { 
			// Returns an empty array rather than null, so no categories are declared.
			return new VirtualCategory[]{};
		}
	}
}
