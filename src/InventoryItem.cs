/*
 * A Button subclass used as an inventory slot: it pairs the button sprite with a title text sprite
 * and, instead of using Button's action switch, shows the item's details in the inventory window
 * when clicked. Each item whose title is not "Empty" takes the next number from
 * MainDatabase.Items.itemsQuantity as its order, and ClickHandler passes that order to
 * WindowInventory.ShowItemInfo. Items start hidden and are shown and hidden together with their
 * title.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using OpenSea.Constants;



namespace OpenSea
{
    //Class for the items in the windows
    class InventoryItem : Button
    {
        //DataMembers
        private StringSprite title;//name of the item in string format
        private string info;        //description of the item
        private short order;

        //Getters and setters
        public StringSprite Title
        {
            get { return title; }
            set { title = value; }
        }

        public string Info
        {
            get { return info; }
            set { info = value; }
        }

        public short Order
        {
            get { return order; }
            set { order = value; }
        }

        //Constructors
        //all in one
        public InventoryItem(string title, string info, string loc, string overlayLoc)
            :
            base(loc, overlayLoc, 0, 0)
        {
            // InitDataMembers must run before Hide, because the overridden Hide also hides title,
            // which does not exist until then.
            InitDataMembers(title, info);
            Hide();
        }

        //initializing
        private void InitDataMembers(string title, string info)
        {
            if (!title.Equals("Empty"))
            {
                // Pre-increment: with itemsQuantity at 3, this item gets order 4 and the counter
                // becomes 4; "Empty" slots skip this and keep order 0, a null info and functionNum
                // 0.
                this.order = ++MainDatabase.Items.itemsQuantity;
                base.functionNum = 9;
                this.info = info;
            }
            this.title = new StringSprite(0,0,
                title, ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                InterfaceConsts.colorInfo_1);
        }

        protected override void ClickHandler()
        {
            // The base handler is not called, so no switch action, onClick or shared click flag is
            // used here; the visible check sits beside the subscription that Hide removes.
            if (visible)
            {
                if (base.buttonImage.OnClick()&&!title.Text.Equals("Empty"))
                {
                    WindowInventory.ShowItemInfo(order);
                }
                else
                {
                    buttonImage.AssetName = idleLoc;
                }
                // Checked after the click branch, so hovering overrides the idle graphic set just
                // above in the same frame.
                if (buttonImage.MouseOver())
                {
                    buttonImage.AssetName = activeLoc;
                }
            }
        }

        public override void Hide()
        {
            base.Hide();
            title.Hide();
        }

        public override void Show()
        {
            base.Show();
            title.Show();
        }
    }
}
