/*
 * A breakable prop held by an enemy. An arrow hit replaces it with the fracture prefab. DropDown,
 * called when its carrier dies, detaches it under "Env", adds a rigidbody, makes its box collider
 * solid and destroys it after three seconds.
 */
using UnityEngine;

public class StuffController : MonoBehaviour
{
    public GameObject fracturePrefab;
    void Start()
    {

    }

    void Update()
    {

    }
    public void GetHit()
    {
        Instantiate(fracturePrefab, transform.position, Quaternion.identity);
        Destroy(this.gameObject);
    }
    public void DropDown()
    {
        transform.SetParent(GameObject.Find("Env").transform);
        gameObject.AddComponent<Rigidbody>();
        // With isTrigger off, the box collides physically and can rest on other colliders.
        GetComponent<BoxCollider>().isTrigger = false;
        Invoke("Disapear", 3);
    }
    void Disapear()
    {
        Destroy(this.gameObject);

    }

}
