/*
 * Builds and drives the bank window for the current colony. A static constructor creates every
 * widget once, hidden, and Show reveals the background, the close button and whichever deposit and
 * credit panels match the colony's stored balances. Deposit and credit each have two views at the
 * same screen positions: an entry view with step buttons when the stored amount is zero, and a
 * status view otherwise. The public operations move gold between MainDatabase.currentBalance and
 * the colony's bank fields, refresh the money display and switch views, while an update handler
 * polls the close button until Hide unhooks it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

using OpenSea.Constants;

namespace OpenSea
{
    static class WindowBank
    {
        static Sprite windowImage;

        static Button closeButton;

        static StringSprite totalDeposit;
        static StringSprite returnCredit;
        static StringSprite credit;

        static Button withdrawal;
        static Button takeCredit;
        static Button returnCreditButton;

        static Button putOnDeposit;

        /// <summary>
        /// Pending loan amount chosen with the step buttons; IncreaseCredit and DecreaseCredit keep
        /// it at multiples of 100 from 0 to 1000, and it is cleared on Hide and after TakeCredit.
        /// </summary>
        public static uint creditSum;
        /// <summary>
        /// Pending deposit amount, stepped and cleared the same way by the deposit controls, Hide
        /// and DepositSum.
        /// </summary>
        public static uint depositSum;

        static Button increaseCredit;
        static Button decreaseCredit;
        static Button increaseDeposit;
        static Button decreaseDeposit;

        /// <summary>
        /// Each widget is hidden right after it is created, so nothing appears before Show.
        /// </summary>
        static WindowBank()
        {
            /*Background*/
            windowImage = new Sprite(250, 180, "Sprites/interface/windowsBg/bank", 0.08f);
            windowImage.Hide();

            /*Closing*/
            closeButton = new Button("Sprites/interface/buttons/window/x", "Sprites/interface/buttons/window/x",
                630, windowImage.Y + 50, ButtonID.closeButton);
            closeButton.Hide();

            /*Message*/
            totalDeposit = new StringSprite(windowImage.X + 70, windowImage.Y + 160, "", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"), InterfaceConsts.colorInfo_2);
            totalDeposit.Hide();

            /*Put on deposit*/
            putOnDeposit = new Button("Sprites/interface/buttons/window/putDeposit", "Sprites/interface/buttons/window/putDeposit",
                windowImage.X + 70, windowImage.Y + 190, 20);
            putOnDeposit.Hide();

            /*Withdrawal*/
            withdrawal = new Button("Sprites/interface/buttons/window/withdrawal", "Sprites/interface/buttons/window/withdrawal",
                windowImage.X + 70, windowImage.Y + 190, 13);
            // Withdrawal sits at the same spot as the deposit button; ZeroDeposit and
            // NonZeroDeposit show only one of the two.
            withdrawal.Hide();

            /*Credit Amount*/
            credit = new StringSprite(windowImage.X + 70, windowImage.Y + 260, "", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"), InterfaceConsts.colorInfo_2);
            credit.Hide();

            /*Credit and Deposit reset*/
            creditSum = 0;
            depositSum = 0;

            /*Credit and Deposit buttons*/
            increaseCredit = new Button("Sprites/interface/buttons/window/forward",
                                        "Sprites/interface/buttons/window/forward", windowImage.X + 330, windowImage.Y + 275, 14);
            increaseCredit.Hide();

            decreaseCredit = new Button("Sprites/interface/buttons/window/backward", 
                                        "Sprites/interface/buttons/window/backward", windowImage.X + 300, windowImage.Y + 275, 15);
            decreaseCredit.Hide();

            increaseDeposit = new Button("Sprites/interface/buttons/window/forward",
                            "Sprites/interface/buttons/window/forward", windowImage.X + 330, windowImage.Y + 178, 18);
            increaseDeposit.Hide();

            decreaseDeposit = new Button("Sprites/interface/buttons/window/backward",
                                        "Sprites/interface/buttons/window/backward", windowImage.X + 300, windowImage.Y + 178, 19);
            decreaseDeposit.Hide();

            /*Take credit button*/
            takeCredit = new Button("Sprites/interface/buttons/window/take", "Sprites/interface/buttons/window/take",
                            windowImage.X + 70, windowImage.Y + 290, 16);
            takeCredit.Hide();

            /*Credit message*/
            returnCredit = new StringSprite(windowImage.X + 70, windowImage.Y + 260, "", ContentConsts.theContentManager.Load<SpriteFont>("Fonts/DefaultFont"), InterfaceConsts.colorInfo_2);
            // Shares its position with the credit amount, as the return button shares the take
            // button's; ZeroCredit and NonZeroCredit keep only one of each pair shown.
            returnCredit.Hide();

            /*Return credit button*/
            returnCreditButton = new Button("Sprites/interface/buttons/window/returnCredit", "Sprites/interface/buttons/window/returnCredit",
                            windowImage.X + 70, windowImage.Y + 290, 17);
            returnCreditButton.Hide();
        }

        public static void RegisterEvents()
        {
            Engine.GameUpdated += new Engine.DelegateGameUpdated(UpdateContent);
        }

        public static void KillEvents()
        {
            Engine.GameUpdated -= new Engine.DelegateGameUpdated(UpdateContent);
        }

        /// <summary>
        /// Runs on each game update while the window is open; a click on the close button closes
        /// the window.
        /// </summary>
        static private void UpdateContent()
        {
            //Close Button
            if (closeButton.OnClick)
                Hide();
        }

        /// <summary>
        /// Marks the bank window active and freezes the town subinterface before showing widgets.
        /// For a colony other than the two handled, only the background and close button appear.
        /// </summary>
        public static void Show()
        {
            RegisterEvents();

            /*Sublocation status*/
            MainDatabase.InterfaceStatus.windowBankActive = true;
            TownScene.FreezeSubinterface = true;

            /*Show*/
            closeButton.Show();

            windowImage.Show();

                //Deposit
            switch (MainDatabase.currentColony)
            {
                //Santo Domingo
                case BasicConsts.Colonies.santoDomingo:
                    // A zero stored deposit offers the entry view with the pending depositSum;
                    // otherwise the stored amount is shown with the withdrawal button.
                    if (MainDatabase.Banks.depositSantoDomingo == 0)
                        ZeroDeposit();
                    else
                        NonZeroDeposit();
                    totalDeposit.Show();

                    if (MainDatabase.Banks.creditSantoDomingo == 0)
                        ZeroCredit();
                    else
                        NonZeroCredit();
                    break;

                //Port Royal
                case BasicConsts.Colonies.portRoyal:
                    if (MainDatabase.Banks.depositPortRoyal == 0)
                        ZeroDeposit();
                    else
                        NonZeroDeposit();
                    totalDeposit.Show();

                    if (MainDatabase.Banks.creditPortRoyal == 0)
                        ZeroCredit();
                    else
                        NonZeroCredit();
                    break;
            }
        }    

        /// <summary>
        /// Entry view: shows the pending amount and the step buttons, e.g. "Take: 300 gold pieces"
        /// after three increases.
        /// </summary>
        private static void ZeroCredit()
        {
            credit.Show();
            increaseCredit.Show();
            decreaseCredit.Show();
            takeCredit.Show();
            
            returnCreditButton.Hide();
            returnCreditButton.Hide();
            returnCredit.Hide();

            credit.Text = "Take: " + creditSum.ToString() + " gold pieces";
        }

        /// <summary>
        /// Status view: writes the current colony's stored loan into the message and offers only
        /// the return button.
        /// </summary>
        private static void NonZeroCredit()
        {
            credit.Hide();
            increaseCredit.Hide();
            decreaseCredit.Hide();
            takeCredit.Hide(); 
            
            returnCreditButton.Show();

            switch (MainDatabase.currentColony)
            {
                case BasicConsts.Colonies.santoDomingo:
                    returnCredit.Text = "You must return the credit, total: " + MainDatabase.Banks.creditSantoDomingo.ToString() + " gp";
                    break;
                case BasicConsts.Colonies.portRoyal:
                    returnCredit.Text = "You must return the credit, total: " + MainDatabase.Banks.creditPortRoyal.ToString() + " gp";
                    break;
            }
            returnCredit.Show();
        }

        /// <summary>
        /// Entry view for deposits: the line shows the pending amount, e.g. "Deposit: 0 gold
        /// pieces" on opening.
        /// </summary>
        private static void ZeroDeposit()
        {
            totalDeposit.Text = "Deposit: " + depositSum.ToString() + " gold pieces";
            withdrawal.Hide();

            increaseDeposit.Show();
            decreaseDeposit.Show();
            putOnDeposit.Show();
        }

        private static void NonZeroDeposit()
        {
            switch (MainDatabase.currentColony)
            {
                case BasicConsts.Colonies.santoDomingo:
                    totalDeposit.Text = "Your deposit in Santo Domingo: " + MainDatabase.Banks.depositSantoDomingo.ToString() + " gp";
                    break;
                case BasicConsts.Colonies.portRoyal:
                    totalDeposit.Text = "Your deposit in Port Royal: " + MainDatabase.Banks.depositPortRoyal.ToString() + " gp";
                    break;
            }

            withdrawal.Show();

            putOnDeposit.Hide();
            increaseDeposit.Hide();
            decreaseDeposit.Hide();
        }

        /// <summary>
        /// Reverses Show: unhooks the update handler, clears the active flag and the freeze, hides
        /// every widget and drops any unconfirmed sums.
        /// </summary>
        public static void Hide()
        {
            KillEvents();
            /*Sublocation status*/
            MainDatabase.InterfaceStatus.windowBankActive = false;
            TownScene.FreezeSubinterface = false;

            /*Hide*/
            increaseCredit.Hide();
            decreaseCredit.Hide();
            increaseDeposit.Hide();
            decreaseDeposit.Hide();

            putOnDeposit.Hide();
            withdrawal.Hide();

            takeCredit.Hide();
            returnCreditButton.Hide();
            returnCredit.Hide();

            totalDeposit.Hide();
            credit.Hide();

            closeButton.Hide();

            windowImage.Hide();

            /*Credit and Deposit reset*/
            creditSum = 0;
            depositSum = 0;
        }

        /// <summary>
        /// Returns the colony's whole stored deposit to the balance, zeroes it and switches to the
        /// entry view; for a colony outside the two handled, nothing moves but the money display is
        /// still refreshed.
        /// </summary>
        public static void Withdrawal()
        {
            switch (MainDatabase.currentColony)
            {
                case BasicConsts.Colonies.santoDomingo:
                    MainDatabase.currentBalance += MainDatabase.Banks.depositSantoDomingo;
                    MainDatabase.Banks.depositSantoDomingo = 0;
                    ZeroDeposit();
                    break;
                case BasicConsts.Colonies.portRoyal:
                    MainDatabase.currentBalance += MainDatabase.Banks.depositPortRoyal;
                    MainDatabase.Banks.depositPortRoyal = 0;
                    ZeroDeposit();
                    break;
            }
            MoneyStatus.UpdateBalance();
        }

        /*Credit*/
        public static void IncreaseCredit()
        {
            // Stops at 1000: from 900 one more step gives 1000, after which the test fails.
            if (creditSum < 1000)
                creditSum += 100;

            credit.Text = "Take: " + creditSum.ToString() + " gold pieces";

        }

        public static void DecreaseCredit()
        {
            // Checks for zero before subtracting because the field is unsigned.
            if (creditSum != 0)
                creditSum -= 100;

            credit.Text = "Take: " + creditSum.ToString() + " gold pieces";
        }

        /// <summary>
        /// Replaces the colony's stored loan with the pending amount, adds it to the balance, then
        /// clears the pending sum and shows the repayment view. The cast to int fits because the
        /// pending sum stays at most 1000.
        /// </summary>
        public static void TakeCredit()
        {
            switch (MainDatabase.currentColony)
            {
                case BasicConsts.Colonies.santoDomingo:
                    MainDatabase.Banks.creditSantoDomingo = (int)creditSum;
                    MainDatabase.currentBalance += MainDatabase.Banks.creditSantoDomingo;
                    break;
                case BasicConsts.Colonies.portRoyal:
                    MainDatabase.Banks.creditPortRoyal = (int)creditSum;
                    MainDatabase.currentBalance += MainDatabase.Banks.creditPortRoyal;
                    break;
            }
            MoneyStatus.UpdateBalance();
            creditSum = 0;
            NonZeroCredit();
        }

        /// <summary>
        /// Takes the whole stored loan off the balance in one step, zeroes it and returns to the
        /// entry view.
        /// </summary>
        public static void ReturnCredit()
        {
            switch (MainDatabase.currentColony)
            {
                case BasicConsts.Colonies.santoDomingo:
                    MainDatabase.currentBalance -= MainDatabase.Banks.creditSantoDomingo;
                    MainDatabase.Banks.creditSantoDomingo = 0;
                    break;
                case BasicConsts.Colonies.portRoyal:
                    MainDatabase.currentBalance -= MainDatabase.Banks.creditPortRoyal;
                    MainDatabase.Banks.creditPortRoyal = 0;
                    break;
            }
            MoneyStatus.UpdateBalance();
            ZeroCredit();
        }

        /// <summary>
        /// Assigns, not adds, the pending amount to the colony's deposit, which matches the entry
        /// view being offered only while that deposit is zero. Example: depositSum 500 moves 500
        /// from the balance into the deposit, then the status view follows.
        /// </summary>
        public static void DepositSum()
        {
            switch (MainDatabase.currentColony)
            {
                case BasicConsts.Colonies.santoDomingo:
                    MainDatabase.Banks.depositSantoDomingo = (int)depositSum;
                    MainDatabase.currentBalance -= MainDatabase.Banks.depositSantoDomingo;
                    break;
                case BasicConsts.Colonies.portRoyal:
                    MainDatabase.Banks.depositPortRoyal = (int)depositSum;
                    MainDatabase.currentBalance -= MainDatabase.Banks.depositPortRoyal;
                    break;
            }
            MoneyStatus.UpdateBalance();
            depositSum = 0;
            NonZeroDeposit();
        }

        /// <summary>
        /// Same zero check as DecreaseCredit; the result shows in the deposit line instead of the
        /// credit line.
        /// </summary>
        public static void DecreaseDeposit()
        {
            if (depositSum != 0)
                depositSum -= 100;
            totalDeposit.Text = "Deposit: " + depositSum.ToString() + " gold pieces";
        }

        /// <summary>
        /// Same 100-step cap at 1000 as IncreaseCredit, shown in the deposit line.
        /// </summary>
        public static void IncreaseDeposit()
        {
            if (depositSum < 1000)
                depositSum += 100;
            totalDeposit.Text = "Deposit: " + depositSum.ToString() + " gold pieces";
        }
    }
}
