/*
 * Holds the game's global state as static fields in nested structs: wind, banks, cargo, quests,
 * news, store stock and prices, ship stats, interface flags, logbook and inventory. Nothing is
 * instantiated, and other classes read and write the fields directly. Several values depend on
 * each other. PlayerShip.currentCargo is a sum of the CargoGoods fields that is refreshed only by
 * CalculateCurrentCargo. Tavern willingness scales with playerRespect. Ship stats stay at their
 * defaults until a ChangeXxxTo method runs. The Update methods on News, Taverns and the two stores
 * regenerate their data each time a caller invokes them.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace OpenSea
{
    struct MainDatabase
    {
        public struct Nature
        {
            /// <summary>
            /// Measured in radians and read with Sin and Cos. Clouds head opposite it (it plus π),
            /// and PlayerShip.Move scales its speed by the ship's angular distance from this
            /// heading.
            /// </summary>
            public static float antiWindDirection = 1.3f;
        }

        public static Random random = new Random();

        public struct Banks
        {
            public static int depositSantoDomingo = 0;
            public static int creditSantoDomingo = 0;

            public static int depositPortRoyal = 0;
            public static int creditPortRoyal = 0;
        }

        public struct Waves
        {
            public static byte beachDirection = Constants.Waves.beachUp;
        }

        public struct Cannonballs
        {
            /// <summary>
            /// PlayerShip adds three balls to cannonBalls for each broadside it fires.
            /// </summary>
            public static List<Cannonball> cannonBalls = new List<Cannonball>();
            public static List<Cannonball> ToRemove = new List<Cannonball>();
        }

        public struct Quests
        {
            public static bool spanishLetterOfMarque = false;
            public static bool englishLetterOfMarque = false;
            public static bool destroyFrenchShip = false;
            public static bool destroyedFrenchShip = false;
        }

        public struct News
        {
            public static List<NewsLog> newsList = new List<NewsLog>();
            /// <summary>
            /// Indices of expired entries. UpdateNews fills this list and clears it at the end, so
            /// no stale index carries over into the next call.
            /// </summary>
            public static List<int> toRemove = new List<int>();

            public static void AddToBase(string text)
            {
                newsList.Add(new NewsLog(text));
            }

            /// <summary>
            /// Calls Update on every entry and records the position of each entry whose ExpiryDays
            /// is then 0. The indices are collected in ascending order and removed afterwards,
            /// because removing inside the foreach would change the list while it is being
            /// enumerated.
            /// </summary>
            public static void UpdateNews()
            {
                if (newsList.Count > 0)
                {
                    int j = 0;

                    foreach (NewsLog item in newsList)
                    {
                        item.Update();

                        // Only an exact 0 counts as expired.
                        if (item.ExpiryDays == 0)
                        {
                            toRemove.Add(j);
                        }

                        j++;
                    }
                }

                if (toRemove.Count > 0)
                {
                    // Removal runs from the highest index down. Take expired entries at 1 and 3 in
                    // a list of four: removing 1 first would shift the other entry to index 2, and
                    // RemoveAt(3) would then fall outside the list.
                    for (int i = toRemove.Count - 1; i >= 0; i--)
                    {
                        newsList.RemoveAt(toRemove[i]);
                    }
                    toRemove.Clear();
                }
            }
        }

        public struct CargoGoods
        {
            /// <summary>
            /// The starting hold. These eight quantities sum to 202, which is the initial value of
            /// PlayerShip.currentCargo.
            /// </summary>
            public static int tobaccoQuantity = 11;
            public static int rumQuantity = 14;
            public static int beefQuantity = 15;
            public static int coconutQuantity = 4;
            public static int bricksQuantity = 0;
            public static int fruitsQuantity = 7;
            public static int cannonballsQuantity = 10;
            public static int weaponsQuantity = 141;
        }

        public struct Taverns
        {
            public static int willingToServeSantoDomingo;
            public static int willingToServePortRoyal;

            /// <summary>
            /// Rolls a fresh willingness value for each tavern, scaled by playerRespect. For
            /// example, a roll of 5 with respect 3 gives 15.
            /// </summary>
            public static void Update()
            {
                willingToServeSantoDomingo = CollectionOfMethods.RandomNumber(1, 15) * playerRespect;
                willingToServePortRoyal = CollectionOfMethods.RandomNumber(1, 15) * playerRespect;
            }
        }

        public struct Stores
        {
            public struct SantoDomingoStore
            {
                public static int tobaccoQuantity;
                public static int rumQuantity;
                public static int beefQuantity;
                public static int coconutQuantity;
                public static int bricksQuantity;
                public static int fruitsQuantity;
                public static int cannonballsQuantity;
                public static int weaponsQuantity;

                public static int tobaccoPrice;
                public static int rumPrice;
                public static int beefPrice;
                public static int coconutPrice;
                public static int bricksPrice;
                public static int fruitsPrice;
                public static int cannonballsPrice;
                public static int weaponsPrice;

                /// <summary>
                /// Rerolls each good's stock within its own range and then derives that good's
                /// price from the new stock.
                /// </summary>
                public static void Update()
                {
                    tobaccoQuantity = CollectionOfMethods.RandomNumber(10, 50);
                    rumQuantity = CollectionOfMethods.RandomNumber(50, 100);
                    beefQuantity = CollectionOfMethods.RandomNumber(10, 50);
                    coconutQuantity = CollectionOfMethods.RandomNumber(1, 50);
                    bricksQuantity = CollectionOfMethods.RandomNumber(10, 50);
                    fruitsQuantity = CollectionOfMethods.RandomNumber(1, 50);
                    cannonballsQuantity = CollectionOfMethods.RandomNumber(70, 200);
                    weaponsQuantity = CollectionOfMethods.RandomNumber(50, 150);

                    // Integer division runs left to right, so prices fall in steps as stock grows.
                    // With 20 tobacco the price is 50 / 20 = 2, then × 5 = 10. With 30 it is 1 × 5
                    // = 5.
                    tobaccoPrice = 50 / tobaccoQuantity * 5;
                    // With stock between 51 and 100, 100 / stock is 1; only a stock of exactly 50
                    // gives 2.
                    rumPrice = 100 / rumQuantity;
                    beefPrice = 50 / beefQuantity * 5;
                    coconutPrice = 50 / coconutQuantity * 10;
                    bricksPrice = 50 / bricksQuantity * 5;
                    fruitsPrice = 50 / fruitsQuantity * 10;
                    cannonballsPrice = 200 / cannonballsQuantity * 2;
                    weaponsPrice = 150 / weaponsQuantity * 2;
                }
            }

            public struct PortRoyalStore
            {
                public static int tobaccoQuantity;
                public static int rumQuantity;
                public static int beefQuantity;
                public static int coconutQuantity;
                public static int bricksQuantity;
                public static int fruitsQuantity;
                public static int cannonballsQuantity;
                public static int weaponsQuantity;

                public static int tobaccoPrice;
                public static int rumPrice;
                public static int beefPrice;
                public static int coconutPrice;
                public static int bricksPrice;
                public static int fruitsPrice;
                public static int cannonballsPrice;
                public static int weaponsPrice;

                /// <summary>
                /// Uses the same ranges and price formulas as the Santo Domingo store, but draws
                /// independently, so the two ports usually differ.
                /// </summary>
                public static void Update()
                {
                    tobaccoQuantity = CollectionOfMethods.RandomNumber(10, 50);
                    rumQuantity = CollectionOfMethods.RandomNumber(50, 100);
                    beefQuantity = CollectionOfMethods.RandomNumber(10, 50);
                    coconutQuantity = CollectionOfMethods.RandomNumber(1, 50);
                    bricksQuantity = CollectionOfMethods.RandomNumber(10, 50);
                    fruitsQuantity = CollectionOfMethods.RandomNumber(1, 50);
                    cannonballsQuantity = CollectionOfMethods.RandomNumber(70, 200);
                    weaponsQuantity = CollectionOfMethods.RandomNumber(50, 150);

                    tobaccoPrice = 50 / tobaccoQuantity * 5;
                    rumPrice = 100 / rumQuantity;
                    beefPrice = 50 / beefQuantity * 5;
                    coconutPrice = 50 / coconutQuantity * 10;
                    bricksPrice = 50 / bricksQuantity * 5;
                    fruitsPrice = 50 / fruitsQuantity * 10;
                    cannonballsPrice = 200 / cannonballsQuantity * 2;
                    weaponsPrice = 150 / weaponsQuantity * 2;
                }
            }
        }

        public struct Relations
        {
            /// <summary>
            /// Each relation is stored as a string, and all four start as "War".
            /// </summary>
            public static string France = "War";
            public static string England = "War";
            public static string Spain = "War";
            public static string Holland = "War";
        }

        public struct PlayerShip
        {
            /// <summary>
            /// This field and the stats below keep their defaults (0, 0f or null) until one of the
            /// ChangePlayerShipTo methods runs.
            /// </summary>
            public static int maxCargo;
            /// <summary>
            /// This is computed once at type load from the starting cargo. After the cargo changes,
            /// call CalculateCurrentCargo to refresh it.
            /// </summary>
            public static int currentCargo = MainDatabase.CargoGoods.beefQuantity + MainDatabase.CargoGoods.tobaccoQuantity + MainDatabase.CargoGoods.rumQuantity + MainDatabase.CargoGoods.coconutQuantity + MainDatabase.CargoGoods.fruitsQuantity + MainDatabase.CargoGoods.bricksQuantity + MainDatabase.CargoGoods.weaponsQuantity + MainDatabase.CargoGoods.cannonballsQuantity;

            public static int cannonsPower;
            /// <summary>
            /// The starting crew. No ChangePlayerShipTo method changes it, so it can exceed
            /// maxCrew, as 40 does against the galleon's 20.
            /// </summary>
            public static int currentCrew = 40;
            public static int maxCrew;
            /// <summary>
            /// Stays 0 until a ship type is set; all four ChangePlayerShipTo methods set it to 50.
            /// </summary>
            public static int maxHealth;
            public static float accelerationRate;
            public static float maxSpeed;

            public static string shipType;

            /// <summary>
            /// Not called automatically. For example, PlayerShip takes 3 cannonballs per broadside
            /// from CargoGoods, and currentCargo lags behind until this runs.
            /// </summary>
            public static void CalculateCurrentCargo()
            {
                currentCargo = MainDatabase.CargoGoods.beefQuantity + MainDatabase.CargoGoods.tobaccoQuantity + MainDatabase.CargoGoods.rumQuantity + MainDatabase.CargoGoods.coconutQuantity + MainDatabase.CargoGoods.fruitsQuantity + MainDatabase.CargoGoods.bricksQuantity + MainDatabase.CargoGoods.weaponsQuantity + MainDatabase.CargoGoods.cannonballsQuantity;
            }
            /// <summary>
            /// Overwrites every stat field and shipType but leaves currentCrew and currentCargo
            /// untouched.
            /// </summary>
            public static void ChangePlayerShipToGalleon()
            {
                accelerationRate = 0.01f;
                maxSpeed = 3f;
                maxCargo = 100;
                cannonsPower = 20;
                maxCrew = 20;
                maxHealth = 50;

                shipType = "galleon";
            }

            public static void ChangePlayerShipToFleut()
            {
                accelerationRate = 0.01f;
                maxSpeed = 3f;
                maxCargo = 290;
                cannonsPower = 500;
                maxCrew = 50;
                maxHealth = 50;

                shipType = "fleut";
            }

            /// <summary>
            /// Caravel and barque get identical stats; only shipType differs between them.
            /// </summary>
            public static void ChangePlayerShipToCaravel()
            {
                accelerationRate = 0.01f;
                maxSpeed = 3f;
                maxCargo = 290;
                cannonsPower = 10;
                maxCrew = 500;
                maxHealth = 50;

                shipType = "caravel";
            }

            public static void ChangePlayerShipToBarque()
            {
                accelerationRate = 0.01f;
                maxSpeed = 3f;
                maxCargo = 290;
                cannonsPower = 10;
                maxCrew = 500;
                maxHealth = 50;

                shipType = "barque";
            }
        }

        public struct EnemyShip
        {
            public static int maxCargo;
            public static int cannonsPower;

            public static int currentCrew;
            public static int maxCrew;

            public static int maxHealth;

            public static float accelerationRate;
            public static float maxSpeed;

            public static string shipType;

            /// <summary>
            /// Rolls a crew between half and about the full maxCrew. For maxCrew 20 the bounds
            /// passed are 10 and 21. Before any ship type is set, maxCrew is 0 and the bounds are 0
            /// and 1.
            /// </summary>
            public static void GenerateCrew()
            {
                currentCrew = CollectionOfMethods.RandomNumber(maxCrew / 2, maxCrew + 1);
            }

            /// <summary>
            /// maxCrew must be assigned before the crew roll below, because that roll reads it.
            /// </summary>
            public static void ChangeEnemyShipToGalleon()
            {
                accelerationRate = 0.01f;
                maxSpeed = 3f;
                maxCargo = 10;
                cannonsPower = 20;
                maxCrew = 20;
                currentCrew = CollectionOfMethods.RandomNumber(maxCrew / 2, maxCrew + 1);
                maxHealth = 50;

                shipType = "galleon";
            }

            public static void ChangeEnemyShipToFleut()
            {
                accelerationRate = 0.01f;
                maxSpeed = 3f;
                maxCargo = 290;
                cannonsPower = 30;
                maxCrew = 20;
                currentCrew = CollectionOfMethods.RandomNumber(maxCrew / 2, maxCrew + 1);
                maxHealth = 50;

                shipType = "fleut";
            }

            public static void ChangeEnemyShipToCaravel()
            {
                accelerationRate = 0.01f;
                maxSpeed = 3f;
                maxCargo = 290;
                cannonsPower = 10;
                maxCrew = 20;
                currentCrew = CollectionOfMethods.RandomNumber(maxCrew / 2, maxCrew + 1);
                maxHealth = 50;

                shipType = "caravel";
            }

            public static void ChangeEnemyShipToBarque()
            {
                accelerationRate = 0.01f;
                maxSpeed = 3f;
                maxCargo = 290;
                cannonsPower = 10;
                maxCrew = 20;
                currentCrew = CollectionOfMethods.RandomNumber(maxCrew / 2, maxCrew + 1);
                maxHealth = 50;

                shipType = "barque";
            }
        }

        public struct InterfaceStatus
        {
            /// <summary>
            /// Open or closed flags for the interface windows; all start false.
            /// </summary>
            public static bool windowCargoActive = false;
            public static bool windowRelationsActive = false;
            public static bool mainMenuActive = false;
            public static bool windowLogbookActive = false;
            public static bool windowShipActive = false;
            public static bool windowInventoryActive = false;
            public static bool windowTavernActive = false;
            public static bool windowShipyardActive = false;
            public static bool windowStoreActive = false;
            public static bool windowGovernorActive = false;
            public static bool windowChurchActive = false;
            public static bool windowBankActive = false;
            public static bool windowPrisonActive = false;

            public static byte placement = 0;
        }

        public struct Logbook
        {
            public static List<LogbookSubject> noteBase = new List<LogbookSubject>();
            /// <summary>
            /// Starts at -1 while noteBase is empty.
            /// </summary>
            public static short logQuantity = -1;

            public struct LogbookNotes
            {
                public const string SantoDomingoArriving = "123";
                public const string Other = "Your text here";
            }
        }

        public static class Items
        {
            /// <summary>
            /// Holds eight slots. The static constructor fills them with Empty placeholders,
            /// AddToBase replaces one slot in place, and RemoveFromBase appends a new placeholder
            /// for each item it removes.
            /// </summary>
            public static List<InventoryItem> inventoryBase;
            public static short itemsQuantity;

            static Items()
            {
                inventoryBase = new List<InventoryItem>();

                // Starts at -1, with every slot empty.
                itemsQuantity = -1;
                for (int i = 0; i < 8; i++)
                {
                    inventoryBase.Add(new InventoryItem("Empty", "", @"Sprites/interface/items/empty", @"Sprites/interface/items/emptyOverlay"));
                }
            }

            /// <summary>
            /// Replaces the slot at index itemsQuantity, keeping the list length. It does not
            /// change itemsQuantity, so the caller must set it to a valid slot first; at -1,
            /// RemoveAt throws ArgumentOutOfRangeException.
            /// </summary>
            public static void AddToBase(string title, string text, string loc, string overlayLoc)
            {
                InventoryItem item = new InventoryItem(title, text, loc, overlayLoc);
                inventoryBase.RemoveAt(itemsQuantity);
                inventoryBase.Insert(itemsQuantity, item);
            }

            /// <summary>
            /// Finds the item by title and deletes it. It moves later items up one slot, appends a
            /// placeholder and lowers itemsQuantity. If no title matches, nothing changes.
            /// </summary>
            public static void RemoveFromBase(string title)
            {
                int index = -1;

                foreach (InventoryItem item in inventoryBase)
                {
                    // The loop does not stop at a match, so when titles are duplicated the last
                    // match's Order is used.
                    if (item.Title.Text.Equals(title))
                    {
                        index = item.Order;
                    }
                }
                if (index > -1)
                {
                    // Treats Order as the item's list position. Removing slot 2 shifts former
                    // slots 3–7 to 2–6, and the loop below lowers their Order to match.
                    inventoryBase.RemoveAt(index);

                    foreach (InventoryItem item in inventoryBase)
                    {
                        if(item.Order >= index)
                        {
                            item.Order -= 1;
                        }
                    }
                    inventoryBase.Add(new InventoryItem("Empty", "", @"Sprites/interface/items/empty", @"Sprites/interface/items/emptyOverlay"));
                    itemsQuantity--;
                }
            }
        }

        public struct Route
        {
            public static byte route;
        }

        /// <summary>
        /// Keeps respect at a minimum of 1, so the tavern multiplier never drops to zero through
        /// this method.
        /// </summary>
        public static void DecreasePlayerRespect()
        {
            if (playerRespect > 1)
            {
                playerRespect--;
            }
        }

        public static int currentBalance = 25300;
        public static int currentDay = 15;
        public static int currentMonth = 3;
        public static int currentYear = 1667;

        public static byte currentColony = Constants.BasicConsts.Colonies.santoDomingo;

        public static Matrix viewMatrix;
        public static Matrix projectionMatrix;

        public static bool gameStarted = false;

        /// <summary>
        /// A byte starting at 1; DecreasePlayerRespect never takes it below 1.
        /// </summary>
        public static byte playerRespect = 1;

        /// <summary>
        /// PlayerShip.Show sets this to true.
        /// </summary>
        public static bool is2DCameraActive = false;
        public static bool is3DSceneActive;
    }
}
