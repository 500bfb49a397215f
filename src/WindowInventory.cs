using Microsoft.Xna.Framework.Graphics;

namespace OpenSea
{
    /// <summary>
    /// An inventory window that slides up from the bottom of the screen, shows the eight slots of
    /// MainDatabase.Items.inventoryBase, opens a clicked item to show its description, and slides
    /// back down on close.
    /// </summary>
    static class WindowInventory
    {
        static Sprite windowImage;
        static Button closeButton;

        static Button backButton;

        static StringSprite itemTitle;
        static StringSprite itemInfo;

        static byte windowMode;

        static WindowInventory()
        {
            windowMode = OpenSea.Constants.WindowMode.IDLE;

            // Starts at Y 650 like the cargo window; Hide parks it at gameHeight afterwards.
            windowImage = new Sprite(250, 650, "Sprites/interface/windowsBg/inventory", 0.07f);
            windowImage.Hide();

            // The buttons are placed by DrawContent from windowImage.Y before they are seen.
            closeButton = new Button("Sprites/interface/buttons/window/x",
                "Sprites/interface/buttons/window/x",
                                630, 999, Constants.ButtonID.closeButton);
            closeButton.Hide();

            backButton = new Button("Sprites/interface/buttons/window/backToLogbook",
                "Sprites/interface/buttons/window/backToLogbook", 300, 999, 10);
            backButton.Hide();

            itemTitle = new StringSprite(0, windowImage.Y, "",
                                    Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                                    Constants.InterfaceConsts.colorInfo_1);
            itemTitle.Hide();
            itemInfo = new StringSprite(0, windowImage.Y, "",
                                    Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                                    Constants.InterfaceConsts.colorInfo_1);
            itemInfo.Hide();
        }

        /// <summary>
        /// Show adds UpdateContent once per open and Hide takes it off, as in the cargo window.
        /// </summary>
        public static void RegisterEvents()
        {
            Engine.GameUpdated += new Engine.DelegateGameUpdated(UpdateContent);
        }

        public static void KillEvents()
        {
            Engine.GameUpdated -= new Engine.DelegateGameUpdated(UpdateContent);
        }

        static void UpdateContent()
        {
            if (windowMode != OpenSea.Constants.WindowMode.IDLE)
            {
                if (windowMode == OpenSea.Constants.WindowMode.APPEARING)
                {
                    windowImage.Y -= 7;

                    if (windowImage.Y <= 180)
                        windowMode = OpenSea.Constants.WindowMode.OPENED;
                    DrawContent();
                }
                else if (windowMode == OpenSea.Constants.WindowMode.CLOSING)
                {
                    windowImage.Y += 7;

                    // Hide also takes UpdateContent off GameUpdated once the window is below the
                    // bottom edge.
                    if (windowImage.Y > OpenSea.Constants.ContentConsts.gameHeight)
                    {
                        Hide();
                        windowMode = OpenSea.Constants.WindowMode.IDLE;
                    }
                    DrawContent();
                }
                else if (windowMode == OpenSea.Constants.WindowMode.OPENED)
                {
                    // Only the OPENED state reads the close button, so clicks during the slide do
                    // nothing.
                    if (closeButton.OnClick)
                    {
                        windowMode = OpenSea.Constants.WindowMode.CLOSING;
                    }
                    DrawContent();
                }
            }
        }

        /// <summary>
        /// The slots sit in two rows of four, 95 pixels apart across and 110 down, each title
        /// centred under its item; everything moves with windowImage.Y.
        /// </summary>
        static void DrawContent()
        {
            closeButton.ButtonImage.Y = windowImage.Y + 50;
            backButton.ButtonImage.Y = windowImage.Y + 330;

            for (int i = 0; i < MainDatabase.Items.inventoryBase.Count; i++)
            {
                InventoryItem item = MainDatabase.Items.inventoryBase[i];

                item.ButtonImage.X = windowImage.X + 50 + (i % 4) * 95;
                item.ButtonImage.Y = windowImage.Y + 100 + (i / 4) * 110;

                item.Title.X = item.ButtonImage.X + item.ButtonImage.WidthLimit / 2
                    - (int)item.Title.Font.MeasureString(item.Title.Text).X / 2;
                item.Title.Y = item.ButtonImage.Y + item.ButtonImage.HeightLimit + 5;
            }

            itemTitle.X = windowImage.X + 50;
            itemTitle.Y = windowImage.Y + 100;

            itemInfo.X = windowImage.X + 50;
            itemInfo.Y = windowImage.Y + 140;
        }

        /// <summary>
        /// The slide starts at the Y left by the last Hide, or 650 the first time.
        /// </summary>
        public static void OpenAnimated()
        {
            windowMode = OpenSea.Constants.WindowMode.APPEARING;

            Show();
        }

        static void Show()
        {
            RegisterEvents();

            MainDatabase.InterfaceStatus.windowInventoryActive = true;
            // Freezes the town subinterface while this window is open; Hide clears the flag.
            TownScene.FreezeSubinterface = true;

            closeButton.Show();
            windowImage.Show();

            // Reads inventoryBase now, so items added while the window was closed are shown.
            ShowInventoryList();
        }

        public static void Hide()
        {
            KillEvents();

            MainDatabase.InterfaceStatus.windowInventoryActive = false;
            TownScene.FreezeSubinterface = false;

            closeButton.Hide();
            windowImage.Hide();

            backButton.Hide();

            itemTitle.Hide();
            itemInfo.Hide();

            foreach (InventoryItem item in MainDatabase.Items.inventoryBase)
            {
                item.Hide();
            }

            // Puts the window just below the screen, so the next OpenAnimated slides in from the
            // bottom edge.
            windowImage.Y = Constants.ContentConsts.gameHeight;
            windowMode = OpenSea.Constants.WindowMode.IDLE;
        }

        /// <summary>
        /// Shows the eight slots and hides an opened item's description and the back button.
        /// </summary>
        public static void ShowInventoryList()
        {
            backButton.Hide();

            itemTitle.Hide();
            itemInfo.Hide();

            foreach (InventoryItem item in MainDatabase.Items.inventoryBase)
            {
                item.Show();
            }

            DrawContent();
        }

        /// <summary>
        /// Called by a clicked item with its order, which is its index in inventoryBase: the slots
        /// give way to that item's title and description, with the back button to return to them.
        /// </summary>
        public static void ShowItemInfo(short order)
        {
            foreach (InventoryItem item in MainDatabase.Items.inventoryBase)
            {
                item.Hide();
            }

            itemTitle.Text = MainDatabase.Items.inventoryBase[order].Title.Text;
            itemInfo.Text = MainDatabase.Items.inventoryBase[order].Info;

            itemTitle.Show();
            itemInfo.Show();
            backButton.Show();

            DrawContent();
        }
    }
}
