/*
 * Screen-edge indicator for the nearest hoop ahead of the leaf, shown only during a run. On every
 * run update it finds the closest active hoop with a greater x. It fades in as that hoop lies
 * beyond half a screen width. It copies the hoop's height, clamped inside the visible area.
 */
using UnityEngine;
using System.Linq;


public class NextHoop : MonoBehaviour
{
    public HoopManager HoopManagerInstance;
    tk2dBaseSprite[] _Sprite;
    Leaf _Leaf;
    tk2dCamera _Cam;
    Camera _Camera;

    void Start()
    {
        _Leaf = Leaf.Instance;
        if (GlobalGameObject.GGO<Game>.Exists())
        {
            GlobalGameObject.GGO<Game>.Instance.OnRunUpdate += OnRunUpdate;
            GlobalGameObject.GGO<Game>.Instance.StartRun += StartRun;
            GlobalGameObject.GGO<Game>.Instance.EndRun += EndRun;
        }

        _Sprite = GetComponentsInChildren<tk2dBaseSprite>();
        // Stays hidden until StartRun.
        gameObject.SetActive(false);

        _Cam = Camera.main.GetComponent<tk2dCamera>();
        _Camera = _Cam.GetComponent<Camera>();
    }


    void OnDestroy()
    {
        if (GlobalGameObject.GGO<Game>.Exists())
        {
            GlobalGameObject.GGO<Game>.Instance.OnRunUpdate -= OnRunUpdate;
            GlobalGameObject.GGO<Game>.Instance.StartRun -= StartRun;
            GlobalGameObject.GGO<Game>.Instance.EndRun -= EndRun;
        }
    }

    void StartRun()
    {
        gameObject.SetActive(true);
        // Updates at once so the indicator is placed correctly before the first real run update.
        OnRunUpdate(new Game.RunData(0, 0));
    }

    void EndRun(Game.RunData runData)
    {
        gameObject.SetActive(false);
    }

    void OnRunUpdate(Game.RunData runData)
    {
        // The indicator's x follows the pointer's world position, one unit to its left.
        Vector3 touch = _Camera.ScreenToWorldPoint(Input.mousePosition);

        float cameraHalfWidth = _Cam.ScreenExtents.width / 2f;

        int closestHoopIndex = 0;
        // Infinity works as "none found". With no hoop ahead, alpha clamps to 1 and the index
        // stays 0.
        float closestDist = Mathf.Infinity;
        float leafX = _Leaf.transform.position.x;

        float alpha = 1.0f;

        for (int i = 0; i < HoopManagerInstance.ActiveHoops.Count; i++)
        {
            float dist =  HoopManagerInstance.ActiveHoops[i].transform.position.x - leafX;
            // Only hoops strictly ahead of the leaf count.
            if (dist > 0 && dist < closestDist)
            {
                closestDist = dist;
                closestHoopIndex = i;
            }
        }

        // With a half width of 10, a distance of 10.5 gives alpha 0.5. Distances of 10 or less
        // give 0, so the hoop is on screen and the indicator is invisible. Distances of 11 or more
        // give 1.
        alpha = Mathf.Clamp01((closestDist - cameraHalfWidth) / 1f);

        for (int i = 0; i < _Sprite.Length; i++)
        {
            _Sprite[i].color = new Color(1f, 1f, 1f, alpha);
        }

        // The index starts at 0 and only takes valid indices, so this is false only when there are
        // no active hoops.
        if (closestHoopIndex < HoopManagerInstance.ActiveHoops.Count)
        {
            float y = HoopManagerInstance.ActiveHoops[closestHoopIndex].transform.position.y;
            // Keeps y at least half a unit inside the bottom and top edges of the visible screen.
            float minY = _Cam.transform.position.y + _Cam.ScreenExtents.y + 0.5f;
            float maxY = _Cam.transform.position.y + _Cam.ScreenExtents.y + _Cam.ScreenExtents.size.y - 0.5f;

            y = Mathf.Clamp(y, minY, maxY);

            transform.position = new Vector3(touch.x - 1f, y, transform.position.z);

            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
        }
        else
        {
            gameObject.SetActive(false);
        }

    }

}
