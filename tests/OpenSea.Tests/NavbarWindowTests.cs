/*
 * Checks the navbar windows against what the running game draws. Each test sets MainDatabase
 * figures, opens a window in Santo Domingo, steps frames while it slides, and reads the screen two
 * ways: the StringSprites subscribed to the engine's private draw2D delegate, and the logbook or
 * inventory buttons whose images are visible. State is static and shared across the Game
 * collection, so each test closes its window and puts back any paging it changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace OpenSea.Tests
{
    /// <summary>
    /// The navbar windows: each is opened the way its navbar button opens it, stepped
    /// until it has slid up, and read through the texts the engine draws.
    /// </summary>
    [Collection("Game")]
    public class NavbarWindowTests
    {
        /// <summary>
        /// The StringSprites subscribed to Engine.Draw2D, that is the texts on screen.
        /// </summary>
        static List<StringSprite> Shown()
        {
            // Each subscriber is one entry in the invocation list, and Target is the subscribing
            // object. OfType keeps only StringSprites, which drops static handlers whose Target is
            // null and any other drawn type.
            Delegate draw2D = (Delegate)GameRunner.Field(typeof(Engine), "draw2D");
            return draw2D.GetInvocationList().Select(d => d.Target).OfType<StringSprite>().ToList();
        }

        static List<string> ShownTexts()
        {
            return Shown().Select(s => s.Text).ToList();
        }

        /// <summary>
        /// Indices of the logbook entries listed in the window.
        /// </summary>
        static List<int> Listed()
        {
            List<LogbookSubject> notes = MainDatabase.Logbook.noteBase;
            // An index counts as listed when its entry's button image is visible. With the page
            // set to 0 and 4 this gives 0, 1, 2, 3, 4, and while an entry is open it gives none.
            return Enumerable.Range(0, notes.Count).Where(i => notes[i].ButtonImage.Visible).ToList();
        }

        /// <summary>
        /// What a navbar button does: closes every window, then slides the chosen one up.
        /// </summary>
        static void OpenInTown(Action openAnimated)
        {
            // Entering the town starts the engine on the first call and plays the fade to its end.
            // HideAllWindows then clears whatever an earlier test left open, and 80 frames are
            // what the tests allow for the slide.
            GameRunner.EnterSantoDomingo();
            GameInterface.HideAllWindows();
            openAnimated();
            GameRunner.Frames(80);
        }

        [Fact]
        public void RelationsShowTheFourNations()
        {
            MainDatabase.Relations.France = "War";
            MainDatabase.Relations.England = "Peace";
            MainDatabase.Relations.Spain = "Peace";
            MainDatabase.Relations.Holland = "War";

            OpenInTown(WindowRelations.OpenAnimated);

            Assert.True(MainDatabase.InterfaceStatus.windowRelationsActive);
            Assert.True(TownScene.FreezeSubinterface);
            List<StringSprite> shown = Shown();
            // Each relation is the text on the nation's row.
            foreach (var (nation, relation) in new[] { ("France", "War"), ("England", "Peace"),
                ("Spain", "Peace"), ("Holland", "War") })
            {
                StringSprite name = shown.Single(s => s.Text == nation);
                // Single also fails if the name appears twice. The relation must be another sprite
                // with the same Y, that is on the nation's row.
                Assert.Contains(shown, s => s != name && s.Y == name.Y && s.Text == relation);
            }

            WindowRelations.Hide();
        }

        [Fact]
        public void LogbookListsPagesAndOpensAnEntry()
        {
            GameRunner.Start();
            List<LogbookSubject> notes = MainDatabase.Logbook.noteBase;
            // The first six entries are titled 0 to 5, so in the checks below an entry's title
            // matches its index.
            Assert.Equal(new[] { "0", "1", "2", "3", "4", "5" }, notes.Take(6).Select(n => n.Title.Text));
            WindowLogbook.indexStart = 0;
            WindowLogbook.indexFinish = 4;

            OpenInTown(WindowLogbook.OpenAnimated);
            Assert.True(MainDatabase.InterfaceStatus.windowLogbookActive);
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Listed());
            // The window draws other texts too, so the titles need only be among them.
            Assert.Superset(new HashSet<string> { "0", "1", "2", "3", "4" }, ShownTexts().ToHashSet());

            // Forward (12), as the button does it.
            WindowLogbook.indexFinish++;
            WindowLogbook.indexStart++;
            GameRunner.Frames(1);
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Listed());
            Assert.Superset(new HashSet<string> { "1", "2", "3", "4", "5" }, ShownTexts().ToHashSet());

            // A listed entry's click, then back (7).
            WindowLogbook.ShowSubject(notes[3]);
            GameRunner.Frames(1);
            Assert.Contains(notes[3].Text, ShownTexts());
            Assert.Empty(Listed());
            WindowLogbook.ShowSubjectsList();
            GameRunner.Frames(1);
            Assert.DoesNotContain(notes[3].Text, ShownTexts());
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Listed());

            WindowLogbook.Hide();
        }

        [Fact]
        public void LogbookPageShowsOnlyEntriesThatExist()
        {
            GameRunner.Start();
            List<LogbookSubject> notes = MainDatabase.Logbook.noteBase;
            // An entry added while the game runs, paged to the end and past it.
            notes.Add(new LogbookSubject("Latest entry", "Added while playing"));
            // With N entries after the add, the page runs from N-2 to N+2. Only N-2 and N-1 exist,
            // and only they may be listed.
            WindowLogbook.indexStart = notes.Count - 2;
            WindowLogbook.indexFinish = notes.Count + 2;

            OpenInTown(WindowLogbook.OpenAnimated);

            Assert.Contains("Latest entry", ShownTexts());
            Assert.Equal(new[] { notes.Count - 2, notes.Count - 1 }, Listed());

            WindowLogbook.Hide();
            // Puts back the first page, because the bounds are static and the other logbook test
            // assumes 0 to 4.
            WindowLogbook.indexStart = 0;
            WindowLogbook.indexFinish = 4;
        }

        [Fact]
        public void InventoryShowsAnItemAndGoesBack()
        {
            OpenInTown(WindowInventory.OpenAnimated);
            Assert.True(MainDatabase.InterfaceStatus.windowInventoryActive);
            List<InventoryItem> slots = MainDatabase.Items.inventoryBase;
            Assert.Equal(8, slots.Count(i => i.ButtonImage.Visible));
            Assert.Superset(new HashSet<string> { "Parrot", "Map", "Book", "Mixture", "Empty" }, ShownTexts().ToHashSet());

            // A real item's click.
            InventoryItem parrot = slots.Single(i => i.Title.Text == "Parrot");
            WindowInventory.ShowItemInfo(parrot.Order);
            GameRunner.Frames(1);
            Assert.Contains("A parrot", ShownTexts());
            Assert.DoesNotContain(slots, i => i.ButtonImage.Visible);

            // Back (10).
            WindowInventory.ShowInventoryList();
            GameRunner.Frames(1);
            Assert.DoesNotContain("A parrot", ShownTexts());
            Assert.Equal(8, slots.Count(i => i.ButtonImage.Visible));

            WindowInventory.Hide();
        }

        [Fact]
        public void CargoAndShipSlideUpWithCurrentFigures()
        {
            MainDatabase.CargoGoods.rumQuantity = 77;
            GameRunner.EnterSantoDomingo();
            GameInterface.HideAllWindows();
            WindowCargo.OpenAnimated();
            GameRunner.Frames(1);
            // Y is read one frame after opening, near the start of the slide. After 80 frames the
            // text must stand more than 400 pixels higher, since screen Y grows downward.
            int startY = Shown().Single(s => s.Text == "77 kg").Y;
            GameRunner.Frames(80);
            Assert.True(Shown().Single(s => s.Text == "77 kg").Y < startY - 400);

            MainDatabase.PlayerShip.currentCrew = 33;
            // HideAllWindows closes the cargo window first, as a navbar button does, and the check
            // below makes sure it is gone.
            GameInterface.HideAllWindows();
            WindowShip.OpenAnimated();
            GameRunner.Frames(80);
            Assert.False(MainDatabase.InterfaceStatus.windowCargoActive);
            Assert.Contains("33 / " + MainDatabase.PlayerShip.maxCrew, ShownTexts());

            WindowShip.Hide();
        }

        [Fact]
        public void WindowSlidesAwayOnClose()
        {
            OpenInTown(WindowRelations.OpenAnimated);
            StringSprite france = Shown().Single(s => s.Text == "France");
            int openY = france.Y;

            // What the close button (5) leaves for the window to read.
            Button closeButton = (Button)GameRunner.Field(typeof(WindowRelations), "closeButton");
            // The window reads this flag on its update, so setting it has the same effect as the
            // button's click.
            closeButton.OnClick = true;
            GameRunner.Frames(2);
            // Two frames in, the text has moved down but the town is still frozen, so the slide is
            // under way.
            Assert.True(france.Y > openY);
            Assert.True(TownScene.FreezeSubinterface);

            GameRunner.Frames(80);
            // Once the slide ends the text is no longer drawn and both flags are cleared, so this
            // test needs no Hide.
            Assert.DoesNotContain(france, Shown());
            Assert.False(MainDatabase.InterfaceStatus.windowRelationsActive);
            Assert.False(TownScene.FreezeSubinterface);
        }
    }
}
