// The start: does the engine's part of loading the game scene, then plays a short scripted session on the
// stand-in of the engine in stubs/.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

// Builds the game scene with a fixed seed and plays a scripted session through Engine.Step, each
// step one 0.02 s frame, printing what the game shows at each stage. Input reaches the diver in
// two ways: its handlers are called directly with hand-made callback contexts, and the mouse
// button is held through Input.SetKey. GameScene wires every object once in its constructor, and
// whatever sits under its inactive Prefabs holder gets no messages, physics or tag lookups while
// it stays there. The session shoots a bubble at the food, swims up into the air, then blows
// bubbles under water until a scene loads or 1000 frames pass.
Random.InitState(3);
var game = new GameScene();
var player = game.player;
// ReadValue<Vector2> on the context gives back (x, y); button actions keep the default zero value
// and only their phase matters.
InputAction.CallbackContext Context(InputActionPhase phase, float x = 0, float y = 0) => new(phase, new Vector2(x, y));

Debug.Log("-- The deck of orders");
// 25 frames are 0.5 s; the first of them sends Awake and then Start to every behaviour, so nothing
// in the scene has run before this call.
Engine.Step(25);
// Orders are the children of orderParent, read in the order they were parented.
for (int i = 0; i < game.orders.orderParent.childCount; i++)
{
    Debug.Log(game.orders.orderParent.GetChild(i).name);
}
Debug.Log($"Target: {game.orders.targetOrder.orderName}; food: {game.food.objectType.orderName}");

Debug.Log("-- Shooting a bubble at the food");
// A press arrives as Started then Performed; the release comes 10 frames (0.2 s) later as
// Canceled.
player.shoot(Context(InputActionPhase.Started));
player.shoot(Context(InputActionPhase.Performed));
Engine.Step(10);
player.shoot(Context(InputActionPhase.Canceled));
// 300 frames give the shot 6 s before the score and lives labels are read.
Engine.Step(300);
Debug.Log($"Score {game.score.ScoreText.text}, lives {game.score.LivesText.text}");

Debug.Log($"-- Swimming up into the air, oxygen {game.oxygen._Text.text}");
// Direction (0, 1) is straight up; J1 shows that this input sets the diver's facing, along which
// swim then pushes.
player.Movement(Context(InputActionPhase.Performed, 0, 1));
for (int i = 0; i < 3; i++)
{
    // Each swim gets its own Step, so every push goes through a physics step before the next one.
    player.swim(Context(InputActionPhase.Performed));
    Engine.Step();
}
Engine.Step(60);
Debug.Log($"Diver at y {player.transform.position.y}, oxygen {game.oxygen._Text.text}");

Engine.Step(150);
Debug.Log($"-- Blowing bubbles under water at y {player.transform.position.y}");
// Held from here on: GetKeyDown sees it only in the first frame, GetKey in every frame.
Input.SetKey(KeyCode.Mouse0, true);
// loadedScene stays below zero until a LoadScene call takes effect at the end of a frame, so the
// loop stops right after that frame, or after 20 s.
for (int frame = 0; Engine.loadedScene < 0 && frame < 1000; frame++)
{
    Engine.Step();
    // Every 50th frame is once per second of game time.
    if (frame % 50 == 0)
    {
        Debug.Log($"Oxygen {game.oxygen._Text.text}");
    }
}
// By J5 and J7, losing the last life loads scene 1 and running out of oxygen loads scene 2; -1
// means no load came within the 1000 frames.
Debug.Log($"Scene {Engine.loadedScene} loaded");

// The game scene, built in code with the values its inspector would hold; prefabs wait under an inactive holder.
public class GameScene
{
    /// <summary>
    /// The three order types are made once and shared by the food and the orders, so matches are by
    /// reference, as the Assert.Same checks in the tests expect.
    /// </summary>
    public readonly OrderScriptableObject[] types;
    public readonly Player_Movment_Script player;
    public readonly OxygenScript oxygen;
    public readonly GameObject bubblePrefab;
    public readonly FoodObject food;
    public readonly OrderManager orders;
    public readonly ScoreScript score;
    public readonly CameraScript cameraScript;

    public GameScene()
    {
        types = new[] { "Clam", "Kelp", "Shrimp" }.Select(n => new OrderScriptableObject { orderName = n, orderSprite = new Sprite { name = n } }).ToArray();
        // Children of this inactive holder are outside the frame loop, physics and FindWithTag,
        // which is why no bubble is found before a shot.
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);

        var diver = Place(new GameObject("Diver"), null, 0, -5, 1);
        diver.AddComponent<Rigidbody2D>().gravityScale = 0;
        diver.AddComponent<Collider2D>();
        player = diver.AddComponent<Player_Movment_Script>();
        player.shotpower = 10000;
        // The spawn sits 1 unit along the diver's local up and turns with it: facing right (-90°),
        // (0, 1) rotates to (1, 0), so it is 1 unit to the diver's right.
        player.bubblespawn = Place(new GameObject("Bubble Spawn"), diver, 0, 1, 1).transform;
        oxygen = diver.AddComponent<OxygenScript>();
        oxygen._Text = new GameObject("Oxygen Label").AddComponent<TextMeshProUGUI>();

        // A scale of 0.4 gives the bubble a collider radius of 0.2.
        player.bubble = bubblePrefab = Place(new GameObject("Bubble") { tag = "bubble" }, prefabs, 0, 0, 0.4f);
        bubblePrefab.AddComponent<Rigidbody2D>().gravityScale = 0;
        bubblePrefab.AddComponent<Collider2D>();
        bubblePrefab.AddComponent<Bubblecollison>();
        var bubbled = Place(new GameObject("Bubbled Food"), prefabs, 0, 0, 1);
        // Instantiate remaps this reference to the copy's own SpriteRenderer.
        bubbled.AddComponent<BubbledObject>().spriteRenderer = bubbled.AddComponent<SpriteRenderer>();

        var foodObject = Place(new GameObject("Food"), null, 0, -2, 1);
        foodObject.AddComponent<SpriteRenderer>();
        foodObject.AddComponent<Collider2D>();
        food = foodObject.AddComponent<FoodObject>();
        food.objectTypesList = types.ToList();
        food.bubbledObject = bubbled;

        var order = new GameObject("Order");
        // Adding a RectTransform replaces the object's Transform under the same parent, here none,
        // so the holder is set afterwards; the slot below follows the same order.
        order.AddComponent<RectTransform>().SetParent(prefabs.transform);
        var orderScript = order.AddComponent<OrderScript>();
        orderScript.orderImage = order.AddComponent<Image>();
        orderScript.slotPrefab = new GameObject("Slot");
        orderScript.slotPrefab.AddComponent<RectTransform>().SetParent(prefabs.transform);
        orderScript.slotPrefab.AddComponent<SlotScript>();

        orders = new GameObject("Order Manager") { tag = "OrderManager" }.AddComponent<OrderManager>();
        orders.orderTypes = types.ToList();
        // At most three orders at once, as J6 checks.
        orders.maxSlots = 3;
        orders.minTimePerOrder = 15;
        orders.maxTimePerOrder = 20;
        orders.orderPrefab = order;
        orders.orderParent = new GameObject("Orders").AddComponent<RectTransform>();
        orders.slotParent = new GameObject("Slots") { tag = "Slots" }.AddComponent<RectTransform>();
        orders.orderIndicator = new GameObject("Order Indicator").AddComponent<OrderIndicator>();
        orders.orderIndicator.gameObject.AddComponent<RectTransform>();
        orders.orderIndicatorStart = new GameObject("Indicator Start").AddComponent<RectTransform>();
        // Per J6, this is the rect the indicator points at once no order is left.
        orders.orderIndicatorStart.localPosition = new Vector3(-3, 0, 0);

        score = new GameObject("Score") { tag = "ScoreScript" }.AddComponent<ScoreScript>();
        score.ScoreText = new GameObject("Score Label").AddComponent<TextMeshProUGUI>();
        score.LivesText = new GameObject("Lives Label").AddComponent<TextMeshProUGUI>();
        score._Lives = 3;

        // Scale 2 gives a radius of 1 around (0, 2); with the diver's 0.5, the two touch while the
        // diver's centre is closer than 1.5, e.g. from y 0.5 to 3.5 at x 0.
        Place(new GameObject("Air") { tag = "Air" }, null, 0, 2, 2).AddComponent<Collider2D>();
        cameraScript = new GameObject("Main Camera").AddComponent<CameraScript>();
        cameraScript.Player = diver.transform;
    }

    /// <summary>
    /// The parent is set first, so x and y count from the parent, and a null parent puts the object
    /// at the root.
    /// </summary>
    static GameObject Place(GameObject g, GameObject parent, float x, float y, float scale)
    {
        g.transform.SetParent(parent?.transform);
        g.transform.localPosition = new Vector3(x, y, 0);
        g.transform.localScale = new Vector3(scale, scale, 1);
        return g;
    }
}
