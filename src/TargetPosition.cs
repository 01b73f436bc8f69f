/*
 * Turns a mouse drag into aim. The drag is read only while the game is in Start and the player may
 * shoot. A press while ArcherController is readyToShoot records the start point. Dragging then
 * moves this object vertically from its origin, and release fires ShootArrow and puts the object
 * back.
 */
using UnityEngine;

public class TargetPosition : MonoBehaviour
{
    private float maxY = 15, minY;

    Vector3 originPosition;

    Vector3 mouseDownTargetPosition;
    Vector3 mouseStart;     //开始按下鼠标的点

    bool canShoot = false;
    void Awake()
    {
        originPosition = transform.position;
    }
    void Start()
    {

    }
    void Update()
    {
        // Every input check below is skipped outside the Start state or while the player's
        // canShoot is false.
        if (GameManager.Instance.state != GameManager.GameState.Start || !GameObject.FindGameObjectWithTag("Player").GetComponent<ArcherController>().canShoot)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            if (ArcherController.Instance != null && ArcherController.Instance.readyToShoot)
            {
                mouseStart = Camera.main.ScreenToViewportPoint(Input.mousePosition);
                canShoot = true;
            }
        }
        if (Input.GetMouseButton(0))
        {
            if (!canShoot)
            {
                return;
            }
            float sub = Camera.main.ScreenToViewportPoint(Input.mousePosition).y - mouseStart.y; ;

            Vector3 thisposition = originPosition;
            // Viewport y runs from 0 to 1, and a quarter-screen drag shifts by maxY - minY = 15;
            // for example, dragging up 0.1 adds 6.
            thisposition.y += sub / 0.25f * (maxY - minY);

            transform.position = thisposition;

        }
        if (Input.GetMouseButtonUp(0))
        {
            if (!canShoot)
            {
                return;
            }
            canShoot = false;
            ArcherController.Instance.ShootArrow();

            transform.position = originPosition;

            UIManager.Instance.handHint.SetActive(false);
        }
    }
    public void RestPosition()
    {
        transform.position = originPosition;
    }
}
