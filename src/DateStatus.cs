/*
 * Shows the in-game date as a row of sprites (two day digits, a month image and four year digits)
 * laid out left to right from x = 115 + IndentX at y = 65, with values read from MainDatabase.
 * UpdateDate does all the work and also runs from the static constructor. It splits the day into
 * digits, which can roll the day into the next month and past December into the next year. It then
 * rebuilds the day, month and year sprites in that order, because each sprite's x depends on the
 * widths of the sprites to its left.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OpenSea
{
    struct DateStatus
    {
        /// <summary>
        /// Digits from the last UpdateDate call; SetDigitsYear and SetDigitsDay read these fields
        /// to name each digit's texture.
        /// </summary>
        static int[] year;
        static int[] day;
        static Sprite yearDigitN0;
        static Sprite yearDigitN1;
        static Sprite yearDigitN2;
        static Sprite yearDigitN3;
        static Sprite dayDigitN0;
        static Sprite dayDigitN1;
        static Sprite monthN;

        /// <summary>
        /// Horizontal offset added to every sprite's x. A new value shows only after the next
        /// UpdateDate, since sprites that already exist keep their positions.
        /// </summary>
        static int indentX=0;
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

        static DateStatus()
        {
            UpdateDate();
        }

        public static void UpdateDate()
        {
            // Runs first because ConvertDayNumToArray may advance the month, and the month
            // sprite's x waits on the day sprites' widths.
            day = ConvertDayNumToArray(MainDatabase.currentDay);
            SetDigitsDay(day[0], day[1]);
            // The old month sprite is hidden before a new one replaces it, so only the latest
            // stays visible.
            if (monthN != null)
                monthN.Hide();
            // Rollover past December resets day and month and begins the next year.
            if (MainDatabase.currentMonth > 12)
            {
                MainDatabase.currentDay = 1;
                MainDatabase.currentMonth = 1;
                MainDatabase.currentYear++;
            }
            // The month sits 5 pixels after the day digits. For example, with IndentX 0 and
            // 10-pixel digits, the days go at 115 and 125 and the month at 140.
            monthN = new Sprite(115 + dayDigitN0.SpriteTexture.Width +
                dayDigitN1.SpriteTexture.Width + 5 + indentX, 65, "Sprites/interface/months/" +
                MainDatabase.currentMonth.ToString(), 0.09f);
            // Year comes last since its x uses monthN's width.
            year = ConvertYearNumToArray(MainDatabase.currentYear);
            SetDigitsYear(year[0], year[1], year[2], year[3]);
        }

        public static void SetDigitsYear(int n0, int n1, int n2, int n3)
        {
            if (yearDigitN0 != null)
            {
                yearDigitN0.Hide();
                yearDigitN1.Hide();
                yearDigitN2.Hide();
                yearDigitN3.Hide();
            }
            // The year starts 11 pixels past the day digits plus the month, a 6-pixel gap after
            // the month. Continuing the example with a 30-pixel month, the first digit lands at
            // 176, and each later digit is offset by the widths of the ones before it.
            yearDigitN0 = new Sprite(indentX + 115 + dayDigitN0.SpriteTexture.Width +
                dayDigitN1.SpriteTexture.Width + monthN.SpriteTexture.Width + 11, 65,
                "Sprites/interface/numbers/" + year[0], 0.09f);
            yearDigitN1 = new Sprite(indentX + 115 + dayDigitN0.SpriteTexture.Width +
                dayDigitN1.SpriteTexture.Width + monthN.SpriteTexture.Width + 11 +
                yearDigitN0.SpriteTexture.Width, 65, "Sprites/interface/numbers/" +
                year[1], 0.09f);
            yearDigitN2 = new Sprite(indentX + 115 + dayDigitN0.SpriteTexture.Width +
                dayDigitN1.SpriteTexture.Width + monthN.SpriteTexture.Width + 11 +
                yearDigitN0.SpriteTexture.Width + yearDigitN1.SpriteTexture.Width, 65,
                "Sprites/interface/numbers/" + year[2], 0.09f);
            yearDigitN3 = new Sprite(indentX + 115 + dayDigitN0.SpriteTexture.Width +
                dayDigitN1.SpriteTexture.Width + monthN.SpriteTexture.Width + 11 +
                yearDigitN0.SpriteTexture.Width + yearDigitN1.SpriteTexture.Width +
                yearDigitN2.SpriteTexture.Width, 65, "Sprites/interface/numbers/" +
                year[3], 0.09f);
        }
        public static void SetDigitsDay(int n0, int n1)
        {
            if (dayDigitN0 != null)
            {
                dayDigitN0.Hide();
                dayDigitN1.Hide();
            }
            dayDigitN0 = new Sprite(indentX + 115, 65, "Sprites/interface/numbers/" +
                day[0], 0.09f);
            dayDigitN1 = new Sprite(indentX + 115 + dayDigitN0.SpriteTexture.Width, 65,
                "Sprites/interface/numbers/" + day[1], 0.09f);
        }
        /// <summary>
        /// Takes c % 10 repeatedly and then reverses, giving digits most significant first.
        /// Unfilled slots keep -1 and end up in front: 1750 gives [1,7,5,0], 812 gives [-1,8,1,2],
        /// and 0 or anything above 9999 gives all -1.
        /// </summary>
        public static int[] ConvertYearNumToArray(int c)
        {
            int j = 0;
            int[] array = new int[4];

            for (int k = 0; k < array.Length; k++)
                array[k] = -1;

            if (c > 9999)
                return array;

            while (c > 0)
            {
                array[j] = c % 10;
                c /= 10;
                j++;
            }

            Array.Reverse(array);
            return array;
        }
        /// <summary>
        /// Splits the day the same way as the year: 25 gives [2,5], 7 gives [-1,7], 0 gives
        /// [-1,-1].
        /// </summary>
        public static int[] ConvertDayNumToArray(int c)
        {
            int j = 0;
            int[] array = new int[2];

            for (int k = 0; k < array.Length; k++)
                array[k] = -1;
            // When c passes the month's length (31, 30, or 28 for February in every year),
            // currentDay becomes 1 and currentMonth moves up. Because c is set to 1, the later
            // checks, which see the new month, cannot fire again. For example, day 32 in January
            // yields month 2 and digits [-1,1].
            if (MainDatabase.currentMonth==1 || MainDatabase.currentMonth==3 ||
                MainDatabase.currentMonth == 5 || MainDatabase.currentMonth == 7 ||
                MainDatabase.currentMonth == 8 || MainDatabase.currentMonth == 10 ||
                MainDatabase.currentMonth == 12)
            {
                if (c > 31)
                {
                    c = 1;
                    MainDatabase.currentDay = 1;
                    MainDatabase.currentMonth++;
                }
            }
            if (MainDatabase.currentMonth == 4 || MainDatabase.currentMonth == 6 ||
                MainDatabase.currentMonth == 9 || MainDatabase.currentMonth == 11)
            {
                if (c > 30)
                {
                    c = 1;
                    MainDatabase.currentDay = 1;
                    MainDatabase.currentMonth++;
                }
            }
            if (MainDatabase.currentMonth == 2)
            {
                if (c > 28)
                {
                    c = 1;
                    MainDatabase.currentDay = 1;
                    MainDatabase.currentMonth++;
                }
            }

            // c is above 99 here only when currentMonth lies outside 1–12, since every month in
            // that range resets a larger day.
            if (c > 99)
                return array;

            while (c > 0)
            {
                array[j] = c % 10;
                c /= 10;
                j++;
            }

            Array.Reverse(array);
            return array;
        }

        /// <summary>
        /// Relies on all seven sprites existing, which each UpdateDate call guarantees.
        /// </summary>
        public static void Hide()
        {
            yearDigitN0.Hide();
            yearDigitN1.Hide();
            yearDigitN2.Hide();
            yearDigitN3.Hide();
            dayDigitN0.Hide();
            dayDigitN1.Hide();
            monthN.Hide();
        }
        public static void Show()
        {
            yearDigitN0.Show();
            yearDigitN1.Show();
            yearDigitN2.Show();
            yearDigitN3.Show();
            dayDigitN0.Show();
            dayDigitN1.Show();
            monthN.Show();
        }
    }
}
