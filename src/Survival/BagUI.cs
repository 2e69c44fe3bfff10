/*
 * Shows item counts as a grid of slots, one for each type that has a prefab and a positive count,
 * and lets the player pick a slot and use it. ResetBag rebuilds the slots from a count dictionary.
 * Each slot reports clicks through SelectItem, which keeps one highlighted slot and shows the use
 * button. UseItem then applies the selected type to the player and closes the bag. Start must run
 * before ResetBag, since it fills the prefab map and creates the slot list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Items;

namespace Survival
{
    public class BagUI : MonoBehaviour
    {

        public RectTransform BagItems;
        public GameObject meatItemPref;
        public GameObject daggerItemPref;
        public GameObject hammerItemPref;
        public GameObject axeItemPref;
        public GameObject spearItemPref;
        /// <summary>
        /// Maps each item type to its slot prefab; a type missing here is never shown even if the
        /// bag counts it.
        /// </summary>
        Dictionary<ItemTipe, GameObject> prefabs;
        List<BagUIItem> items;
        BagUIItem selectedItem;
        public GameObject usingButton;

        

        void Start()
        {
            prefabs = new Dictionary<ItemTipe, GameObject>();
            prefabs.Add(ItemTipe.Meat, meatItemPref);
            prefabs.Add(ItemTipe.Dagger, daggerItemPref);
            prefabs.Add(ItemTipe.Hammer, hammerItemPref);
            prefabs.Add(ItemTipe.Axe, axeItemPref);
            prefabs.Add(ItemTipe.Spear, spearItemPref);
            items = new List<BagUIItem>();
            usingButton.SetActive(false);
        }

        void Update()
        {

        }

        public void ResetBag(Dictionary<ItemTipe, int> dictionary)
        {
            // Counts the slots placed so far and fixes each new slot's grid position.
            int c = 0;
            // Old slots are destroyed first so that repeated calls don't stack duplicates. The
            // selection is cleared because the selected slot may just have been destroyed.
            while (items.Count > 0)
            {
                Destroy(items[0].gameObject);
                items.RemoveAt(0);
            }
            selectedItem = null;
            usingButton.SetActive(false);
            // Slots are placed in the prefab map's enumeration order, skipping types whose count
            // is missing or not positive.
            foreach(var p in prefabs)
            {
                if (dictionary.ContainsKey(p.Key) && dictionary[p.Key] > 0)
                {
                    GameObject slot = Instantiate(p.Value);
                    RectTransform rt = slot.GetComponent<RectTransform>();
                    rt.parent = BagItems;
                    rt.localScale = Vector3.one;
                    // Four columns 90 units apart, with rows 100 units apart; e.g. the fifth slot
                    // (c = 4) lands at (40, -180).
                    rt.anchoredPosition = new Vector2(40 + 90 * (c % 4), -80 - 100 * (c / 4));
                    c++;
                    BagUIItem bui = slot.GetComponent<BagUIItem>();
                    bui.type = p.Key;
                    bui.bagUI = this;
                    // A count of one shows no number.
                    if (dictionary[bui.type] > 1)
                    {
                        bui.countLabel.text = dictionary[bui.type].ToString();
                    }
                    else
                    {
                        bui.countLabel.text = string.Empty;
                    }
                    items.Add(bui);
                }
            }
            

        }

        public void SelectItem(BagUIItem item)
        {
            if (selectedItem != null)
            {
                selectedItem.Unselect();
            }
            selectedItem = item;
            selectedItem.Select();
            usingButton.SetActive(true);
        }

        public void UseItem()
        {
            // With no slot selected, or no player, nothing happens and the bag stays open.
            if (selectedItem != null)
            {
                if (PlayerController.Instance != null)
                {
                    // Meat is consumed: it adds 0.6 satiety and a fifth of max health, then lowers
                    // its count by one, which removes the entry at zero. The other types call the
                    // player's matching tool handler and leave the count unchanged here.
                    switch (selectedItem.type)
                    {
                        case ItemTipe.Meat :
                            PlayerController.Instance.Satiety += 0.6f;
                            PlayerController.Instance.Health += PlayerController.Instance.maxHealth * 0.2f;
                            PlayerController.Instance.bag.SetItemCount(selectedItem.type, PlayerController.Instance.bag.GetItemCount(selectedItem.type) - 1);
                            break;
                        case ItemTipe.Dagger:
                            PlayerController.Instance.OnDaggerButton();                            
                            break;
                        case ItemTipe.Hammer:
                            PlayerController.Instance.OnHammerButton();
                            break;
                        case ItemTipe.Axe:
                            PlayerController.Instance.OnAxeButton();
                            break;
                        case ItemTipe.Spear:
                            PlayerController.Instance.OnSpearButton();
                            break;
                    }
                    Game.Instance.OnCloseBagButton();                    
                }
            }
        }
    }
}
