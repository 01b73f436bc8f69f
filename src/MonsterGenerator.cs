/*
 * Spawns each round's pillar with a monster on top. The coroutine first sinks and destroys an
 * existing pillar. It then instantiates a new one under "Env" at x 0 with random y and z, starting
 * at y -15. A random monster goes on the pillar's first child, the player's shot is re-enabled,
 * and the pillar rises.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class MonsterGenerator : MonoBehaviour
{
    public static MonsterGenerator Instance;

    public GameObject pillarPrefab;
    public GameObject[] monsterPrefabs;
    public Vector2 yRange, zRange;

    void Awake()
    {
        Instance = this;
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
        GeneratePillarMonster();
    }
    public void GeneratePillarMonster()
    {
        StartCoroutine(GenerateNewMonster());
    }
    IEnumerator GenerateNewMonster()
    {
        //在此注意，场景中现有柱子没有下移，不能生成，因此需要先下移，在生成，才可以正常使用。

        GameObject pillar0 = GameObject.FindGameObjectWithTag("Pillar");
        if (pillar0)
        {
            // The new pillar is created only after this one-second wait.
            yield return new WaitForSeconds(1);
            // Speed-based at 10 units per second, so sinking from y 3 to -15 takes 1.8 s before
            // the old pillar is destroyed.
            pillar0.transform.DOMoveY(-15, 10).SetSpeedBased().OnComplete(delegate () { Destroy(pillar0); });
        }

        GameObject pillar = Instantiate(pillarPrefab, GameObject.Find("Env").transform);
        Vector3 pillarTarget = new Vector3(0, Random.Range(yRange.x, yRange.y), Random.Range(zRange.x, zRange.y));
        Vector3 pillarStart = pillarTarget;
        pillarStart.y = -15;    //弹出去物体的抵消高度
        pillar.transform.position = pillarStart;

        GameObject monster = Instantiate(monsterPrefabs[Random.Range(0, monsterPrefabs.Length)], pillar.transform);
        // The monster is moved onto the pillar's first child and zeroed there, so it sits on that
        // child's origin.
        monster.transform.SetParent(pillar.transform.GetChild(0));
        monster.transform.localPosition = Vector3.zero;

        // The shot is re-enabled right away, while the pillar is still rising.
        GameObject.FindGameObjectWithTag("Player").GetComponent<ArcherController>().canShoot = true;

        //怪物生成完毕后，移动移动柱子到指定位置，之后可以开始进行射箭

        pillar.transform.DOMoveY(pillarTarget.y, 10).SetSpeedBased();
    }



}
