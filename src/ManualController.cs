/*
 * On-screen direction buttons that pass Up, Down, Left and Right to GameInput and are shown only
 * while the ToggleRun input setting is on. Awake stores the latest instance statically, and Check
 * can be called again to apply a changed setting.
 */
using UnityEngine;

public class ManualController : MonoBehaviour
{
    private static ManualController _Instance;

    public ManualController()
        : base()
    { }

    void Awake()
    {
        _Instance = this;
        Check();
    }

    void OnDestroy()
    {
        if (_Instance == this)
            _Instance = null;
    }

    public static void Check()
    {
        // Does nothing until both an instance and a Global exist.
        if (_Instance != null && Skill.Framework.Global.Instance != null)
            _Instance.gameObject.SetActive(Skill.Framework.Global.Instance.Settings.Input.ToggleRun);
    }

    public void Up()
    {
        GameInput.ManulaDirection(GameInput.InputDirection.Up);
    }

    public void Down()
    {
        GameInput.ManulaDirection(GameInput.InputDirection.Down);
    }

    public void Left()
    {
        GameInput.ManulaDirection(GameInput.InputDirection.Left);
    }

    public void Right()
    {
        GameInput.ManulaDirection(GameInput.InputDirection.Right);
    }
}
