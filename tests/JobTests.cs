/*
 * Checks each game behaviour against the engine loop: the constructor resets Engine's static scene
 * and reseeds Random, each fact builds what it needs, often a fresh GameScene, then advances time
 * with Engine.Step and asserts positions, velocities, labels, tags and loaded scenes. Parallel
 * runs are turned off because every fact shares Engine's static scene, pending calls and Input
 * state. Input goes in either as callback contexts handed to the diver's handlers or as keys and
 * axes set on Input. At 0.02 s a frame, 50 steps make one second, and most expected values come
 * from that rate.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/jobs.md, on the example's game scene where a job needs it, run by Engine.Step.
public class JobTests
{
    public JobTests()
    {
        // Without the reset, objects left by an earlier fact would keep getting messages and
        // physics, since every GameObject joins the one static scene.
        Engine.Reset();
        Random.InitState(1);
    }

    static InputAction.CallbackContext Context(InputActionPhase phase, float x = 0, float y = 0) => new(phase, new Vector2(x, y));
    /// <summary>
    /// Only objects active in hierarchy count, so prefabs under GameScene's inactive holder are
    /// never found.
    /// </summary>
    static T[] Active<T>() => Engine.scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();

    /// <summary>
    /// Scale 1 gives a collider radius of 0.5, so two of these touch while their x values differ by
    /// less than 1.
    /// </summary>
    static GameObject Make(string name, float x, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, 0, 0);
        g.AddComponent<Collider2D>();
        return g;
    }

    [Fact]
    public void J1_SwimTurnsTheDiverAndPushesOnlyUnderWater()
    {
        var player = new GameScene().player;
        var body = player.GetComponent<Rigidbody2D>();
        player.Movement(Context(InputActionPhase.Performed, -1, 1));
        Engine.Step();
        player.swim(Context(InputActionPhase.Performed));
        Engine.Step();
        // Up-left input faces the diver up-left.
        Assert.Equal(45, player.transform.rotation.eulerAngles.z, 3);
        // 6000 * 0.02 along up, for one step of 0.02 s, gravity off.
        Assert.Equal(-1.697, body.velocity.x, 3);
        // The push adds 2.4 to the speed in that step (6000 × 0.02 × 0.02); at 45° each axis gets
        // 2.4 × 0.707 ≈ 1.697, with x negative for up-left.
        Assert.Equal(1.697, body.velocity.y, 3);

        // y 1 is inside the Air collider (centre y 2, reach 1 + 0.5), so here the diver is out of
        // the water; zeroing the velocity isolates this part.
        player.transform.position = new Vector3(0, 1, 0);
        body.velocity = new Vector2(0, 0);
        Engine.Step();
        player.swim(Context(InputActionPhase.Performed));
        Engine.Step();
        // The velocity ends slightly downward, with no upward push from swim.
        Assert.Equal(-0.098, body.velocity.y, 3);
    }

    [Fact]
    public void J2_ShootGrowsABubbleAtTheSpawnThenLaunchesIt()
    {
        var player = new GameScene().player;
        // A release with nothing charged must spawn nothing.
        player.shoot(Context(InputActionPhase.Canceled));
        player.Movement(Context(InputActionPhase.Performed, 1, 0));
        Engine.Step();
        // The prefab sits under the inactive holder, so any hit here could only be a bubble the
        // release made.
        Assert.Null(GameObject.FindWithTag("bubble"));

        player.shoot(Context(InputActionPhase.Started));
        player.shoot(Context(InputActionPhase.Performed));
        // The diver moves after the press, so the asserts below show that the bubble kept to the
        // spawn point instead of staying where it was made.
        player.transform.position = new Vector3(3, -5, 0);
        Engine.Step(10);
        var bubble = GameObject.FindWithTag("bubble").transform;
        // Facing right is -90°, a quarter turn clockwise from up, which matches the Movement input
        // (1, 0).
        Assert.Equal(-90, bubble.rotation.eulerAngles.z, 3);
        Assert.Equal(player.bubblespawn.position.x, bubble.position.x, 3);
        // Grown from the prefab's 0.4 over the 10 held frames.
        Assert.Equal(0.6, bubble.localScale.y, 3);
        player.shoot(Context(InputActionPhase.Canceled));
        Engine.Step();
        var body = bubble.GetComponent<Rigidbody2D>();
        // A negative gravity scale makes the launched bubble rise: -9.81 × -0.2 = +1.962 per
        // second squared.
        Assert.Equal(-0.2f, body.gravityScale);
        Assert.Equal(4, body.velocity.x, 3);
    }

    [Fact]
    public void J3_BubbleTrapsFoodThatShowsAgainAfterFiveSeconds()
    {
        var game = new GameScene();
        // After one Step the food has its type, which J4 also relies on.
        Engine.Step();
        var food = game.food;
        var type = food.objectType;
        // The copy lands on the food and is active at the root: radii 0.2 + 0.5 at distance 0, so
        // the two touch in the next physics step.
        Object.Instantiate(game.bubblePrefab, food.transform.position, Quaternion.identity);
        Engine.Step();
        // Exactly one active BubbledObject, copied from the prefab, and it carries the food's
        // type.
        var copy = Assert.Single(Active<BubbledObject>());
        Assert.Same(type, copy.objectType);
        Assert.Equal(-2, copy.transform.position.y, 3);
        Assert.False(food.GetComponent<Collider2D>().enabled);
        Assert.Null(GameObject.FindWithTag("bubble"));
        // The hit came on frame 2, at time 0.04, so 5 s later is time 5.04, frame 252, which the
        // single Step below reaches; after these 249 steps the food is still hidden.
        Engine.Step(249);
        Assert.False(food.GetComponent<SpriteRenderer>().enabled);
        Engine.Step();
        Assert.True(food.GetComponent<SpriteRenderer>().enabled && food.GetComponent<Collider2D>().enabled);
        Assert.Same(type, food.objectType);
    }

    [Fact]
    public void J4_FoodTakesEachTypeOfItsListAndShowsItsSprite()
    {
        // Twenty seeds, each on a fresh engine and scene, so the food's random pick varies.
        var seen = Enumerable.Range(0, 20).Select(seed =>
        {
            Engine.Reset();
            Random.InitState(seed);
            var food = new GameScene().food;
            Engine.Step();
            Assert.Same(food.objectType.orderSprite, food.GetComponent<SpriteRenderer>().sprite);
            return food.objectType.orderName;
        });
        Assert.Equal(3, seen.Distinct().Count());
    }

    [Fact]
    public void J5_SurfacedFoodIsCheckedAgainstTheNewestOrder()
    {
        var game = new GameScene();
        var orders = game.orders;
        // After 25 frames there are three orders, so orderList[1] is the one before the newest.
        Engine.Step(25);
        var before = orders.orderList[1];
        // y 1.9 puts the food inside the Air collider.
        game.food.transform.position = new Vector3(0, 1.9f, 0);
        game.food.objectType = orders.targetOrder;
        game.food.Bubble();
        Engine.Step(10);
        // A match scores 10 and removes one order and its slot, and the target falls back to the
        // previous order.
        Assert.Equal(10, game.score._Score);
        Assert.Equal(2, orders.orderParent.childCount);
        Assert.Equal(2, orders.slotParent.childCount);
        Assert.Same(before, orders.targetOrder);
        Assert.Empty(Active<BubbledObject>());

        // With one life left, a wrong type costs the last life and loads scene 1.
        game.score._Lives = 1;
        game.food.objectType = game.types.First(t => t != before);
        game.food.Bubble();
        Engine.Step(10);
        Assert.Equal(0, game.score._Lives);
        Assert.Equal(1, Engine.loadedScene);
    }

    [Fact]
    public void J6_OrdersFillTheirSlotsOneEachPointFifteenSeconds()
    {
        var orders = new GameScene().orders;
        // 8 frames (0.16 s) give one order, and 20 more reach the cap of three.
        Engine.Step(8);
        Assert.Equal(1, orders.orderParent.childCount);
        Engine.Step(20);
        Assert.Equal(3, orders.orderParent.childCount);
        for (int i = 0; i < 3; i++)
        {
            var order = orders.orderParent.GetChild(i).GetComponent<OrderScript>();
            // Each order is named after its type plus " Order", and each slot after its order plus
            // " Slot", in the same child order.
            Assert.Equal(orders.orderList[i].orderName + " Order", order.name);
            Assert.Same(orders.orderList[i].orderSprite, order.orderImage.sprite);
            Assert.Equal(order.name + " Slot", orders.slotParent.GetChild(i).name);
        }
        Assert.Same(orders.orderList[2], orders.targetOrder);
        // Moving the third slot to x 4 should draw its order and the indicator there within 50
        // frames (1 s), checked to one decimal.
        orders.slotParent.GetChild(2).localPosition = new Vector3(4, 0, 0);
        Engine.Step(50);
        Assert.Equal(4, orders.orderParent.GetChild(2).localPosition.x, 1);
        Assert.Equal(4, orders.orderIndicator.transform.localPosition.x, 1);
    }

    [Fact]
    public void J6_TimedOrdersStopAtMaxSlotsAndRemovalFallsBack()
    {
        var orders = new GameScene().orders;
        // Shortest intervals, so orders keep coming until the three slots are full.
        orders.minTimePerOrder = orders.maxTimePerOrder = 1;
        Engine.Step(100);
        orders.RemoveOrderSlot();
        Assert.Same(orders.orderList[1], orders.targetOrder);
        // 60 more frames refill the freed slot but never go past three.
        Engine.Step(60);
        Assert.Equal(3, orders.orderList.Count);
        Assert.Equal(3, orders.slotParent.childCount);

        // Long intervals, so no new order arrives while the three are removed 2 frames apart.
        orders.minTimePerOrder = orders.maxTimePerOrder = 100;
        Engine.Step(50);
        for (int i = 0; i < 3; i++)
        {
            orders.RemoveOrderSlot();
            Engine.Step(2);
        }
        Assert.Null(orders.targetOrder);
        Assert.Same(orders.orderIndicatorStart, orders.orderIndicator.slotRect);
    }

    [Fact]
    public void J7_OxygenDrainsFasterWhileBlowingRefillsInAirAndEndsTheGame()
    {
        var game = new GameScene();
        var oxygen = game.oxygen;
        Engine.Step();
        Assert.Equal("100", oxygen._Text.text);
        Input.SetKey(KeyCode.Mouse0, true);
        Engine.Step(2);
        // Two frames with the button held take 0.84 off.
        Assert.Equal(99.16f, oxygen._OxygenLevel, 3);
        // y 2 is the centre of the Air collider, and two frames there refill to 100.
        game.player.transform.position = new Vector3(0, 2, 0);
        Engine.Step(2);
        Assert.Equal(100, oxygen._OxygenLevel);
        game.player.transform.position = new Vector3(0, -5, 0);
        // 0.7 left under water with the button still held runs out within one frame, which loads
        // scene 2.
        oxygen._OxygenLevel = 0.7f;
        Engine.Step();
        Assert.Equal(2, Engine.loadedScene);
    }

    [Fact]
    public void J8_LabelsShowScoreAndLives()
    {
        var score = new GameScene().score;
        score._Score = 30;
        Engine.Step();
        Assert.Equal("30", score.ScoreText.text);
        Assert.Equal("3", score.LivesText.text);
    }

    [Fact]
    public void J9_CameraFollowsTheDiverWhoWrapsAtTheSides()
    {
        var game = new GameScene();
        var diver = game.player.transform;
        Engine.Step();
        // The camera takes the diver's y at once and keeps z at -10.
        Assert.Equal(-5, game.cameraScript.transform.position.y, 3);
        Assert.Equal(-10, game.cameraScript.transform.position.z);
        // At x 9.2 the diver wraps to -10 and at -10.1 to 9.15, with z staying 0 both ways.
        diver.position = new Vector3(9.2f, -4, 0);
        Engine.Step();
        Assert.Equal(-10, diver.position.x);
        Assert.Equal(0, diver.position.z);
        diver.position = new Vector3(-10.1f, -4, 0);
        Engine.Step();
        Assert.Equal(9.15f, diver.position.x);
        Assert.Equal(0, diver.position.z);
    }

    [Fact]
    public void J10_MenuButtonsStartAndQuit()
    {
        var buttons = new GameObject("Menu").AddComponent<ButtonScript>();
        // Both calls come in one frame: the load takes effect at that frame's end, and the quit
        // flag is set at once.
        buttons.StartGame();
        buttons.QuitGame();
        Engine.Step();
        Assert.Equal(0, Engine.loadedScene);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void J11_PatrolLoopsThroughWaypointsFacingItsHeading()
    {
        var fish = new GameObject("Fish");
        var sprite = fish.AddComponent<SpriteRenderer>();
        // Waypoint A at x 1 comes first and B at x 0; the fish starts at x 0.
        fish.AddComponent<MoveBetweenWaypoints>().waypoints = new[] { Make("A", 1).transform, Make("B", 0).transform };
        Engine.Step(10);
        Assert.Equal(0.4, fish.transform.position.x, 3);
        // Heading right toward A sets flipX.
        Assert.True(sprite.flipX);
        Engine.Step(20);
        // It has reached A and turned back toward B.
        Assert.False(sprite.flipX);
        Engine.Step(20);
        Assert.Equal(0.32, fish.transform.position.x, 3);
        // After B it heads for A again, so the path loops.
        Assert.True(sprite.flipX);
    }

    [Fact]
    public void J12_HorizontalTurnsClockwiseAndVerticalMovesAlongUp()
    {
        var tank = new GameObject("Tank").AddComponent<MoveScript>().transform;
        Input.SetAxis("Horizontal", 1);
        // Horizontal 1 for 50 frames (1 s) turns the tank 10° clockwise.
        Engine.Step(50);
        Assert.Equal(-10, tank.rotation.eulerAngles.z, 3);
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 1);
        // 50 frames of Vertical 1 cover 5 units along up at -10°: x = 5 × sin 10° ≈ 0.868, y = 5 ×
        // cos 10° ≈ 4.924.
        Engine.Step(50);
        Assert.Equal(0.868, tank.position.x, 3);
        Assert.Equal(4.924, tank.position.y, 3);
    }

    // Held 5 frames it grows 10 a second per axis, and once more on the release frame; it flies from the next frame.
    static void AssertGrowsWhileHeldThenFlies(Transform bubble)
    {
        Input.SetKey(KeyCode.F, true);
        Engine.Step(5);
        // From scale 1: 5 frames × 0.02 s × 10 adds 1.
        Assert.Equal(2, bubble.localScale.y, 3);
        Input.SetKey(KeyCode.F, false);
        Engine.Step();
        // It is still at its start on the release frame.
        Assert.Equal(20, bubble.localPosition.x, 3);
        Engine.Step(10);
        Assert.Equal(2.2, bubble.localScale.x, 3);
        // 10 frames at one unit a second move it 0.2.
        Assert.Equal(20.2, bubble.localPosition.x, 3);
    }

    [Fact]
    public void J13_FBubbleTurnsFoodIntoTheSpawnedObject()
    {
        var bubble = Make("F Bubble", 20).AddComponent<Bubble>();
        bubble.objectToSpawn = Make("Catch", 0);
        bubble.objectToSpawn.SetActive(false);
        bubble.spawnAtObject = new GameObject("Spawn Point");
        bubble.spawnAtObject.transform.position = new Vector3(30, 5, 0);
        AssertGrowsWhileHeldThenFlies(bubble.transform);
        // The bubble is at x 20.2 with scale 2.2 (radius 1.1) and the food at 21 (radius 0.5):
        // they are 0.8 apart, under 1.6, so they touch on the next Step.
        var food = Make("Food", 21, "food");
        Engine.Step();
        // A copy of Catch appears at the spawn point's x 30, and the food and the bubble are
        // removed at that frame's end.
        Assert.Contains(Engine.scene, g => g.name == "Catch" && g.transform.position.x == 30);
        Assert.DoesNotContain(food, Engine.scene);
        Assert.DoesNotContain(bubble.gameObject, Engine.scene);
    }

    [Fact]
    public void J14_FProjectileBubblesWhatItTouches()
    {
        var food = new GameScene().food;
        var shot = Make("Projectile", 20).AddComponent<BubbleProjectile>();
        AssertGrowsWhileHeldThenFlies(shot.transform);
        // Placed on the food, the shot bubbles it on the next Step.
        shot.transform.position = food.transform.position;
        Engine.Step();
        Assert.False(food.GetComponent<Collider2D>().enabled);
        Assert.Single(Active<BubbledObject>());
        Assert.DoesNotContain(shot.gameObject, Engine.scene);
    }

    /// <summary>
    /// Runs once with the spawn references set and once without.
    /// </summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void J15_FoodHidesOnABubbleAndShowsOnlyWithSpawnReferences(bool referencesSet)
    {
        var food = Make("Food", 0);
        var sprite = food.AddComponent<SpriteRenderer>();
        var hiding = food.AddComponent<newBubble>();
        if (referencesSet)
        {
            // Both references point at the food itself.
            hiding.objectToSpawn = hiding.spawnAtObject = food;
        }
        Engine.Step();
        var bubble = Make("Bubble", 0, "bubble");
        Engine.Step();
        // Touching an object tagged "bubble" turns the food's sprite and collider off.
        Assert.False(sprite.enabled || food.GetComponent<Collider2D>().enabled);
        Object.Destroy(bubble);
        // After the bubble is destroyed, 250 frames (5 s) pass, and the food shows again only when
        // the references were set.
        Engine.Step(250);
        Assert.Equal(referencesSet, sprite.enabled && food.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void J16_FoodBubbleRisesWithoutEnd()
    {
        var rising = new GameObject("Rising Food").AddComponent<foodBubbleMove>();
        Engine.Step(150);
        // 150 frames are 3 s, so local y 3 means one unit a second with no stop.
        Assert.Equal(3, rising.transform.localPosition.y, 3);
    }
}
