using Microsoft.Xna.Framework.Graphics;
using OpenSea.Constants;

namespace OpenSea
{
    //Class for the entries of the logbook
    class LogbookSubject : Button
    {
        //DataMembers
        private StringSprite title;//title of the entry, shown in the list
        private string text;        //text of the entry, shown when it is opened

        //Getters and setters
        public StringSprite Title
        {
            get { return title; }
            set { title = value; }
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        //Constructors
        //all in one
        public LogbookSubject(string title, string text)
            :
            base("Sprites/interface/buttons/window/logbookEntry", "Sprites/interface/buttons/window/logbookEntry", 0, 0)
        {
            InitDataMembers(title, text);
            // Starts hidden; the base constructor left it visible and subscribed, and this
            // detaches it until the logbook window lists it.
            Hide();
        }

        //initializing
        private void InitDataMembers(string title, string text)
        {
            this.text = text;
            this.title = new StringSprite(0, 0,
                title, ContentConsts.theContentManager.Load<SpriteFont>("Fonts/Font2"),
                InterfaceConsts.colorInfo_1);
        }

        /// <summary>
        /// Replaces the base dispatch: an entry opens itself in the logbook window. blockClick
        /// keeps the press that brought the list back from opening the entry under the pointer.
        /// </summary>
        protected override void ClickHandler()
        {
            if (visible)
            {
                if (base.buttonImage.OnClick() && !blockClick)
                {
                    WindowLogbook.ShowSubject(this);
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
