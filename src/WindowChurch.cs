/*
 * Shows the church window and handles praying and donating, both of which raise playerRespect up
 * to 10. Show subscribes UpdateContent, which only watches the close button, and freezes the
 * town's hover handling; Hide undoes both and zeroes the pending donation. Every respect change
 * rescales both tavern willingness values: each is divided by the old respect and multiplied by
 * the new one, so willingness stays proportional to respect. Praying works once per colony visit:
 * Pray sets stopPraying, and ResumePray, called on each colony arrival, clears it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace OpenSea
{
    static class WindowChurch
    {
        static Sprite windowImage;
        static Button closeButton;

        static Button prayButton;
        static Button prayPassiveButton;

        static StringSprite prayText;

        static Button donateButton;

        static Button increaseButton;
        static Button decreaseButton;

        static StringSprite donationSumText;

        /// <summary>
        /// Pending donation, a multiple of 100 since it changes only in steps of 100 and resets to
        /// 0.
        /// </summary>
        static int donationSum;

        /// <summary>
        /// True after praying; Show then offers the passive pray button instead of the active one.
        /// </summary>
        static bool stopPraying;

        static WindowChurch()
        {
            donationSum = 0;

            windowImage = new Sprite(250, 180, "Sprites/interface/windowsBg/church", 0.08f);
            windowImage.Hide();

            closeButton = new Button("Sprites/interface/buttons/window/x", "Sprites/interface/buttons/window/x", 630,
                windowImage.Y + 50, Constants.ButtonID.closeButton);
            closeButton.Hide();

            prayButton = new Button("Sprites/interface/buttons/window/pray", "Sprites/interface/buttons/window/pray", 357,
                450, 37);
            prayButton.Hide();
            prayPassiveButton = new Button("Sprites/interface/buttons/window/prayPassive", "Sprites/interface/buttons/window/prayPassive", 357,
                450, 38);
            prayPassiveButton.Hide();

            prayText = new StringSprite(400, 400, "Pray", Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"),
                Constants.InterfaceConsts.colorInfo_2);
            prayText.Hide();

            // Built with the initial donationSum of 0; every later change must set Text itself, as
            // the sum methods do.
            donationSumText = new StringSprite(500, 430, donationSum.ToString(), Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"),
                Constants.InterfaceConsts.colorInfo_2);
            donationSumText.Hide();

            increaseButton = new Button("Sprites/interface/buttons/window/forward", "Sprites/interface/buttons/window/forward", 610,
                460, 39);
            increaseButton.Hide();
            decreaseButton = new Button("Sprites/interface/buttons/window/backward", "Sprites/interface/buttons/window/backward", 575,
                460, 40);
            decreaseButton.Hide();

            donateButton = new Button("Sprites/interface/buttons/window/donate", "Sprites/interface/buttons/window/donate", 490,
                450, 41);
            donateButton.Hide();

            stopPraying = false;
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
        /// Only the close button is polled here.
        /// </summary>
        static void UpdateContent()
        {
            if (closeButton.OnClick == true)
            {
                Hide();
            }
        }

        public static void Pray()
        {
            prayButton.Hide();
            prayPassiveButton.Show();
            stopPraying = true;

            // Example: willingness 30 at respect 3 becomes 10, respect rises to 4, and willingness
            // ends at 40. The division needs playerRespect to be nonzero; if the willingness
            // fields are integers, a remainder such as 31 / 3 is lost.
            MainDatabase.Taverns.willingToServePortRoyal /= MainDatabase.playerRespect;
            MainDatabase.Taverns.willingToServeSantoDomingo /= MainDatabase.playerRespect;

            // Caps at 10: at 10 the test 11 < 11 fails and respect stays 10; a value above 10
            // would also be set to 10.
            if (MainDatabase.playerRespect + 1 < 11)
            {
                MainDatabase.playerRespect++;
            }
            else
            {
                MainDatabase.playerRespect = 10;
            }

            MainDatabase.Taverns.willingToServePortRoyal *= MainDatabase.playerRespect;
            MainDatabase.Taverns.willingToServeSantoDomingo *= MainDatabase.playerRespect;
        }

        /// <summary>
        /// Called on each arrival in a colony. If the player prayed, praying is re-enabled and
        /// respect falls by 1 but never below 1. Tavern willingness is rescaled on this drop as in
        /// Pray.
        /// </summary>
        public static void ResumePray()
        {
            if (stopPraying)
            {
                stopPraying = false;

                if (MainDatabase.playerRespect - 1 > 0)
                {
                    MainDatabase.Taverns.willingToServePortRoyal /= MainDatabase.playerRespect;
                    MainDatabase.Taverns.willingToServeSantoDomingo /= MainDatabase.playerRespect;
                    MainDatabase.playerRespect--;
                    MainDatabase.Taverns.willingToServePortRoyal *= MainDatabase.playerRespect;
                    MainDatabase.Taverns.willingToServeSantoDomingo *= MainDatabase.playerRespect;
                }
            }
        }

        /// <summary>
        /// Registers the update handler first, then marks the window active and freezes the town so
        /// its hover labels and clicks stop.
        /// </summary>
        public static void Show()
        {
            RegisterEvents();

            MainDatabase.InterfaceStatus.windowChurchActive = true;
            TownScene.FreezeSubinterface = true;

            closeButton.Show();
            windowImage.Show();

            prayText.Show();
            donationSumText.Show();

            if (stopPraying == false)
            {
                prayButton.Show();
            }
            else
            {
                prayPassiveButton.Show();
            }
            increaseButton.Show();
            decreaseButton.Show();
            donateButton.Show();
        }

        /// <summary>
        /// Resetting the sum here means a reopened window always starts at 0.
        /// </summary>
        public static void Hide()
        {
            KillEvents();

            MainDatabase.InterfaceStatus.windowChurchActive = false;
            TownScene.FreezeSubinterface = false;

            closeButton.Hide();
            windowImage.Hide();

            prayText.Hide();
            donationSumText.Hide();
            prayButton.Hide();
            prayPassiveButton.Hide();
            increaseButton.Hide();
            decreaseButton.Hide();
            donateButton.Hide();

            donationSum = 0;
            donationSumText.Text = donationSum.ToString();
        }

        public static void DonateDonationSum()
        {
            // Strictly less than the balance, so a sum equal to the whole balance is refused;
            // refused or not, the sum is reset to 0 below.
            if (donationSum < MainDatabase.currentBalance)
            {
                MainDatabase.currentBalance -= donationSum;
                MoneyStatus.UpdateBalance();

                MainDatabase.Taverns.willingToServePortRoyal /= MainDatabase.playerRespect;
                MainDatabase.Taverns.willingToServeSantoDomingo /= MainDatabase.playerRespect;

                // Compared before the cast to byte, so a sum of 25600 or more reaches the cap.
                if (MainDatabase.playerRespect + donationSum / 100 < 11)
                {
                    // Example: respect 4 and sum 300 give 4 + 3 = 7; a sum of 900 gives 13, which
                    // goes to the else branch and caps at 10.
                    MainDatabase.playerRespect += (byte)(donationSum / 100);
                }
                else
                {
                    MainDatabase.playerRespect = 10;
                }

                MainDatabase.Taverns.willingToServePortRoyal *= MainDatabase.playerRespect;
                MainDatabase.Taverns.willingToServeSantoDomingo *= MainDatabase.playerRespect;
            }

            donationSum = 0;
            donationSumText.Text = donationSum.ToString();
        }

        public static void IncreaseDonationSum()
        {
            // The test is on the sum before adding, so it can pass the balance by up to 99: with
            // balance 250, 200 becomes 300, which DonateDonationSum then refuses.
            if (donationSum < MainDatabase.currentBalance)
            {
                donationSum += 100;
                donationSumText.Text = donationSum.ToString();
            }
        }

        public static void DecreaseDonationSum()
        {
            // Floors at 0; since the sum moves in steps of 100 it never goes negative.
            if (donationSum > 0)
            {
                donationSum -= 100;
                donationSumText.Text = donationSum.ToString();
            }
        }
    }
}
