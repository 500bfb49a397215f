/*
 * Runs the shipyard window. Show computes the repair cost, hooks a per-frame close check, sets
 * TownScene.FreezeSubinterface and opens the start view with repair and four ship icons. Each
 * TradeMode call records the viewed ship in tradeState and its price in shipPriceSum, fills the
 * stat labels and swaps to the trade view. There the buy button is live only if the player can pay
 * and does not already own that type. BuyShip and RepairShip change the player's ship, balance and
 * health, then redraw the view, and Hide unhooks the check and hides both views.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using OpenSea.Constants;

namespace OpenSea
{
    static class WindowShipyard
    {
        /// <summary>
        /// One background serves both views, with ShowShipyard and ShowTradeMode swapping its
        /// texture; most controls are placed relative to its X and Y.
        /// </summary>
        static Sprite windowImage;

        static Button closeButton;
    //кнопка починки корабля
        static Button repair;

        static StringSprite shipHealth;
        static StringSprite repairCost;
        /// <summary>
        /// Cost to bring the ship to full health. It is set only in Show, as twice the missing
        /// health, and zeroed by RepairShip and BuyShip; nothing else recomputes it.
        /// </summary>
        static int repairCostSum;
        /// <summary>
        /// Price of the ship in the trade view, set by each TradeMode call. The affordability check
        /// and BuyShip's deduction use this number, not the text of the price label.
        /// </summary>
        static int shipPriceSum;

    //кнопки покупки кораблей
        static Button barque;
        static Button caravel;
        static Button fleut;
        static Button galleon;

        static Button buyShip;
        static Button buyShipPassive;
        static Button goBack;

        static Sprite shipBigIcon;

        static StringSprite maxCargo;
        static StringSprite cannonsPower;
        static StringSprite maxCrew;
        static StringSprite maxHealth;
        static StringSprite accelerationRate;
        static StringSprite maxSpeed;
        static StringSprite shipType;
        static StringSprite shipPrice;

        static StringSprite fleutName;
        static StringSprite galleonName;
        static StringSprite caravelName;
        static StringSprite barqueName;


    //состояния покупки кораблей
        static byte tradeState; /* 
                                 * 0 - галеон
                                 * 1 - флейт
                                 * 2 - каравелла
                                 * 3 - баркас
                                 */


        static WindowShipyard()
        {
            // Every element is created hidden, and Show, ShowShipyard and ShowTradeMode later
            // decide which appear. The background sits at (250, 180), so an offset of +115, +290
            // puts the health label at (365, 470).
            windowImage = new Sprite(250, 180, "Sprites/interface/windowsBg/shipyard", 0.08f);
            windowImage.Hide();

            // The close button has a fixed x of 630 but takes its y from the background: 180 + 50
            // = 230.
            closeButton = new Button("Sprites/interface/buttons/window/x", "Sprites/interface/buttons/window/x", 630, windowImage.Y + 50, ButtonID.closeButton);
            closeButton.Hide();

            shipHealth = new StringSprite(windowImage.X + 115, windowImage.Y + 290, "", ContentConsts.theContentManager.Load <SpriteFont>("Fonts/DefaultFont"), InterfaceConsts.colorInfo_2);
            shipHealth.Hide();
            repairCost = new StringSprite(windowImage.X + 115, windowImage.Y + 320, "", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"), InterfaceConsts.colorInfo_2);
            repairCost.Hide();
            shipType = new StringSprite(windowImage.X + 230, windowImage.Y + 170, "", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"), InterfaceConsts.colorInfo_2);
            shipType.Hide();
            cannonsPower = new StringSprite(windowImage.X + 230, windowImage.Y + 190, "", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"), InterfaceConsts.colorInfo_2);
            cannonsPower.Hide();
            maxCrew = new StringSprite(windowImage.X + 230, windowImage.Y + 210, "", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"), InterfaceConsts.colorInfo_2);
            maxCrew.Hide();
            maxHealth = new StringSprite(windowImage.X + 230, windowImage.Y + 230, "", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"), InterfaceConsts.colorInfo_2);
            maxHealth.Hide();
            accelerationRate = new StringSprite(windowImage.X + 230, windowImage.Y + 250, "", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"), InterfaceConsts.colorInfo_2);
            accelerationRate.Hide();
            maxSpeed = new StringSprite(windowImage.X + 230, windowImage.Y + 270, "", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"), InterfaceConsts.colorInfo_2);
            maxSpeed.Hide();
            maxCargo = new StringSprite(windowImage.X + 230, windowImage.Y + 290, "", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"), InterfaceConsts.colorInfo_2);
            maxCargo.Hide();
            shipPrice = new StringSprite(windowImage.X + 230, windowImage.Y + 310, "", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"), InterfaceConsts.colorInfo_2);
            shipPrice.Hide();

            repair = new Button("Sprites/interface/buttons/window/repair", "Sprites/interface/buttons/window/repair", windowImage.X + 300, windowImage.Y + 300, ButtonID.shipyardRepair);
            repair.Hide();
            repairCostSum = 0;
            shipPriceSum = 0;

            barque = new Button("Sprites/interface/buttons/window/shipyardIcons/shipIcon", "Sprites/interface/buttons/window/shipyardIcons/shipIcon", windowImage.X + 50, windowImage.Y + 150, ButtonID.shipyardBarque);
            barque.Hide();
            caravel = new Button("Sprites/interface/buttons/window/shipyardIcons/shipIcon", "Sprites/interface/buttons/window/shipyardIcons/shipIcon", windowImage.X + 140, windowImage.Y + 150, ButtonID.shipyardCaravel);
            caravel.Hide();
            fleut = new Button("Sprites/interface/buttons/window/shipyardIcons/shipIcon", "Sprites/interface/buttons/window/shipyardIcons/shipIcon", windowImage.X + 230, windowImage.Y + 150, ButtonID.shipyardFleut);
            fleut.Hide();
            galleon = new Button("Sprites/interface/buttons/window/shipyardIcons/shipIcon", "Sprites/interface/buttons/window/shipyardIcons/shipIcon", windowImage.X + 320, windowImage.Y + 150, ButtonID.shipyardGalleon);
            galleon.Hide();

            // buyShipPassive and buyShip occupy the same spot; ShowTradeMode shows one and hides
            // the other.
            buyShipPassive = new Button("Sprites/interface/buttons/window/shipyardIcons/buyPassive", "Sprites/interface/buttons/window/shipyardIcons/buyPassive", windowImage.X + 60, windowImage.Y + 310, ButtonID.shipyardBuyShipPassive);
            buyShipPassive.Hide();
            buyShip = new Button("Sprites/interface/buttons/window/shipyardIcons/buy", "Sprites/interface/buttons/window/shipyardIcons/buy", windowImage.X + 60, windowImage.Y + 310, ButtonID.shipyardBuyShip);
            buyShip.Hide();
            goBack = new Button("Sprites/interface/buttons/window/shipyardIcons/backShipyard", "Sprites/interface/buttons/window/shipyardIcons/backShipyard", windowImage.X + 120, windowImage.Y + 310, ButtonID.shipyardBack);
            goBack.Hide();

            // Starts with one texture; each TradeMode call sets its asset before the trade view
            // shows it.
            shipBigIcon = new Sprite(windowImage.X + 45, windowImage.Y + 145, "Sprites/interface/ships/billander", 0.04f);
            shipBigIcon.Hide();

            // Names are placed from each icon's ButtonImage position, 20 or 25 pixels in and 70
            // down.
            fleutName = new StringSprite(fleut.ButtonImage.X + 25, fleut.ButtonImage.Y + 70, "Fleut", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"), InterfaceConsts.colorInfo_1);
            fleutName.Hide();
            galleonName = new StringSprite(galleon.ButtonImage.X + 20, galleon.ButtonImage.Y + 70, "Galleon", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"), InterfaceConsts.colorInfo_1);
            galleonName.Hide();
            caravelName = new StringSprite(caravel.ButtonImage.X + 20, caravel.ButtonImage.Y + 70, "Caravel", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"), InterfaceConsts.colorInfo_1);
            caravelName.Hide();
            barqueName = new StringSprite(barque.ButtonImage.X + 20, barque.ButtonImage.Y + 70, "Barque", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"), InterfaceConsts.colorInfo_1);
            barqueName.Hide();
        }
        public static void RegisterEvents()
        {
            Engine.GameUpdated += new Engine.DelegateGameUpdated(Update);
        }
        public static void KillEvents()
        {
            Engine.GameUpdated -= new Engine.DelegateGameUpdated(Update);
        }
        /// <summary>
        /// Polls the close button each frame while Show has it registered. The Hide it calls
        /// unregisters it, so the polling stops with the window.
        /// </summary>
        private static void Update()
        {
            if (closeButton.OnClick == true)
                Hide();
        }
//переключатели на торгомод
        public static void GalleonTradeMode()
        { 
            // tradeState values match the cases in BuyShip: 0 galleon, 1 fleut, 2 caravel, 3
            // barque. This order differs from the icon row, which runs barque, caravel, fleut,
            // galleon.
            tradeState = 0;
            shipBigIcon.AssetName = "Sprites/interface/ships/shipBigIcon";


            // shipType.Text is also compared with the player's ship type in ShowTradeMode, so the
            // type already owned cannot be bought.
            shipType.Text = "galleon";       //имя типа корабля
            cannonsPower.Text = "Cannons power: 10";    //мощность пушек
            accelerationRate.Text = "Acceleration: 10"; //скорость ускорения
            maxCargo.Text = "Cargo capacity: 10";     //станд груз на борту
            maxCrew.Text = "Max crew: 10";      //максимальный экипаж
            maxHealth.Text = "Max health: 10";  //макс здоровье
            maxSpeed.Text = "Max speed: 10";    //макс скорость
            shipPrice.Text = "Price: 10";

            // The amount charged: with 100 and a balance of 250, ShowTradeMode offers the buy and
            // BuyShip leaves 150.
            shipPriceSum = 100;

            ShowTradeMode();
        }
        public static void CaravelTradeMode()
        {
            tradeState = 2;
            shipBigIcon.AssetName = "Sprites/interface/ships/shipBigIcon";


            shipType.Text = "caravel";       //имя типа корабля
            cannonsPower.Text = "Cannons power: 10";    //мощность пушек
            accelerationRate.Text = "Acceleration: 10"; //скорость ускорения
            maxCargo.Text = "Cargo capacity: 10";     //станд груз на борту
            maxCrew.Text = "Max crew: 10";      //максимальный экипаж
            maxHealth.Text = "Max health: 10";  //макс здоровье
            maxSpeed.Text = "Max speed: 10";    //макс скорость
            shipPrice.Text = "Price: 10";

            shipPriceSum = 400;

            ShowTradeMode();
        }
        public static void FleutTradeMode()
        {
            tradeState = 1;
            shipBigIcon.AssetName = "Sprites/interface/ships/shipBigIcon";


            shipType.Text = "fleut";       //имя типа корабля
            cannonsPower.Text = "Cannons power: 10";    //мощность пушек
            accelerationRate.Text = "Acceleration: 10"; //скорость ускорения
            maxCargo.Text = "Cargo capacity: 10";     //станд груз на борту
            maxCrew.Text = "Max crew: 10";      //максимальный экипаж
            maxHealth.Text = "Max health: 10";  //макс здоровье
            maxSpeed.Text = "Max speed: 10";    //макс скорость
            shipPrice.Text = "Price: 10";

            shipPriceSum = 300;

            ShowTradeMode();
        }
        public static void BarqueTradeMode()
        {
            tradeState = 3;
            shipBigIcon.AssetName = "Sprites/interface/ships/shipBigIcon";


            shipType.Text = "barque";       //имя типа корабля
            cannonsPower.Text = "Cannons power: 10";    //мощность пушек
            accelerationRate.Text = "Acceleration: 10"; //скорость ускорения
            maxCargo.Text = "Cargo capacity: 10";     //станд груз на борту
            maxCrew.Text = "Max crew: 10";      //максимальный экипаж
            maxHealth.Text = "Max health: 10";  //макс здоровье
            maxSpeed.Text = "Max speed: 10";    //макс скорость
            shipPrice.Text = "Price: 10";

            shipPriceSum = 200;

            ShowTradeMode();
        }
//стандартные методы

        //методы для показа скрытия торговой менюшки магазина корабля
        private static void ShowTradeMode()
        {
            // Swapping the background texture and calling HideList turns the start view into the
            // trade view inside the same window.
            windowImage.AssetName = "Sprites/interface/windowsBg/shipyardTrade";

            shipBigIcon.Show();

            shipType.Show();
            cannonsPower.Show();
            accelerationRate.Show();
            maxCargo.Show();
            maxCrew.Show();
            maxHealth.Show();
            maxSpeed.Show();
            shipPrice.Show();
           
            HideList();

        //кнопки
            goBack.Show();
            // The buy is offered when the balance covers the price, an exact match included, and
            // the player's ship type differs from the one shown. For example, a balance of 300
            // gives the live button for the fleut at 300 but the passive one for the caravel at
            // 400.
            if (MainDatabase.currentBalance - shipPriceSum >= 0 &&
                MainDatabase.PlayerShip.shipType.Equals(shipType.Text) == false)
            {
                buyShip.Show();
                buyShipPassive.Hide();
            }
            else
            {
                buyShip.Hide();
                buyShipPassive.Show();
            }
        }
        public static void BuyShip()
        {
            // Only the type changes here. The balance was checked by ShowTradeMode before it
            // showed the live button, and BuyShip then charges shipPriceSum without checking
            // again.
            switch (tradeState)
            {
                case 0:
                    MainDatabase.PlayerShip.ChangePlayerShipToGalleon();  //обновление мейн датабазы
                    break;
                case 1:
                    MainDatabase.PlayerShip.ChangePlayerShipToFleut();
                    break;
                case 2:
                    MainDatabase.PlayerShip.ChangePlayerShipToCaravel();
                    break;
                case 3:
                    MainDatabase.PlayerShip.ChangePlayerShipToBarque();
                    break;
                default:
                    break;
            }
            MainDatabase.currentBalance -= shipPriceSum;        //обновление мейн датабазы + стата
            MoneyStatus.UpdateBalance();
            // Runs after the type change, so maxCrew is already the new hull's limit.
            if (MainDatabase.PlayerShip.currentCrew > MainDatabase.PlayerShip.maxCrew)  //если вы прoдаёте корабль с 100 кепом на корабль с 30 кепом, то по идее 100 кеп не могут быть на корабле с 30 кепом
            {
                MainDatabase.PlayerShip.currentCrew = MainDatabase.PlayerShip.maxCrew;
            }
            // A bought ship always starts at full health of the new hull, whatever damage the old
            // one had, so its health bar is full and nothing is left to repair.
            PlayerShip.Health = MainDatabase.PlayerShip.maxHealth;              //обновление здоровья
            GameInterface.HealthBar.SetToMax();
            // Nothing is left to repair on the new hull, so the stored cost is cleared and the
            // start view shows 0 when reached through BackToShipyard.
            repairCostSum = 0;

            // Redrawing rechecks the buy rule with the new balance and type, so the live button
            // can turn passive right after a purchase.
            ShowTradeMode(); 
        }
        public static void BackToShipyard() //переход на стартовое меню внутри верфи
        {
            // HideTrade has to run first, since both views share the window and ShowShipyard does
            // not hide the trade labels.
            HideTrade();
            ShowShipyard();
        }
        /// <summary>
        /// Takes repairCostSum from the balance, brings the ship and its health bar back to full
        /// and zeroes the cost, then redraws the labels. It does not check that the player can
        /// afford it.
        /// </summary>
        public static void RepairShip() //починка корабля
       {
           MainDatabase.currentBalance -= repairCostSum;
           MoneyStatus.UpdateBalance();
           PlayerShip.Health = MainDatabase.PlayerShip.maxHealth;
           GameInterface.HealthBar.SetToMax();
           repairCostSum = 0;
           ShowShipyard();
       }

        //активация верфи
        public static void Show()
        {
            // Each Show needs a matching Hide; a second Show in between would add the close poll
            // twice.
            RegisterEvents();

            // Both flags are set while the window is open, and Hide clears them.
            MainDatabase.InterfaceStatus.windowShipyardActive = true;
            TownScene.FreezeSubinterface = true;
            closeButton.Show();
            windowImage.Show();

            // Repair costs 2 per missing health point: maxHealth 100 and health 70 gives 60. It is
            // worked out only here, on opening.
            repairCostSum = (MainDatabase.PlayerShip.maxHealth - PlayerShip.Health)*2;
            ShowShipyard();
        }
      //показ стандартного начального окна верфи
        private static void ShowShipyard()
        {
            // Restores the start background, which ShowTradeMode may have swapped.
            windowImage.AssetName = "Sprites/interface/windowsBg/shipyard";

            // Labels are rebuilt from current values each time, so after RepairShip or BuyShip
            // they show full health and a cost of 0.
            shipHealth.Text = "Ship's health: " + PlayerShip.Health.ToString() + " / " + MainDatabase.PlayerShip.maxHealth.ToString();
            repairCost.Text = "Repair cost: " + repairCostSum.ToString();

            shipHealth.Show();
            repairCost.Show();
            repair.Show();

            barque.Show();
            caravel.Show();
            fleut.Show();
            galleon.Show();

            fleutName.Show();
            galleonName.Show();
            caravelName.Show();
            barqueName.Show();
        }
      //деактивация верфи
        public static void Hide()
        {
            // Hides both the start list and the trade view, so closing works from either one.
            KillEvents();
            MainDatabase.InterfaceStatus.windowShipyardActive = false;
            TownScene.FreezeSubinterface = false;
            closeButton.Hide();
            windowImage.Hide();
            HideList();
            HideTrade();
        }
        //методы скрытия инфы
        private static void HideTrade()
        {
            // Hides the trade view's stats, icon and buttons but leaves the background for the
            // start view.
            maxCargo.Hide();
            cannonsPower.Hide();
            maxCrew.Hide();
            maxHealth.Hide();
            accelerationRate.Hide();
            maxSpeed.Hide();

            shipType.Hide();
            shipPrice.Hide();

            shipBigIcon.Hide();

            goBack.Hide();
            buyShip.Hide();
            buyShipPassive.Hide();
        }
        /// <summary>
        /// Hides the start view's labels and buttons but leaves the background and close button,
        /// which the trade view keeps.
        /// </summary>
        private static void HideList()
        {

            shipHealth.Hide();
            repairCost.Hide();

            barque.Hide();
            caravel.Hide();
            fleut.Hide();
            galleon.Hide();
            repair.Hide();

            fleutName.Hide();
            galleonName.Hide();
            caravelName.Hide();
            barqueName.Hide();
        }
    }
}
