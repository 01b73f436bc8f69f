/*
 * The central state machine: each Ready/Start/Pause/OverGame call stores the state and raises the
 * matching event, to which the archer, generator and UI subscribe. Start chooses Ready or Start
 * from GameData.StartGameImmediately, which GameHome and GameRestart set before reloading the
 * active scene. Arrows report through ShotEnemy and ShotEmpty, which drive scoring, the next
 * monster and the enemy's return fire.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public AudioClip headShot;

    [HideInInspector]
    public GameState state;
    public enum GameState { Ready, Start, Pause, Over }

    public delegate void GameEvent();
    public event GameEvent ReadyEvent;
    public event GameEvent StartEvent;
    public event GameEvent PauseEvent;
    public event GameEvent OverEvent;
    void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Subscribers attach in OnEnable, which runs before any Start in the loaded scene, so the
    /// event raised here reaches them.
    /// </summary>
    private void Start()
    {
        if (GameData.StartGameImmediately)
        {
            StartGame();
        }
        else
        {
            ReadyGame();
        }
    }
    public void ReadyGame()
    {
        state = GameState.Ready;
        // An event with no subscribers is null, hence the check before each raise.
        if (ReadyEvent != null)
        {
            ReadyEvent();
        }
    }
    public void StartGame()
    {
        state = GameState.Start;
        if (StartEvent != null)
        {
            StartEvent();
        }
    }
    public void PauseGame()
    {
        state = GameState.Pause;
        if (PauseEvent != null)
        {
            PauseEvent();
        }
    }
    public void OverGame()
    {
        state = GameState.Over;
        if (OverEvent != null)
        {
            OverEvent();
        }

        ADManager.Instance.显示插页广告();
    }
    public void GameHome()
    {
        GameData.StartGameImmediately = false;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void GameRestart()
    {
        // The static flag survives the reload, so the new scene's Start goes straight to
        // StartGame.
        GameData.StartGameImmediately = true;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void ShotEnemy(bool shootHead)
    {
        //射中敌人
        if (shootHead)
        {
            UIManager.Instance.AddScore(2);

            AudioSource.PlayClipAtPoint(headShot, Camera.main.transform.position);
        }
        else
        {
            UIManager.Instance.AddScore(1);
        }
        // A hit moves the player to a new height and replaces the pillar, opening the next round.
        ArcherController.Instance.ToNewPosition();  

        MonsterGenerator.Instance.GeneratePillarMonster();  //射箭已经结束，直接生成新怪物
    }
    public void ShotEmpty()
    {
        print("shotempty");
        // Takes the first object tagged "Enemy" and has it fire at the player; with none found,
        // the miss ends here.
        GameObject go = GameObject.FindGameObjectWithTag("Enemy");

        if (go != null)
        {
            go.GetComponent<EnemyArcherController>().ShootPlayer();
        }
    }

}
