/*
 * Keeps a count per item type, storing only positive counts so a missing key means zero, and
 * passes the counts to the game's bag display on request.
 */
using UnityEngine;
using System.Collections.Generic;
using Items;

namespace Survival
{
    public class Bag : MonoBehaviour
    {

        /// <summary>
        /// Created in Awake, so the count methods must not be called before it runs.
        /// </summary>
        public Dictionary<Items.ItemTipe,int> items;

	    void Awake ()
        {
            items = new Dictionary<Items.ItemTipe, int>();            
        }
	
	    
	    void Update ()
        {
	        
	    }

        public int GetItemCount(Items.ItemTipe type)
        {
            if (items.ContainsKey(type))
            {
                return items[type];
            }
            return 0;
        }

        /// <summary>
        /// A count of zero or less deletes the entry rather than storing it; e.g. setting Meat from
        /// 1 to 0 removes the Meat key.
        /// </summary>
        public void SetItemCount(Items.ItemTipe type,int count)
        {
            if (items.ContainsKey(type) == false)
            {
                if (count > 0)
                {
                    items.Add(type, count);
                }
            }
            else
            {
                if (count > 0)
                {
                    items[type] = count;
                }
                else
                {
                    items.Remove(type);
                }
            }
        }
        
        public void ShowItems()
        {
            Game.Instance.bag.ResetBag(items);
        }
    }
}
