/*
 * Plays the game through Host.Do commands on the scenes Host builds, then checks the objects and
 * components that result. Play starts from a freshly loaded menu with the horizontal axis
 * released; Then carries on the same run. Time advances only through the commands, in 0.02 s
 * frames, so every time and position below is counted in those frames. Tests reach into private
 * state by reflection where no command can, and the shared statics are why tests must not run in
 * parallel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state (scenes, the scripts' static events, GameManager.instance) is shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the scenes that play/ builds: each test plays one thing a player or a caller can do.</summary>
public class GameTests
{
    /// <summary>
    /// The static constructor registers the scene builders once, before any test loads a scene.
    /// </summary>
    static GameTests() => Host.Register();

    /// <summary>Opens the menu with no key held, then types the commands.</summary>
    static void Play(params string[] commands)
    {
        // Input's horizontal axis is static and outlives a test, so it is released before each
        // run.
        Input.Hold(0);
        SceneManager.LoadScene("MainMenu");
        Then(commands);
    }

    static void Then(params string[] commands)
    {
        foreach (var command in commands)
            Host.Do(command);
    }

    static GameObject Hero => GameObject.FindWithTag("Player");

    static T Part<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// This counts every live Enemy or Coins object, including a coin made by Coin that has not yet
    /// been destroyed.
    /// </summary>
    static List<GameObject> Spawned() => Engine.Objects.Where(g => g.CompareTag("Enemy") || g.CompareTag("Coins")).ToList();

    /// <summary>The hero collects a coin laid on it; returns that coin.</summary>
    static GameObject Coin()
    {
        // Spawned coins are named "Coin(Clone)", so "touch Coin" finds this object by name unless
        // an earlier one named Coin is still live.
        var coin = new GameObject("Coin") { tag = "Coins" };
        coin.AddComponent<BoxCollider2D>().isTrigger = true;
        Then("touch Coin");
        return coin;
    }

    static void Coins(int count)
    {
        for (var i = 0; i < count; i++)
            Coin();
    }

    /// <summary>What came from the points at height y: monsters at whole speeds 4 to 9, coins at 5, leftward and flipped on the right.</summary>
    static void AssertSpawnsAt(float y)
    {
        // Only objects exactly at height y that already move are checked. The stub body never
        // moves by velocity, so a spawn stays at its point.
        var moving = Spawned().Where(g => g.transform.position.y == y && g.GetComponent<Rigidbody2D>().velocity.x != 0).ToList();
        Assert.Contains(moving, g => g.CompareTag("Enemy"));
        Assert.Contains(moving, g => g.CompareTag("Coins"));
        foreach (var g in moving)
        {
            var (x, speed) = (g.transform.position.x, g.GetComponent<Rigidbody2D>().velocity.x);
            Assert.Contains(x, new[] { -10f, -6f, 6f, 10f });
            // An object from a right-hand point (x > 0) must move left, and the reverse holds for
            // the left points.
            Assert.Equal(x > 0, speed < 0);
            Assert.Contains(Math.Abs(speed), g.CompareTag("Coins") ? new[] { 5f } : new[] { 4f, 5f, 6f, 7f, 8f, 9f });
            if (g.CompareTag("Enemy"))
                Assert.Equal(x > 0, g.GetComponent<SpriteRenderer>().flipX || g.transform.localScale.x < 0);
        }
    }

    /// <summary>After a spawn already waiting, nothing new comes from the points at height y for 20 s.</summary>
    static void AssertNoNewSpawnsAt(float y)
    {
        // The first 10 s let a spawn already scheduled arrive; the 1000 frames of 0.02 s after it
        // make the 20 s checked.
        Then("wait 10");
        var before = Spawned();
        for (var frame = 0; frame < 1000; frame++)
        {
            Then("wait 0.02");
            Assert.DoesNotContain(Spawned(), g => g.transform.position.y == y && !before.Contains(g));
        }
    }

    [Fact]
    public void MenuButtonStartsGameplayWithThatHero()
    {
        Play("click Button 2");

        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("Hero 2(Clone)"));
    }

    [Fact]
    public void OtherButtonGivesHeroOneAndOneManagerSurvivesTheMenu()
    {
        Play("click Button 3", "click Home");
        Assert.Single(Engine.Objects, g => g.name == "GameManager");
        // GameManager is none of the three buttons, yet the selection must still start the game,
        // with the first hero.
        EventSystem.current.SetSelectedGameObject(GameObject.Find("GameManager"));
        Part<MainMenuController>("MainMenuController").PlayGame();

        Assert.NotNull(GameObject.Find("Hero 1(Clone)"));
        Assert.Single(Engine.Objects, g => g.name == "GameManager");
        Assert.Single(Engine.Objects, g => g.CompareTag("Player"));
    }

    [Fact]
    public void HomeRestartAndMenuLoadTheirScenes()
    {
        Play("click Button 1");
        var hero = Hero;

        Then("click Restart");
        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
        // After the reload the old hero compares equal to null, while a new hero is live.
        Assert.True(hero == null && Hero != null);

        Then("click Home");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        Then("click Button 1", "click Menu");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HeroWalksAtMoveForceFacingItsWay()
    {
        // In 1 s, or 50 frames, the hero moves 10 units. The stub body has no moving by velocity,
        // so the movement must come from the script itself.
        Play("click Button 1", "key right", "wait 1");
        var (animator, sprite) = (Hero.GetComponent<Animator>(), Hero.GetComponent<SpriteRenderer>());
        Assert.Equal(10, Hero.transform.position.x, 3);
        Assert.True(animator.GetBool("Walk"));
        Assert.False(sprite.flipX);

        Then("key left", "wait 0.5");
        // Walking left for 0.5 s, or 25 frames, takes the hero from 10 back to 5.
        Assert.Equal(5, Hero.transform.position.x, 3);
        Assert.True(animator.GetBool("Walk"));
        Assert.True(sprite.flipX);

        Then("key none", "wait 0.5");
        Assert.Equal(5, Hero.transform.position.x, 3);
        Assert.False(animator.GetBool("Walk"));
        Assert.True(sprite.flipX);
    }

    [Fact]
    public void HeroJumpsOnceUntilGroundedAgain()
    {
        Play("click Button 1", "jump");
        var body = Hero.GetComponent<Rigidbody2D>();
        // The stub has no gravity, so velocity.y keeps the jump's 11 until another force is added.
        Assert.Equal(11, body.velocity.y);

        Then("jump");
        Assert.Equal(11, body.velocity.y);

        Then("touch Ground", "wait 0.1");
        Assert.Equal(11, body.velocity.y);

        Then("up");
        // After touching Ground 1 the hero may jump again, and the impulse adds 11 on top of the
        // unchanged 11, giving 22.
        Assert.Equal(22, body.velocity.y);
    }

    [Fact]
    public void CoinsFillTheBarAndTheGoalOpensTheFloor()
    {
        Play("click Button 1");
        var slider = Part<Slider>("CoinBar");
        for (var count = 1; count <= 4; count++)
        {
            // Each collected coin is destroyed at the end of that frame and so compares equal to
            // null.
            Assert.True(Coin() == null);
            Assert.Equal(count, slider.value);
        }
        Assert.Null(GameObject.Find("Arrow(Clone)"));
        Assert.True(Part<BoxCollider2D>("Ground 1").enabled);

        Coin();
        Assert.Equal(5, slider.value);
        Assert.NotNull(GameObject.Find("Arrow(Clone)"));
        Assert.False(Part<BoxCollider2D>("Ground 1").enabled);
        Assert.False(Part<SpriteRenderer>("Ground 1").enabled);

        Coin();
        // A sixth coin leaves the bar at 5 and adds no second arrow.
        Assert.Equal(5, slider.value);
        Assert.Single(Engine.Objects, g => g.name.StartsWith("Arrow"));
    }

    [Fact]
    public void MarkersStartTheNextChaptersUpToTheWin()
    {
        Play("click Button 1");
        var (title, slider, floor2) = (Part<Text>("Title"), Part<Slider>("CoinBar"), Part<BoxCollider2D>("Ground 2"));
        Coins(5);
        Assert.True(floor2.enabled);

        // Standing at the Height marker starts chapter 2; the 3 s wait covers the title and the
        // first spawn at -14.
        Then("at 0 -14", "touch Height", "wait 3");
        Assert.Equal("Chapter 2\nThe Deep Sea", title.text);
        // The bar starts over at 0, and its new maximum is 7, the coin count that opens floor 2.
        Assert.Equal((0f, 7f), (slider.value, slider.maxValue));
        Assert.Null(GameObject.Find("Height"));
        Assert.Contains(Spawned(), g => g.transform.position.y == -14);

        Coins(6);
        Assert.True(floor2.enabled);
        Coins(1);
        Assert.False(floor2.enabled);
        Assert.NotNull(GameObject.Find("Arrow 2(Clone)"));

        Then("at 0 -29", "touch Height2", "wait 4");
        Assert.Equal("Chapter 3\nThe Abyss", title.text);
        Assert.Equal((0f, 9f), (slider.value, slider.maxValue));
        Assert.Contains(Spawned(), g => g.transform.position.y == -29);

        Coins(8);
        Assert.Null(GameObject.Find("Win Text(Clone)"));
        Coins(1);
        // Nine coins in chapter 3 bring the win text, placed under the Canvas, and spawning at -29
        // then stops.
        Assert.Same(GameObject.Find("Canvas").transform, GameObject.Find("Win Text(Clone)").transform.parent);
        AssertNoNewSpawnsAt(-29);
    }

    [Fact]
    public void EnemyContactLosesByCollisionOrTrigger()
    {
        foreach (var trigger in new[] { false, true })
        {
            // Each pass reloads the menu, and the 5 s wait gives time for a monster to spawn.
            Play("click Button 1", "wait 5");
            GameObject.FindWithTag("Enemy").GetComponent<Collider2D>().isTrigger = trigger;
            // The hero is the second object, and the monster's isTrigger chooses which message
            // both receive.
            Then("touch Enemy");

            Assert.Null(Hero);
            Assert.Same(GameObject.Find("Canvas").transform, GameObject.Find("Lose Text(Clone)").transform.parent);
        }
    }

    [Fact]
    public void CameraKeepsHeroXAndFollowsDownBelowItsThreshold()
    {
        Play("click Button 1", "key right", "wait 1");
        var camera = GameObject.Find("Main Camera").transform;
        // The camera's x equals the hero's x after walking.
        Assert.Equal(Hero.transform.position.x, camera.position.x);

        Then("key none", "at 0 -3");
        Assert.Equal(0, camera.position.y);

        Then("at 0 -10");
        // At these heights the camera sits at fixed offsets from the hero: -10 gives -7.4, but at
        // -3 it stays at 0.
        Assert.Equal(-7.4, camera.position.y, 3);

        Coins(5);
        // Touching Height changes the camera's rule: -18.4 gives -11.4, while -18.6 jumps to -16.
        Then("at 0 -14", "touch Height", "at 0 -18.4");
        Assert.Equal(-11.4, camera.position.y, 3);

        Then("at 0 -18.6");
        Assert.Equal(-16, camera.position.y, 3);
    }

    [Fact]
    public void SpawnersSendFromTheirPointsAndStopOnTheirEvents()
    {
        Play("click Button 1", "wait 30");
        AssertSpawnsAt(1);

        Coins(5);
        Then("wait 10");
        // Ten seconds after the goal, none of the first chapter's monsters or coins remain.
        Assert.Empty(Spawned());

        Then("at 0 -14", "touch Height");
        AssertNoNewSpawnsAt(1);
        AssertSpawnsAt(-14);

        Then("at 0 -29", "touch Height2");
        AssertNoNewSpawnsAt(-14);
        AssertSpawnsAt(-29);
    }

    [Fact]
    public void CollectorRemovesMonstersAndCoins()
    {
        Play("click Button 1", "wait 10");
        var (monster, coin) = (GameObject.FindWithTag("Enemy"), GameObject.FindWithTag("Coins"));
        Assert.True(monster != null && coin != null);

        // Each collector meets the first live Enemy and the first live Coins object. Both are gone
        // after the frame the touch runs.
        Then("touch Collector Enemy", "touch Collector Coins");
        Assert.True(monster == null && coin == null);
    }

    [Fact]
    public void DashJumpsEveryFiveSecondsWithItsTrail()
    {
        Play("click Button 1");
        // The prefab array is private to Spawner2; index 5 is the dasher that Host lists last.
        var prefabs = (GameObject[])typeof(Spawner2).GetField("monsterReference", BindingFlags.Instance | BindingFlags.NonPublic)
            .GetValue(Part<Spawner2>("Spawner2"));
        var dasher = GameObject.Instantiate(prefabs[5]);
        dasher.transform.position = new Vector3(-6, -14, 0);
        // The speed is set on the copy only after Instantiate, so the run uses 7 and not a random
        // speed.
        dasher.GetComponent<MonsterMovement>().speed = 7;
        var trail = dasher.GetComponent<TrailRenderer>();

        Then("wait 4.9");
        Assert.Equal(7, dasher.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(-6, dasher.transform.position.x);
        Assert.False(trail.emitting);

        Then("wait 0.2");
        // Within about 5 s the dasher jumps from (-6, -14) to (94, 86), moving 100 on each axis,
        // and its trail turns on.
        Assert.Equal((94f, 86f), (dasher.transform.position.x, dasher.transform.position.y));
        Assert.True(trail.emitting);

        Then("wait 0.2");
        Assert.False(trail.emitting);

        Then("wait 5");
        // Five seconds later it dashes again, by the same (100, 100), to (194, 186).
        Assert.Equal((194f, 186f), (dasher.transform.position.x, dasher.transform.position.y));
    }

    [Fact]
    public void GuideAndTitleFadeInAndOut()
    {
        // Counting the click's frame, the guide is still off at about 0.5 s and appears by about
        // 0.7 s with alpha near 0. It nears 1 by 2.0 s and fades out by 4.4 s; then the title
        // shows from 4.6 s, nears 1 by 7.4 s and is gone by 9.0 s.
        Play("click Button 1", "wait 0.5");
        var (guide, title) = (Part<Text>("Guide"), Part<Text>("Title"));
        Assert.False(guide.enabled);

        Then("wait 0.2");
        Assert.True(guide.enabled);
        Assert.InRange(guide.color.a, 0, 0.2);

        Then("wait 1.3");
        Assert.InRange(guide.color.a, 0.9, 1);

        Then("wait 2.4");
        Assert.False(title.enabled);
        Assert.InRange(guide.color.a, 0, 0.05);

        Then("wait 0.2");
        Assert.True(title.enabled);
        Assert.InRange(title.color.a, 0, 0.2);

        Then("wait 2.8");
        Assert.InRange(title.color.a, 0.95, 1);

        Then("wait 1.6");
        Assert.InRange(title.color.a, 0, 0.05);
    }
}
