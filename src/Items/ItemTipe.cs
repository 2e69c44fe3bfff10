/*
 * Names the five item kinds; Scene prints bag counts in this declared order.
 */
namespace Items
{
    public enum ItemTipe
    {
        Meat,
        Dagger,
        Hammer,
        Axe,
        Spear
    }
}
