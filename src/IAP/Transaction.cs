/*
 * Carries one purchase record and a list of them, and both ToString overrides build bracketed
 * dumps for logging, the list one nesting each record's dump between spaces.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IAP
{
    public class Transaction
    {
        public string productId;
        public string transactionId;
        public string receipt;
        public string purchaseData;
        public string signature;
        public int quantity;

        public override string ToString()
        {
            // purchaseData and signature are left out, and quantity is printed last.
            return string.Format("[IAP.Transaction {0} {1} {2} {3}]", productId, transactionId, receipt, quantity);
        }
    }

    public class TransactionList : List<Transaction>
    {
        public override string ToString()
        {
            var s = "[IAP.TransactionList";

            foreach(var i in this)
            {
                s += string.Format(" {0} ", i);
            }

            s += "]";

            return s;
        }
    }
}
