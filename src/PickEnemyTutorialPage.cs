/*
 * Spotlights one enemy in a tutorial. Show puts a circle from the prefab over the first alive
 * enemy, and Update realigns it, four cover panels and a hole rect each frame. All rects use
 * anchors in screen fractions with zero offsets, and Hide destroys the circle.
 */
using UnityEngine;

public class PickEnemyTutorialPage : MenuPage
{
    public GameObject CirclePrefab;
    public RectTransform Back1;
    public RectTransform Back2;
    public RectTransform Back3;
    public RectTransform Back4;
    public RectTransform BackHole;

    public float Size = 0.1f;

    RectTransform _Circle;

    Transform _Enemy;

    void UpdateCircle(RectTransform circle, Transform enemy)
    {
        // Aims one unit above the enemy. Dividing by the screen size turns pixels into 0–1
        // anchors: the centre of a 1920×1080 screen gives (0.5, 0.5), and with Size 0.1 the hole
        // spans (0.4, 0.4) to (0.6, 0.6).
        Vector2 position = Camera.main.WorldToScreenPoint(enemy.transform.position + new Vector3(0, 1, 0));

        position.x /= Screen.width;
        position.y /= Screen.height;

        circle.anchorMin = position - new Vector2(Size, Size);
        circle.anchorMax = position + new Vector2(Size, Size);


        // Back1 and Back2 fill the full-height strips left and right of the hole, and Back3 and
        // Back4 fill the columns below and above it, so together they cover everything except the
        // hole.
        Back1.anchorMin = new Vector2(0, 0);
        Back1.anchorMax = new Vector2(circle.anchorMin.x, 1);

        Back2.anchorMin = new Vector2(circle.anchorMax.x, 0);
        Back2.anchorMax = new Vector2(1, 1);

        Back3.anchorMin = new Vector2(circle.anchorMin.x, 0);
        Back3.anchorMax = new Vector2(circle.anchorMax.x, circle.anchorMin.y);

        Back4.anchorMin = new Vector2(circle.anchorMin.x, circle.anchorMax.y);
        Back4.anchorMax = new Vector2(circle.anchorMax.x, 1);

        BackHole.anchorMin = circle.anchorMin;
        BackHole.anchorMax = circle.anchorMax;


        circle.offsetMin = Vector2.zero;
        circle.offsetMax = Vector2.zero;

        Back1.offsetMin = Vector2.zero;
        Back1.offsetMax = Vector2.zero;

        Back2.offsetMin = Vector2.zero;
        Back2.offsetMax = Vector2.zero;

        Back3.offsetMin = Vector2.zero;
        Back3.offsetMax = Vector2.zero;

        Back4.offsetMin = Vector2.zero;
        Back4.offsetMax = Vector2.zero;

        BackHole.offsetMin = Vector2.zero;
        BackHole.offsetMax = Vector2.zero;

    }

    public override void Show()
    {
        base.Show();
        // Only the first alive enemy is used. With none, no circle exists and Update does nothing.
        foreach (var enemy in ActorManager.AliveEnemies())
        {
            _Enemy = enemy.transform;
            var circle = Instantiate<GameObject>(CirclePrefab);
            _Circle = circle.GetComponent<RectTransform>();
            _Circle.SetParent(transform);
            _Circle.pivot = new Vector2(0.5f, 0.5f);
            UpdateCircle(_Circle, _Enemy);
            break;
        }
    }

    public override void Hide()
    {
        base.Hide();

        if (_Circle != null)
        {
            _Circle.transform.SetParent(null);
            Destroy(_Circle.gameObject);
        }
        _Circle = null;
        _Enemy = null;
    }

    protected override void Update()
    {
        base.Update();
        if (_Circle != null)
        {
            UpdateCircle(_Circle, _Enemy);
        }
    }

}
