// Plays the Unity editor's part: builds the MainMenu and Gameplay scenes that the scene files would hold
// (missing art is left blank: components only, no sprites), runs frames of 0.02 s, takes typed commands
// (clicks, keys, contacts, waits) and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each Run steps the engine in frames of this length: "wait 1" gives 50 frames. A click, "at" or
/// touch adds one frame, and jump or up adds two.
/// </summary>
public static class Host
{
    const float FrameLength = 0.02f;
    /// <summary>The open scene's buttons and the handlers it wires to them.</summary>
    static readonly Dictionary<string, Action> buttons = new();

    public static void Register()
    {
        // Both builders must be registered before the first LoadScene, because a scene name with
        // no builder only prints an error and loads nothing.
        SceneManager.Register("MainMenu", MainMenu);
        SceneManager.Register("Gameplay", Gameplay);
    }

    static void MainMenu()
    {
        // A click looks only at this dictionary, so it is emptied before each scene build;
        // otherwise the handlers of the last scene's components would stay clickable.
        buttons.Clear();
        // The order of these four matches the field names in Hero, which Zip pairs by position.
        // All three heroes share the same four prefab objects.
        var parts = new[] { Engine.Prefab("Arrow"), Engine.Prefab("Arrow 2"),
            Label(Engine.Prefab("Win Text"), "You win!").gameObject, Label(Engine.Prefab("Lose Text"), "You lose!").gameObject };
        // The heroes are prefabs, so none of them is live in the menu; the GameManager's player
        // field holds them in the order Hero 1, Hero 2, Hero 3.
        var heroes = new[] { "Hero 1", "Hero 2", "Hero 3" }.Select(name => Hero(name, parts)).ToArray();
        Set(new GameObject("GameManager").AddComponent<GameManager>(), "player", heroes);
        // The EventSystem's OnEnable sets EventSystem.current, which a click needs. During a load
        // it runs only after the whole scene is built.
        new GameObject("EventSystem").AddComponent<EventSystem>();
        var menu = new GameObject("MainMenuController").AddComponent<MainMenuController>();
        // The three buttons share one handler; the only thing that tells them apart is the object
        // Do selects in the EventSystem just before calling it.
        foreach (var name in new[] { "Button 1", "Button 2", "Button 3" })
            Button(name, menu.PlayGame);
    }

    static void Gameplay()
    {
        buttons.Clear();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        // The Canvas is a bare object that has no components and exists only to be found by name.
        new GameObject("Canvas");
        var title = Label(new GameObject("Title"), "Chapter 1");
        // Disabled text shows as hidden in Screen until a script enables it.
        title.enabled = false;
        title.gameObject.AddComponent<LvlText>();
        var guide = Label(new GameObject("Guide"), "Collect the coins, dodge the monsters");
        guide.enabled = false;
        guide.gameObject.AddComponent<Guidetext>();
        var bar = new GameObject("CoinBar");
        bar.AddComponent<CoinBar>().slider = bar.AddComponent<Slider>();
        var homeRestart = new GameObject("HomeRestart").AddComponent<HomeRestart>();
        Button("Home", homeRestart.Home);
        Button("Restart", homeRestart.Restart);
        // In this scene the Menu button calls Restart on a second MainMenuController, not
        // PlayGame.
        Button("Menu", new GameObject("MainMenuController").AddComponent<MainMenuController>().Restart);
        new GameObject("Main Camera").AddComponent<CameraFollow>();
        // The grounds lie at y 0, -15 and -30, and the Height markers at -14 and -29. All three
        // grounds share the tag Ground, so "touch Ground" finds the first of them, Ground 1.
        Solid("Ground 1", "Ground", 0, 0).AddComponent<GroundPoin>();
        Solid("Ground 2", "Ground", 0, -15).AddComponent<Groundlevel2>();
        Solid("Ground 3", "Ground", 0, -30);
        Solid("Height", "Height", 0, -14);
        Solid("Height2", "Height2", 0, -29);
        var coin = Monster("Coin", "Coins");
        // Only the coin is a trigger, so touching a monster takes the collision path in Touch
        // unless a caller sets isTrigger.
        coin.GetComponent<Collider2D>().isTrigger = true;
        var monsters = Enumerable.Range(1, 4).Select(i => Monster($"Monster {i}", "Enemy")).ToArray();
        var dasher = Monster("Dasher", "Enemy");
        // The trail field is private to Dash, so it is set by reflection like any serialized
        // reference.
        Set(dasher.AddComponent<Dash>(), "trail", dasher.AddComponent<TrailRenderer>());
        // Each spawner's points sit at its chapter's height: 1, -14 and -29. Spawner2's sixth
        // prefab, at index 5, is the dasher.
        Spawner<MonsterSpawner>(1, monsters[0], monsters[1], monsters[2], coin);
        Spawner<Spawner2>(-14, coin, monsters[0], monsters[1], monsters[2], monsters[3], dasher);
        Spawner<Spawner3>(-29, monsters[0], monsters[1], coin);
        // The collectors stand at x -12 and 12, just beyond the outer spawn points at -10 and 10.
        foreach (var x in new[] { -12f, 12f })
            Solid("Collector", "Untagged", x, -15).AddComponent<Collector>();
    }

    static GameObject Hero(string name, GameObject[] parts)
    {
        // Each hero is placed at (0, 1) on the prefab itself. Because a prefab's AddComponent
        // wakes nothing, Player's Awake runs only on a copy that Instantiate makes.
        var hero = Place(Body(Engine.Prefab(name), "Player"), 0, 1);
        hero.AddComponent<Animator>();
        var player = hero.AddComponent<Player>();
        foreach (var (field, part) in new[] { "arrow", "arrow2", "winText", "loseText" }.Zip(parts))
            Set(player, field, part);
        return hero;
    }

    static GameObject Monster(string name, string tag)
    {
        var monster = Body(Engine.Prefab(name), tag);
        monster.AddComponent<MonsterMovement>();
        return monster;
    }

    /// <summary>A body that can meet others: Rigidbody2D, SpriteRenderer and BoxCollider2D.</summary>
    static GameObject Body(GameObject g, string tag)
    {
        g.tag = tag;
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<BoxCollider2D>();
        return g;
    }

    /// <summary>A floor, marker or collector: a SpriteRenderer and a solid BoxCollider2D.</summary>
    static GameObject Solid(string name, string tag, float x, float y)
    {
        var solid = Place(new GameObject(name) { tag = tag }, x, y);
        solid.AddComponent<SpriteRenderer>();
        solid.AddComponent<BoxCollider2D>();
        return solid;
    }

    static Text Label(GameObject g, string words)
    {
        var text = g.AddComponent<Text>();
        text.text = words;
        return text;
    }

    static void Button(string name, Action handler)
    {
        // The object carries no button component; it exists only so that Do's GameObject.Find can
        // select it by name.
        new GameObject(name);
        buttons[name] = handler;
    }

    /// <summary>A spawner with its prefabs and its left, right, LC and RC points at its chapter's height.</summary>
    static void Spawner<T>(float y, params GameObject[] prefabs) where T : MonoBehaviour, new()
    {
        var spawner = new GameObject(typeof(T).Name).AddComponent<T>();
        Set(spawner, "monsterReference", prefabs);
        // Each spawner gets four points at height y: left -10, right 10, LC -6 and RC 6. A point
        // is named like "Spawner2 leftPos" and is live in the scene.
        foreach (var (field, x) in new[] { ("leftPos", -10f), ("rightPos", 10f), ("LC", -6f), ("RC", 6f) })
            Set(spawner, field, Place(new GameObject($"{typeof(T).Name} {field}"), x, y).transform);
    }

    static GameObject Place(GameObject g, float x, float y)
    {
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>Sets a serialized field, private or public, as loading a scene does.</summary>
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);

    static void Run(float seconds)
    {
        // The frame count is seconds / 0.02 rounded to even: 4.9 gives 245 frames, 0.01 gives 0.5,
        // which rounds to 0, and a negative time runs no frame.
        for (var i = (int)Math.Round(seconds / FrameLength); i > 0; i--)
            Engine.Frame(FrameLength);
    }

    /// <summary>Carries out one typed command.</summary>
    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Everything after the command word, rejoined with single spaces, is kept, so "click
        // Button 2" looks up "Button 2".
        var rest = string.Join(' ', words.Skip(1));
        // The hero is looked up once, before the switch; it is null when no Player-tagged object
        // is live.
        var hero = GameObject.FindWithTag("Player");
        switch (words.FirstOrDefault())
        {
            // An empty or blank line does nothing and runs no frame.
            case null:
                return;
            case "click" when buttons.TryGetValue(rest, out var handler):
                EventSystem.current.SetSelectedGameObject(GameObject.Find(rest));
                handler();
                Run(FrameLength);
                return;
            case "click":
                Console.WriteLine($"No button \"{rest}\" here");
                return;
            // The index of left, none or right (0, 1 or 2), minus one, gives the axis -1, 0 or 1.
            // It stays held until another key command.
            case "key" when words.Length == 2 && Array.IndexOf(new[] { "left", "none", "right" }, words[1]) is var axis and >= 0:
                Input.Hold(axis - 1);
                return;
            case "jump" or "up":
                // A press lasts only until the end of the next frame, so two frames are run: the
                // press is read in the first, and the second runs after it is cleared.
                Input.Press(words[0] == "jump" ? "Jump" : KeyCode.UpArrow.ToString());
                Run(2 * FrameLength);
                return;
            case "wait" when words.Length == 2 && float.TryParse(words[1], CultureInfo.InvariantCulture, out var seconds):
                Run(seconds);
                return;
            // Without a live hero or with two parseable numbers missing, the line falls through to
            // the usage message.
            case "at" when words.Length == 3 && hero && float.TryParse(words[1], CultureInfo.InvariantCulture, out var x)
                    && float.TryParse(words[2], CultureInfo.InvariantCulture, out var y):
                Place(hero, x, y);
                Run(FrameLength);
                return;
            case "touch" when words.Length is 2 or 3:
                // The second object defaults to the hero, so "touch Coin" means the hero meets the
                // first live object named or tagged Coin.
                Touch(Find(words[1]), words.Length == 3 ? Find(words[2]) : hero);
                return;
            default:
                Console.WriteLine("Commands: click NAME, key left|right|none, jump, up, wait S, at X Y, touch A [B]");
                return;
        }
    }

    /// <summary>
    /// Tag and name are both matched, so "touch Enemy" finds the first Enemy-tagged object. Prefabs
    /// never appear in Engine.Objects, so they are never found.
    /// </summary>
    static GameObject Find(string tagOrName) => Engine.Objects.FirstOrDefault(g => g.tag == tagOrName || g.name == tagOrName);

    /// <summary>Both get OnTriggerEnter2D when either collider is a trigger, else OnCollisionEnter2D.</summary>
    static void Touch(GameObject a, GameObject b)
    {
        if (!a || !b)
        {
            Console.WriteLine("Nothing to touch");
            return;
        }
        Collider2D colliderA = a.GetComponent<Collider2D>(), colliderB = b.GetComponent<Collider2D>();
        // The && pairs bind before ||. A trigger coin and a solid hero take the trigger path, and
        // each side receives the other's collider, null if that side has none.
        if (colliderA && colliderA.isTrigger || colliderB && colliderB.isTrigger)
        {
            a.SendMessage("OnTriggerEnter2D", colliderB);
            b.SendMessage("OnTriggerEnter2D", colliderA);
        }
        else
        {
            a.SendMessage("OnCollisionEnter2D", new Collision2D(b));
            b.SendMessage("OnCollisionEnter2D", new Collision2D(a));
        }
        Run(FrameLength);
    }

    /// <summary>The open scene's name, then a line for each live object and what its parts show.</summary>
    public static string Screen()
    {
        var screen = new StringBuilder($"== {SceneManager.GetActiveScene().name}");
        foreach (var g in Engine.Objects)
        {
            var p = g.transform.position;
            // Positions use the invariant culture and at most two decimals, so the hero at its
            // start prints (0, 1).
            screen.Append(CultureInfo.InvariantCulture, $"\n{g.name} [{g.tag}] ({p.x:0.##}, {p.y:0.##})");
            if (g.transform.parent)
                screen.Append($" in {g.transform.parent.name}");
            var sprite = g.GetComponent<SpriteRenderer>();
            if (sprite && !sprite.enabled)
                screen.Append(" sprite-off");
            if (sprite && sprite.flipX)
                screen.Append(" flipX");
            var collider = g.GetComponent<Collider2D>();
            if (collider && !collider.enabled)
                screen.Append(" collider-off");
            var animator = g.GetComponent<Animator>();
            if (animator && animator.GetBool("Walk"))
                screen.Append(" Walk");
            var body = g.GetComponent<Rigidbody2D>();
            if (body && (body.velocity.x != 0 || body.velocity.y != 0))
                screen.Append(CultureInfo.InvariantCulture, $" velocity ({body.velocity.x:0.##}, {body.velocity.y:0.##})");
            var text = g.GetComponent<Text>();
            if (text)
                screen.Append(text.enabled ? string.Create(CultureInfo.InvariantCulture, $" \"{text.text.Replace("\n", "\\n")}\" alpha {text.color.a:0.00}") : " hidden");
            var slider = g.GetComponent<Slider>();
            if (slider)
                screen.Append($" {slider.value}/{slider.maxValue}");
            var trail = g.GetComponent<TrailRenderer>();
            if (trail && trail.emitting)
                screen.Append(" trail");
        }
        return screen.ToString();
    }
}
