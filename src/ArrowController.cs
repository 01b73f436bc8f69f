/*
 * Flies a spawned arrow and settles what it hit. GivePower pushes the rigidbody forward, and until
 * the first handled contact Update keeps the arrow pointed along its velocity. Contacts are sorted
 * by tag: arrows with shootPlayer act only on "Player", while the player's arrows act only on the
 * enemy and scene tags. Each handled hit reports to GameManager through ShotEnemy for a scoring
 * hit or ShotEmpty for a miss, which lets the enemy archer fire back. Leaving the camera view
 * without a hit also counts as a miss.
 */
using UnityEngine;

public class ArrowController : MonoBehaviour
{
    public bool shootPlayer;
    bool triggered;
    public void GivePower(int power)
    {
        GetComponent<Rigidbody>().AddForce(transform.forward * power);
        // Arrows aimed at the player fly with gravity off, so they travel straight toward the look
        // position.
        if (shootPlayer)
        {
            GetComponent<Rigidbody>().useGravity = false;
        }
    }
    void Update()
    {
        if (!triggered)
        {
            // Once triggered, the rigidbody may already be destroyed, so the flag keeps this
            // velocity lookup from running.
            transform.rotation = Quaternion.LookRotation(GetComponent<Rigidbody>().velocity);
        }
    }
    private void OnBecameInvisible()
    {
        // A stuck arrow that later leaves the view is not counted as a second miss.
        if (triggered) return;
        Destroy(gameObject);

        GameManager.Instance.ShotEmpty();
    }
    private void OnTriggerEnter(Collider other)
    {
        if (triggered) return;
        if (other.tag == "Player")
        {
            if (!shootPlayer)
            {
                // These early returns leave triggered false, so an arrow passes its own side's
                // colliders and can still hit something later.
                return;
            }
            other.GetComponent<ArcherController>().GetHit();
            Destroy(GetComponent<Rigidbody>());
            Destroy(GetComponent<BoxCollider>());
            // Parenting to the player's head bone makes the stuck arrow follow the animation.
            transform.SetParent(other.transform.GetComponent<ArcherController>().headBone);
        }
        if (other.tag == "Target")
        {
            if (shootPlayer)
            {
                return;
            }
            Destroy(GetComponent<Rigidbody>());
            Destroy(GetComponent<BoxCollider>());

            GameManager.Instance.ShotEnemy(false);
        }
        else if (other.tag == "EnemyHead")
        {
            if (shootPlayer)
            {
                return;
            }
            // The head collider is looked up from a child, so GetComponentInParent finds the
            // enemy; passing true to ShotEnemy scores 2.
            other.GetComponentInParent<EnemyController>().GetHit();

            Destroy(GetComponent<Rigidbody>());
            Destroy(GetComponent<BoxCollider>());

            transform.SetParent(other.transform);

            GameManager.Instance.ShotEnemy(true);
        }
        else if (other.tag == "Enemy")
        {
            if (shootPlayer)
            {
                return;
            }
            other.GetComponent<EnemyController>().GetHit();

            Destroy(GetComponent<Rigidbody>());
            Destroy(GetComponent<BoxCollider>());

            // The stuck arrow is parented to the enemy's first child.
            transform.SetParent(other.transform.GetChild(0));

            GameManager.Instance.ShotEnemy(false);
        }
        else if (other.tag == "Stuff")
        {
            if (shootPlayer)
            {
                return;
            }
            // Here the rigidbody and collider stay, so the arrow keeps flying, but triggered below
            // stops any later contact from counting.
            other.GetComponent<StuffController>().GetHit();

            GameManager.Instance.ShotEmpty();
        }
        else if (other.tag == "Ground")
        {
            if (shootPlayer)
            {
                return;
            }
            Destroy(GetComponent<Rigidbody>());
            Destroy(GetComponent<BoxCollider>());

            GameManager.Instance.ShotEmpty();
        }
        else if (other.tag == "Pillar")
        {
            if (shootPlayer)
            {
                return;
            }
            Destroy(GetComponent<Rigidbody>());
            Destroy(GetComponent<BoxCollider>());

            GameManager.Instance.ShotEmpty();
        }

        // Reached for any tag that did not return early, including untagged colliders, so tag
        // handling ends for good.
        triggered = true;
    }
}
