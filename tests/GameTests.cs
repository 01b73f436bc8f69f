using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests
{
    StringWriter output = new StringWriter();

    public GameTests()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        GameData.ThisGameTimes = 0;
        GameData.StartGameImmediately = false;
        Console.SetOut(output);
        Program.Load();
    }

    static string Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Command(command);
        }
        return Program.Screen();
    }

    // Drags so that the archer's arrow, with gravity, passes through the point.
    static void Shoot(Vector3 point)
    {
        Vector3 from = ArcherController.Instance.arrow.transform.position;
        Vector3 aim = ArcherController.Instance.target.transform.position;
        double distance = point.z - from.z, slope = 0;
        for (int i = 0; i < 5; i++)
        {
            double time = distance * Math.Sqrt(1 + slope * slope) / 40;
            slope = (point.y - from.y + 4.905 * time * (time + 0.02)) / distance;
        }
        Run(FormattableString.Invariant($"drag {(from.y + slope * (aim.z - from.z) - aim.y) / 60}"));
    }

    static Vector3 Part(string name, float up = 0)
    {
        return Program.Enemy().Find(name).position + new Vector3(0, up, 0);
    }

    [Fact]
    public void StartShowsTheReadyScreen()
    {
        Assert.StartsWith("panel: ready\nin game: Score:0 (Best:0 hidden); over: Score:0 Best:0\nhand hint: hidden", Program.Screen());
    }

    [Fact]
    public void StartRaisesAnEnemyAndReadiesTheArcher()
    {
        string screen = Run("start", "wait 1");
        Assert.StartsWith("panel: start\n", screen);
        Assert.Contains("hand hint: shown", screen);
        Assert.Contains("may shoot: yes", screen);
        Assert.InRange(Program.Enemy().position.y, -15, -2);
        Assert.NotNull(Program.Enemy().GetComponent<EnemyArcherController>().smr.sharedMesh);
    }

    [Fact]
    public void ADragShootsTowardTheRaisedAimOnlyWhenTheArcherMayShoot()
    {
        Run("drag 0.2", "start", "wait 1");
        Vector3 from = ArcherController.Instance.arrow.transform.position;
        string screen = Run("drag 0.2");
        Vector3 velocity = GameObject.Find("Arrow").GetComponent<Rigidbody>().velocity;
        Assert.Equal((15 - from.y) / (20 - from.z), (velocity.y + 9.81f * 0.02f) / velocity.z, 3);
        Assert.Contains("hand hint: hidden", screen);
        Run("wait 1", "drag 0.2");
        Assert.True(ArcherController.Instance.readyToShoot);
        Assert.Single(output.ToString().Split('\n'), line => line == "sound: shoot");
    }

    [Fact]
    public void HitsInTheHeadBodyAndBoardScoreAndBringTheNextEnemy()
    {
        Run("start", "wait 3");
        Transform head = Program.Enemy().Find("Head");
        Transform stuff = Program.Enemy().Find("Stuff");
        Shoot(head.position);
        Assert.Contains("in game: Score:2", Run("wait 1"));
        Assert.Contains("sound: headshot", output.ToString());
        Assert.Equal(head, GameObject.Find("Arrow").transform.parent);
        Assert.Equal(GameObject.Find("Env").transform, stuff.parent);
        Run("wait 3");
        Assert.False(stuff);
        Assert.Equal(Program.Enemy().parent.parent.gameObject, GameObject.FindGameObjectWithTag("Pillar"));
        Shoot(Part("Body", 0.6f));
        Assert.Contains("in game: Score:3", Run("wait 4"));
        Shoot(Part("Board"));
        Assert.Contains("in game: Score:4", Run("wait 4"));
    }

    [Theory]
    [InlineData("Ground", 0, -5)]
    [InlineData("Pillar", -2, -1)]
    [InlineData("Stuff", 0, 0)]
    [InlineData("Head", 6, 0)]
    public void AMissLetsTheEnemyShootBackAndEndsTheGame(string part, float up, float forward)
    {
        Run("start", "wait 3");
        Transform enemy = Program.Enemy();
        Transform aim = part == "Ground" ? GameObject.Find("Ground").transform : part == "Pillar" ? enemy : enemy.Find(part);
        Shoot(aim.position + new Vector3(0, up, forward));
        string screen = Run("wait 4");
        Assert.StartsWith("panel: over\nin game: Score:0 (Best:0 hidden); over: Score:0 Best:0", screen);
        Assert.Contains("sound: enemy shoot\nsound: die\n", output.ToString());
        Assert.Contains("ad: an interstitial ad would show", output.ToString());
        Assert.False(ArcherController.Instance.GetComponent<CapsuleCollider>().enabled);
        Assert.Equal(part == "Stuff", GameObject.Find("Fracture") != null);
        Assert.Equal(part == "Head", GameObject.Find("Arrow").transform.parent == ArcherController.Instance.headBone);
        Assert.Equal(-0.3f, enemy.GetComponent<EnemyArcherController>().bowLine.localPosition.z, 2);
    }

    [Fact]
    public void TheEnemysArrowPassesThroughTheEnemy()
    {
        Run("start", "wait 3");
        GameObject arrow = UnityEngine.Object.Instantiate(ArcherController.Instance.realArrow, Part("Head") + new Vector3(0, 0, 1.5f), Quaternion.identity);
        arrow.transform.LookAt(ArcherController.Instance.transform.Find("LookPosition"));
        arrow.GetComponent<ArrowController>().shootPlayer = true;
        arrow.GetComponent<ArrowController>().GivePower(2000);
        string screen = Run("wait 2");
        Assert.Equal(ArcherController.Instance.headBone, arrow.transform.parent);
        Assert.Contains("in game: Score:0", screen);
        Assert.NotNull(Program.Enemy().GetComponent<CapsuleCollider>());
        Assert.NotNull(Program.Enemy().Find("Stuff"));
    }

    [Fact]
    public void TheBestRisesWithTheScoreAndOutlivesTheProgram()
    {
        Run("start", "wait 3");
        Shoot(Part("Head"));
        Assert.Contains("over: Score:2 Best:2", Run("wait 1"));
        Program.Load();
        Assert.StartsWith("panel: ready\n", Program.Screen());
        Assert.Contains(" Best:2; over", Program.Screen());
    }

    [Fact]
    public void RestartStartsAGameAtOnceThatPlays()
    {
        Run("start", "wait 3");
        Shoot(Part("Head"));
        string screen = Run("wait 1", "restart");
        Assert.StartsWith("panel: start\nin game: Score:0", screen);
        Assert.Contains("hand hint: hidden", screen);
        Run("wait 3");
        Shoot(Part("Head"));
        Assert.Contains("in game: Score:2", Run("wait 1"));
    }

    [Fact]
    public void HomeLoadsTheReadyScreenAnew()
    {
        Run("start", "wait 1");
        Assert.StartsWith("panel: ready\n", Run("home"));
        Assert.Null(Program.Enemy());
    }

    [Fact]
    public void PauseShowsThePausePanelAndStopsDrags()
    {
        Assert.StartsWith("panel: pause\n", Run("start", "wait 3", "pause", "drag 0.1"));
        Assert.DoesNotContain("sound: shoot", output.ToString());
    }
}
