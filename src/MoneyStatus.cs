using System.Collections.Generic;

namespace OpenSea
{
    /// <summary>
    /// Static-only readout of the balance on the navbar, one digit sprite a figure, built like
    /// DateStatus.
    /// </summary>
    struct MoneyStatus
    {
        static List<Sprite> digits = new List<Sprite>();
        static bool visible = true;

        /// <summary>
        /// Shifts the digits horizontally; takes effect on the next UpdateBalance call.
        /// </summary>
        static int indentX = 0;
        public static int IndentX
        {
            get
            {
                return indentX;
            }
            set
            {
                indentX = value;
            }
        }

        static MoneyStatus()
        {
            UpdateBalance();
        }

        /// <summary>
        /// Rebuilds the digits for the current balance; a balance below zero starts with a minus.
        /// </summary>
        public static void UpdateBalance()
        {
            foreach (Sprite digit in digits)
            {
                digit.Hide();
            }
            digits.Clear();

            // Each figure starts where the previous one ends.
            int x = 300 + indentX;
            foreach (char figure in MainDatabase.currentBalance.ToString())
            {
                Sprite digit = new Sprite(x, 65, "Sprites/interface/numbers/" +
                    (figure == '-' ? "minus" : figure.ToString()), 0.09f);
                if (!visible)
                {
                    digit.Hide();
                }
                x += digit.SpriteTexture.Width;
                digits.Add(digit);
            }
        }

        public static void Hide()
        {
            foreach (Sprite digit in digits)
            {
                digit.Hide();
            }
            visible = false;
        }

        public static void Show()
        {
            foreach (Sprite digit in digits)
            {
                digit.Show();
            }
            visible = true;
        }
    }
}
