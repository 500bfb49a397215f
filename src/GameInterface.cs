/*
 * Holds the in-game navigation bar and its buttons, the location badge, the game-over and stat
 * sprites, three progress bars and a pop-up message, all as static state shared by the whole game.
 * The static constructor builds every element and hides it, so nothing shows until Show or a mode
 * switch is called. The mode switches change the navbar image and which buttons are visible. They
 * also set the horizontal offset that the navbar, DateStatus and MoneyStatus share. Both alerts
 * reuse the one message sprite, so a new alert replaces the text of one still showing.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace OpenSea
{
    /// <summary>
    /// A static class, so its static constructor runs once, on first access to any member, and
    /// creates every sprite and button below.
    /// </summary>
    static class GameInterface
    {
        static Sprite navbar;
        static Sprite gameOver;
        static Sprite stat;

        /// <summary>
        /// Public so other code can show or hide the badge directly; Show displays it only while
        /// InterfaceStatus.placement is 0.
        /// </summary>
        public static Sprite locationNameBadge;

        static Button cargoButton;
        static Button relationsButton;
        static Button logbookButton;
        static Button shipButton;
        static Button menuButton;
        
        static Button inventoryButton;

        /// <summary>
        /// Visible only in sea map mode; EnableCloseMapButton and DisableCloseMapButton swap its
        /// images.
        /// </summary>
        static Button closeMapButton;

        /// <summary>
        /// The public fields and the matching properties below are two ways to reach the same three
        /// bars.
        /// </summary>
        public static ProgressBar leftCannonsBar;
        public static ProgressBar rightCannonsBar;
        public static ProgressBar healthBar;

        /// <summary>
        /// Created with its events killed, so it stays inactive until an alert method registers
        /// them.
        /// </summary>
        static TexturedStringSprite gameMessage;

        public static Button CloseMapButton
        {
            get { return closeMapButton; }
            set { closeMapButton = value; }
        }
        
        public static Sprite Stat
        {
            get { return stat; }
            set { stat = value; }
        }

        public static ProgressBar LeftCannonsBar
        {
            get { return leftCannonsBar; }
            set { leftCannonsBar = value; }
        }
        
        public static ProgressBar RightCannonsBar
        {
            get { return rightCannonsBar; }
            set { rightCannonsBar = value; }
        }
        
        public static ProgressBar HealthBar
        {
            get { return healthBar; }
            set { healthBar = value; }
        }
        
        
        /// <summary>
        /// Each element is hidden right after it is built. The two cannon bars use the same three
        /// textures and differ only in X, while the health bar has its own set.
        /// </summary>
        static GameInterface()
        {

            navbar = new Sprite(0, 0, "Sprites/interface/menu", 0.1f);
            navbar.Hide();

            locationNameBadge = new Sprite(620, 600,
                "Sprites/interface/names/Santo_Domingo", 0.09f);
            locationNameBadge.Hide();

            logbookButton = new Button("Sprites/interface/buttons/navbar/menu_logbook",
                "Sprites/interface/buttons/navbarActive/menu_logbook", 635, 51,
                                   2);

            menuButton = new Button("Sprites/interface/buttons/navbar/menu_menu",
                               "Sprites/interface/buttons/navbarActive/menu_menu", 830, 48,
                4);

            cargoButton = new Button("Sprites/interface/buttons/navbar/menu_cargo",
                                     "Sprites/interface/buttons/navbarActive/menu_cargo", 573, 47,
                                     0);

             relationsButton = new Button("Sprites/interface/buttons/navbar/menu_relations",
                                    "Sprites/interface/buttons/navbarActive/menu_relations", 705, 48,
                1);

             shipButton = new Button("Sprites/interface/buttons/navbar/menu_ship",
                "Sprites/interface/buttons/navbarActive/menu_ship", 778, 46,
                                  3);

            inventoryButton = new Button("Sprites/interface/buttons/navbar/menu_inventory",
                "Sprites/interface/buttons/navbarActive/menu_inventory",502, 52,
                                 8);


            closeMapButton = new Button("Sprites/interface/buttons/navbar/close",
                                "Sprites/interface/buttons/navbarActive/close",
                                                632, 48,
                                                21);
            closeMapButton.Hide();

            gameOver = new Sprite(300, 300, "Sprites/interface/gameOver", 0.04f);
            gameOver.Hide();

            stat = new Sprite(100, 600, "Textures/stat", 0.06f);
            stat.Hide();

            leftCannonsBar = new ProgressBar("Textures/left1", 
                "Textures/right1", 
                "Textures/middle1", 105, 651);
            rightCannonsBar = new ProgressBar("Textures/left1",
                "Textures/right1",
                "Textures/middle1", 624, 651);
            healthBar = new ProgressBar("Textures/left2",
                "Textures/right2", 
                "Textures/middle2", 366, 651);

            leftCannonsBar.Hide();
            rightCannonsBar.Hide();
            healthBar.Hide();

            gameMessage = new TexturedStringSprite(20, 20, "");
            gameMessage.KillEvents();
        }

        /// <summary>
        /// Calls Hide on all twelve windows at once. WindowCargo.Hide, for one, unregisters its
        /// update and resets its position with no closing animation.
        /// </summary>
        public static void HideAllWindows()
        {
            WindowCargo.Hide();
            WindowInventory.Hide();
            WindowLogbook.Hide();
            WindowRelations.Hide();
            WindowShip.Hide();
            WindowBank.Hide();
            WindowChurch.Hide();
            WindowPrison.Hide();
            WindowShipyard.Hide();
            WindowStore.Hide();
            WindowTavern.Hide();
            WindowGovernor.Hide(); 
        }


        /// <summary>
        /// Leaves closeMapButton, the game-over and stat sprites and the three bars untouched, so
        /// those must be hidden separately.
        /// </summary>
        public static void Hide()
        {
            navbar.Hide();
            locationNameBadge.Hide();
            cargoButton.Hide();
            relationsButton.Hide();
            logbookButton.Hide();
            shipButton.Hide();
            inventoryButton.Hide();
            menuButton.Hide();
            MoneyStatus.Hide();
            DateStatus.Hide();
        }

        /// <summary>
        /// Does not show closeMapButton; ChangeToSeaMapMode shows it for the sea map.
        /// </summary>
        public static void Show()
        {
            navbar.Show();

            // The badge is shown only when placement is 0; any other value leaves its visibility
            // as it was.
            if (MainDatabase.InterfaceStatus.placement == 0)
                    locationNameBadge.Show();
            cargoButton.Show();
            relationsButton.Show();
            logbookButton.Show();
            shipButton.Show();
            inventoryButton.Show();
            menuButton.Show();
            MoneyStatus.Show();
            DateStatus.Show();
        }



        public static void ShowGameOver()
        {
            gameOver.Show();
        }

        /// <summary>
        /// Moves the navbar and both status readouts by the same indent of 100, then calls
        /// UpdateDate and UpdateBalance once the new indent is set.
        /// </summary>
        public static void ChangeToSeaMapMode()
        {
            navbar.AssetName = "Sprites/interface/menuSail";
            

            cargoButton.Hide();
            relationsButton.Hide();
            logbookButton.Hide();
            shipButton.Hide();
            inventoryButton.Hide();
            menuButton.Hide();

            closeMapButton.Show();

            locationNameBadge.Hide();

            navbar.X = 100;
            DateStatus.IndentX = 100;
            DateStatus.UpdateDate();

            MoneyStatus.IndentX = 100;
            MoneyStatus.UpdateBalance();

        }

        /// <summary>
        /// Reverses ChangeToSeaMapMode: standard navbar image, all buttons shown, close-map button
        /// hidden, indent back to 0. The location badge is not shown again here.
        /// </summary>
        public static void ChangeToTownMode()
        {
            navbar.AssetName = "Sprites/interface/menu";

            
            cargoButton.Show();
            relationsButton.Show();
            logbookButton.Show();
            shipButton.Show();
            inventoryButton.Show();
            menuButton.Show();
            closeMapButton.Hide();

            navbar.X = 0;
            DateStatus.IndentX = 0;
            DateStatus.UpdateDate();

            MoneyStatus.IndentX = 0;
            MoneyStatus.UpdateBalance();
        }

        /// <summary>
        /// Only swaps the navbar image, hides the close-map button and sets the indent to 250; the
        /// other buttons keep whatever visibility they had.
        /// </summary>
        public static void ChangeToBattleMode()
        {
            navbar.AssetName = "Sprites/interface/menuBattle";
            closeMapButton.Hide();


            navbar.X = 250;
            DateStatus.IndentX = 250;
            DateStatus.UpdateDate();

            MoneyStatus.IndentX = 250;
            MoneyStatus.UpdateBalance();
        }

        /// <summary>
        /// Sets the text, registers the message's events and starts its disappearing state.
        /// </summary>
        public static void AlertNewEntry()
        {
            gameMessage.Text = "New entry in the logbook";
            gameMessage.RegisterEvents();
            gameMessage.SetToDisappearing();
        }

        /// <summary>
        /// Same sequence as AlertNewEntry with a different text, so it overwrites a logbook alert
        /// that is still showing.
        /// </summary>
        public static void AlertNewItem()
        {
            gameMessage.Text = "New item added";
            gameMessage.RegisterEvents();
            gameMessage.SetToDisappearing();
        }

        /// <summary>
        /// Restores separate idle and active images for the close-map button.
        /// </summary>
        public static void EnableCloseMapButton()
        {
            CloseMapButton.ActiveLoc = "Sprites/interface/buttons/navbarActive/close";
            CloseMapButton.IdleLoc = "Sprites/interface/buttons/navbar/close";
        }

        /// <summary>
        /// Both images point at the same passive asset, so the button no longer changes its look
        /// when active.
        /// </summary>
        public static void DisableCloseMapButton()
        {
            CloseMapButton.ActiveLoc = "Sprites/interface/buttons/navbar/closePassive";
            CloseMapButton.IdleLoc = "Sprites/interface/buttons/navbar/closePassive";
        }
    }
}
