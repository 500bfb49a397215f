/*
 * Exercises the windows of the town buildings. Each test enters Santo Domingo or Port Royal, sets
 * MainDatabase figures, opens a window and calls the static methods its buttons call, then checks
 * balances, deposits, crew, cargo and texts. The governor and prison tests press their buttons
 * with the real pointer through Click instead. Windows are hidden at the end, and the tests that
 * change the ship leave a fleut, because the state is static and shared with every test in the
 * Game collection.
 */
using OpenSea;
using Xunit;

namespace OpenSea.Tests
{
    /// <summary>
    /// The town's buildings: each test calls what the window's buttons call.
    /// </summary>
    [Collection("Game")]
    public class TownTests
    {
        /// <summary>
        /// Presses and releases the left button over a window's button with the real pointer,
        /// for the codes whose work is written inside Button.ClickHandler.
        /// </summary>
        static void Click(System.Type window, string buttonName)
        {
            // The button is a private static field of the window, read by reflection and clicked
            // at the centre of its image.
            GameRunner.Click((Button)GameRunner.Field(window, buttonName));
        }

        /// <summary>
        /// The width of the health bar's middle piece, 200 when it is full.
        /// </summary>
        static int HealthBarWidth()
        {
            // middle is an instance field of the health bar, so it is read here rather than
            // through GameRunner.Field, which reads statics only.
            var middle = (Sprite)typeof(ProgressBar).GetField("middle", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(GameInterface.HealthBar);
            return middle.WidthLimit;
        }

        [Fact]
        public void BankDepositThenWithdrawal()
        {
            GameRunner.EnterSantoDomingo();
            MainDatabase.currentBalance = 5000;
            MainDatabase.Banks.depositSantoDomingo = 0;
            WindowBank.Show();

            // Each step adds 100, so two steps move 200 from the balance into the deposit: 5000
            // falls to 4800.
            WindowBank.IncreaseDeposit();
            WindowBank.IncreaseDeposit();
            WindowBank.DepositSum();
            Assert.Equal(200, MainDatabase.Banks.depositSantoDomingo);
            Assert.Equal(4800, MainDatabase.currentBalance);

            // Withdrawal returns the whole deposit of 200, bringing the balance back to 5000.
            WindowBank.Withdrawal();
            Assert.Equal(0, MainDatabase.Banks.depositSantoDomingo);
            Assert.Equal(5000, MainDatabase.currentBalance);
            WindowBank.Hide();
        }

        [Fact]
        public void BankCreditTakenThenReturned()
        {
            // The credit under test is Port Royal's, so the test enters that town.
            GameRunner.EnterPortRoyal();
            MainDatabase.currentBalance = 5000;
            MainDatabase.Banks.creditPortRoyal = 0;
            WindowBank.Show();

            // One step of 100 is lent, so the credit and the balance both rise by 100.
            WindowBank.IncreaseCredit();
            WindowBank.TakeCredit();
            Assert.Equal(100, MainDatabase.Banks.creditPortRoyal);
            Assert.Equal(5100, MainDatabase.currentBalance);

            // Returning takes the full 100 back from the balance.
            WindowBank.ReturnCredit();
            Assert.Equal(0, MainDatabase.Banks.creditPortRoyal);
            Assert.Equal(5000, MainDatabase.currentBalance);
            WindowBank.Hide();
        }

        [Fact]
        public void ChurchPrayerOnceAVisitAndDonation()
        {
            GameRunner.EnterSantoDomingo();
            MainDatabase.playerRespect = 2;
            MainDatabase.Taverns.willingToServeSantoDomingo = 20;
            MainDatabase.Taverns.willingToServePortRoyal = 10;
            WindowChurch.Show();

            // A prayer adds one respect, taking 2 to 3. It also adds half again to each tavern's
            // willingness: 20 to 30 and 10 to 15.
            WindowChurch.Pray();
            Assert.Equal(3, MainDatabase.playerRespect);
            Assert.Equal(30, MainDatabase.Taverns.willingToServeSantoDomingo);
            Assert.Equal(15, MainDatabase.Taverns.willingToServePortRoyal);

            MainDatabase.currentBalance = 5000;
            // Two steps make a donation of 200. The balance falls to 4800, respect rises by 2 to
            // 5, and Santo Domingo's willingness goes from 30 to 50.
            WindowChurch.IncreaseDonationSum();
            WindowChurch.IncreaseDonationSum();
            WindowChurch.DonateDonationSum();
            Assert.Equal(4800, MainDatabase.currentBalance);
            Assert.Equal(5, MainDatabase.playerRespect);
            Assert.Equal(50, MainDatabase.Taverns.willingToServeSantoDomingo);
            WindowChurch.Hide();

            // The next arrival makes prayer available again at the cost of one respect, and the
            // willingness it draws follows that respect, so the next prayer raises it one step.
            System.Random random = MainDatabase.random;
            // LowestRandom makes the draws on arrival predictable, and finally puts the shared
            // generator back even if entering fails.
            MainDatabase.random = new WorldMapTests.LowestRandom();
            try
            {
                GameRunner.EnterSantoDomingo();
            }
            finally
            {
                MainDatabase.random = random;
            }
            // Worked through: respect falls from 5 to 4, willingness comes out at 4, and the
            // prayer below lifts it to 5.
            Assert.Equal(4, MainDatabase.playerRespect);
            Assert.Equal(4, MainDatabase.Taverns.willingToServeSantoDomingo);
            WindowChurch.Show();
            WindowChurch.Pray();
            Assert.Equal(5, MainDatabase.Taverns.willingToServeSantoDomingo);
            WindowChurch.Hide();
        }

        [Fact]
        public void ChurchRefusesDonationNotBelowBalance()
        {
            GameRunner.EnterSantoDomingo();
            MainDatabase.playerRespect = 1;
            // A single step of 100 equals the whole balance of 100, which the church refuses, so
            // nothing moves.
            MainDatabase.currentBalance = 100;
            WindowChurch.Show();

            WindowChurch.IncreaseDonationSum();
            WindowChurch.DonateDonationSum();
            Assert.Equal(100, MainDatabase.currentBalance);
            Assert.Equal(1, MainDatabase.playerRespect);
            WindowChurch.Hide();
        }

        [Fact]
        public void StoreBuyAndSell()
        {
            GameRunner.EnterSantoDomingo();
            MainDatabase.PlayerShip.ChangePlayerShipToFleut();
            MainDatabase.currentBalance = 1000;
            MainDatabase.Stores.SantoDomingoStore.coconutQuantity = 5;
            MainDatabase.Stores.SantoDomingoStore.coconutPrice = 10;
            MainDatabase.CargoGoods.coconutQuantity = 0;
            WindowStore.Show();
            WindowStore.CoconutTradeMode();

            // The load is recalculated before each trade, so the buy and the sell see the current
            // cargo.
            MainDatabase.PlayerShip.CalculateCurrentCargo();
            // One coconut at a price of 10: store stock goes from 5 to 4, the hold from 0 to 1,
            // and the balance from 1000 to 990.
            WindowStore.Buy();
            Assert.Equal(4, MainDatabase.Stores.SantoDomingoStore.coconutQuantity);
            Assert.Equal(1, MainDatabase.CargoGoods.coconutQuantity);
            Assert.Equal(990, MainDatabase.currentBalance);

            MainDatabase.PlayerShip.CalculateCurrentCargo();
            // Selling returns the coconut at the same price, which undoes each figure.
            WindowStore.Sell();
            Assert.Equal(5, MainDatabase.Stores.SantoDomingoStore.coconutQuantity);
            Assert.Equal(0, MainDatabase.CargoGoods.coconutQuantity);
            Assert.Equal(1000, MainDatabase.currentBalance);

            WindowStore.GoBackToStore();
            WindowStore.Hide();
        }

        [Fact]
        public void StoreRefusesWithoutStockOrRoom()
        {
            // Three buys are refused in turn: first for lack of stock, then for lack of room, then
            // for lack of money.
            GameRunner.EnterPortRoyal();
            MainDatabase.PlayerShip.ChangePlayerShipToFleut();
            MainDatabase.currentBalance = 1000;
            MainDatabase.CargoGoods.rumQuantity = 0;
            WindowStore.Show();
            WindowStore.RumTradeMode();

            MainDatabase.Stores.PortRoyalStore.rumQuantity = 0;
            MainDatabase.PlayerShip.CalculateCurrentCargo();
            WindowStore.Buy();
            Assert.Equal(0, MainDatabase.CargoGoods.rumQuantity);

            MainDatabase.Stores.PortRoyalStore.rumQuantity = 5;
            MainDatabase.PlayerShip.CalculateCurrentCargo();
            // Setting the maximum to the current load leaves no room for one more unit.
            MainDatabase.PlayerShip.maxCargo = MainDatabase.PlayerShip.currentCargo;
            WindowStore.Buy();
            Assert.Equal(0, MainDatabase.CargoGoods.rumQuantity);
            Assert.Equal(5, MainDatabase.Stores.PortRoyalStore.rumQuantity);
            Assert.Equal(1000, MainDatabase.currentBalance);

            // The hull is set again so that the third buy is stopped by the balance alone, 9
            // against a price of 10.
            MainDatabase.PlayerShip.ChangePlayerShipToFleut();
            MainDatabase.Stores.PortRoyalStore.rumPrice = 10;
            MainDatabase.currentBalance = 9;
            MainDatabase.PlayerShip.CalculateCurrentCargo();
            WindowStore.Buy();
            Assert.Equal(0, MainDatabase.CargoGoods.rumQuantity);
            Assert.Equal(9, MainDatabase.currentBalance);

            WindowStore.Hide();
            // Leaves a fleut for the tests that follow.
            MainDatabase.PlayerShip.ChangePlayerShipToFleut();
        }

        [Fact]
        public void ShipyardPurchaseCutsCrewToNewHull()
        {
            GameRunner.EnterSantoDomingo();
            MainDatabase.PlayerShip.ChangePlayerShipToFleut();
            MainDatabase.PlayerShip.currentCrew = 45;
            MainDatabase.currentBalance = 1000;
            // Health is set directly, so the bar is lowered by hand to match a damaged ship.
            PlayerShip.Health = MainDatabase.PlayerShip.maxHealth - 10;
            GameInterface.HealthBar.Decrease(20);
            WindowShipyard.Show();

            WindowShipyard.GalleonTradeMode();
            // The galleon costs 100 here, taking the balance from 1000 to 900, and the crew of 45
            // is cut to 20.
            WindowShipyard.BuyShip();
            Assert.Equal("galleon", MainDatabase.PlayerShip.shipType);
            Assert.Equal(900, MainDatabase.currentBalance);
            Assert.Equal(20, MainDatabase.PlayerShip.currentCrew);

            // The new hull has no damage to repair, and its health bar is full.
            WindowShipyard.BackToShipyard();
            Assert.Equal("Repair cost: 0", ((StringSprite)GameRunner.Field(typeof(WindowShipyard), "repairCost")).Text);
            Assert.Equal(200, HealthBarWidth());
            WindowShipyard.Hide();
            MainDatabase.PlayerShip.ChangePlayerShipToFleut();
        }

        [Fact]
        public void ShipyardRepairRestoresHealthAndBar()
        {
            GameRunner.EnterSantoDomingo();
            MainDatabase.currentBalance = 1000;
            PlayerShip.Health = MainDatabase.PlayerShip.maxHealth - 30;
            GameInterface.HealthBar.Decrease(60);
            WindowShipyard.Show();

            // Repairing 30 points costs 60, taking the balance from 1000 to 940, and it restores
            // health, both texts and the bar.
            WindowShipyard.RepairShip();
            Assert.Equal(MainDatabase.PlayerShip.maxHealth, PlayerShip.Health);
            Assert.Equal(940, MainDatabase.currentBalance);
            Assert.Equal("Ship's health: 50 / 50", ((StringSprite)GameRunner.Field(typeof(WindowShipyard), "shipHealth")).Text);
            Assert.Equal("Repair cost: 0", ((StringSprite)GameRunner.Field(typeof(WindowShipyard), "repairCost")).Text);
            Assert.Equal(200, HealthBarWidth());
            WindowShipyard.Hide();
        }

        [Fact]
        public void TavernHiresWithinBoundsAndTellsNews()
        {
            GameRunner.EnterSantoDomingo();
            MainDatabase.PlayerShip.ChangePlayerShipToFleut();
            WindowTavern.Show();

            // Bounded by the room left aboard: 2 of the 5 the tavern serves.
            MainDatabase.PlayerShip.currentCrew = 48;
            MainDatabase.Taverns.willingToServeSantoDomingo = 5;
            WindowTavern.IncreaseHiring();
            WindowTavern.IncreaseHiring();
            WindowTavern.IncreaseHiring();
            WindowTavern.HireCrew();
            Assert.Equal(50, MainDatabase.PlayerShip.currentCrew);
            Assert.Equal(3, MainDatabase.Taverns.willingToServeSantoDomingo);

            // Bounded by the tavern: 3, and the number never goes below 0.
            MainDatabase.PlayerShip.currentCrew = 10;
            for (int i = 0; i < 5; i++)
            {
                WindowTavern.IncreaseHiring();
            }
            WindowTavern.HireCrew();
            Assert.Equal(13, MainDatabase.PlayerShip.currentCrew);
            Assert.Equal(0, MainDatabase.Taverns.willingToServeSantoDomingo);
            WindowTavern.DecreaseHiring();
            WindowTavern.HireCrew();
            Assert.Equal(13, MainDatabase.PlayerShip.currentCrew);

            StringSprite newsText = (StringSprite)GameRunner.Field(typeof(WindowTavern), "newsText");
            // With no news the tavern gives its fallback text. After one item is added, that item
            // is the news told.
            MainDatabase.News.newsList.Clear();
            WindowTavern.HearTheNews();
            Assert.Equal("Nothing interesting happened", newsText.Text);
            MainDatabase.News.AddToBase("The French fleet sailed");
            WindowTavern.HearTheNews();
            Assert.Equal("The French fleet sailed", newsText.Text);
            WindowTavern.Hide();
        }

        [Fact]
        public void GovernorMissionAndLetterOfMarque()
        {
            GameRunner.EnterSantoDomingo();
            // Both quests start out not taken, and the logbook size is recorded to count the entry
            // the mission adds.
            MainDatabase.Quests.destroyFrenchShip = false;
            MainDatabase.Quests.spanishLetterOfMarque = false;
            MainDatabase.currentBalance = 5000;
            int entries = MainDatabase.Logbook.noteBase.Count;
            WindowGovernor.Show();

            Click(typeof(WindowGovernor), "missionButton");
            Assert.True(MainDatabase.Quests.destroyFrenchShip);
            Assert.Equal(entries + 1, MainDatabase.Logbook.noteBase.Count);
            // The new entry is appended at the old count.
            Assert.Equal("Sink a french ship", MainDatabase.Logbook.noteBase[entries].Title.Text);

            // The letter costs 1000, taking the balance from 5000 to 4000, and adds a Document
            // item to the inventory.
            Click(typeof(WindowGovernor), "spanishLetterButton");
            Assert.True(MainDatabase.Quests.spanishLetterOfMarque);
            Assert.Equal(4000, MainDatabase.currentBalance);
            Assert.Contains(MainDatabase.Items.inventoryBase, item => item.Title.Text == "Document");

            // Taken offers stay passive when the window opens again.
            WindowGovernor.Hide();
            WindowGovernor.Show();
            // The passive button must neither charge again nor add a logbook entry.
            Click(typeof(WindowGovernor), "letterPassiveButton");
            Assert.Equal(4000, MainDatabase.currentBalance);
            Assert.Equal(entries + 1, MainDatabase.Logbook.noteBase.Count);
            WindowGovernor.Hide();
        }

        [Fact]
        public void PrisonWindowOpensAndCloses()
        {
            GameRunner.EnterSantoDomingo();
            // The window is marked open and the town frozen until its close button is pressed.
            WindowPrison.Show();
            Assert.True(MainDatabase.InterfaceStatus.windowPrisonActive);
            Assert.True(TownScene.FreezeSubinterface);

            Click(typeof(WindowPrison), "closeButton");
            Assert.False(MainDatabase.InterfaceStatus.windowPrisonActive);
            Assert.False(TownScene.FreezeSubinterface);
        }
    }
}
