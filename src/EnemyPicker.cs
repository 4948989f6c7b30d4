/*
 * Lets the player select an enemy by touch and keeps a marker with a health bar over it. Each
 * unpaused frame, new touches become rays from the player camera, and the living enemy whose fire
 * target lies nearest a ray is picked if it is within Distance. The first touch that picks ends
 * the search. A dead or destroyed selection is cleared, and pausing hides the marker.
 */
using UnityEngine;
using UnityEngine.UI;
using Skill.Framework;
using Skill.Framework.IO;
using Skill.Framework.Modules;

public class EnemyPicker : DynamicBehaviour
{
    public RectTransform TargetUI;
    public Image HealthFill;

    public float Distance = 3;
    public float TargetUIScaleFactor = 0.1f;
    public Vector3 TargetUIOffset = new Vector3(0, 0.2f, 0);
    public float TargetUIZOffset = 3f;

    public ScreenQualityCamera QualityCamera;


    Camera _Camera;
    ScreenSizeChange _ScreenSizeChange;
    GameObject _TargetUIGameObject;

    public static EnemyPicker Instance { get; private set; }
    public IActor SelectedEnemy { get; private set; }

    protected override void Awake()
    {
        Instance = this;

        _TargetUIGameObject = TargetUI.gameObject;
        // The marker stays hidden until an enemy is selected.
        _TargetUIGameObject.SetActive(false);

        base.Awake();
    }

    protected override void GetReferences()
    {
        base.GetReferences();
        // The first camera carrying a PlayerCamera becomes the picking camera; if no camera has
        // one, _Camera stays null.
        foreach (var camera in Camera.allCameras)
        {
            if (camera.GetComponent<PlayerCamera>() != null)
            {
                _Camera = camera;
                break;
            }
        }
    }

    protected override void Start()
    {
        base.Start();
    }

    void _TapDetector_Tap(object sender, TapGestureEventArgs args)
    {
        ProcessTouch(args.Positions[0]);
    }

    bool ProcessTouch(Vector2 position)
    {
        Vector2 touchPosition = QualityCamera.ToScreenSpace(position);

        Ray ray = _Camera.ScreenPointToRay(touchPosition);

        // Find the nearest 
        float nearestDistance = float.MaxValue;
        IActor nearestEnemy = null;
        foreach (IActor enemy in ActorManager.AliveEnemies())
        {
            // Only the overall nearest enemy is then tested against Distance. With no living
            // enemies, nearestEnemy stays null and nothing is picked.
            var distance = MathHelper.DistanceToLine(ray, enemy.FireTarget);
            if (distance < nearestDistance)
            {
                nearestDistance = distance;
                nearestEnemy = enemy;
            }
        }

        // Test for the nearest distance
        if (nearestEnemy != null && nearestDistance < Distance)
        {
            SelectedEnemy = nearestEnemy;
            return true;
        }
        // A failed pick leaves the current selection as it was.
        return false;
    }

    protected override void Update()
    {
        base.Update();

        if (Global.IsGamePaused)
        {
            DisableUI();
            return;
        }

        foreach (var touch in InputManager.Instance.GetTouches(TouchPhase.Began))
        {
            // Pick it if possible
            if (ProcessTouch(touch.Position))
            {
                break;
            }
        }

        // if not exists.reset
        if (SelectedEnemy != null)
        {
            if (SelectedEnemy.Health.IsDead || SelectedEnemy.Health.IsDestroyed)
            {
                SelectedEnemy = null;
            }

            if (SelectedEnemy != null)
            {
                // UI
                if (_ScreenSizeChange.IsChanged)
                {
                    // The marker side is the mean screen dimension times TargetUIScaleFactor,
                    // floored: 1920x1080 with 0.1 gives 150, so the marker is 141 by 150.
                    int side = Mathf.FloorToInt((_ScreenSizeChange.Width + _ScreenSizeChange.Height) * 0.5f * TargetUIScaleFactor);
                    TargetUI.sizeDelta = new Vector2(side * 0.94f, side);
                }

                if (!_TargetUIGameObject.activeSelf)
                {
                    _TargetUIGameObject.SetActive(true);
                }

                // Follow targetm, 3d to 2d conversion
                Vector2 UIPosition = Camera.main.WorldToScreenPoint(SelectedEnemy.transform.position + new Vector3(0, 1, 0));
                UIPosition = QualityCamera.ToCameraSpace(UIPosition);

                // Subtracting half the screen size turns a bottom-left screen point into an offset
                // from the centre: (1000, 600) on 1920x1080 becomes (40, 60).
                UIPosition.x -= Screen.width * 0.5f;
                UIPosition.y -= Screen.height * 0.5f;

                TargetUI.anchoredPosition = UIPosition;

                HealthFill.fillAmount = SelectedEnemy.Health.CurrentHealth / SelectedEnemy.Health.MaxHealth;

            }
            else
            {
                DisableUI();
            }
        }
    }

    void DisableUI()
    {
        // Disable if enabled
        if (_TargetUIGameObject.activeSelf)
        {
            _TargetUIGameObject.SetActive(false);
        }
        // The fill is zeroed even when the marker was already hidden.
        HealthFill.fillAmount = 0;
    }
}
