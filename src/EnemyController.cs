/*
 * A basic enemy with 200 hp. Each GetHit subtracts 1000, so the first hit takes the die branch:
 * the capsule collider is removed, "die" is set, and any StuffController child is released by
 * DropDown to fall.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public AudioClip die, hurt, shoot;

    protected Animator anim;
    int hp = 200;
    public void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void Update()
    {
        
    }
    public void GetHit()
    {
        hp -= 1000;
        if (hp > 0)
        {
            anim.SetTrigger("hurt");

            AudioSource.PlayClipAtPoint(hurt, Camera.main.transform.position);
        }
        else
        {
            // Removing the capsule stops later arrows from striking the body.
            Destroy(GetComponent<CapsuleCollider>());
            anim.SetBool("die", true);

            AudioSource.PlayClipAtPoint(die, Camera.main.transform.position);

            StuffController t = transform.GetComponentInChildren<StuffController>();
            if (t)
            {
                t.DropDown();
            }
            
        }
    }
}
