/*
 * Builds the game's objects and sends their Awake and Start messages in two rounds, so every Awake
 * has run before any Start. Health, satiety and the panel state are set only afterwards. Run
 * splits a command into words and drives the scripts through SendMessage or direct calls. It
 * answers with one State line, or with unknown command when a word, name or number cannot be used.
 * State reads the clock, lighting, food, player and bag back as text with two-decimal invariant
 * numbers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Items;
using Survival;

// The engine's and the scene's part: builds the scene that the scripts expect, sends Awake then
// Start, and turns typed commands into the steps, clicks and contacts that the engine delivers.
public class Scene
{
    public Game game;
    public level level;
    public PlayerController player;
    public Food food;
    public BagUI bagUI;
    /// <summary>
    /// Holds only objects made by Add; children such as BagItems and the slot templates are left
    /// out, so Send never reaches them.
    /// </summary>
    List<GameObject> objects = new List<GameObject>();

    public Scene()
    {
        game = Add("Game").AddComponent<Game>();
        level = Add("level").AddComponent<level>();
        level.dayLength = 300;
        level.light = level.gameObject.AddComponent<Light>();
        level.lightCurve = Curve(0, 1);
        level.ambientCurve = Curve(0.2f, 1);
        level.skyRedCurve = Curve(0, 1);
        RenderSettings.skybox = new Material();
        player = Add("player").AddComponent<PlayerController>();
        player.bag = player.gameObject.AddComponent<Bag>();
        food = Add("food").AddComponent<Food>();
        food.transform.localPosition = new Vector3(10, 0, 0);
        food.trigger = food.gameObject.AddComponent<Collider>();
        food.modelPrefabs = new[] { new GameObject("model 1"), new GameObject("model 2") };
        food.modelPos = new Vector3(0, 1, 0);
        food.spawnTime = 5;
        food.spawnable = true;
        bagUI = game.bag = Add("bag panel").AddComponent<BagUI>();
        bagUI.BagItems = Child("BagItems").AddComponent<RectTransform>();
        bagUI.usingButton = Child("use button");
        bagUI.meatItemPref = Slot();
        bagUI.daggerItemPref = Slot();
        bagUI.hammerItemPref = Slot();
        bagUI.axeItemPref = Slot();
        bagUI.spearItemPref = Slot();
        Send("Awake");
        Send("Start");
        bagUI.gameObject.SetActive(false);
        // Set after the messages because PlayerController's Awake fills health to maxHealth and
        // satiety to 1, which would overwrite anything set earlier.
        player.Health = 50;
        player.Satiety = 0.2f;
    }

    GameObject Add(string name)
    {
        GameObject o = new GameObject(name);
        objects.Add(o);
        return o;
    }

    /// <summary>
    /// Reaches each listed object's own components in creation order, not their children;
    /// SendMessage skips destroyed objects.
    /// </summary>
    void Send(string message)
    {
        foreach (GameObject o in objects)
        {
            o.SendMessage(message);
        }
    }

    GameObject Child(string name)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = bagUI.transform;
        return o;
    }

    /// <summary>
    /// Low at both ends and high in the middle; e.g. Curve(0.2, 1) gives 0.2 at 0, 1 at 0.5 and,
    /// with the stub's straight lines, 0.6 at 0.25.
    /// </summary>
    static AnimationCurve Curve(float low, float high)
    {
        return new AnimationCurve(new Keyframe(0, low), new Keyframe(0.5f, high), new Keyframe(1, low));
    }

    static GameObject Slot()
    {
        GameObject slot = new GameObject("slot");
        // AddComponent of a Transform swaps out the default one, so the slot gets an
        // anchoredPosition.
        slot.AddComponent<RectTransform>();
        BagUIItem item = slot.AddComponent<BagUIItem>();
        item.background = slot.AddComponent<Image>();
        GameObject label = new GameObject("countLabel");
        label.transform.parent = slot.transform;
        item.countLabel = label.AddComponent<Text>();
        return slot;
    }

    public string Run(string command)
    {
        // An empty or all-space command leaves no words, so w[0] throws and the answer is unknown
        // command.
        string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w[0])
            {
                case "tick":
                    // Each count is one FixedUpdate round over all listed objects; zero or a
                    // negative count runs none but still prints the state.
                    for (int i = int.Parse(w[1]); i > 0; i--)
                    {
                        Send("FixedUpdate");
                    }
                    break;
                case "walk":
                    player.transform.localPosition = new Vector3(Number(w[1]), Number(w[2]), Number(w[3]));
                    break;
                case "touch":
                    // There is no distance check: a touch reaches the food wherever the player
                    // stands, but not while its trigger is off or the food is destroyed.
                    if (food.trigger.enabled && !food.gameObject.destroyed)
                    {
                        player.gameObject.SendMessage("OnTriggerEnter", food.trigger);
                    }
                    break;
                case "give":
                    // Sets the count rather than adding to it, and the item name must match the
                    // enum's case.
                    player.bag.SetItemCount(Enum.Parse<ItemTipe>(w[1]), int.Parse(w[2]));
                    break;
                case "bag":
                    bagUI.gameObject.SetActive(true);
                    player.bag.ShowItems();
                    break;
                case "select":
                    ItemTipe type = Enum.Parse<ItemTipe>(w[1]);
                    // Every slot of that type is selected; a type with no slot does nothing.
                    foreach (BagUIItem slot in Slots())
                    {
                        if (slot.type == type)
                        {
                            slot.OnSelect();
                        }
                    }
                    break;
                case "use":
                    bagUI.UseItem();
                    break;
                case "close":
                    game.OnCloseBagButton();
                    break;
                default:
                    return "unknown command";
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is OverflowException)
        {
            // Exceptions of other types still propagate to the caller.
            return "unknown command";
        }
        return State();
    }

    static float Number(string text)
    {
        // Invariant culture keeps the dot as the decimal separator whatever the machine locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static string F(float value)
    {
        return value.ToString("0.00", CultureInfo.InvariantCulture);
    }

    public List<BagUIItem> Slots()
    {
        List<BagUIItem> slots = new List<BagUIItem>();
        foreach (Transform t in bagUI.BagItems)
        {
            slots.Add(t.GetComponent<BagUIItem>());
        }
        return slots;
    }

    public string State()
    {
        GameObject model = food.model;
        // Reads the destroyed flag, since Destroy here leaves references non-null; gone means the
        // whole food object was destroyed, none that it has no live model.
        string line = $"day {F(level.dayTimer)} light {F(level.light.intensity)} ambient {F(RenderSettings.ambientIntensity)} sky {F(RenderSettings.skybox.GetColor("_Tint").r)} food "
            + (food.gameObject.destroyed ? "gone" : model == null || model.destroyed ? "none" : (model.activeSelf ? "shown " : "hidden ") + F(model.transform.localRotation.eulerAngles.y))
            + $" health {F(player.Health)} satiety {F(player.Satiety)} weapon {player.weapon?.ToString() ?? "none"} bag";
        foreach (ItemTipe type in Enum.GetValues<ItemTipe>())
        {
            line += " " + type + " " + player.bag.GetItemCount(type);
        }
        bool open = bagUI.gameObject.activeSelf;
        line += open ? " panel open" : " panel closed";
        foreach (BagUIItem slot in open ? Slots() : new List<BagUIItem>())
        {
            Vector2 p = slot.GetComponent<RectTransform>().anchoredPosition;
            // A * marks a slot whose background green channel is 1, the selected colour.
            line += $" {slot.type} '{slot.countLabel.text}' {F(p.x)},{F(p.y)}" + (slot.background.color.g == 1 ? "*" : "");
        }
        return line + " use " + (open && bagUI.usingButton.activeSelf ? "shown" : "hidden");
    }
}
