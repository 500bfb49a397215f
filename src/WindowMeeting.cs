/*
 * Shows the window for meeting a ship at sea. Show picks a nation at random, sets the flag and the
 * nation text, then goes to a peace or war layout by the stored relation for that nation.
 * PeaceMode offers keep sailing or news. WarMode first loads a random enemy ship type and a random
 * antiWindDirection angle, then offers attack, and keep sailing only against a weaker enemy.
 * ShowNews replaces the greeting with one random news item. Everything is static, so there is one
 * window whose sprites each call reuses; the static constructor creates them all hidden.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using OpenSea.Constants;

namespace OpenSea
{
    class WindowMeeting
    {
        static Sprite windowImage;
        static Sprite flag;

        /// <summary>
        /// part1 holds the greeting in peace or the enemy ship type in war, and country is drawn
        /// right after it on the same line.
        /// </summary>
        static StringSprite part1;
        static StringSprite country;

        static StringSprite newsText;

        /// <summary>
        /// keepSailingButton and continueSailingAfterNewsButton sit at the same place and share one
        /// button ID. askForNewsButton and attackButton also share a place, and PeaceMode and
        /// WarMode each show only one of that pair.
        /// </summary>
        static Button keepSailingButton;
        static Button continueSailingAfterNewsButton;
        static Button askForNewsButton;
        static Button attackButton;


        static WindowMeeting()
        {
            flag = new Sprite(300, 350, "Textures/franceMeeting", 0.07f);
            flag.Hide();

            windowImage = new Sprite(250, 200, "Sprites/interface/windowsBg/meeting", 0.1f);
            windowImage.Hide(); 

            keepSailingButton = new Button("Sprites/interface/buttons/window/keepSailing", "Sprites/interface/buttons/window/keepSailing", 420, 500, ButtonID.meetingKeepSailing);
            keepSailingButton.Hide();

            continueSailingAfterNewsButton = new Button("Sprites/interface/buttons/window/continueSailing", "Sprites/interface/buttons/window/continueSailing", 420, 500, ButtonID.meetingKeepSailing);
            continueSailingAfterNewsButton.Hide();

            askForNewsButton = new Button("Sprites/interface/buttons/window/news", "Sprites/interface/buttons/window/news", 550, 500, ButtonID.meetingNews);
            askForNewsButton.Hide();

            attackButton = new Button("Sprites/interface/buttons/window/attack", "Sprites/interface/buttons/window/attack", 550, 500, ButtonID.meetingAttack);
            attackButton.Hide();
        
            part1 = new StringSprite(420, 350,
                "Captain, I see a", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"), InterfaceConsts.colorInfo_2);
            part1.Hide();

            // country is placed 5 pixels after part1's measured width using the initial text.
            // Show places it again after each meeting sets part1.Text.
            country = new StringSprite(part1.X + (int)part1.Font.MeasureString(part1.Text).X + 5, 350,
                "0", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"),InterfaceConsts.colorInfo_2);
            country.Hide();


            newsText = new StringSprite(300,350, "0",ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"), InterfaceConsts.colorInfo_2);
            newsText.Hide();
        }
        public static void Hide()
        {
            windowImage.Hide();
            flag.Hide();
            country.Hide();
            part1.Hide();

            attackButton.Hide();

            keepSailingButton.Hide();
            askForNewsButton.Hide();
            continueSailingAfterNewsButton.Hide();
            newsText.Hide();
        }

        public static void Show()
        {
// извращения, которые нужны для разнообразия сообщений о встречах
            switch (CollectionOfMethods.RandomNumber(1,6))
            {
                // Only values 1 to 5 have a case; any other value keeps the flag and nation text
                // as they were. With the initial "0" text, the next switch then falls to default
                // and shows nothing.
                case 1:
                    flag.AssetName = "Textures/franceMeeting";
                    country.Text = "French";
                    break;
                case 2:
                    flag.AssetName = "Textures/spainMeeting";
                    country.Text = "Spanish";
                    break;
                case 3:
                    flag.AssetName = "Textures/hollandMeeting";
                    country.Text = "Dutch";
                    break;
               case 4:
                    flag.AssetName = "Textures/englandMeeting";
                    country.Text = "English";
                    break;
                case 5:
                    flag.AssetName = "Textures/piratesMeeting";
                    country.Text = "Pirate";
                    break;
            }

        // мир или бой в зависимости от нации
            switch (country.Text)
            {
                // Any relation value other than exactly "Peace" counts as war, and the nation is
                // handed to WindowBooty only when there is a fight.
                case "French":
                    if (MainDatabase.Relations.France.Equals("Peace"))
                        PeaceMode();
                    else
                    {
                        WarMode();
                        WindowBooty.Nationality = "French";
                    }
                    break;
                case "Spanish":
                    if (MainDatabase.Relations.Spain.Equals("Peace"))
                        PeaceMode();
                    else
                    {
                        WarMode();
                        WindowBooty.Nationality = "Spanish";
                    }
                    break;
                case "Dutch":
                    if (MainDatabase.Relations.Holland.Equals("Peace"))
                        PeaceMode();
                    else
                    {
                        WarMode();
                        WindowBooty.Nationality = "Dutch";
                    }
                    break;
                case "English":
                    if (MainDatabase.Relations.England.Equals("Peace"))
                        PeaceMode();
                    else
                    {
                        WarMode();
                        WindowBooty.Nationality = "English";
                    }
                    break;
                // Pirates have no relation entry and always fight.
                case "Pirate":
                    WarMode();
                    WindowBooty.Nationality = "Pirate";
                    break;
                default:
                    break;
            }
            // Runs after PeaceMode or WarMode has set part1.Text, so the nation text sits 5 pixels
            // past the end of whichever greeting or ship type is now shown.
            country.X = part1.X + (int)part1.Font.MeasureString(part1.Text).X + 5;
        }

        private static void PeaceMode()
        {
            // Restores the greeting, since an earlier WarMode call may have replaced it with a
            // ship type.
            part1.Text = "Captain, I see a";
            part1.Show();
            country.Show();
            windowImage.Show();
            flag.Show();
            attackButton.Hide();

            keepSailingButton.Show();
            askForNewsButton.Show();
        }
        private static void WarMode()
        { 
        //создание нового корабля для боя
            switch (CollectionOfMethods.RandomNumber(0,4))
            {
                // Cases 0 to 3 pick one of four ship types; any other value keeps the enemy ship
                // from before.
                case 0:
                    MainDatabase.EnemyShip.ChangeEnemyShipToBarque();
                    break;
                case 1:
                    MainDatabase.EnemyShip.ChangeEnemyShipToCaravel();
                    break;
                case 2:
                    MainDatabase.EnemyShip.ChangeEnemyShipToFleut();
                    break;
                case 3:
                    MainDatabase.EnemyShip.ChangeEnemyShipToGalleon();
                    break;
                default:
                    break;
            }
            // The ship type replaces the greeting, so the line reads the type followed by the
            // nation.
            part1.Text = MainDatabase.EnemyShip.shipType;
        //получение попутного ветра для врага
            MainDatabase.Nature.antiWindDirection = (float)CollectionOfMethods.RandomRationalNumber() * MathHelper.TwoPi;
        //выбор действия против более слабого корабля
            if (MainDatabase.PlayerShip.cannonsPower > MainDatabase.EnemyShip.cannonsPower)
            {
                // Keep sailing is offered only when the player's cannons are strictly stronger; on
                // equal or weaker power attack is the only button shown.
                keepSailingButton.Show();
            }
            else
            {
                keepSailingButton.Hide();
            }
        //показ спрайтов
                part1.Show();
                country.Show();
                windowImage.Show();
                flag.Show();
                attackButton.Show();
                // Hidden because it shares its place with attackButton.
                askForNewsButton.Hide();
        }

        public static void ShowNews()   //показ новостей для игрока
        {
            // Only the greeting and the two choice buttons are hidden; the window, flag and nation
            // text stay as they were behind the news.
            part1.Hide();
            keepSailingButton.Hide();
            askForNewsButton.Hide();
        //выбор случайной новости для показа
            if (MainDatabase.News.newsList.Count > 0)
            {
                // The empty case is handled above, so RandomNumber is only asked for an index when
                // the list has items.
                int i = CollectionOfMethods.RandomNumber(0, MainDatabase.News.newsList.Count);
                newsText.Text = MainDatabase.News.newsList[i].NewsText;
            }
            else
            {
                newsText.Text = "Nothing interesting happened";
            }

            newsText.Show();
            continueSailingAfterNewsButton.Show();
        }
    }
}
