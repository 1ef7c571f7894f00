// The start: it plays the Unity engine's part for the game's scripts. It builds the "Game" scene in code, as the
// Unity scene holds it, runs the frames of the stand-in's loop (stubs/) and passes on what the player types.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Console.WriteLine(Start());
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line));
        }
    }

    // Loads the game scene (a frame) and runs its first frame; returns the log's new lines and the status line.
    public static string Start()
    {
        SceneManager.scenes["Game"] = BuildGame;
        SceneManager.LoadScene("Game");
        Engine.Frame();
        Engine.Frame();
        return Report();
    }

    // Runs "wait S", "key K" or "OBJECT MESSAGE [ARG]"; returns the log's new lines and the status line.
    public static string Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            if (words[0] == "wait")
            {
                for (int frames = (int)Math.Round(float.Parse(words[1]) / Engine.frameTime); frames > 0; frames--)
                {
                    Engine.Frame();
                }
            }
            else if (words[0] == "key")
            {
                Input.keysDown.Add(Enum.Parse<KeyCode>(words[1]));
                Engine.Frame();
            }
            else if (GameObject.Find(words[0]) is GameObject target)
            {
                target.SendMessage(words[1], words.Length > 2 ? Argument(words[1], words[2]) : null);
                Engine.Frame();
            }
            else
            {
                Engine.log.Add(words[0] + " is unknown");
            }
        }
        catch (Exception e)
        {
            Engine.log.Add("error: " + (e.InnerException ?? e).Message);
        }
        return Report();
    }

    // A number, or the other object as the physics engine hands it on.
    static object Argument(string message, string word)
    {
        if (float.TryParse(word, out float number))
        {
            return number;
        }
        GameObject other = GameObject.Find(word);
        return message.StartsWith("OnTrigger") ? other.GetComponent<Collider2D>() : new Collision2D { gameObject = other };
    }

    static string Report()
    {
        string text = string.Concat(Engine.log.Select(l => l + "\n")) + $"t={Time.time:0.00} | ";
        Engine.log.Clear();
        if (GameObject.Find("Player") is not GameObject player)
        {
            return text + "no game scene";
        }
        PlayerControls controls = player.GetComponent<PlayerControls>();
        IEnumerable<string> status = new[]
        {
            $"HP {controls.playerHP}/{controls.playerMaxHP}",
            "hearts" + string.Concat(GameObject.Find("Hearts").transform.GetComponentsInChildren<Image>().Select(h => " " + h.sprite.name)),
            "boss " + Bar("HealthBar"),
            "stagger " + Bar("StaggerBar"),
        }
        .Concat(Engine.objects.Where(o => o.activeSelf && o.GetComponent<SpriteRenderer>()?.enabled == true)
            .Select(o => $"{o.name} {Point(o.transform.position)} scale {Point(o.transform.localScale)}"))
        .Append("camera " + Point(GameObject.Find("Camera").transform.position))
        .Append("screens" + string.Concat(new[] { "GameOverScreen", "WinScreen" }.Where(s => GameObject.Find(s) != null).Select(s => " " + s)));
        return text + string.Join(" | ", status);
    }

    static string Bar(string name)
    {
        return GameObject.Find(name)?.GetComponent<Slider>().value.ToString("0.00") ?? "-";
    }

    static string Point(Vector2 point)
    {
        return $"({point.x:0.00}, {point.y:0.00})";
    }

    // The "Game" scene. The player comes first: the others read PlayerControls.Instance when they wake.
    static void BuildGame()
    {
        GameObject player = new GameObject("Player") { tag = "Player" };
        PlayerControls controls = player.AddComponent<PlayerControls>();
        controls.playerMaxHP = 6;
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<AudioSource>().clip = new AudioClip { name = "stage music" };
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<BoxCollider2D>();

        GameObject camera = new GameObject("Camera");
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<CameraFollow>().followTarget = player.GetComponent<Rigidbody2D>();
        camera.AddComponent<GameScene>();

        GameObject heart = new GameObject("Heart");
        heart.SetActive(false);
        HealthHeart healthHeart = heart.AddComponent<HealthHeart>();
        healthHeart.fullHeart = new Sprite { name = "full" };
        healthHeart.halfHeart = new Sprite { name = "half" };
        healthHeart.emptyHeart = new Sprite { name = "empty" };
        heart.AddComponent<Image>();
        new GameObject("Hearts").AddComponent<HeartControls>().heartPrefab = heart;

        GameObject ball = new GameObject("Ball");
        ball.SetActive(false);
        ball.AddComponent<Enemy>();
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<SpriteRenderer>();
        ball.AddComponent<BoxCollider2D>();

        GameObject boss = new GameObject("Boss");
        boss.transform.position = new Vector3(8f, 0f, 0f);
        BasketBoss basketBoss = boss.AddComponent<BasketBoss>();
        Set(basketBoss, "ball", ball);
        Set(basketBoss, "basketBallSound", new AudioClip { name = "bounce" });
        Set(basketBoss, "parrySound", new AudioClip { name = "parry" });
        boss.AddComponent<Rigidbody2D>();
        boss.AddComponent<Animator>();
        AudioSource bossAudio = boss.AddComponent<AudioSource>();
        bossAudio.clip = new AudioClip { name = "boss music" };
        bossAudio.playOnAwake = false;
        boss.AddComponent<SpriteRenderer>();
        boss.AddComponent<BoxCollider2D>();
        GameObject healthBar = Make("HealthBar", boss);
        Set(healthBar.AddComponent<BossHealthBar>(), "healthBar", healthBar.AddComponent<Slider>());
        GameObject staggerBar = Make("StaggerBar", boss);
        Set(staggerBar.AddComponent<StaggerBar>(), "staggerBar", staggerBar.AddComponent<Slider>());
        GameObject shadow = Make("Shadow", boss);
        BossShadow bossShadow = shadow.AddComponent<BossShadow>();
        Set(bossShadow, "boss", boss.transform);
        Set(bossShadow, "shadow", shadow.transform);
        shadow.AddComponent<SpriteRenderer>().enabled = false;
        Make("HitBox", boss).AddComponent<BossHitBox>();
        Make("ChargeHitbox", boss).AddComponent<ChargeHitbox>();
        Make("Forceback", boss).AddComponent<Forceback>();
        Make("GroundCollider", boss);
        foreach (string name in new[] { "HitBox", "ChargeHitbox", "Forceback", "GroundCollider" })
        {
            GameObject.Find(name).AddComponent<BoxCollider2D>();
        }

        new GameObject("Platform") { tag = "Platform" }.AddComponent<BoxCollider2D>();

        GameObject effect = new GameObject("Effect");
        effect.transform.position = new Vector3(2f, 1f, 0f);
        effect.AddComponent<Animator>().clipLength = 0.5f;
        effect.AddComponent<SpriteRenderer>();
        effect.AddComponent<DestroyAfter>();

        Set(controls, "gameOverScreen", Screen<GameOverScreen>("GameOverScreen"));
        basketBoss.winScreen = Screen<WinScreen>("WinScreen");
    }

    static GameObject Make(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.position = parent.transform.position;
        child.transform.SetParent(parent.transform);
        return child;
    }

    static T Screen<T>(string name) where T : GameOverScreen, new()
    {
        GameObject screen = new GameObject(name);
        screen.SetActive(false);
        T component = screen.AddComponent<T>();
        component.gameScene = "Game";
        component.titleScene = "Title";
        return component;
    }

    // Sets a serialized field, as Unity's scene loader does.
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
