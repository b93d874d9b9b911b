/*
 * Plain data holders for store products, plus a list type whose ToString nests each product's dump
 * between spaces, giving [IAP.ProductList] when the list is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace IAP
{
    public class Product
    {
        public string id;
        public string title;
        public string description;
        public string price;
        public string currencySymbol;
        public string currencyCode;
        public string formattedPrice;
        /// <summary>
        /// Marked obsolete with the error flag set, so any reference to this field fails to
        /// compile.
        /// </summary>
        [Obsolete("See Jordan", true)]
        public bool? isConsumable;
        public bool hasReceipt;
        public bool isNonConsumable;
        public bool isSubscription;

        public override string ToString()
        {
            // The boolean flags and receipt state are left out of the dump.
            return string.Format("[IAP.Product {0} {1} {2} {3} {4} {5} {6}]", id, title, description, price, currencySymbol, currencyCode, formattedPrice);
        }
    }

    public class ProductList : List<Product>
    {
        public override string ToString()
        {
            var s = "[IAP.ProductList";

            foreach(var i in this)
            {
                s += string.Format(" {0} ", i);
            }

            s += "]";

            return s;
        }
    }
}
