// Stand-in for Unity's services: Analytics (records each custom event and transaction so a run
// can read what was sent).
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public class Event
        {
            public string name;
            public IDictionary<string, object> values;
        }

        public class TransactionRecord
        {
            public string productId, currency, receipt, signature;
            public decimal amount;
        }

        public static readonly List<Event> CustomEvents = new List<Event>();
        public static readonly List<TransactionRecord> Transactions = new List<TransactionRecord>();

        /// <summary>
        /// Unity returns an AnalyticsResult; this stub returns nothing and keeps the caller's
        /// dictionary itself, not a copy.
        /// </summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            CustomEvents.Add(new Event { name = customEventName, values = eventData });
        }

        public static void Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
        {
            Transactions.Add(new TransactionRecord { productId = productId, amount = amount, currency = currency, receipt = receiptPurchaseData, signature = signature });
        }

        internal static void Reset()
        {
            CustomEvents.Clear();
            Transactions.Clear();
        }
    }
}
