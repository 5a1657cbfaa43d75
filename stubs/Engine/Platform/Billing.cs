// Stand-in of the app store's billing (not a real store): no money moves, so every order stays unpaid. Only a
// test's own call to SetPaid may make orders pay; nothing in the game or the host can.
using UnityEngine;

namespace Platform
{
    public static class Billing
    {
        static bool __paid;

        /// <summary>For tests only: whether the following orders are paid.</summary>
        public static void SetPaid(bool paid) { __paid = paid; }

        /// <summary>Charges an order; true when paid.</summary>
        public static bool Pay(string orderId, int money)
        {
            Debug.Log("[billing] order " + orderId + " (" + money + ") " + (__paid ? "paid" : "unpaid"));
            return __paid;
        }
    }
}
