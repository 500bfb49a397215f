/*
 * Runs the in-town store window: a list view of eight goods buttons and a trade view for one
 * chosen good, with buy, sell and back buttons plus price, stock and hold figures. Show subscribes
 * UpdateContent to Engine.GameUpdated, raises the two interface flags and reveals the list; a
 * TradeMode method then fills the labels, records the good in tradeState and swaps to the trade
 * view. Buy and Sell move one unit between the current colony's store and CargoGoods, adjust
 * currentBalance, then refresh the money display and labels. GoBackToStore returns to the list,
 * and Hide, reached from the close button, unsubscribes, clears the flags and hides everything.
 * All state is static, so there is one window whose widgets are reused on every opening.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using OpenSea.Constants;

namespace OpenSea
{
    /// <summary>
    /// Every widget is a static field built once by the static constructor, created hidden, and
    /// afterwards only shown, hidden or retargeted; nothing is ever recreated, so text and assets
    /// set on one visit persist into the next until overwritten.
    /// </summary>
    static class WindowStore
    {
        /// <summary>
        /// Background sprite whose AssetName is switched between the list background and the trade
        /// background; Hide and GoBackToStore both put the list background back, so the next view
        /// starts from it.
        /// </summary>
        private static Sprite windowImage;
        /// <summary>
        /// The only widget polled by UpdateContent; a click on it closes the whole window through
        /// Hide.
        /// </summary>
        private static Button closeButton;
        /// <summary>
        /// These eight goods buttons make up the list view and are laid out in a two-row grid by
        /// the static constructor; each is hidden when a good is chosen and shown again by
        /// GoBackToStore or ShowStoreList.
        /// </summary>
        private static Button weaponsButton;
        private static Button cannonballsButton;
        private static Button bricksButton;
        private static Button tobaccoButton;
        private static Button beefButton;
        private static Button fruitsButton;
        private static Button rumButton;
        private static Button coconutButton;

        /// <summary>
        /// Large picture of the selected good; each TradeMode method points its AssetName at that
        /// good's icon before the trade view is shown.
        /// </summary>
        private static Sprite tradeIcon;
        /// <summary>
        /// The three caption labels keep their fixed text; only their visibility changes, and they
        /// sit in a column at x 465 beside the matching number labels at x 600.
        /// </summary>
        private static StringSprite priceText;
        private static StringSprite inStockText;
        private static StringSprite cargoText;
        /// <summary>
        /// The three number labels are rewritten by every TradeMode method and by UpdateTrade after
        /// each Buy or Sell, from the colony store and from CargoGoods.
        /// </summary>
        private static StringSprite priceNum;
        private static StringSprite inStockNum;
        private static StringSprite cargoNum;
        /// <summary>
        /// Starts as an empty string and receives the good's name from the TradeMode method that
        /// opens the trade view.
        /// </summary>
        private static StringSprite description;
        /// <summary>
        /// Buy, sell and back are visible only in the trade view: HideStoreListAndShowTradeContent
        /// shows them and GoBackToStore and Hide hide them.
        /// </summary>
        private static Button buyButton;
        private static Button sellButton;
        private static Button backButton;
        /// <summary>
        /// Selected good used by Buy, Sell and UpdateTrade: 0 weapons, 1 cannonballs, 2 bricks, 3
        /// tobacco, 4 beef, 5 fruits, 6 rum, 7 coconut, set by the matching TradeMode method. As a
        /// static byte it starts at 0, so before any TradeMode call Buy and Sell act on weapons.
        /// </summary>
        private static byte tradeState;

        /// <summary>
        /// Runs once, before the first use of any member of the class, and builds every widget in
        /// the hidden state, so the window shows nothing until Show is called.
        /// </summary>
        static WindowStore()
        {
            windowImage = new Sprite(250, 180, @"Sprites/interface/windowsBg/store", 0.07f);
            windowImage.Hide();
            // The close button's vertical position is taken from the window image's Y plus 50, so
            // it tracks wherever the window sprite is placed, while its x stays fixed at 630.
            closeButton = new Button(@"Sprites/interface/buttons/window/x", @"Sprites/interface/buttons/window/x", 630, windowImage.Y + 50, ButtonID.closeButton);
            closeButton.Hide();
            // The goods buttons form a grid: the first row at y 310 holds rum, tobacco, beef and
            // coconut at x 310, 400, 485 and 570; the second row at y 410 holds bricks, fruits,
            // cannonballs and weapons at the same four x positions. Each button gets the same
            // asset for both of its image arguments.
            coconutButton = new Button(@"Sprites/interface/buttons/window/storeicons/coconutStore", @"Sprites/interface/buttons/window/storeicons/coconutStore", 570, 310, 26);
            coconutButton.Hide();
            rumButton = new Button(@"Sprites/interface/buttons/window/storeicons/rumStore", @"Sprites/interface/buttons/window/storeicons/rumStore", 310, 310, 27);
            rumButton.Hide();
            tobaccoButton = new Button(@"Sprites/interface/buttons/window/storeicons/tobaccoStore", @"Sprites/interface/buttons/window/storeicons/tobaccoStore", 400, 310, 28);
            tobaccoButton.Hide();
            beefButton = new Button(@"Sprites/interface/buttons/window/storeicons/beefStore", @"Sprites/interface/buttons/window/storeicons/beefStore", 485, 310, 29);
            beefButton.Hide();
            bricksButton = new Button(@"Sprites/interface/buttons/window/storeicons/bricksStore", @"Sprites/interface/buttons/window/storeicons/bricksStore", 310, 410, 30);
            bricksButton.Hide();
            fruitsButton = new Button(@"Sprites/interface/buttons/window/storeicons/fruitsStore", @"Sprites/interface/buttons/window/storeicons/fruitsStore", 400, 410, 31);
            fruitsButton.Hide();
            cannonballsButton = new Button(@"Sprites/interface/buttons/window/storeicons/cannonballsStore", @"Sprites/interface/buttons/window/storeicons/cannonballsStore", 485, 410, 32);
            cannonballsButton.Hide();
            weaponsButton = new Button(@"Sprites/interface/buttons/window/storeicons/weaponsStore", @"Sprites/interface/buttons/window/storeicons/weaponsStore", 570, 410, 33);
            weaponsButton.Hide();

            // Trade-view widgets: the icon at (343, 308) sits beside the sell button at (310, 308)
            // and the buy button at (310, 338), with the caption and number rows at y 310, 348 and
            // 385.
            tradeIcon = new Sprite(343, 308, @"Sprites/interface/buttons/window/tradeWindow/coconutBigIcon", 0.04f);
            tradeIcon.Hide();
            // Each label loads the same font through the shared content manager by its asset name
            // and uses the same interface colour.
            priceText = new StringSprite(465, 310, @"Price", ContentConsts.theContentManager.Load<SpriteFont>(@"Fonts/DefaultFont"), InterfaceConsts.colorInfo_2);
            priceText.Hide();
            inStockText = new StringSprite(465, 348, @"In stock", ContentConsts.theContentManager.Load<SpriteFont>(@"Fonts/DefaultFont"), InterfaceConsts.colorInfo_2);
            inStockText.Hide();
            cargoText = new StringSprite(465, 385, @"In your hold", ContentConsts.theContentManager.Load<SpriteFont>(@"Fonts/DefaultFont"), InterfaceConsts.colorInfo_2);
            cargoText.Hide();
            // The first number texts are taken from the Santo Domingo coconut figures at
            // construction, but every TradeMode method overwrites them before the trade view
            // appears, so these starting values are never shown by the paths in this class.
            priceNum = new StringSprite(600, 310, MainDatabase.Stores.SantoDomingoStore.coconutPrice.ToString(), ContentConsts.theContentManager.Load<SpriteFont>(@"Fonts/DefaultFont"), InterfaceConsts.colorInfo_2);
            priceNum.Hide();
            inStockNum = new StringSprite(600, 348, MainDatabase.Stores.SantoDomingoStore.coconutQuantity.ToString(),ContentConsts.theContentManager.Load<SpriteFont>(@"Fonts/DefaultFont"), InterfaceConsts.colorInfo_2);
            inStockNum.Hide();
            cargoNum = new StringSprite(600, 385, MainDatabase.CargoGoods.coconutQuantity.ToString(), ContentConsts.theContentManager.Load<SpriteFont>(@"Fonts/DefaultFont"), InterfaceConsts.colorInfo_2);
            cargoNum.Hide();
            // The description line at (400, 450) starts empty and is filled by the TradeMode
            // methods.
            description = new StringSprite(400, 450, "", ContentConsts.theContentManager.Load<SpriteFont>(@"Fonts/DefaultFont"), InterfaceConsts.colorInfo_2);
            description.Hide();
            buyButton = new Button(@"Sprites/interface/buttons/window/tradeWindow/buy", @"Sprites/interface/buttons/window/tradeWindow/buy", 310, 338, 34);
            buyButton.Hide();
            sellButton = new Button(@"Sprites/interface/buttons/window/tradeWindow/sell", @"Sprites/interface/buttons/window/tradeWindow/sell", 310, 308, 35);
            sellButton.Hide();
            // The back button sits at (300, 530) below the trade panel and, like buy and sell,
            // stays hidden until a good is chosen.
            backButton = new Button(@"Sprites/interface/buttons/window/backToLogbook", @"Sprites/interface/buttons/window/backToLogbook", 300, 530, 36);
            backButton.Hide();
        }

        /// <summary>
        /// Adds UpdateContent to the engine's per-update event; Show calls this, so while the
        /// window is open the close button is checked on every game update.
        /// </summary>
        public static void RegisterEvents()
        {
            // Each call adds one more subscription, and each KillEvents call removes one, so calls
            // need to stay paired to keep the handler from running more than once per update.
            Engine.GameUpdated += new Engine.DelegateGameUpdated(UpdateContent);
        }

        /// <summary>
        /// Removes UpdateContent from the per-update event; a freshly created delegate works here
        /// because C# matches delegates for removal by target and method, not by instance.
        /// </summary>
        public static void KillEvents()
        {
            Engine.GameUpdated -= new Engine.DelegateGameUpdated(UpdateContent);
        }

        /// <summary>
        /// Per-update handler while the window is open; it polls only the close button, and clicks
        /// on the goods, buy, sell and back buttons are not read here.
        /// </summary>
        private static void UpdateContent()
        {
            // Hide unsubscribes this handler itself through KillEvents, so after a close click the
            // method is no longer called on later updates.
            if (closeButton.OnClick)
            {
                Hide();
                return;
            }
        }

        /// <summary>
        /// Returns from the trade view to the list view; it mirrors
        /// HideStoreListAndShowTradeContent item for item and leaves tradeState and the label texts
        /// unchanged, so the next TradeMode call sets them again.
        /// </summary>
        public static void GoBackToStore()
        {
            coconutButton.Show();
            tobaccoButton.Show();
            bricksButton.Show();
            cannonballsButton.Show();
            fruitsButton.Show();
            weaponsButton.Show();
            beefButton.Show();
            rumButton.Show();

            // The buy, sell and back buttons are hidden here so they cannot appear over the goods
            // grid, since they share its screen area.
            sellButton.Hide();
            buyButton.Hide();
            backButton.Hide();

            tradeIcon.Hide();
            priceText.Hide();
            inStockText.Hide();
            cargoText.Hide();
            priceNum.Hide();
            inStockNum.Hide();
            cargoNum.Hide();
            description.Hide();

            // Restoring the list background is the last step so the window image matches the eight
            // buttons that are now visible.
            windowImage.AssetName = @"Sprites/interface/windowsBg/store";
        }

        /// <summary>
        /// Buys one unit of the good picked by tradeState from the current colony's store: store
        /// stock goes down by one, the hold's count goes up by one, and the balance drops by that
        /// store's price. The whole method, including the balance and label refresh, runs only
        /// while currentCargo is below maxCargo, so with a full hold a click changes nothing and
        /// redraws nothing. This method reads currentCargo but never changes it. A balance below the
        /// price buys nothing.
        /// </summary>
        public static void Buy()
        {
            if (MainDatabase.PlayerShip.currentCargo < MainDatabase.PlayerShip.maxCargo)
            {
                // tradeState selects the good and the inner switch selects the colony's store; a
                // tradeState outside 0 to 7 changes no stock or balance, yet the refresh below
                // still runs.
                switch (tradeState)
                {
                    case 7:
                        // Only Santo Domingo and Port Royal have a case, so in any other colony
                        // the purchase changes nothing, and the refresh leaves the labels as they
                        // were because UpdateTrade has no branch for that colony either.
                        switch (MainDatabase.currentColony)
                        {
                            case BasicConsts.Colonies.santoDomingo:
                                // An empty store or a balance below the price blocks the
                                // purchase, so store stock and the balance never go below zero
                                // through this path. The hold still counts as having room, so the
                                // refresh below runs anyway.
                                if (MainDatabase.Stores.SantoDomingoStore.coconutQuantity > 0 && MainDatabase.currentBalance >= MainDatabase.Stores.SantoDomingoStore.coconutPrice)
                                {
                                    // The unit leaves this colony's store and goes into
                                    // CargoGoods, which has one count per good shared by both
                                    // colonies, so goods bought here can be sold at either store.
                                    MainDatabase.Stores.SantoDomingoStore.coconutQuantity--;
                                    MainDatabase.CargoGoods.coconutQuantity++;
                                    // Example: with a balance of 100, a price of 30, store stock 5
                                    // and 2 in the hold, one click leaves stock 4, hold 3 and a
                                    // balance of 70; at a balance of 29 the condition fails and
                                    // nothing moves.
                                    MainDatabase.currentBalance -= MainDatabase.Stores.SantoDomingoStore.coconutPrice;
                                }
                                break;
                            case BasicConsts.Colonies.portRoyal:
                                // Same steps as the Santo Domingo branch, applied to the Port
                                // Royal store's coconut stock and price.
                                if (MainDatabase.Stores.PortRoyalStore.coconutQuantity > 0 && MainDatabase.currentBalance >= MainDatabase.Stores.PortRoyalStore.coconutPrice)
                                {
                                    MainDatabase.Stores.PortRoyalStore.coconutQuantity--;
                                    MainDatabase.CargoGoods.coconutQuantity++;
                                    MainDatabase.currentBalance -= MainDatabase.Stores.PortRoyalStore.coconutPrice;
                                }
                                break;
                        }
                        break;
                    // The remaining cases repeat the coconut pattern for one good each, in the
                    // order beef, bricks, cannonballs, fruits, rum, tobacco and weapons, always
                    // taking the price from the store whose stock drops.
                    case 4:
                        switch (MainDatabase.currentColony)
                        {
                            case BasicConsts.Colonies.santoDomingo:
                                if (MainDatabase.Stores.SantoDomingoStore.beefQuantity > 0 && MainDatabase.currentBalance >= MainDatabase.Stores.SantoDomingoStore.beefPrice)
                                {
                                    MainDatabase.Stores.SantoDomingoStore.beefQuantity--;
                                    MainDatabase.CargoGoods.beefQuantity++;
                                    MainDatabase.currentBalance -= MainDatabase.Stores.SantoDomingoStore.beefPrice;
                                }
                                break;
                            case BasicConsts.Colonies.portRoyal:
                                if (MainDatabase.Stores.PortRoyalStore.beefQuantity > 0 && MainDatabase.currentBalance >= MainDatabase.Stores.PortRoyalStore.beefPrice)
                                {
                                    MainDatabase.Stores.PortRoyalStore.beefQuantity--;
                                    MainDatabase.CargoGoods.beefQuantity++;
                                    MainDatabase.currentBalance -= MainDatabase.Stores.PortRoyalStore.beefPrice;
                                }
                                break;
                        }
                        break;
                    case 2:
                        switch (MainDatabase.currentColony)
                        {
                            case BasicConsts.Colonies.santoDomingo:
                                if (MainDatabase.Stores.SantoDomingoStore.bricksQuantity > 0 && MainDatabase.currentBalance >= MainDatabase.Stores.SantoDomingoStore.bricksPrice)
                                {
                                    MainDatabase.Stores.SantoDomingoStore.bricksQuantity--;
                                    MainDatabase.CargoGoods.bricksQuantity++;
                                    MainDatabase.currentBalance -= MainDatabase.Stores.SantoDomingoStore.bricksPrice;
                                }
                                break;
                            case BasicConsts.Colonies.portRoyal:
                                if (MainDatabase.Stores.PortRoyalStore.bricksQuantity > 0 && MainDatabase.currentBalance >= MainDatabase.Stores.PortRoyalStore.bricksPrice)
                                {
                                    MainDatabase.Stores.PortRoyalStore.bricksQuantity--;
                                    MainDatabase.CargoGoods.bricksQuantity++;
                                    MainDatabase.currentBalance -= MainDatabase.Stores.PortRoyalStore.bricksPrice;
                                }
                                break;
                        }
                        break;
                    case 1:
                        switch (MainDatabase.currentColony)
                        {
                            case BasicConsts.Colonies.santoDomingo:
                                if (MainDatabase.Stores.SantoDomingoStore.cannonballsQuantity > 0 && MainDatabase.currentBalance >= MainDatabase.Stores.SantoDomingoStore.cannonballsPrice)
                                {
                                    MainDatabase.Stores.SantoDomingoStore.cannonballsQuantity--;
                                    MainDatabase.CargoGoods.cannonballsQuantity++;
                                    MainDatabase.currentBalance -= MainDatabase.Stores.SantoDomingoStore.cannonballsPrice;
                                }
                                break;
                            case BasicConsts.Colonies.portRoyal:
                                if (MainDatabase.Stores.PortRoyalStore.cannonballsQuantity > 0 && MainDatabase.currentBalance >= MainDatabase.Stores.PortRoyalStore.cannonballsPrice)
                                {
                                    MainDatabase.Stores.PortRoyalStore.cannonballsQuantity--;
                                    MainDatabase.CargoGoods.cannonballsQuantity++;
                                    MainDatabase.currentBalance -= MainDatabase.Stores.PortRoyalStore.cannonballsPrice;
                                }
                                break;
                        }
                        break;
                    case 5:
                        switch (MainDatabase.currentColony)
                        {
                            case BasicConsts.Colonies.santoDomingo:
                                if (MainDatabase.Stores.SantoDomingoStore.fruitsQuantity > 0 && MainDatabase.currentBalance >= MainDatabase.Stores.SantoDomingoStore.fruitsPrice)
                                {
                                    MainDatabase.Stores.SantoDomingoStore.fruitsQuantity--;
                                    MainDatabase.CargoGoods.fruitsQuantity++;
                                    MainDatabase.currentBalance -= MainDatabase.Stores.SantoDomingoStore.fruitsPrice;
                                }
                                break;
                            case BasicConsts.Colonies.portRoyal:
                                if (MainDatabase.Stores.PortRoyalStore.fruitsQuantity > 0 && MainDatabase.currentBalance >= MainDatabase.Stores.PortRoyalStore.fruitsPrice)
                                {
                                    MainDatabase.Stores.PortRoyalStore.fruitsQuantity--;
                                    MainDatabase.CargoGoods.fruitsQuantity++;
                                    MainDatabase.currentBalance -= MainDatabase.Stores.PortRoyalStore.fruitsPrice;
                                }
                                break;
                        }
                        break;
                    case 6:
                        switch (MainDatabase.currentColony)
                        {
                            case BasicConsts.Colonies.santoDomingo:
                                if (MainDatabase.Stores.SantoDomingoStore.rumQuantity > 0 && MainDatabase.currentBalance >= MainDatabase.Stores.SantoDomingoStore.rumPrice)
                                {
                                    MainDatabase.Stores.SantoDomingoStore.rumQuantity--;
                                    MainDatabase.CargoGoods.rumQuantity++;
                                    MainDatabase.currentBalance -= MainDatabase.Stores.SantoDomingoStore.rumPrice;
                                }
                                break;
                            case BasicConsts.Colonies.portRoyal:
                                if (MainDatabase.Stores.PortRoyalStore.rumQuantity > 0 && MainDatabase.currentBalance >= MainDatabase.Stores.PortRoyalStore.rumPrice)
                                {
                                    MainDatabase.Stores.PortRoyalStore.rumQuantity--;
                                    MainDatabase.CargoGoods.rumQuantity++;
                                    MainDatabase.currentBalance -= MainDatabase.Stores.PortRoyalStore.rumPrice;
                                }
                                break;
                        }
                        break;
                    case 3:
                        switch (MainDatabase.currentColony)
                        {
                            case BasicConsts.Colonies.santoDomingo:
                                if (MainDatabase.Stores.SantoDomingoStore.tobaccoQuantity > 0 && MainDatabase.currentBalance >= MainDatabase.Stores.SantoDomingoStore.tobaccoPrice)
                                {
                                    MainDatabase.Stores.SantoDomingoStore.tobaccoQuantity--;
                                    MainDatabase.CargoGoods.tobaccoQuantity++;
                                    MainDatabase.currentBalance -= MainDatabase.Stores.SantoDomingoStore.tobaccoPrice;
                                }
                                break;
                            case BasicConsts.Colonies.portRoyal:
                                if (MainDatabase.Stores.PortRoyalStore.tobaccoQuantity > 0 && MainDatabase.currentBalance >= MainDatabase.Stores.PortRoyalStore.tobaccoPrice)
                                {
                                    MainDatabase.Stores.PortRoyalStore.tobaccoQuantity--;
                                    MainDatabase.CargoGoods.tobaccoQuantity++;
                                    MainDatabase.currentBalance -= MainDatabase.Stores.PortRoyalStore.tobaccoPrice;
                                }
                                break;
                        }
                        break;
                    // Case 0 is weapons, which is also the good used when no TradeMode method has
                    // run yet, because tradeState starts at 0.
                    case 0:
                        switch (MainDatabase.currentColony)
                        {
                            case BasicConsts.Colonies.santoDomingo:
                                if (MainDatabase.Stores.SantoDomingoStore.weaponsQuantity > 0 && MainDatabase.currentBalance >= MainDatabase.Stores.SantoDomingoStore.weaponsPrice)
                                {
                                    MainDatabase.Stores.SantoDomingoStore.weaponsQuantity--;
                                    MainDatabase.CargoGoods.weaponsQuantity++;
                                    MainDatabase.currentBalance -= MainDatabase.Stores.SantoDomingoStore.weaponsPrice;
                                }
                                break;
                            case BasicConsts.Colonies.portRoyal:
                                if (MainDatabase.Stores.PortRoyalStore.weaponsQuantity > 0 && MainDatabase.currentBalance >= MainDatabase.Stores.PortRoyalStore.weaponsPrice)
                                {
                                    MainDatabase.Stores.PortRoyalStore.weaponsQuantity--;
                                    MainDatabase.CargoGoods.weaponsQuantity++;
                                    MainDatabase.currentBalance -= MainDatabase.Stores.PortRoyalStore.weaponsPrice;
                                }
                                break;
                        }
                        break;
                }
                // The money display is refreshed before the labels; both run after the switch, so
                // a blocked purchase still redraws the same figures as long as the hold has room.
                MoneyStatus.UpdateBalance();
                UpdateTrade();
            }
        }

        /// <summary>
        /// Sells one unit of the good picked by tradeState to the current colony's store at that
        /// store's own price: the hold count drops by one, the store's stock rises by one and the
        /// balance rises by the price. There is no hold-capacity check and no limit on store stock,
        /// and an empty hold for that good changes nothing.
        /// </summary>
        public static void Sell()
        {
            // Same nesting as Buy: the good first, then the colony; a tradeState outside 0 to 7 or
            // a colony other than the two handled falls through without any change.
            switch (tradeState)
            {
                case 7:
                    switch (MainDatabase.currentColony)
                    {
                        case BasicConsts.Colonies.santoDomingo:
                            // Only the hold count is checked, so the player can sell as long as at
                            // least one unit of that good is in CargoGoods, whichever colony it
                            // was bought at.
                            if (MainDatabase.CargoGoods.coconutQuantity > 0)
                            {
                                MainDatabase.Stores.SantoDomingoStore.coconutQuantity++;
                                MainDatabase.CargoGoods.coconutQuantity--;
                                // Buy and Sell use the same price field, so buying and selling at
                                // one store leaves the balance unchanged. Example: buy at Santo
                                // Domingo for 30 and sell at Port Royal for 45, and the balance
                                // rises by 15.
                                MainDatabase.currentBalance += MainDatabase.Stores.SantoDomingoStore.coconutPrice;
                            }
                            break;
                        case BasicConsts.Colonies.portRoyal:
                            if (MainDatabase.CargoGoods.coconutQuantity > 0)
                            {
                                MainDatabase.Stores.PortRoyalStore.coconutQuantity++;
                                MainDatabase.CargoGoods.coconutQuantity--;
                                MainDatabase.currentBalance += MainDatabase.Stores.PortRoyalStore.coconutPrice;
                            }
                            break;
                    }
                    break;
                case 4:
                    switch (MainDatabase.currentColony)
                    {
                        case BasicConsts.Colonies.santoDomingo:
                            if (MainDatabase.CargoGoods.beefQuantity > 0)
                            {
                                MainDatabase.Stores.SantoDomingoStore.beefQuantity++;
                                MainDatabase.CargoGoods.beefQuantity--;
                                MainDatabase.currentBalance += MainDatabase.Stores.SantoDomingoStore.beefPrice;
                            }
                            break;
                        case BasicConsts.Colonies.portRoyal:
                            if (MainDatabase.CargoGoods.beefQuantity > 0)
                            {
                                MainDatabase.Stores.PortRoyalStore.beefQuantity++;
                                MainDatabase.CargoGoods.beefQuantity--;
                                MainDatabase.currentBalance += MainDatabase.Stores.PortRoyalStore.beefPrice;
                            }
                            break;
                    }
                    break;
                case 2:
                    switch (MainDatabase.currentColony)
                    {
                        case BasicConsts.Colonies.santoDomingo:
                            if (MainDatabase.CargoGoods.bricksQuantity > 0)
                            {
                                MainDatabase.Stores.SantoDomingoStore.bricksQuantity++;
                                MainDatabase.CargoGoods.bricksQuantity--;
                                MainDatabase.currentBalance += MainDatabase.Stores.SantoDomingoStore.bricksPrice;
                            }
                            break;
                        case BasicConsts.Colonies.portRoyal:
                            if (MainDatabase.CargoGoods.bricksQuantity > 0)
                            {
                                MainDatabase.Stores.PortRoyalStore.bricksQuantity++;
                                MainDatabase.CargoGoods.bricksQuantity--;
                                MainDatabase.currentBalance += MainDatabase.Stores.PortRoyalStore.bricksPrice;
                            }
                            break;
                    }
                    break;
                case 1:
                    switch (MainDatabase.currentColony)
                    {
                        case BasicConsts.Colonies.santoDomingo:
                            if (MainDatabase.CargoGoods.cannonballsQuantity > 0)
                            {
                                MainDatabase.Stores.SantoDomingoStore.cannonballsQuantity++;
                                MainDatabase.CargoGoods.cannonballsQuantity--;
                                MainDatabase.currentBalance += MainDatabase.Stores.SantoDomingoStore.cannonballsPrice;
                            }
                            break;
                        case BasicConsts.Colonies.portRoyal:
                            if (MainDatabase.CargoGoods.cannonballsQuantity > 0)
                            {
                                MainDatabase.Stores.PortRoyalStore.cannonballsQuantity++;
                                MainDatabase.CargoGoods.cannonballsQuantity--;
                                MainDatabase.currentBalance += MainDatabase.Stores.PortRoyalStore.cannonballsPrice;
                            }
                            break;
                    }
                    break;
                case 5:
                    switch (MainDatabase.currentColony)
                    {
                        case BasicConsts.Colonies.santoDomingo:
                            if (MainDatabase.CargoGoods.fruitsQuantity > 0)
                            {
                                MainDatabase.Stores.SantoDomingoStore.fruitsQuantity++;
                                MainDatabase.CargoGoods.fruitsQuantity--;
                                MainDatabase.currentBalance += MainDatabase.Stores.SantoDomingoStore.fruitsPrice;
                            }
                            break;
                        case BasicConsts.Colonies.portRoyal:
                            if (MainDatabase.CargoGoods.fruitsQuantity > 0)
                            {
                                MainDatabase.Stores.PortRoyalStore.fruitsQuantity++;
                                MainDatabase.CargoGoods.fruitsQuantity--;
                                MainDatabase.currentBalance += MainDatabase.Stores.PortRoyalStore.fruitsPrice;
                            }
                            break;
                    }
                    break;
                case 6:
                    switch (MainDatabase.currentColony)
                    {
                        case BasicConsts.Colonies.santoDomingo:
                            if (MainDatabase.CargoGoods.rumQuantity > 0)
                            {
                                MainDatabase.Stores.SantoDomingoStore.rumQuantity++;
                                MainDatabase.CargoGoods.rumQuantity--;
                                MainDatabase.currentBalance += MainDatabase.Stores.SantoDomingoStore.rumPrice;
                            }
                            break;
                        case BasicConsts.Colonies.portRoyal:
                            if (MainDatabase.CargoGoods.rumQuantity > 0)
                            {
                                MainDatabase.Stores.PortRoyalStore.rumQuantity++;
                                MainDatabase.CargoGoods.rumQuantity--;
                                MainDatabase.currentBalance += MainDatabase.Stores.PortRoyalStore.rumPrice;
                            }
                            break;
                    }
                    break;
                case 3:
                    switch (MainDatabase.currentColony)
                    {
                        case BasicConsts.Colonies.santoDomingo:
                            if (MainDatabase.CargoGoods.tobaccoQuantity > 0)
                            {
                                MainDatabase.Stores.SantoDomingoStore.tobaccoQuantity++;
                                MainDatabase.CargoGoods.tobaccoQuantity--;
                                MainDatabase.currentBalance += MainDatabase.Stores.SantoDomingoStore.tobaccoPrice;
                            }
                            break;
                        case BasicConsts.Colonies.portRoyal:
                            if (MainDatabase.CargoGoods.tobaccoQuantity > 0)
                            {
                                MainDatabase.Stores.PortRoyalStore.tobaccoQuantity++;
                                MainDatabase.CargoGoods.tobaccoQuantity--;
                                MainDatabase.currentBalance += MainDatabase.Stores.PortRoyalStore.tobaccoPrice;
                            }
                            break;
                    }
                    break;
                // Case 0 is weapons, matching the value set by WeaponsTradeMode and the starting
                // value of tradeState.
                case 0:
                    switch (MainDatabase.currentColony)
                    {
                        case BasicConsts.Colonies.santoDomingo:
                            if (MainDatabase.CargoGoods.weaponsQuantity > 0)
                            {
                                MainDatabase.Stores.SantoDomingoStore.weaponsQuantity++;
                                MainDatabase.CargoGoods.weaponsQuantity--;
                                MainDatabase.currentBalance += MainDatabase.Stores.SantoDomingoStore.weaponsPrice;
                            }
                            break;
                        case BasicConsts.Colonies.portRoyal:
                            if (MainDatabase.CargoGoods.weaponsQuantity > 0)
                            {
                                MainDatabase.Stores.PortRoyalStore.weaponsQuantity++;
                                MainDatabase.CargoGoods.weaponsQuantity--;
                                MainDatabase.currentBalance += MainDatabase.Stores.PortRoyalStore.weaponsPrice;
                            }
                            break;
                    }
                    break;
            }
            // Unlike Buy, the refresh here is outside every condition, so the money display and
            // labels are redrawn after each Sell call even when nothing was sold.
            MoneyStatus.UpdateBalance();
            UpdateTrade();
        }

        /// <summary>
        /// Rewrites the three number labels from the current data without touching visibility, the
        /// icon or the description; Buy and Sell call it after changing stock, hold or balance so
        /// the trade view shows the new values.
        /// </summary>
        private static void UpdateTrade()
        {
            // The nesting is the reverse of Buy and Sell, with the colony outside and the good
            // inside; the results are the same, but a new good or colony must be added to both
            // orders separately.
            switch (MainDatabase.currentColony)
            {
                case BasicConsts.Colonies.santoDomingo:
                    switch (tradeState)
                    {
                        case 7:
                            priceNum.Text = MainDatabase.Stores.SantoDomingoStore.coconutPrice.ToString();
                            inStockNum.Text = MainDatabase.Stores.SantoDomingoStore.coconutQuantity.ToString();
                            // The hold figure comes from CargoGoods in both colony branches, since
                            // the hold is not tied to a store.
                            cargoNum.Text = MainDatabase.CargoGoods.coconutQuantity.ToString();
                            break;
                        case 4:
                            priceNum.Text = MainDatabase.Stores.SantoDomingoStore.beefPrice.ToString();
                            inStockNum.Text = MainDatabase.Stores.SantoDomingoStore.beefQuantity.ToString();
                            cargoNum.Text = MainDatabase.CargoGoods.beefQuantity.ToString();
                            break;
                        case 2:
                            priceNum.Text = MainDatabase.Stores.SantoDomingoStore.bricksPrice.ToString();
                            inStockNum.Text = MainDatabase.Stores.SantoDomingoStore.bricksQuantity.ToString();
                            cargoNum.Text = MainDatabase.CargoGoods.bricksQuantity.ToString();
                            break;
                        case 1:
                            priceNum.Text = MainDatabase.Stores.SantoDomingoStore.cannonballsPrice.ToString();
                            inStockNum.Text = MainDatabase.Stores.SantoDomingoStore.cannonballsQuantity.ToString();
                            cargoNum.Text = MainDatabase.CargoGoods.cannonballsQuantity.ToString();
                            break;
                        case 5:
                            priceNum.Text = MainDatabase.Stores.SantoDomingoStore.fruitsPrice.ToString();
                            inStockNum.Text = MainDatabase.Stores.SantoDomingoStore.fruitsQuantity.ToString();
                            cargoNum.Text = MainDatabase.CargoGoods.fruitsQuantity.ToString();
                            break;
                        case 6:
                            priceNum.Text = MainDatabase.Stores.SantoDomingoStore.rumPrice.ToString();
                            inStockNum.Text = MainDatabase.Stores.SantoDomingoStore.rumQuantity.ToString();
                            cargoNum.Text = MainDatabase.CargoGoods.rumQuantity.ToString();
                            break;
                        case 3:
                            priceNum.Text = MainDatabase.Stores.SantoDomingoStore.tobaccoPrice.ToString();
                            inStockNum.Text = MainDatabase.Stores.SantoDomingoStore.tobaccoQuantity.ToString();
                            cargoNum.Text = MainDatabase.CargoGoods.tobaccoQuantity.ToString();
                            break;
                        case 0:
                            priceNum.Text = MainDatabase.Stores.SantoDomingoStore.weaponsPrice.ToString();
                            inStockNum.Text = MainDatabase.Stores.SantoDomingoStore.weaponsQuantity.ToString();
                            cargoNum.Text = MainDatabase.CargoGoods.weaponsQuantity.ToString();
                            break;
                    }
                    break;
                case BasicConsts.Colonies.portRoyal:
                    switch (tradeState)
                    {
                        case 7:
                            priceNum.Text = MainDatabase.Stores.PortRoyalStore.coconutPrice.ToString();
                            inStockNum.Text = MainDatabase.Stores.PortRoyalStore.coconutQuantity.ToString();
                            cargoNum.Text = MainDatabase.CargoGoods.coconutQuantity.ToString();
                            break;
                        case 4:
                            priceNum.Text = MainDatabase.Stores.PortRoyalStore.beefPrice.ToString();
                            inStockNum.Text = MainDatabase.Stores.PortRoyalStore.beefQuantity.ToString();
                            cargoNum.Text = MainDatabase.CargoGoods.beefQuantity.ToString();
                            break;
                        case 2:
                            priceNum.Text = MainDatabase.Stores.PortRoyalStore.bricksPrice.ToString();
                            inStockNum.Text = MainDatabase.Stores.PortRoyalStore.bricksQuantity.ToString();
                            cargoNum.Text = MainDatabase.CargoGoods.bricksQuantity.ToString();
                            break;
                        case 1:
                            priceNum.Text = MainDatabase.Stores.PortRoyalStore.cannonballsPrice.ToString();
                            inStockNum.Text = MainDatabase.Stores.PortRoyalStore.cannonballsQuantity.ToString();
                            cargoNum.Text = MainDatabase.CargoGoods.cannonballsQuantity.ToString();
                            break;
                        case 5:
                            priceNum.Text = MainDatabase.Stores.PortRoyalStore.fruitsPrice.ToString();
                            inStockNum.Text = MainDatabase.Stores.PortRoyalStore.fruitsQuantity.ToString();
                            cargoNum.Text = MainDatabase.CargoGoods.fruitsQuantity.ToString();
                            break;
                        case 6:
                            priceNum.Text = MainDatabase.Stores.PortRoyalStore.rumPrice.ToString();
                            inStockNum.Text = MainDatabase.Stores.PortRoyalStore.rumQuantity.ToString();
                            cargoNum.Text = MainDatabase.CargoGoods.rumQuantity.ToString();
                            break;
                        case 3:
                            priceNum.Text = MainDatabase.Stores.PortRoyalStore.tobaccoPrice.ToString();
                            inStockNum.Text = MainDatabase.Stores.PortRoyalStore.tobaccoQuantity.ToString();
                            cargoNum.Text = MainDatabase.CargoGoods.tobaccoQuantity.ToString();
                            break;
                        case 0:
                            priceNum.Text = MainDatabase.Stores.PortRoyalStore.weaponsPrice.ToString();
                            inStockNum.Text = MainDatabase.Stores.PortRoyalStore.weaponsQuantity.ToString();
                            cargoNum.Text = MainDatabase.CargoGoods.weaponsQuantity.ToString();
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Opens the trade view for coconut: it loads price and stock from the current colony's
        /// store, the hold count from CargoGoods, sets the icon and name, records tradeState 7 and
        /// then swaps the visible widgets. For a colony other than the two handled, price and stock
        /// keep the text left from an earlier view.
        /// </summary>
        public static void CoconutTradeMode()
        {
            switch (MainDatabase.currentColony)
            {
                case BasicConsts.Colonies.santoDomingo:
                    priceNum.Text = MainDatabase.Stores.SantoDomingoStore.coconutPrice.ToString();
                    inStockNum.Text = MainDatabase.Stores.SantoDomingoStore.coconutQuantity.ToString();
                    break;
                case BasicConsts.Colonies.portRoyal:
                    priceNum.Text = MainDatabase.Stores.PortRoyalStore.coconutPrice.ToString();
                    inStockNum.Text = MainDatabase.Stores.PortRoyalStore.coconutQuantity.ToString();
                    break;
            }
            // The icon and description are set before the view is shown, so the trade panel never
            // appears with the previous good's picture or name.
            tradeIcon.AssetName = "Sprites/interface/buttons/window/tradeWindow/coconutBigIcon";
            cargoNum.Text = MainDatabase.CargoGoods.coconutQuantity.ToString();
            description.Text = "Coconut";
            // tradeState has to match this good, because Buy, Sell and UpdateTrade read nothing
            // else to find which stock and hold count to change.
            tradeState = 7;
            // Swapping the view last means all labels already hold this good's values when they
            // become visible.
            HideStoreListAndShowTradeContent();
        }

        /// <summary>
        /// Rum version of the same steps: store price and stock by colony, rum hold count, rum icon
        /// and name, then tradeState 6 before the view swap.
        /// </summary>
        public static void RumTradeMode()
        {
            switch (MainDatabase.currentColony)
            {
                case BasicConsts.Colonies.santoDomingo:
                    priceNum.Text = MainDatabase.Stores.SantoDomingoStore.rumPrice.ToString();
                    inStockNum.Text = MainDatabase.Stores.SantoDomingoStore.rumQuantity.ToString();
                    break;
                case BasicConsts.Colonies.portRoyal:
                    priceNum.Text = MainDatabase.Stores.PortRoyalStore.rumPrice.ToString();
                    inStockNum.Text = MainDatabase.Stores.PortRoyalStore.rumQuantity.ToString();
                    break;
            }
            tradeIcon.AssetName = "Sprites/interface/buttons/window/tradeWindow/rumBigIcon";
            cargoNum.Text = MainDatabase.CargoGoods.rumQuantity.ToString();
            description.Text = "Rum";
            tradeState = 6;
            HideStoreListAndShowTradeContent();
        }

        /// <summary>
        /// Fruits version: store figures by colony, fruits hold count, icon and name, then
        /// tradeState 5 before the view swap.
        /// </summary>
        public static void FruitsTradeMode()
        {
            switch (MainDatabase.currentColony)
            {
                case BasicConsts.Colonies.santoDomingo:
                    priceNum.Text = MainDatabase.Stores.SantoDomingoStore.fruitsPrice.ToString();
                    inStockNum.Text = MainDatabase.Stores.SantoDomingoStore.fruitsQuantity.ToString();
                    break;
                case BasicConsts.Colonies.portRoyal:
                    priceNum.Text = MainDatabase.Stores.PortRoyalStore.fruitsPrice.ToString();
                    inStockNum.Text = MainDatabase.Stores.PortRoyalStore.fruitsQuantity.ToString();
                    break;
            }
            tradeIcon.AssetName = "Sprites/interface/buttons/window/tradeWindow/fruitsBigIcon";
            cargoNum.Text = MainDatabase.CargoGoods.fruitsQuantity.ToString();
            description.Text = "Fruits";
            tradeState = 5;
            HideStoreListAndShowTradeContent();
        }

        /// <summary>
        /// Beef version: store figures by colony, beef hold count, icon and name, then tradeState 4
        /// before the view swap.
        /// </summary>
        public static void BeefTradeMode()
        {
            switch (MainDatabase.currentColony)
            {
                case BasicConsts.Colonies.santoDomingo:
                    priceNum.Text = MainDatabase.Stores.SantoDomingoStore.beefPrice.ToString();
                    inStockNum.Text = MainDatabase.Stores.SantoDomingoStore.beefQuantity.ToString();
                    break;
                case BasicConsts.Colonies.portRoyal:
                    priceNum.Text = MainDatabase.Stores.PortRoyalStore.beefPrice.ToString();
                    inStockNum.Text = MainDatabase.Stores.PortRoyalStore.beefQuantity.ToString();
                    break;
            }
            tradeIcon.AssetName = "Sprites/interface/buttons/window/tradeWindow/beefBigIcon";
            cargoNum.Text = MainDatabase.CargoGoods.beefQuantity.ToString();
            description.Text = "Beef";
            tradeState = 4;
            HideStoreListAndShowTradeContent();
        }

        /// <summary>
        /// Tobacco version: store figures by colony, tobacco hold count, icon and name, then
        /// tradeState 3 before the view swap.
        /// </summary>
        public static void TobaccoTradeMode()
        {
            switch (MainDatabase.currentColony)
            {
                case BasicConsts.Colonies.santoDomingo:
                    priceNum.Text = MainDatabase.Stores.SantoDomingoStore.tobaccoPrice.ToString();
                    inStockNum.Text = MainDatabase.Stores.SantoDomingoStore.tobaccoQuantity.ToString();
                    break;
                case BasicConsts.Colonies.portRoyal:
                    priceNum.Text = MainDatabase.Stores.PortRoyalStore.tobaccoPrice.ToString();
                    inStockNum.Text = MainDatabase.Stores.PortRoyalStore.tobaccoQuantity.ToString();
                    break;
            }
            tradeIcon.AssetName = "Sprites/interface/buttons/window/tradeWindow/tobaccoBigIcon";
            cargoNum.Text = MainDatabase.CargoGoods.tobaccoQuantity.ToString();
            description.Text = "Tobacco";
            tradeState = 3;
            HideStoreListAndShowTradeContent();
        }

        /// <summary>
        /// Bricks version: store figures by colony, bricks hold count, icon and name, then
        /// tradeState 2 before the view swap.
        /// </summary>
        public static void BricksTradeMode()
        {
            switch (MainDatabase.currentColony)
            {
                case BasicConsts.Colonies.santoDomingo:
                    priceNum.Text = MainDatabase.Stores.SantoDomingoStore.bricksPrice.ToString();
                    inStockNum.Text = MainDatabase.Stores.SantoDomingoStore.bricksQuantity.ToString();
                    break;
                case BasicConsts.Colonies.portRoyal:
                    priceNum.Text = MainDatabase.Stores.PortRoyalStore.bricksPrice.ToString();
                    inStockNum.Text = MainDatabase.Stores.PortRoyalStore.bricksQuantity.ToString();
                    break;
            }
            tradeIcon.AssetName = "Sprites/interface/buttons/window/tradeWindow/bricksBigIcon";
            cargoNum.Text = MainDatabase.CargoGoods.bricksQuantity.ToString();
            description.Text = "Bricks";
            tradeState = 2;
            HideStoreListAndShowTradeContent();
        }

        /// <summary>
        /// Cannonballs version: store figures by colony, cannonballs hold count, icon and name,
        /// then tradeState 1 before the view swap.
        /// </summary>
        public static void CannonballsTradeMode()
        {
            switch (MainDatabase.currentColony)
            {
                case BasicConsts.Colonies.santoDomingo:
                    priceNum.Text = MainDatabase.Stores.SantoDomingoStore.cannonballsPrice.ToString();
                    inStockNum.Text = MainDatabase.Stores.SantoDomingoStore.cannonballsQuantity.ToString();
                    break;
                case BasicConsts.Colonies.portRoyal:
                    priceNum.Text = MainDatabase.Stores.PortRoyalStore.cannonballsPrice.ToString();
                    inStockNum.Text = MainDatabase.Stores.PortRoyalStore.cannonballsQuantity.ToString();
                    break;
            }
            tradeIcon.AssetName = "Sprites/interface/buttons/window/tradeWindow/cannonballsBigIcon";
            cargoNum.Text = MainDatabase.CargoGoods.cannonballsQuantity.ToString();
            description.Text = "Cannonballs";
            tradeState = 1;
            HideStoreListAndShowTradeContent();
        }

        /// <summary>
        /// Weapons version: store figures by colony, weapons hold count, icon and name, then
        /// tradeState 0, the same value tradeState holds before any good is chosen.
        /// </summary>
        public static void WeaponsTradeMode()
        {
            switch (MainDatabase.currentColony)
            {
                case BasicConsts.Colonies.santoDomingo:
                    priceNum.Text = MainDatabase.Stores.SantoDomingoStore.weaponsPrice.ToString();
                    inStockNum.Text = MainDatabase.Stores.SantoDomingoStore.weaponsQuantity.ToString();
                    break;
                case BasicConsts.Colonies.portRoyal:
                    priceNum.Text = MainDatabase.Stores.PortRoyalStore.weaponsPrice.ToString();
                    inStockNum.Text = MainDatabase.Stores.PortRoyalStore.weaponsQuantity.ToString();
                    break;
            }
            tradeIcon.AssetName = "Sprites/interface/buttons/window/tradeWindow/weaponsBigIcon";
            cargoNum.Text = MainDatabase.CargoGoods.weaponsQuantity.ToString();
            description.Text = "Weapons";
            tradeState = 0;
            HideStoreListAndShowTradeContent();
        }

        /// <summary>
        /// Shared by all eight TradeMode methods; it hides the goods grid because the trade widgets
        /// occupy the same area, then reveals the three trade buttons and all eight trade labels
        /// and icon.
        /// </summary>
        private static void HideStoreListAndShowTradeContent()
        {
            coconutButton.Hide();
            beefButton.Hide();
            fruitsButton.Hide();
            rumButton.Hide();
            cannonballsButton.Hide();
            bricksButton.Hide();
            weaponsButton.Hide();
            tobaccoButton.Hide();

            sellButton.Show();
            buyButton.Show();
            backButton.Show();

            tradeIcon.Show();
            priceText.Show();
            inStockText.Show();
            cargoText.Show();
            priceNum.Show();
            inStockNum.Show();
            cargoNum.Show();
            description.Show();

            // Switching the background to the trade layout is done here, so GoBackToStore and Hide
            // must switch it back to show the list correctly.
            windowImage.AssetName = @"Sprites/interface/windowsBg/storeTrade";
        }

        /// <summary>
        /// Shows only the eight goods buttons; Show uses it after the close button and background,
        /// and the trade widgets stay hidden from their construction or the last Hide.
        /// </summary>
        private static void ShowStoreList()
        {
            coconutButton.Show();
            rumButton.Show();
            fruitsButton.Show();
            tobaccoButton.Show();
            cannonballsButton.Show();
            beefButton.Show();
            bricksButton.Show();
            weaponsButton.Show();
        }

        /// <summary>
        /// Closes the window from either view: it unsubscribes the update handler, clears both
        /// flags that Show set, hides every widget and resets the background to the list asset, so
        /// the next Show opens on the goods list. tradeState and the label texts are left as they
        /// were.
        /// </summary>
        public static void Hide()
        {
            // Unsubscribing first stops UpdateContent from polling the close button on later
            // updates while the window is closed.
            KillEvents();

            // These two flags are reset to the values Show changed, windowStoreActive to false and
            // FreezeSubinterface to false, so outside code reading them sees the window as closed.
            MainDatabase.InterfaceStatus.windowStoreActive = false;
            TownScene.FreezeSubinterface = false;

            // Every widget is hidden whichever view was open, which is why both the goods buttons
            // and the trade buttons and labels are listed here.
            closeButton.Hide();
            windowImage.Hide();
            coconutButton.Hide();
            tobaccoButton.Hide();
            beefButton.Hide();
            weaponsButton.Hide();
            fruitsButton.Hide();
            cannonballsButton.Hide();
            bricksButton.Hide();
            sellButton.Hide();
            buyButton.Hide();
            backButton.Hide();
            rumButton.Hide();

            tradeIcon.Hide();
            priceText.Hide();
            inStockText.Hide();
            cargoText.Hide();
            priceNum.Hide();
            inStockNum.Hide();
            cargoNum.Hide();
            description.Hide();

            // Resetting the background here lets Show reveal the list without having to set the
            // asset itself.
            windowImage.AssetName = @"Sprites/interface/windowsBg/store";
        }

        /// <summary>
        /// Opens the window on the goods list. Each call subscribes the update handler once more,
        /// so it needs to be balanced by Hide, which removes one subscription.
        /// </summary>
        public static void Show()
        {
            // Registering first makes the close button live from the first update after the window
            // opens.
            RegisterEvents();

            // Setting both flags to true marks the window as open until Hide clears them.
            MainDatabase.InterfaceStatus.windowStoreActive = true;
            TownScene.FreezeSubinterface = true;

            closeButton.Show();
            windowImage.Show();
            // Only the list is revealed; the trade widgets appear only after a TradeMode method
            // runs.
            ShowStoreList();
        }
    }
}
