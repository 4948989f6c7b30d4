/*
 * In-game overlay, reached through the static Instance, that mirrors the player's health, ammo,
 * cover directions and item cooldowns every frame. It forwards button presses to GameController
 * items and PauseMenu. Start decides which item buttons appear, and each button is paired with a
 * disabled placeholder held in the opposite state. ActiveGrenade and ActiveMortar force a button
 * on and record it, so Start keeps it visible. The canvas is hidden while the game is paused.
 */
using UnityEngine;
using UnityEngine.UI;
using Skill.Framework;

public class Hud : DynamicBehaviour
{
    public Image HealthFill;
    public Image AmmoFill;

    public SpecialButton Grenade;
   
    public SpecialButton Mortar;
    public SpecialButton Booster;
    public SpecialButton ChangeChar;
    public Image Direction;

    public MissionStateHud MissionState;

	public GameObject ChangeCharButtton;
	public GameObject GrenadeButtton;
	public GameObject MortarButtton;
	public GameObject BoosterButtton;

	public GameObject DisabledChangeCharButtton;
	public GameObject DisabledGrenadeButtton;
	public GameObject DisabledMortarButtton;
	public GameObject DisabledBoosterButtton;


	public Sprite LeftDirection;
    public Sprite RightDirection;
    public Sprite BothDirection;

    public GameObject BoosterIndicator;
	public GameObject Fps;

    private Canvas _Canvas;
    private Cover _PreCover;
    /// <summary>
    /// Set by ActiveGrenade and ActiveMortar, so a button enabled before Start is not switched off
    /// there.
    /// </summary>
    private bool _ActiveGrenade;
    private bool _ActiveMortar;

    public static Hud Instance { get; private set; }

    protected override void Awake()
    {
        // Assigned first, so Instance is set before any base Awake logic runs.
        Instance = this;
        base.Awake();
    }

    protected override void GetReferences()
    {
        base.GetReferences();

        _Canvas = GetComponent<Canvas>();
    }

    protected override void Start()
    {
        base.Start();

		ChangeCharButtton.SetActive(Database.IsChangeCharacterUnlocked());
		GrenadeButtton.SetActive(_ActiveGrenade || Database.IsGrenadeUnlocked());
		MortarButtton.SetActive(_ActiveMortar ||  Database.IsMortarUnlocked());
		// The booster button shows only when a booster is selected; Update can still reveal it
		// later once a BoosterItem exists.
		BoosterButtton.SetActive(Database.GetSelectedItem(ItemType.Booster) != null);
		

		// The frame counter is turned on only in debug builds; otherwise its scene state is kept.
		if(Debug.isDebugBuild)
			Fps.SetActive(true);

			// Each placeholder takes the opposite state of its button, so exactly one of the pair
			// is visible.
			DisabledChangeCharButtton.SetActive(!ChangeCharButtton.activeSelf);
			DisabledGrenadeButtton.SetActive(!GrenadeButtton.activeSelf);
			DisabledMortarButtton.SetActive(!MortarButtton.activeSelf);
			DisabledBoosterButtton.SetActive(!BoosterButtton.activeSelf);
    }

	public void ActiveGrenade()
	{
		GrenadeButtton.SetActive(true);
		DisabledGrenadeButtton.SetActive(!GrenadeButtton.activeSelf);

		_ActiveGrenade = true;
	}
	public void ActiveMortar()
	{
		MortarButtton.SetActive(true);
		DisabledMortarButtton.SetActive(!MortarButtton.activeSelf);

		_ActiveMortar = true;
	}

    protected override void Update()
    {
        base.Update();

        if(Global.IsGamePaused)
        {
            // Checking before assigning avoids setting the enabled property on every frame.
            if(_Canvas.enabled)
                _Canvas.enabled = false;
        }
        else
        {
            if(!_Canvas.enabled)
                _Canvas.enabled = true;
            
            if (ActorManager.Player != null)
            {
                // The health fill is current over max; for example, 75 of 100 gives 0.75.
                HealthFill.fillAmount = ActorManager.Player.Health.CurrentHealth / ActorManager.Player.Health.MaxHealth;
                // The float casts keep the ratio fractional; for example, 12 rounds of 30 fill
                // 0.4.
                AmmoFill.fillAmount = (float)ActorManager.Player.Weapon.SelectedProjectile.ClipAmmo / (float)ActorManager.Player.Weapon.SelectedProjectile.ClipSize;

                // Neighbouring covers are looked up only when the target cover changes, not on
                // every frame.
                if (ActorManager.Player.TargetCover != _PreCover)
                {
                    _PreCover = ActorManager.Player.TargetCover;

                    var left = ActorManager.Player.Covers.GetCover(_PreCover, CoverDirection.Left);
                    var right = ActorManager.Player.Covers.GetCover(_PreCover, CoverDirection.Right);

                    // Two neighbours pick the two-way arrow, one neighbour picks its side, and
                    // none clears the sprite.
                    if (left != null && right != null)
                        Direction.sprite = BothDirection;
                    else if (left != null)
                        Direction.sprite = LeftDirection;
                    else if (right != null)
                        Direction.sprite = RightDirection;
                    else
                        Direction.sprite = null;
                }
            }
            else
            {
                HealthFill.fillAmount = 0;
                AmmoFill.fillAmount = 0;
                Direction.sprite = null;
            }

            if (GameController.Instance != null)
            {
                if (GameController.Instance.ChangeCharacterItem != null)
                    ChangeChar.SetFill(GameController.Instance.ChangeCharacterItem.ReadyPercent);
				
				
				if (GameController.Instance.GrenadeItem != null)
                    Grenade.SetFill(GameController.Instance.GrenadeItem.ReadyPercent);
				
				
				if (GameController.Instance.MortarItem != null)
                    Mortar.SetFill(GameController.Instance.MortarItem.ReadyPercent);
				
				// The booster button is revealed the first time a BoosterItem exists, even if no
				// booster was selected at Start.
				if (GameController.Instance.BoosterItem != null)
				{
					if(!BoosterButtton.activeSelf)
					{
						BoosterButtton.SetActive(true);
						DisabledBoosterButtton.SetActive(false);
					}

                    Booster.SetFill(GameController.Instance.BoosterItem.ReadyPercent);
				}
            }
        }
    }

    public void ThrowGrenade()
    {
        // Every action does nothing while GameInput.InputEnable is false.
        if (GameInput.InputEnable)
        {
            // A grenade also needs a live player, while mortar and booster need only a ready item.
            if (GameController.Instance.GrenadeItem != null && GameController.Instance.GrenadeItem.IsReady)
            {
                if (ActorManager.Player != null)
                {
                    GameController.Instance.GrenadeItem.Execute();

                    // Each successful use also notifies RewardFirstItems when it exists.
                    if ( RewardFirstItems.Instance != null )
                    {
                        RewardFirstItems.Instance.ShowFirstGrenade();
                    }
                }
            }
        }
    }

    public void SpawnMortar()
    {
        if (GameInput.InputEnable)
        {
            if (GameController.Instance.MortarItem != null)
            {
                if(GameController.Instance.MortarItem.IsReady)
                {
                    GameController.Instance.MortarItem.Execute();

                    if(RewardFirstItems.Instance != null)
                    {
                        RewardFirstItems.Instance.ShowFirstMortar();
                    }
                }
            }
        }
    }

    public void ExecuteBooster()
    {
        if (GameInput.InputEnable)
        {
            if (GameController.Instance.BoosterItem != null)
            {
                if(GameController.Instance.BoosterItem.IsReady)
                {
                    GameController.Instance.BoosterItem.Execute();
                    
                    if (RewardFirstItems.Instance != null)
                    {
                        RewardFirstItems.Instance.ShowFirstBooster();
                    }
                }
            }
        }
    }

    public void PauseGame()
    {
        if (PauseMenu.Instance != null)
        {
            if (GameInput.InputEnable )
            {
                // Pausing is skipped when the pause menu is already visible.
                if(!PauseMenu.Instance.IsVisible)
                    PauseMenu.Instance.PauseGame();
            }
        }
    }

    public void ShowMission(int missionId, bool succeed)
    {
        MissionState.ShowMission(missionId, succeed);
    }

    public void ChangeCharacter()
    {
        if (GameInput.InputEnable)
        {
            // The character change is handed to PauseMenu and needs both a ready item and an
            // existing pause menu.
            if (GameController.Instance.ChangeCharacterItem != null && GameController.Instance.ChangeCharacterItem.IsReady && PauseMenu.Instance != null)
            {
                PauseMenu.Instance.ChangeCharacter();
            }
        }
    }

    public void ShowBoosterIndicator(bool active)
    {
        BoosterIndicator.SetActive(active);
    }
}
