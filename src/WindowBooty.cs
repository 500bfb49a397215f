/*
 * Shows the booty screen after the enemy ship is boarded or sunk: a background, a message, a
 * continue button and eight cargo counts. Both Open methods stop the camera, set the mode, show
 * the window and call GenerateBooty. GenerateBooty draws the counts, writes them into the labels,
 * centres each label on its column and shows them. Boarding also logs either the quest result or a
 * dated boarding entry with the cargo total; sinking logs only the quest result. Nationality is
 * set from outside and read by both Open methods.
 */
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using OpenSea.Constants;
namespace OpenSea
{
    class WindowBooty
    {
         static Sprite windowImage;
         static StringSprite text; 
         static StringSprite rumQuantity;
         static StringSprite tobaccoQuantity;
         static StringSprite beefQuantity;
         static StringSprite coconutQuantity;
         static StringSprite bricksQuantity;
         static StringSprite fruitsQuantity;
         static StringSprite boardingWeaponsQuantity; 
         static StringSprite cannonWeaponsQuantity;

         static int rumQuantityInt;
         static int tobaccoQuantityInt;
         static int beefQuantityInt;
         static int coconutQuantityInt;
         static int bricksQuantityInt;
         static int fruitsQuantityInt;
         static int boardingWeaponsQuantityInt;
         static int cannonWeaponsQuantityInt;

         static Button continueSailingButton;

         /// <summary>
         /// Read only by GenerateBooty, which halves the cargo range in sunk mode.
         /// </summary>
         static byte mode; //0 - open with boarded mode, 1 - sunk mode

         /// <summary>
         /// Compared with "French" for the sink-a-ship quest; any other value, including null,
         /// leaves the quest unchanged.
         /// </summary>
         static string nationality;
                  
        /// <summary>
        /// Builds every element hidden, with fixed screen coordinates. The count labels start at X
        /// 0 because GenerateBooty sets their X once their text is known. They sit on two rows, Y
        /// 438 and Y 482.
        /// </summary>
        static WindowBooty()
        {
            windowImage = new Sprite(250, 180, "Sprites/interface/windowsBg/booty", 0.09f);
            windowImage.Hide();

            text = new StringSprite(340, 330, "null", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/SmallFont"), InterfaceConsts.colorInfo_2);
            text.Hide();

            continueSailingButton = new Button("Sprites/interface/buttons/window/continueSailingSmall", "Sprites/interface/buttons/window/continueSailingSmall", 525, 527, 25);
            continueSailingButton.Hide();

            rumQuantity = new StringSprite(0, 438, "0", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/SmallFont"), InterfaceConsts.colorInfo_2);
            rumQuantity.Hide();

            tobaccoQuantity = new StringSprite(0, 482, "0", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/SmallFont"), InterfaceConsts.colorInfo_2);
            tobaccoQuantity.Hide();

            beefQuantity = new StringSprite(0, 482, "0", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/SmallFont"), InterfaceConsts.colorInfo_2);
            beefQuantity.Hide();

            coconutQuantity = new StringSprite(0, 482, "0", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/SmallFont"), InterfaceConsts.colorInfo_2);
            coconutQuantity.Hide();

            bricksQuantity = new StringSprite(0, 438, "0", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/SmallFont"), InterfaceConsts.colorInfo_2);
            bricksQuantity.Hide();

            fruitsQuantity = new StringSprite(0, 482, "0", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/SmallFont"), InterfaceConsts.colorInfo_2);
            fruitsQuantity.Hide();

            boardingWeaponsQuantity = new StringSprite(0, 438, "0", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/SmallFont"), InterfaceConsts.colorInfo_2);
            boardingWeaponsQuantity.Hide();

            cannonWeaponsQuantity = new StringSprite(0, 438, "0", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/SmallFont"), InterfaceConsts.colorInfo_2);
            cannonWeaponsQuantity.Hide();
        }

        /// <summary>
        /// GenerateBooty must run before the sum is taken, since the sum reads the counts it has
        /// just stored.
        /// </summary>
        public static void OpenUsingBoardedMode()
        {
            Camera2D.Deactivate();
            mode = 0;
            
            windowImage.Show();
            
            // The \r\n sequences split the message over three lines.
            text.Text = "Congratulations! You and your faithful crew \r\nwon the boarding battle. Now is a time for a \r\nbooty. Let's see what they have...";
            text.Show();

            continueSailingButton.Show();
            
            GenerateBooty();

            int sum = rumQuantityInt + tobaccoQuantityInt + beefQuantityInt + coconutQuantityInt + bricksQuantityInt + fruitsQuantityInt + boardingWeaponsQuantityInt + cannonWeaponsQuantityInt;

            // With the quest active, only a French ship is logged, and no boarding entry is
            // written for any other nationality. Without the quest, a battle state outside 0 to 2
            // adds no entry, but AlertNewEntry still runs.
            if (MainDatabase.Quests.destroyFrenchShip == true)
            {
                switch (nationality)
                { 
                    case "French":
                        MainDatabase.Quests.destroyedFrenchShip = true;
                        MainDatabase.Logbook.noteBase.Add(new LogbookSubject("Sink a ship", "Mission done!"));
                        GameInterface.AlertNewEntry();
                        break;
                }
            }
            else
            {
                switch (EnemyShip.BattleState)
                {
                    // All three states write the same entry: the current day, month and year,
                    // followed by the cargo total.
                    case 0: MainDatabase.Logbook.noteBase.Add(new LogbookSubject("Boarded a ship", "Today, " + MainDatabase.currentDay.ToString() + " " +  MainDatabase.currentMonth.ToString() + " " + MainDatabase.currentYear.ToString() + " , " + sum)); break;
                    case 1: MainDatabase.Logbook.noteBase.Add(new LogbookSubject("Boarded a ship", "Today, " + MainDatabase.currentDay.ToString() + " " +  MainDatabase.currentMonth.ToString() + " " + MainDatabase.currentYear.ToString() + " , " + sum)); break;
                    case 2: MainDatabase.Logbook.noteBase.Add(new LogbookSubject("Boarded a ship", "Today, " + MainDatabase.currentDay.ToString() + " " + MainDatabase.currentMonth.ToString() + " " + MainDatabase.currentYear.ToString() + " , " + sum)); break;
                }
                GameInterface.AlertNewEntry();
            }
        }

        /// <summary>
        /// Unlike boarding, the quest is checked before the window is shown, and no dated log entry
        /// is written.
        /// </summary>
        public static void OpenUsingSunkMode()
        {
            Camera2D.Deactivate();
            if (MainDatabase.Quests.destroyFrenchShip == true)
            {
                switch (nationality)
                {
                    case "French":
                        MainDatabase.Quests.destroyedFrenchShip = true;
                        MainDatabase.Logbook.noteBase.Add(new LogbookSubject("Sink a ship", "Mission done!"));
                        GameInterface.AlertNewEntry();
                        break;
                }
            }
            mode = 1;

            windowImage.Show();
            text.Text = "Congratulations! You and your faithful crew \r\nsank the enemy ship. Now is a time for a \r\nbooty. Let's see what is left of it...";
            text.Show();

            continueSailingButton.Show();

            GenerateBooty();
        }
        
        /// <summary>
        /// A mode other than 0 or 1 draws nothing new and redisplays the counts left from the last
        /// opening.
        /// </summary>
        private static void GenerateBooty()
        {
            if (mode == 0) 
                GenerateBootyNumbers(1);
            else if (mode == 1) 
                GenerateBootyNumbers(2);

            rumQuantity.Text = rumQuantityInt.ToString();
            tobaccoQuantity.Text = tobaccoQuantityInt.ToString();
            beefQuantity.Text = beefQuantityInt.ToString();
            coconutQuantity.Text = coconutQuantityInt.ToString();
            bricksQuantity.Text = bricksQuantityInt.ToString();
            fruitsQuantity.Text = fruitsQuantityInt.ToString();
            boardingWeaponsQuantity.Text = boardingWeaponsQuantityInt.ToString();
            cannonWeaponsQuantity.Text = cannonWeaponsQuantityInt.ToString();

            // Centres each label on its column by subtracting half its measured width, so a
            // 20-pixel label on column 620 lands at X 610. The width is cast to int before
            // halving, so integer division shifts a width of 21 by 10.
            rumQuantity.X = 620 - ((int)rumQuantity.Font.MeasureString(rumQuantity.Text).X / 2);
            tobaccoQuantity.X = 534 - ((int)tobaccoQuantity.Font.MeasureString(tobaccoQuantity.Text).X / 2);
            beefQuantity.X = 362 - ((int)beefQuantity.Font.MeasureString(beefQuantity.Text).X / 2);
            coconutQuantity.X = 621 - ((int)coconutQuantity.Font.MeasureString(coconutQuantity.Text).X / 2);
            bricksQuantity.X = 534 - ((int)bricksQuantity.Font.MeasureString(bricksQuantity.Text).X / 2);
            fruitsQuantity.X = 450 - ((int)fruitsQuantity.Font.MeasureString(fruitsQuantity.Text).X / 2);
            boardingWeaponsQuantity.X = 362 - ((int)boardingWeaponsQuantity.Font.MeasureString(boardingWeaponsQuantity.Text).X / 2);
            cannonWeaponsQuantity.X = 450 - ((int)cannonWeaponsQuantity.Font.MeasureString(cannonWeaponsQuantity.Text).X / 2);

            ShowBootyItems();
        }
        /// <summary>
        /// Redraws all eight counts together until their total fits
        /// MainDatabase.EnemyShip.maxCargo, and the loop has no other exit. decrease divides the
        /// upper bound to give 20 for boarding and 10 for sinking, so sunk ships yield smaller
        /// counts.
        /// </summary>
        private static void GenerateBootyNumbers(int decrease)
        {//method randomly generate numbers for booty window
            while (true)
            {   
                int rum = CollectionOfMethods.RandomNumber(0, 20 / decrease);
                int tobacco = CollectionOfMethods.RandomNumber(0, 20 / decrease);
                int beef = CollectionOfMethods.RandomNumber(0, 20 / decrease);
                int coconut = CollectionOfMethods.RandomNumber(0, 20 / decrease);
                int bricks = CollectionOfMethods.RandomNumber(0, 20 / decrease);
                int fruits = CollectionOfMethods.RandomNumber(0, 20 / decrease);
                int boardingWeapons = CollectionOfMethods.RandomNumber(0, 20 / decrease);
                int cannonWeapons = CollectionOfMethods.RandomNumber(0, 20 / decrease);

                int sum = rum + tobacco + beef + coconut + bricks + fruits + boardingWeapons + cannonWeapons;
                // Counts are stored only from an accepted draw, so the fields never hold a
                // rejected set.
                if (sum <= MainDatabase.EnemyShip.maxCargo)
                {
                    rumQuantityInt = rum;
                    tobaccoQuantityInt = tobacco;
                    beefQuantityInt = beef;
                    coconutQuantityInt = coconut;
                    bricksQuantityInt = bricks;
                    fruitsQuantityInt = fruits;
                    boardingWeaponsQuantityInt = boardingWeapons;
                    cannonWeaponsQuantityInt = cannonWeapons;

                    break;
                }
            }
        }
        private static void ShowBootyItems()
        {//this method show up items from booty

            rumQuantity.Show();
            tobaccoQuantity.Show();
            beefQuantity.Show();
            coconutQuantity.Show();
            bricksQuantity.Show();
            fruitsQuantity.Show();
            boardingWeaponsQuantity.Show();
            cannonWeaponsQuantity.Show();
        }

        /// <summary>
        /// Hides every element the Open methods show; the stored counts, mode and nationality are
        /// kept.
        /// </summary>
        public static void Hide()
        {
            rumQuantity.Hide();
            tobaccoQuantity.Hide();
            beefQuantity.Hide();
            coconutQuantity.Hide();
            bricksQuantity.Hide();
            fruitsQuantity.Hide();
            boardingWeaponsQuantity.Hide();
            cannonWeaponsQuantity.Hide();
            
            continueSailingButton.Hide();
            
            windowImage.Hide();
            text.Hide();
        }
        
        /// <summary>
        /// Neither Open method resets this, so the value stays in force for every later opening
        /// until it is set again.
        /// </summary>
        public static string Nationality
        {
            get { return nationality; }
            set { nationality = value; }
        }
    }
}
