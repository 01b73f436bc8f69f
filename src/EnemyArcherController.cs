/*
 * An enemy that shoots back. On Start it picks a random mesh and material pair and takes the
 * player's "LookPosition" child as its aim point. ShootPlayer only sets the "shoot" trigger.
 * Animation events then call LineToHand to draw the string and ReadyToShoot to spawn a
 * gravity-free arrow marked shootPlayer.
 */
using UnityEngine;

public class EnemyArcherController : EnemyController
{
    public Mesh[] allMesh;
    public Material[] allMaterial;
    public SkinnedMeshRenderer smr;

    public Transform bowLine;
    public Transform rightHand;
    public GameObject arrow;
    public GameObject realArrow;

    GameObject target;

    Vector3 handDownPosition;
    Vector3 handPosition;
    Vector3 bowLineOrigin;
    bool lineHand = false;

    bool beginShootArrow;

    /// <summary>
    /// "new" hides the base Start, so base.Start must be called here for anim to be assigned.
    /// </summary>
    new void Start()
    {
        base.Start();

        bowLineOrigin = bowLine.localPosition;

        target = GameObject.FindGameObjectWithTag("Player").transform.Find("LookPosition").gameObject;

        // Both arrays share one index, so allMaterial needs at least as many entries as allMesh.
        int index = Random.Range(0, allMesh.Length);
        smr.sharedMesh = allMesh[index];
        smr.sharedMaterial = allMaterial[index];
    }
    new void Update()
    {
        base.Update();

        if (lineHand)
        {
            bowLine.position = rightHand.position;
        }
        else
        {
            bowLine.localPosition = Vector3.Lerp(bowLine.localPosition, bowLineOrigin, 10 * Time.deltaTime);
        }
    }
    public void LineToHand()
    {
        arrow.SetActive(true);
        lineHand = true;
        // Head look-at stays off until the first draw.
        beginShootArrow = true;
    }
    public void ShootPlayer()
    {
        anim.SetTrigger("shoot");
    }
    public void ReadyToShoot()
    {
        AudioSource.PlayClipAtPoint(shoot, Camera.main.transform.position);

        lineHand = false;
        arrow.SetActive(false);
        GameObject go = Instantiate(realArrow, arrow.transform.position, arrow.transform.rotation);
        go.transform.position = new Vector3(0, go.transform.position.y, go.transform.position.z);

        go.transform.LookAt(target.transform);
        // Must be set before GivePower, which reads shootPlayer to turn off gravity.
        go.GetComponent<ArrowController>().shootPlayer = true;
        go.GetComponent<ArrowController>().GivePower(2000);
    }
    void OnAnimatorIK(int layerIndex)
    {
        if (!target)
        {
            return;
        }
        if (!anim)
        {
            return;
        }
        if (!beginShootArrow)
        {
            return;
        }
        anim.SetLookAtPosition(target.transform.position);
        anim.SetLookAtWeight(1, 1, 1, 1, 1);
    }
}
