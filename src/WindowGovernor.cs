/*
 * Builds the city hall window once, with every part hidden, and opens it with Show. Show
 * subscribes UpdateContent to Engine.GameUpdated, freezes the town's sub-interface and picks the
 * offer buttons from the quest flags and the current colony. While the window is open,
 * UpdateContent polls the close button on each update and calls Hide. Hide unsubscribes, unfreezes
 * the town and hides every sprite and button, whatever Show chose. Acquired and HasLetter swap an
 * offer for its passive button while the window stays open.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OpenSea
{
    /// <summary>
    /// City hall window: the governor's mission to sink a French ship and the colony's letter of
    /// marque. Both buttons turn passive once taken.
    /// </summary>
    static class WindowGovernor
    {
        static Sprite windowImage;
        static Button closeButton;

        static StringSprite missionText;
        static Button missionButton;
        static Button missionPassiveButton;

        static StringSprite letterText;
        static Button spanishLetterButton;
        static Button englishLetterButton;
        static Button letterPassiveButton;

        /// <summary>
        /// Every part is built hidden at a fixed screen position. The window does not slide, so the
        /// close button is placed once from windowImage.Y, 50 pixels below its top at Y 230.
        /// </summary>
        static WindowGovernor()
        {
            windowImage = new Sprite(250, 180, "Sprites/interface/windowsBg/governor", 0.08f);
            windowImage.Hide();

            closeButton = new Button("Sprites/interface/buttons/window/x", "Sprites/interface/buttons/window/x", 630,
                windowImage.Y + 50, Constants.ButtonID.closeButton);
            closeButton.Hide();

            missionText = new StringSprite(320, 300, "Sink a French ship", Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                Constants.InterfaceConsts.colorInfo_1);
            missionText.Hide();

            missionButton = new Button("Sprites/interface/buttons/window/mission", "Sprites/interface/buttons/window/mission", 320,
                330, 57);
            missionButton.Hide();
            // The passive button takes the same place as the offer, and Show makes only one of the
            // pair visible.
            missionPassiveButton = new Button("Sprites/interface/buttons/window/missionPassive", "Sprites/interface/buttons/window/missionPassive", 320,
                330, 58);
            missionPassiveButton.Hide();

            letterText = new StringSprite(320, 400, "Letter of marque: 1000 gold", Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                Constants.InterfaceConsts.colorInfo_1);
            letterText.Hide();

            // Both letters share one place and art; the colony decides which code is shown.
            spanishLetterButton = new Button("Sprites/interface/buttons/window/letter", "Sprites/interface/buttons/window/letter", 320,
                430, 59);
            spanishLetterButton.Hide();
            englishLetterButton = new Button("Sprites/interface/buttons/window/letter", "Sprites/interface/buttons/window/letter", 320,
                430, 60);
            englishLetterButton.Hide();
            letterPassiveButton = new Button("Sprites/interface/buttons/window/letterPassive", "Sprites/interface/buttons/window/letterPassive", 320,
                430, 61);
            letterPassiveButton.Hide();
        }

        public static void RegisterEvents()
        {
            Engine.GameUpdated += UpdateContent;
        }

        public static void KillEvents()
        {
            Engine.GameUpdated -= UpdateContent;
        }

        /// <summary>
        /// Runs only while subscribed, which is from Show until Hide.
        /// </summary>
        static void UpdateContent()
        {
            if (closeButton.OnClick == true)
            {
                Hide();
            }
        }

        /// <summary>
        /// Opens at once; the quest flags decide whether the offers or their passive buttons show.
        /// </summary>
        public static void Show()
        {
            RegisterEvents();

            MainDatabase.InterfaceStatus.windowGovernorActive = true;
            // Freezes the town's own interface while this window is open; Hide sets it back to
            // false.
            TownScene.FreezeSubinterface = true;

            closeButton.Show();
            windowImage.Show();

            missionText.Show();
            letterText.Show();

            // A mission already taken shows the passive button (code 58) instead of the offer
            // (code 57).
            if (MainDatabase.Quests.destroyFrenchShip == false)
            {
                missionButton.Show();
            }
            else
            {
                missionPassiveButton.Show();
            }

            if (MainDatabase.currentColony == Constants.BasicConsts.Colonies.santoDomingo)
            {
                if (MainDatabase.Quests.spanishLetterOfMarque == false)
                {
                    spanishLetterButton.Show();
                }
                else
                {
                    letterPassiveButton.Show();
                }
            }
            else
            {
                if (MainDatabase.Quests.englishLetterOfMarque == false)
                {
                    englishLetterButton.Show();
                }
                else
                {
                    letterPassiveButton.Show();
                }
            }
        }

        /// <summary>
        /// Hides both buttons of each pair, so it works without knowing which ones Show displayed.
        /// </summary>
        public static void Hide()
        {
            KillEvents();

            MainDatabase.InterfaceStatus.windowGovernorActive = false;
            TownScene.FreezeSubinterface = false;

            closeButton.Hide();
            windowImage.Hide();

            missionText.Hide();
            missionButton.Hide();
            missionPassiveButton.Hide();

            letterText.Hide();
            spanishLetterButton.Hide();
            englishLetterButton.Hide();
            letterPassiveButton.Hide();
        }

        /// <summary>
        /// Called when the mission is taken: the offer turns passive.
        /// </summary>
        public static void Acquired()
        {
            // Changes only the buttons. The next Show picks again from Quests.destroyFrenchShip.
            missionButton.Hide();
            missionPassiveButton.Show();
        }

        /// <summary>
        /// Called when the colony's letter is bought: the offer turns passive.
        /// </summary>
        public static void HasLetter()
        {
            // Hiding both letter buttons covers either colony. The next Show picks again from the
            // colony's quest flag.
            spanishLetterButton.Hide();
            englishLetterButton.Hide();
            letterPassiveButton.Show();
        }
    }
}
