using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using ElnoRa;

namespace GameClient
{
	/// <summary>
	/// Keeps store product prices and a parallel list of purchase ids and amounts. Index i in
	/// iapIDs matches index i in iapAmounts.
	/// </summary>
	class PurchasedManager
	{
        public bool bInitialized = false;
        public bool bHook = false;
        public List<StoreKitProduct> lProductList;

		private ArrayList iapIDs = new ArrayList();
		private ArrayList iapAmounts = new ArrayList();

        static PurchasedManager me = null;
        public static PurchasedManager instance
        {
            get
            {
                if (me == null)
                {
                    me = new PurchasedManager();
                }

                return me;
            }
        }
        
        public void Init()
        {
            if (bInitialized)
            {
                return;
            }
        }

		public void installHook()
		{
			if (!bHook)
			{
				bHook = true;
			}
		}

		public void removeHook()
		{
			return;
		}

        /// <summary>
        /// Returns null when not initialized, when there is no product list, or when the id has no
        /// match.
        /// </summary>
        public string FindShowPrice(string iapID)
        {
            if (!bInitialized)
            {
                return null;
            }

            if (lProductList != null)
            {
                foreach (StoreKitProduct product in lProductList)
                {
                    if (iapID == product.productIdentifier)
                    {
                        return product.price;
                    }
                }
            }

            return null;
        }
        
        public bool PurchaseOre(string iapID)
        {
            if (!bInitialized)
            {
                return false;
            }

            return false;
        }
        
        public bool PurchaseOre(int _idx)
        {
            if (!bInitialized)
            {
                return false;
            }
            
            return false;
        }
        
        /// <summary>
        /// Returns a fresh copy on each read, so callers cannot change the internal list.
        /// </summary>
        public string[] GetIapIDs
        {
            get
            {
                string[] ret = new string[iapIDs.Count];
                for (int i = 0; i < iapIDs.Count; i++)
				{
                    ret[i] = (string)iapIDs[i];
				}
                return ret;
            }
        }
        
        public int[] GetIapAmounts
        {
			get
			{
				int[] ret = new int[iapAmounts.Count];
				for (int i = 0; i < iapAmounts.Count; i++)
				{
					// Unboxing only works because Put adds ints.
					ret[i] = (int)iapAmounts[i];
				}
				return ret;
			}
        }
        
        /// <summary>
        /// Both lists are appended together so their positions stay aligned. Duplicate ids are
        /// allowed, and FindPosition returns the first one.
        /// </summary>
        public void Put(string iapID, int iapAmount)
        {
            iapIDs.Add(iapID);
            iapAmounts.Add(iapAmount);
        }
        
        /// <summary>
        /// Returns -1 if the id is absent; passing that to GetPos* throws.
        /// </summary>
        public int FindPosition(string iapID)
        {
            return iapIDs.IndexOf(iapID);
        }
        
        public string GetPosIapID(int position)
        {
            return (string)iapIDs[position];
        }

        public int GetPosIapAmount(int position)
        {
            return (int)iapAmounts[position];
        }
		
	}
}
