// The host's part: builds the scene out of blank placeholders, runs its frames,
// and turns typed commands into button clicks and mouse drags.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Program
{
    public static void Main()
    {
        Load();
        Console.WriteLine(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
            Console.WriteLine(Screen());
        }
    }

    public static void Load()
    {
        SceneManager.Register("Game", Build);
        SceneManager.LoadScene("Game");
        Engine.Frame();
    }

    public static void Command(string line)
    {
        string[] words = line.Trim().Split(' ');
        float value = words.Length > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 0;
        if (words[0] == "start")
        {
            GameManager.Instance.StartGame();
        }
        else if (words[0] == "pause")
        {
            GameManager.Instance.PauseGame();
        }
        else if (words[0] == "restart")
        {
            GameManager.Instance.GameRestart();
            Engine.Frame();
        }
        else if (words[0] == "home")
        {
            GameManager.Instance.GameHome();
            Engine.Frame();
        }
        else if (words[0] == "drag")
        {
            Input.mousePosition = new Vector3(540, 960, 0);
            Input.pressed = Input.held = true;
            Engine.Frame();
            Input.mousePosition.y += value * Camera.main.pixelHeight;
            Engine.Frame();
            Input.held = false;
            Input.released = true;
            Engine.Frame();
        }
        for (int i = 0; words[0] == "wait" && i < Math.Round(value / Time.deltaTime); i++)
        {
            Engine.Frame();
        }
    }

    public static string Screen()
    {
        UIManager ui = UIManager.Instance;
        ArcherController archer = ArcherController.Instance;
        string text = "panel:";
        foreach (GameObject panel in new[] { ui.ready, ui.start, ui.pause, ui.over })
        {
            text += panel.activeSelf ? " " + panel.name : "";
        }
        text += "\nin game: " + Show(ui.ingameScoreText) + " " + Show(ui.ingameBestText) + "; over: " + Show(ui.overScoreText) + " " + Show(ui.overBestText);
        text += "\nhand hint: " + (ui.handHint.activeInHierarchy ? "shown" : "hidden");
        bool mayShoot = GameManager.Instance.state == GameManager.GameState.Start && archer.canShoot && archer.readyToShoot;
        text += "\narcher:" + Place(archer.transform) + ", may shoot: " + (mayShoot ? "yes" : "no");
        text += "\naim:" + Place(archer.target.transform);
        Transform enemy = Enemy();
        if (enemy != null)
        {
            text += "\nenemy head:" + Place(enemy.Find("Head")) + ", body:" + Place(enemy.GetChild(0)) + ", board:" + Place(enemy.Find("Board")) + ", stuff:" + Place(enemy.Find("Stuff"));
        }
        return text;
    }

    static string Show(Text text)
    {
        return text.gameObject.activeSelf ? text.text : "(" + text.text + " hidden)";
    }

    static string Place(Transform place)
    {
        return place == null ? " gone" : string.Format(CultureInfo.InvariantCulture, " y {0:0.00} z {1:0.00}", place.position.y, place.position.z);
    }

    public static Transform Enemy()
    {
        Transform env = GameObject.Find("Env").transform;
        for (int i = env.childCount - 1; i >= 0; i--)
        {
            if (env.GetChild(i).tag == "Pillar")
            {
                return env.GetChild(i).GetChild(0).GetChild(0);
            }
        }
        return null;
    }

    static GameObject[] Build()
    {
        GameObject camera = Make("Main Camera", null, 8, 15, "MainCamera");
        Camera view = camera.AddComponent<Camera>();
        view.viewWidth = 44;
        view.viewHeight = 30;
        GameObject manager = Make("GameManager", null, 0, 0);
        manager.AddComponent<GameManager>().headShot = Clip("headshot");

        GameObject canvas = Make("Canvas", null, 0, 0);
        UIManager ui = canvas.AddComponent<UIManager>();
        ui.ready = Make("ready", canvas, 0, 0);
        ui.start = Make("start", canvas, 0, 0);
        ui.pause = Make("pause", canvas, 0, 0);
        ui.over = Make("over", canvas, 0, 0);
        ui.handHint = Make("handHint", ui.start, 0, 0);
        ui.ingameScoreText = Make("score", ui.start, 0, 0).AddComponent<Text>();
        ui.ingameBestText = Make("best", ui.start, 0, 0).AddComponent<Text>();
        ui.overScoreText = Make("score", ui.over, 0, 0).AddComponent<Text>();
        ui.overBestText = Make("best", ui.over, 0, 0).AddComponent<Text>();

        GameObject env = Make("Env", null, 0, 0);
        Box<BoxCollider>(Make("Ground", env, -4, 15, "Ground"), -0.5f, 1, 50);

        GameObject arrow = Make("Arrow", null, 0, 0);
        arrow.AddComponent<ArrowController>();
        arrow.AddComponent<Rigidbody>();
        Box<BoxCollider>(arrow, 0, 0.2f, 0.8f);

        GameObject player = Make("Archer", null, 0.5f, 0, "Player");
        ArcherController archer = player.AddComponent<ArcherController>();
        Animate(player, "start", "restart");
        Box<CapsuleCollider>(player, 1, 2, 1);
        archer.bowLine = Make("bowLine", player, 1, 0.3f).transform;
        archer.rightHand = Make("rightHand", player, 1, 0.1f).transform;
        archer.arrow = Make("arrow", player, 1.2f, 0.5f);
        archer.headBone = Make("headBone", player, 1.8f, 0).transform;
        Make("LookPosition", player, 1.2f, 0);
        archer.realArrow = arrow;
        archer.hurt = Clip("hurt");
        archer.die = Clip("die");
        archer.shoot = Clip("shoot");
        archer.target = Make("Aim", null, 3, 20);
        archer.target.AddComponent<TargetPosition>();

        GameObject pillar = Make("Pillar", null, 0, 0, "Pillar");
        Box<BoxCollider>(pillar, -10, 20, 2);
        Make("Top", pillar, 0, 0);
        GameObject generator = Make("MonsterGenerator", null, 0, 0);
        MonsterGenerator monsters = generator.AddComponent<MonsterGenerator>();
        monsters.pillarPrefab = pillar;
        monsters.monsterPrefabs = new[] { Enemy(arrow) };
        monsters.yRange = new Vector2(-2, 2);
        monsters.zRange = new Vector2(15, 25);
        return new[] { camera, manager, canvas, env, player, archer.target, generator };
    }

    static GameObject Enemy(GameObject arrow)
    {
        GameObject go = Make("EnemyArcher", null, 0, 0, "Enemy");
        EnemyArcherController enemy = go.AddComponent<EnemyArcherController>();
        Animate(go, "shoot");
        Box<CapsuleCollider>(go, 1, 2, 1);
        enemy.smr = Make("Body", go, 1, 0).AddComponent<SkinnedMeshRenderer>();
        Box<BoxCollider>(Make("Head", go, 2.5f, 0, "EnemyHead"), 0, 1, 1);
        Box<BoxCollider>(Make("Board", go, 0.5f, -1.5f, "Target"), 0, 1, 0.3f);
        GameObject stuff = Make("Stuff", go, 3.5f, 0, "Stuff");
        Box<BoxCollider>(stuff, 0, 1, 1);
        stuff.AddComponent<StuffController>().fracturePrefab = Make("Fracture", null, 0, 0);
        enemy.bowLine = Make("bowLine", go, 1, -0.3f).transform;
        enemy.rightHand = Make("rightHand", go, 1, -0.1f).transform;
        enemy.arrow = Make("arrow", go, 1.2f, -0.5f);
        enemy.realArrow = arrow;
        enemy.allMesh = new[] { new Mesh { name = "archer" }, new Mesh { name = "hunter" } };
        enemy.allMaterial = new[] { new Material { name = "red" }, new Material { name = "green" } };
        enemy.die = Clip("enemy die");
        enemy.hurt = Clip("enemy hurt");
        enemy.shoot = Clip("enemy shoot");
        return go;
    }

    static GameObject Make(string name, GameObject parent, float y, float z, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        go.transform.localPosition = new Vector3(0, y, z);
        return go;
    }

    static void Box<T>(GameObject go, float centerY, float height, float depth) where T : Collider, new()
    {
        T box = go.AddComponent<T>();
        box.center = new Vector3(0, centerY, 0);
        box.size = new Vector3(1, height, depth);
    }

    static void Animate(GameObject go, params string[] triggers)
    {
        Animator animator = go.AddComponent<Animator>();
        foreach (string trigger in triggers)
        {
            animator.events[trigger] = new[] { (0.3f, "LineToHand"), (0.6f, "ReadyToShoot") };
        }
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }
}
