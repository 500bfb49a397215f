/*
 * Turns a sprite into a clickable button that checks the mouse every frame through
 * Engine.GameUpdated and, on a click, runs the game action picked by its functionNum code. Those
 * actions range from opening interface windows to bank, store, tavern, shipyard, church and
 * governor actions. A new button is visible and subscribed straight away; Hide unsubscribes its
 * handler, Show subscribes it again, and the visible flag keeps those calls paired. The static
 * onClickStatic flag is shared by every button, so once one button fires, no other button reacts
 * until the left mouse button is seen released. Owners can also poll the OnClick property instead
 * of relying on functionNum.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace OpenSea
{
    //a class for buttons
    class Button
    {
        //-------------------data members-------------------
        protected string activeLoc;//a location of the graphic when a user hovers the button, if set, it will replace the one from imageLoc
        /// <summary>
        /// Asset shown whenever the sprite reports no click, and restored by Hide.
        /// </summary>
        protected string idleLoc;//the graphic when the button is idle
        /// <summary>
        /// Selects the branch of the switch in ClickHandler; buttons built with the protected
        /// constructor keep the default 0 unless a subclass sets it.
        /// </summary>
        protected byte functionNum;//identify what method to call when a user clicks the button
        /// <summary>
        /// Guards Show, Hide, RegisterEvents and KillEvents so ClickHandler is added to and removed
        /// from Engine.GameUpdated at most once per show or hide.
        /// </summary>
        protected bool visible;//check if a button is visible

        /// <summary>
        /// Set only by a click that passes the checks in ClickHandler, and cleared in that same
        /// handler on any frame where the sprite stops reporting a click, so it stays true while
        /// one press is held.
        /// </summary>
        private bool onClick;//external access to the button's on click, it should be reset manually, because it is a bool, not an event

        /// <summary>
        /// Shared by all buttons: set by whichever button fires first and cleared by any button's
        /// handler on a frame where the left mouse button is released, so one press triggers at
        /// most one button's action.
        /// </summary>
        public static bool onClickStatic = false;

        protected Sprite buttonImage;//a sprite object to display

        /// <summary>
        /// Set while the fade started by code 4 is pending, so clicks during the fade neither start
        /// another fade nor subscribe WaitForFade twice.
        /// </summary>
        private bool mouseLock;//for internal stuff, simplifies handling events

        /// <summary>
        /// Raised by Show and cleared by Engine_GameUpdated once the left button is up, so a press
        /// still held when the button appears cannot click it.
        /// </summary>
        public bool blockClick;
        //-------------------end of data members----------------------

        //getters and setters (properties)
        public Sprite ButtonImage
        {
            get { return buttonImage; }
            set { buttonImage = value; }
        }

        public bool OnClick
        {
            get { return onClick; }
            set { onClick = value; }
        }

        public string ActiveLoc
        {
            get { return activeLoc; }
            set { activeLoc = value; }
        }

        public string IdleLoc
        {
            get { return idleLoc; }
            set { idleLoc = value; }
        }

        //costructors
        //all in one
        //called from main menu
        public Button(string idleLoc, string activeLoc, int x, int y, byte functionNum)
        {
            InitDataMembers(idleLoc, activeLoc, x, y, functionNum);
            // Subscribes while visible is already true, which is the state KillEvents expects when
            // Hide is called later.
            RegisterEventsAtFirstTime();
        }

        //called from main game interface
        protected Button(string idleLoc, string activeLoc, int x, int y)
        {
            InitDataMembers(idleLoc, activeLoc, x, y);
            RegisterEventsAtFirstTime();
        }

        private void InitDataMembers(string idleLoc, string activeLoc, int x, int y, byte functionNum)
        {
            InitDataMembers(idleLoc, activeLoc, x, y);
            this.functionNum = functionNum;
        }

        private void InitDataMembers(string idleLoc, string activeLoc, int x, int y)
        {
            this.visible = true;//when we create a button, we suggest it to be visible (highlight it)
            this.activeLoc = activeLoc;
            this.idleLoc = idleLoc;
            // The sprite starts on the idle graphic; from then on ClickHandler swaps AssetName
            // between idleLoc and activeLoc.
            buttonImage = new Sprite(x, y, this.idleLoc, 0.06f);
            mouseLock = false;//initially, there isn't any lock
            blockClick = false;
        }

        //register a basic event
        private void RegisterEventsAtFirstTime()
        {
            // Adds ClickHandler without checking visible; only the constructors and RegisterEvents
            // call it, so each subscription is matched by one Hide.
            Engine.GameUpdated += ClickHandler;
        }

        //register all events at onece
        private void RegisterEvents()
        {
            // Show calls this before setting visible to true, so the guard passes there; a call
            // while visible does nothing, which avoids a second subscription.
            if (!this.visible)
                RegisterEventsAtFirstTime();
        }

        //kill all events at onece
        private void KillEvents()
        {
            // Hide calls this before clearing visible, so the removal happens once and stays
            // paired with the earlier addition.
            if (this.visible)
                Engine.GameUpdated -= ClickHandler;
        }

        //manage click events
        protected virtual void ClickHandler()
        {
            // A click on the sprite runs the checks below; any other frame resets the graphic and
            // onClick in the else branch.
            if (buttonImage.OnClick())
            {
                //a bit of consistency
                if (!onClick && !onClickStatic && !blockClick)
                {
                    // The three checks let a held press fire only once: onClick stops repeats on
                    // this button, onClickStatic stops other buttons on the same press, and
                    // blockClick stops a press that began before Show.
                    buttonImage.AssetName = activeLoc;

                    //all buttons are unique, so use static for whole our buttons
                    onClick = true;
                    onClickStatic = true;

                    // Dispatch runs once per accepted press; a code not listed only swaps the
                    // graphic and sets the flags, leaving the owner to react to OnClick.
                    switch (functionNum)
                    {
                        // The only effect here is TownScene.NoAccess; WindowPrison, for one,
                        // closes by polling its button's OnClick.
                        case Constants.ButtonID.closeButton:
                            // The close code only raises the flag; the window that owns the button
                            // reads it and closes itself.
                            TownScene.NoAccess = true;
                            break;
                        //cargo window
                        case 0:
                            // Codes 0, 1, 2, 3 and 8 share one pattern: do nothing if that window
                            // is already active, otherwise call GameInterface.HideAllWindows and
                            // then start the window's opening animation.
                            if (!MainDatabase.InterfaceStatus.windowCargoActive)
                            {
                                GameInterface.HideAllWindows();
                                WindowCargo.OpenAnimated();
                            }
                            break;
                        //relations window
                        case 1:
                            if (!MainDatabase.InterfaceStatus.windowRelationsActive)
                            {
                                GameInterface.HideAllWindows();
                                WindowRelations.OpenAnimated();
                            }
                            break;
                        //logbook window
                        case 2:
                            if (!MainDatabase.InterfaceStatus.windowLogbookActive)
                            {
                                GameInterface.HideAllWindows();
                                WindowLogbook.OpenAnimated();
                            }
                            break;
                        //battle window
                        case Constants.ButtonID.meetingAttack:
                            // Both meeting choices change the scene first and then hide the
                            // meeting window; keep sailing also restores the world map content and
                            // resumes the route.
                            BattleScene.ChangeSceneToBattle();
                            WindowMeeting.Hide();
                            break;

                        case Constants.ButtonID.meetingKeepSailing:
                            WorldMapScene.ChangeContentToDefault();
                            WorldMapScene.ContinueSailingRoute();
                            WindowMeeting.Hide();
                            break;

                        case 3:
                            if (!MainDatabase.InterfaceStatus.windowShipActive)
                            {
                                GameInterface.HideAllWindows();
                                WindowShip.OpenAnimated();
                            }
                            break;

                        case 8:
                            if (!MainDatabase.InterfaceStatus.windowInventoryActive)
                            {
                                GameInterface.HideAllWindows();
                                WindowInventory.OpenAnimated();
                            }
                            break;

                        case 21:
                            // Only Santo Domingo and Port Royal have a branch here; any other
                            // colony value leaves the click with no action.
                            switch (MainDatabase.currentColony)
                            {
                                case Constants.BasicConsts.Colonies.santoDomingo:
                                    TownScene.ChangeSceneToSantoDomingo();
                                    break;
                                case Constants.BasicConsts.Colonies.portRoyal:
                                    TownScene.ChangeSceneToPortRoyal();
                                    break;
                            }
                            break;

                        case 4:
                            // Code 4 starts a fade and defers the switch to the main menu until
                            // WaitForFade sees that the fade has finished.
                            if (!mouseLock)
                            {
                                GameInterface.HideAllWindows();
                                mouseLock = true;
                                FadeScene.Fade();
                                // WaitForFade is polled every frame and unsubscribes itself, so it
                                // must be added only once per fade, which mouseLock ensures.
                                Engine.GameUpdated += WaitForFade;
                            }
                            break;

                        case 7:
                            WindowLogbook.ShowSubjectsList();
                            break;
                        //inventory list
                        case 10:
                            WindowInventory.ShowInventoryList();
                            break;

                        case 11:
                            // Codes 11 and 12 slide the logbook's shown range by one entry, moving
                            // both ends so its length stays fixed; for example, start 0 and finish
                            // 5 become 1 and 6 after code 12.
                            WindowLogbook.indexFinish--;
                            WindowLogbook.indexStart--;
                            break;

                        case 12:
                            WindowLogbook.indexFinish++;
                            WindowLogbook.indexStart++;
                            break;

                        case 13:
                            WindowBank.Withdrawal();
                            break;

                        case 14:
                            WindowBank.IncreaseCredit();
                            break;

                        case 15:
                            WindowBank.DecreaseCredit();
                            break;

                        case 16:
                            WindowBank.TakeCredit();
                            break;

                        case 17:
                            WindowBank.ReturnCredit();
                            break;

                        case 18:
                            WindowBank.IncreaseDeposit();
                            break;

                        case 19:
                            WindowBank.DecreaseDeposit();
                            break;

                        case 20:
                            WindowBank.DepositSum();
                            break;

                        //open news window
                        case Constants.ButtonID.meetingNews:
                            WindowMeeting.ShowNews();
                            break;

                        case 26:
                            WindowStore.CoconutTradeMode();
                            break;
                        case 27:
                            WindowStore.RumTradeMode();
                            break;
                        case 31:
                            WindowStore.FruitsTradeMode();
                            break;
                        case 29:
                            WindowStore.BeefTradeMode();
                            break;
                        case 28:
                            WindowStore.TobaccoTradeMode();
                            break;
                        case 30:
                            WindowStore.BricksTradeMode();
                            break;
                        case 32:
                            WindowStore.CannonballsTradeMode();
                            break;
                        case 33:
                            WindowStore.WeaponsTradeMode();
                            break;

                        case 34:
                            // Cargo is recalculated before each buy or sell so the store works
                            // from the ship's current load.
                            MainDatabase.PlayerShip.CalculateCurrentCargo();
                            WindowStore.Buy();
                            break;
                        case 35:
                            MainDatabase.PlayerShip.CalculateCurrentCargo();
                            WindowStore.Sell();
                            break;
                        case 36:
                            WindowStore.GoBackToStore();
                            break;

                        case 39:
                            WindowChurch.IncreaseDonationSum();
                            break;

                        case 40:
                            WindowChurch.DecreaseDonationSum();
                            break;

                        case 41:
                            WindowChurch.DonateDonationSum();
                            break;

                        case 25:
                            WindowBooty.Hide();
                            WorldMapScene.ChangeSceneToWorldMap();
                            break;
                        //increasing hiring sailors quantity
                        case 44:
                            WindowTavern.IncreaseHiring();
                            break;
                        //decreasing hiring sailors quantity
                        case 45:
                            WindowTavern.DecreaseHiring();
                            break;
                        //hire crew
                        case 42:
                            WindowTavern.HireCrew();
                            break;
                        //hear the news
                        case 43:
                            WindowTavern.HearTheNews();
                            break;
                        //ship repair
                        case Constants.ButtonID.shipyardRepair:
                            WindowShipyard.RepairShip();
                            break;
                        //show all galleons
                        case Constants.ButtonID.shipyardGalleon:
                            WindowShipyard.GalleonTradeMode();
                            break;
                        //show all fleuts
                        case Constants.ButtonID.shipyardFleut:
                            WindowShipyard.FleutTradeMode();
                            break;
                        //show all caravels
                        case Constants.ButtonID.shipyardCaravel:
                            WindowShipyard.CaravelTradeMode();
                            break;
                        //show all barques
                        case Constants.ButtonID.shipyardBarque:
                            WindowShipyard.BarqueTradeMode();
                            break;
                        //exit from upgrades window
                        case Constants.ButtonID.shipyardBack:
                            WindowShipyard.BackToShipyard();
                            break;
                        //buy a ship
                        case Constants.ButtonID.shipyardBuyShip:
                            WindowShipyard.BuyShip();
                            break;
                        //pray in church
                        case 37:
                            WindowChurch.Pray();
                            break;

                        //quit game
                        case 56:
                            Engine.QuitGame();
                            break;

                        case 54:
                            TownScene.ChangeSceneToSantoDomingo();
                            break;

                        //the governor mission (sinking french ship)
                        case 57:
                            // Accepting the governor's mission adds a logbook subject, flags the
                            // new entry, updates the governor window and sets the quest flag for
                            // sinking the French ship.
                            MainDatabase.Logbook.noteBase.Add(new LogbookSubject("Sink a french ship", "Lorem ipsum dolor sit amet, consectetur\r\nconsectetur adipiscing elit. In dui mi,\r\nconvallis eget euismod a, vestibulum\r\nnec nulla. \r\n\r\nCras sodales, augue nec commodo."));//creating a new logbook entry
                            GameInterface.AlertNewEntry();//indication of a new logbook entry
                            WindowGovernor.Acquired();
                            MainDatabase.Quests.destroyFrenchShip = true;
                            break;

                        //getting spanish letter of marque
                        case 59:
                            // Codes 59 and 60 differ only in the quest flag they set: each charges
                            // 1000 from the balance, refreshes the money display after the change,
                            // and adds a letter-of-marque document to the items.
                            WindowGovernor.HasLetter();
                            MainDatabase.currentBalance -= 1000;
                            MoneyStatus.UpdateBalance();
                            MainDatabase.Quests.spanishLetterOfMarque = true;
                            GameInterface.AlertNewItem();
                            MainDatabase.Items.AddToBase("Document", "A letter of marque", "Sprites/interface/items/document", "Sprites/interface/items/documentOverlay");
                            break;

                        //getting english letter of marque
                        case 60:
                            WindowGovernor.HasLetter();
                            MainDatabase.currentBalance -= 1000;
                            MoneyStatus.UpdateBalance();
                            MainDatabase.Quests.englishLetterOfMarque = true;
                            GameInterface.AlertNewItem();
                            MainDatabase.Items.AddToBase("Document", "A letter of marque", "Sprites/interface/items/document", "Sprites/interface/items/documentOverlay");
                            break;
                    }
                }

                // Even after an accepted click, the shared lock is held until the left button is
                // up, so a press that is still down cannot fire another button.
                if (Mouse.GetState().LeftButton == ButtonState.Released)
                    onClickStatic = false;
            }
            else
            {
                // No click on the sprite: return to the idle graphic and clear onClick, so the
                // next press can fire this button again.
                buttonImage.AssetName = idleLoc;
                onClick = false;
                if (Mouse.GetState().LeftButton == ButtonState.Released)
                    onClickStatic = false;
            }
        }

        private void WaitForFade()
        {
            // Polled each frame after code 4 until the fade completes; then the lock is released,
            // the main menu replaces the game interface, and this handler removes itself.
            if (FadeScene.Faded)
            {
                mouseLock = false;
                MainMenuScene.Show();
                GameInterface.Hide();
                Engine.GameUpdated -= WaitForFade;
            }
        }

        //display the button, but don't unhide it if the object is visible
        public virtual void Show()
        {
            // Showing an already visible button does nothing; otherwise the handler is
            // resubscribed before visible is set, as RegisterEvents requires.
            if (!this.visible)
            {
                RegisterEvents();
                buttonImage.Show();
                visible = true;
                blockClick = true;
                Engine.GameUpdated+=Engine_GameUpdated;
            }
        }

        void Engine_GameUpdated()
        {
            // Removes itself once the release is seen, so it runs only while a Show is waiting for
            // the mouse to come up.
            if (Mouse.GetState().LeftButton == ButtonState.Released)
            {
                blockClick = false;
                Engine.GameUpdated -= Engine_GameUpdated;
            }
        }

        //dispaly a hidden button or conceal a displayed one
        public virtual void Hide()
        {
            if (this.visible)
            {
                KillEvents();
                buttonImage.Hide();
                visible = false;
                // Resetting to idle here makes the button reappear unhighlighted on its next Show,
                // since ClickHandler no longer runs while the button is hidden.
                buttonImage.AssetName = idleLoc;
            }
        }
    }
}
