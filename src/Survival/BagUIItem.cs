/*
 * A single grid slot that asks its BagUI to select it when clicked; the BagUI then switches its
 * tint between dim black and green. Each slot starts unselected.
 */
using UnityEngine;
using UnityEngine.UI;
using Items;

namespace Survival
{
    public class BagUIItem : MonoBehaviour
    {
        public Image background;
        public Text countLabel;
        public BagUI bagUI;
        public ItemTipe type;


        void Start()
        {
            Unselect();
        }


        public void OnSelect()
        {
            bagUI.SelectItem(this);
        }

        public void Unselect()
        {
            background.color = new Color(0, 0, 0, 0.27f);
        }

        public void Select()
        {
            background.color = new Color(0, 1, 0, 0.27f);
        }
    }
}
