/*
 * Drives the player's archer. On GameManager's start event it plays the "start" animation and
 * tweens to a random height. Each frame the bow string is either pinned to the right hand or eased
 * back to rest. A release becomes a spawned arrow aimed at the target object. Animation events are
 * expected to call LineToHand and ReadyToShoot, and TargetPosition checks readyToShoot and
 * canShoot before calling ShootArrow. GetHit switches to the die state and schedules
 * GameManager.OverGame one second later.
 */
using DG.Tweening;
using UnityEngine;

public class ArcherController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake so other scripts can reach the player through this static; the last
    /// instance to wake is the one stored.
    /// </summary>
    public static ArcherController Instance;
    public Transform bowLine;
    public Transform rightHand;
    public GameObject arrow;
    public GameObject realArrow;
    public GameObject target;
    public AudioClip hurt, die, shoot;

    public Transform headBone;

    Vector3 handDownPosition;
    Vector3 handPosition;
    Vector3 bowLineOrigin;

    Animator anim;
    bool lineHand = false;

    public bool readyToShoot = false;

    Vector2 yRange = new Vector2(0.5f, 6);  //上下移动的范围

    float hp = 100;
    public bool canShoot = true;

    void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        bowLineOrigin = bowLine.localPosition;

        anim = GetComponent<Animator>();
    }
    void OnEnable()
    {
        GameManager.Instance.StartEvent += GameStart;
    }
    void OnDisable()
    {
        GameManager.Instance.StartEvent -= GameStart;
    }
    void GameStart()
    {
        // StartEvent may arrive before this object's Start has run, for example when GameManager
        // starts the game in its own Start, so the animator and rest position are fetched here if
        // they are still missing.
        if (!anim)
        {
            bowLineOrigin = bowLine.localPosition;

            anim = GetComponent<Animator>();
        }
        anim.SetTrigger("start");

        ArcherController.Instance.ToNewPosition();
    }
    // Update is called once per frame
    void Update()
    {
        if (lineHand)
        {
            bowLine.position = rightHand.position;
        }
        else
        {
            // Moves 10×deltaTime of the remaining gap each frame, so at 60 fps about a sixth of
            // the distance is covered per frame.
            bowLine.localPosition = Vector3.Lerp(bowLine.localPosition, bowLineOrigin, 10 * Time.deltaTime);
        }
    }
    public void GetHit()
    {
        // Since hp starts at 100, one hit leaves -900 and the die branch runs.
        hp -= 1000;
        if (hp > 0)
        {
            anim.SetTrigger("hurt");

            AudioSource.PlayClipAtPoint(hurt, Camera.main.transform.position);
        }
        else
        {
            // With the capsule off, later arrows no longer register on the dead archer.
            GetComponent<CapsuleCollider>().enabled = false;
            anim.SetBool("die", true);

            AudioSource.PlayClipAtPoint(die, Camera.main.transform.position);

            // The one-second delay lets the death animation and sound play before OverGame
            // switches the UI.
            Invoke("ToGameOver", 1);

        }
    }
    public void ToGameOver()
    {
        GameManager.Instance.OverGame();
    }
    public void ShootArrow()
    {
        AudioSource.PlayClipAtPoint(shoot, Camera.main.transform.position);

        LineLeaveHand();
        anim.SetTrigger("restart");

        // Set back to true only when MonsterGenerator spawns the next monster, so TargetPosition
        // ignores input in between.
        canShoot = false;
    }
    public void LineToHand()
    {
        arrow.SetActive(true);
        lineHand = true;
    }
    void LineLeaveHand()
    {
        lineHand = false;
        arrow.SetActive(false);
        GameObject go = Instantiate(realArrow, arrow.transform.position, arrow.transform.rotation);
        // The spawned arrow copies the held prop's pose, then has x forced to 0, the same plane
        // the pillars are placed on.
        go.transform.position = new Vector3(0, go.transform.position.y, go.transform.position.z);

        go.transform.LookAt(target.transform);
        go.GetComponent<ArrowController>().GivePower(2000);

        // A new shot needs ReadyToShoot to be called again before TargetPosition accepts a press.
        readyToShoot = false;
    }
    public void ReadyToShoot()
    {
        readyToShoot = true;
    }

    void OnAnimatorIK(int layerIndex)
    {
        if (!target)
        {
            print("target null");
            return;
        }
        if (!anim)
        {
            print("animator null");
            return;
        }
        // Turns body and head toward the target with full weight; Unity calls this only when the
        // animator layer has IK pass enabled.
        anim.SetLookAtPosition(target.transform.position);
        anim.SetLookAtWeight(1, 1, 1, 1, 1);
    }



    //随机切换下一个位置
    public void ToNewPosition()
    {
        // SetSpeedBased makes 15 a speed in units per second, so a move from y 0.5 to 6 takes
        // about 0.37 s.
        transform.DOMoveY(Random.Range(yRange.x, yRange.y), 15).SetSpeedBased();
    }
}
