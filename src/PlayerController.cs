/*
 * Keeps health between 0 and maxHealth and satiety between 0 and 1 through clamping setters, which
 * Awake fills to their maxima. Four button handlers equip a weapon by storing its item kind. A
 * trigger contact adds one meat only when the food's Eat reports success.
 */
using UnityEngine;
using Items;
using Survival;

public class PlayerController : MonoBehaviour
{
    public static PlayerController Instance;
    public float maxHealth = 100;
    public Bag bag;
    // The equipped weapon; none until one is used.
    public ItemTipe? weapon;
    float health;
    float satiety;

    public float Health
    {
        get { return health; }
        // Clamps against maxHealth as it is at assignment time; e.g. 110 becomes 100 with the
        // default.
        set { health = Mathf.Clamp(value, 0, maxHealth); }
    }

    public float Satiety
    {
        get { return satiety; }
        set { satiety = Mathf.Clamp(value, 0, 1); }
    }

    void Awake()
    {
        Instance = this;
        Health = maxHealth;
        Satiety = 1;
    }

    public void OnDaggerButton()
    {
        weapon = ItemTipe.Dagger;
    }

    public void OnHammerButton()
    {
        weapon = ItemTipe.Hammer;
    }

    public void OnAxeButton()
    {
        weapon = ItemTipe.Axe;
    }

    public void OnSpearButton()
    {
        weapon = ItemTipe.Spear;
    }

    // Eating the food that the collider belongs to puts one meat in the bag.
    void OnTriggerEnter(Collider other)
    {
        Food food = other.GetComponent<Food>();
        if (food != null && food.Eat())
        {
            bag.SetItemCount(ItemTipe.Meat, bag.GetItemCount(ItemTipe.Meat) + 1);
        }
    }
}
