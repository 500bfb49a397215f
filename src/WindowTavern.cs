using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OpenSea
{
    /// <summary>
    /// Tavern window: hires sailors the colony's tavern is willing to serve and tells the news.
    /// </summary>
    static class WindowTavern
    {
        static Sprite windowImage;
        static Button closeButton;

        static StringSprite hiringText;
        static StringSprite hiringSumText;

        static Button increaseButton;
        static Button decreaseButton;

        static Button hireButton;

        static Button newsButton;
        static StringSprite newsText;

        /// <summary>
        /// Sailors picked to hire; kept between 0 and what the tavern serves and the ship has room for.
        /// </summary>
        static int hiringSum;

        static WindowTavern()
        {
            hiringSum = 0;

            windowImage = new Sprite(250, 180, "Sprites/interface/windowsBg/tavern", 0.08f);
            windowImage.Hide();

            closeButton = new Button("Sprites/interface/buttons/window/x", "Sprites/interface/buttons/window/x", 630,
                windowImage.Y + 50, Constants.ButtonID.closeButton);
            closeButton.Hide();

            hiringText = new StringSprite(320, 300, "Sailors to hire", Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                Constants.InterfaceConsts.colorInfo_1);
            hiringText.Hide();

            hiringSumText = new StringSprite(500, 300, hiringSum.ToString(), Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                Constants.InterfaceConsts.colorInfo_1);
            hiringSumText.Hide();

            increaseButton = new Button("Sprites/interface/buttons/window/forward", "Sprites/interface/buttons/window/forward", 610,
                300, 44);
            increaseButton.Hide();
            decreaseButton = new Button("Sprites/interface/buttons/window/backward", "Sprites/interface/buttons/window/backward", 575,
                300, 45);
            decreaseButton.Hide();

            hireButton = new Button("Sprites/interface/buttons/window/take", "Sprites/interface/buttons/window/take", 320,
                340, 42);
            hireButton.Hide();

            newsButton = new Button("Sprites/interface/buttons/window/news", "Sprites/interface/buttons/window/news", 320,
                420, 43);
            newsButton.Hide();

            newsText = new StringSprite(320, 480, "", Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                Constants.InterfaceConsts.colorInfo_1);
            newsText.Hide();
        }

        public static void RegisterEvents()
        {
            Engine.GameUpdated += UpdateContent;
        }

        public static void KillEvents()
        {
            Engine.GameUpdated -= UpdateContent;
        }

        static void UpdateContent()
        {
            // The close button only hides the window; the hiring number is reset in Hide.
            if (closeButton.OnClick == true)
            {
                Hide();
            }
        }

        /// <summary>
        /// The tavern window opens at once with no slide animation; the news stays hidden until
        /// asked for.
        /// </summary>
        public static void Show()
        {
            RegisterEvents();

            MainDatabase.InterfaceStatus.windowTavernActive = true;
            TownScene.FreezeSubinterface = true;

            closeButton.Show();
            windowImage.Show();

            hiringText.Show();
            hiringSumText.Show();
            increaseButton.Show();
            decreaseButton.Show();
            hireButton.Show();
            newsButton.Show();
        }

        public static void Hide()
        {
            KillEvents();

            MainDatabase.InterfaceStatus.windowTavernActive = false;
            TownScene.FreezeSubinterface = false;

            closeButton.Hide();
            windowImage.Hide();

            hiringText.Hide();
            hiringSumText.Hide();
            increaseButton.Hide();
            decreaseButton.Hide();
            hireButton.Hide();
            newsButton.Hide();
            newsText.Hide();

            // Closing the window discards a number picked but not hired.
            hiringSum = 0;
            hiringSumText.Text = hiringSum.ToString();
        }

        /// <summary>
        /// Sailors the current colony's tavern is willing to serve.
        /// </summary>
        static int WillingToServe()
        {
            if (MainDatabase.currentColony == Constants.BasicConsts.Colonies.santoDomingo)
            {
                return MainDatabase.Taverns.willingToServeSantoDomingo;
            }
            return MainDatabase.Taverns.willingToServePortRoyal;
        }

        /// <summary>
        /// Raises the number by one while it is below both what the tavern serves and the room
        /// left under maxCrew.
        /// </summary>
        public static void IncreaseHiring()
        {
            if (hiringSum < WillingToServe() &&
                hiringSum < MainDatabase.PlayerShip.maxCrew - MainDatabase.PlayerShip.currentCrew)
            {
                hiringSum++;
                hiringSumText.Text = hiringSum.ToString();
            }
        }

        public static void DecreaseHiring()
        {
            if (hiringSum > 0)
            {
                hiringSum--;
                hiringSumText.Text = hiringSum.ToString();
            }
        }

        /// <summary>
        /// Takes the picked sailors aboard and off the colony's willing figure. Sailors are hired
        /// without a wage.
        /// </summary>
        public static void HireCrew()
        {
            MainDatabase.PlayerShip.currentCrew += hiringSum;

            if (MainDatabase.currentColony == Constants.BasicConsts.Colonies.santoDomingo)
            {
                MainDatabase.Taverns.willingToServeSantoDomingo -= hiringSum;
            }
            else
            {
                MainDatabase.Taverns.willingToServePortRoyal -= hiringSum;
            }

            hiringSum = 0;
            hiringSumText.Text = hiringSum.ToString();
        }

        /// <summary>
        /// Tells one random piece of news, as a ship met at sea does.
        /// </summary>
        public static void HearTheNews()
        {
            if (MainDatabase.News.newsList.Count > 0)
            {
                int i = CollectionOfMethods.RandomNumber(0, MainDatabase.News.newsList.Count);
                newsText.Text = MainDatabase.News.newsList[i].NewsText;
            }
            else
            {
                newsText.Text = "Nothing interesting happened";
            }

            newsText.Show();
        }
    }
}
