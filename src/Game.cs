/*
 * Awake stores the component in the static Instance, the close-bag handler hides the panel, and
 * state starts as Menu.
 */
using UnityEngine;
using Survival;

public class Game : MonoBehaviour
{
    public static Game Instance;

    public enum GameState
    {
        Menu,
        Game
    }

    public GameState state;
    // The bag panel.
    public BagUI bag;

    void Awake()
    {
        Instance = this;
    }

    public void OnCloseBagButton()
    {
        bag.gameObject.SetActive(false);
    }
}
