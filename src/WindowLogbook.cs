using Microsoft.Xna.Framework.Graphics;

namespace OpenSea
{
    /// <summary>
    /// A logbook window that slides up from the bottom of the screen. It lists the titles of
    /// MainDatabase.Logbook.noteBase from indexStart to indexFinish, opens a clicked entry to show
    /// its text, and slides back down on close.
    /// </summary>
    static class WindowLogbook
    {
        static Sprite windowImage;
        static Button closeButton;

        static Button backwardButton;
        static Button forwardButton;
        static Button backButton;

        static StringSprite subjectTitle;
        static StringSprite subjectText;

        static byte windowMode;

        /// <summary>
        /// First and last index of the listed page, both included. Buttons 11 and 12 move both by
        /// one without checking bounds, so the list skips indices that hold no entry.
        /// </summary>
        public static int indexStart;
        public static int indexFinish;

        /// <summary>
        /// indexStart of the page now listed; UpdateContent lists the page again when a paging
        /// button has moved indexStart away from it.
        /// </summary>
        static int listedStart;

        static WindowLogbook()
        {
            windowMode = OpenSea.Constants.WindowMode.IDLE;

            // Five titles a page.
            indexStart = 0;
            indexFinish = 4;
            listedStart = indexStart;

            // Starts at Y 650 like the cargo window; Hide parks it at gameHeight afterwards.
            windowImage = new Sprite(250, 650, "Sprites/interface/windowsBg/logbook", 0.07f);
            windowImage.Hide();

            // The buttons are placed by DrawContent from windowImage.Y before they are seen.
            closeButton = new Button("Sprites/interface/buttons/window/x",
                "Sprites/interface/buttons/window/x",
                                630, 999, Constants.ButtonID.closeButton);
            closeButton.Hide();

            backwardButton = new Button("Sprites/interface/buttons/window/backward",
                "Sprites/interface/buttons/window/backward", 300, 999, 11);
            backwardButton.Hide();
            forwardButton = new Button("Sprites/interface/buttons/window/forward",
                "Sprites/interface/buttons/window/forward", 620, 999, 12);
            forwardButton.Hide();

            backButton = new Button("Sprites/interface/buttons/window/backToLogbook",
                "Sprites/interface/buttons/window/backToLogbook", 300, 999, 7);
            backButton.Hide();

            subjectTitle = new StringSprite(0, windowImage.Y, "",
                                    Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                                    Constants.InterfaceConsts.colorInfo_1);
            subjectTitle.Hide();
            subjectText = new StringSprite(0, windowImage.Y, "",
                                    Constants.ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                                    Constants.InterfaceConsts.colorInfo_1);
            subjectText.Hide();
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
                    // The paging buttons moved the indices during this update: list the new page.
                    if (indexStart != listedStart)
                    {
                        ShowSubjectsList();
                    }
                    DrawContent();
                }
            }
        }

        /// <summary>
        /// Listed titles take one row each, 45 pixels apart, from the top of the window; the rows
        /// and buttons move with windowImage.Y.
        /// </summary>
        static void DrawContent()
        {
            closeButton.ButtonImage.Y = windowImage.Y + 50;

            backwardButton.ButtonImage.Y = windowImage.Y + 330;
            forwardButton.ButtonImage.Y = windowImage.Y + 330;
            backButton.ButtonImage.Y = windowImage.Y + 330;

            for (int i = indexStart; i <= indexFinish; i++)
            {
                if (i >= 0 && i < MainDatabase.Logbook.noteBase.Count)
                {
                    LogbookSubject subject = MainDatabase.Logbook.noteBase[i];

                    subject.ButtonImage.X = windowImage.X + 50;
                    subject.ButtonImage.Y = windowImage.Y + 90 + (i - indexStart) * 45;

                    subject.Title.X = subject.ButtonImage.X + 15;
                    subject.Title.Y = subject.ButtonImage.Y + 8;
                }
            }

            subjectTitle.X = windowImage.X + 50;
            subjectTitle.Y = windowImage.Y + 90;

            subjectText.X = windowImage.X + 50;
            subjectText.Y = windowImage.Y + 130;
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

            MainDatabase.InterfaceStatus.windowLogbookActive = true;
            // Freezes the town subinterface while this window is open; Hide clears the flag.
            TownScene.FreezeSubinterface = true;

            closeButton.Show();
            windowImage.Show();

            // Reads noteBase now, so entries added while the window was closed are listed.
            ShowSubjectsList();
        }

        public static void Hide()
        {
            KillEvents();

            MainDatabase.InterfaceStatus.windowLogbookActive = false;
            TownScene.FreezeSubinterface = false;

            closeButton.Hide();
            windowImage.Hide();

            backwardButton.Hide();
            forwardButton.Hide();
            backButton.Hide();

            subjectTitle.Hide();
            subjectText.Hide();

            foreach (LogbookSubject subject in MainDatabase.Logbook.noteBase)
            {
                subject.Hide();
            }

            // Puts the window just below the screen, so the next OpenAnimated slides in from the
            // bottom edge.
            windowImage.Y = Constants.ContentConsts.gameHeight;
            windowMode = OpenSea.Constants.WindowMode.IDLE;
        }

        /// <summary>
        /// Lists the entries from indexStart to indexFinish that exist and hides the rest. The
        /// backward button shows only when an entry comes before the page and the forward button
        /// only when one comes after it, so paging never leaves the entries behind.
        /// </summary>
        public static void ShowSubjectsList()
        {
            backButton.Hide();
            subjectTitle.Hide();
            subjectText.Hide();

            for (int i = 0; i < MainDatabase.Logbook.noteBase.Count; i++)
            {
                if (i >= indexStart && i <= indexFinish)
                {
                    MainDatabase.Logbook.noteBase[i].Show();
                }
                else
                {
                    MainDatabase.Logbook.noteBase[i].Hide();
                }
            }

            if (indexStart > 0)
                backwardButton.Show();
            else
                backwardButton.Hide();

            if (indexFinish < MainDatabase.Logbook.noteBase.Count - 1)
                forwardButton.Show();
            else
                forwardButton.Hide();

            listedStart = indexStart;

            DrawContent();
        }

        /// <summary>
        /// Called by a listed entry when it is clicked: the list gives way to the entry's title
        /// and text, with the back button to return to the list.
        /// </summary>
        public static void ShowSubject(LogbookSubject subject)
        {
            foreach (LogbookSubject listed in MainDatabase.Logbook.noteBase)
            {
                listed.Hide();
            }

            backwardButton.Hide();
            forwardButton.Hide();

            subjectTitle.Text = subject.Title.Text;
            subjectText.Text = subject.Text;

            subjectTitle.Show();
            subjectText.Show();
            backButton.Show();

            DrawContent();
        }
    }
}
