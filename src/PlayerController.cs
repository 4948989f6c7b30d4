/*
 * Runs a cover-shooter player. Each frame it reads directional input to switch to a neighbouring
 * cover, lean up or down, reload or throw a grenade, and it fires at EnemyPicker's selected enemy
 * while leaning. A cover switch plans a NavMesh path in SwitchTo and UpdatePath; GoTowardCover,
 * called repeatedly by its caller, walks the path corners until StickToCover and ReachedCover
 * restore the pose. Reload and grenade states stay set until animation callbacks such as EndReload
 * and EndGrenade clear them. TimeWatch timers gate fire delay, ammo refill, the back-to-cover
 * glide and a delayed happy line, while LerpSmoothing values blend speed, look weight and reload
 * layer weight.
 */
using System.Collections.Generic;
using UnityEngine;
using Skill.Framework;
using Skill.Framework.Audio;
using Skill.Framework.Managers;
using Skill.Framework.Weapons;

public class PlayerController : Controller, IActor
{
    #region Public Variables
    /// <summary>
    /// Scales Speed, SwatOffset and NoSwatOffset once in Awake and is also handed to the animator's
    /// RunFactor parameter; for example, 1.5 turns a Speed of 3 into 4.5.
    /// </summary>
    public float RunFactor = 1;
    public float Speed = 3;
    public float Smoothing = 4;
    /// <summary>
    /// Rate for easing _Speed; Update multiplies it by the factor last given to GoTowardCover and
    /// by CharacterSpeed.
    /// </summary>
    public float SpeedSmoothing = 4;
    /// <summary>
    /// Shared rate for easing both the IK look weight and the reload layer weight.
    /// </summary>
    public float LookSmoothing = 4;
    /// <summary>
    /// Degrees per second, applied in unscaled time, so turning keeps its pace during slow motion.
    /// </summary>
    public float RotationSpeed = 100;
    /// <summary>
    /// Distance past the destination cover, along its LeanDirection, used as the path end when
    /// SwitchTo picks a swat move.
    /// </summary>
    public float SwatOffset = 2;
    /// <summary>
    /// Seconds to refill an empty clip; Reload shortens this in proportion to the ammo still in the
    /// clip.
    /// </summary>
    public float ReloadTime = 2.4f;
    /// <summary>
    /// Height change of the look point per unit of horizontal distance to the target; OnAnimatorIK
    /// multiplies it by 2.2 for crouched lean covers.
    /// </summary>
    public float AimDownOffset = -30;
    public float BodyAimWeight = 1f;
    public float NoSwatOffset;
    public float LeanCameraZoomOffset;
    /// <summary>
    /// Degrees added to the horizontal aim heading, multiplied by the animator's CoverDirection
    /// value so the offset flips with the cover side.
    /// </summary>
    public float AimAngleOffset;
    public GameObject WeaponPrefab;
    public GameObject GrenadePrefab;
    public Transform Spine1;
    public Transform Head;
    public Transform Hip;
    public Transform LeftProp;
    public Transform RightProp;
    public AudioClip ShootStepSound;
    #endregion

    #region Private Variables
    /// <summary>
    /// Target is set to 0 or 1 in OnAnimatorIK, and Current is eased toward it in Update.
    /// </summary>
    private LerpSmoothing _LookWeight = new LerpSmoothing();
    /// <summary>
    /// While running, LateUpdate glides the player onto the current cover's position and
    /// ActorRotation, then snaps onto them exactly when it expires.
    /// </summary>
    private TimeWatch _BackToCoverTW = new TimeWatch();
    /// <summary>
    /// Its Current value is written as the weight of animator layer 1 at the end of every Update.
    /// </summary>
    private LerpSmoothing _ReloadWeight = new LerpSmoothing();
    private PlayerDialog _Dialog;
    /// <summary>
    /// Last smoothing factor passed to GoTowardCover; it starts at zero, which also makes the speed
    /// easing rate zero.
    /// </summary>
    private float _SmoothingFactor;
    private float _CharacterSpeed = 1;
    /// <summary>
    /// Paces Fire requests for weapons whose Automatic value is above zero, so Update raises Fire
    /// only once this interval is over.
    /// </summary>
    private TimeWatch _FireIntervalTW = new TimeWatch();
    /// <summary>
    /// Cleared when a switch starts and set to the current cover in ReachedCover; TargetCover falls
    /// back to _CurrentCover while it is null.
    /// </summary>
    private Cover _TargetCover;
    private Cover _CurrentCover;
    private NavMeshPath _Path;
    /// <summary>
    /// Index into _Path.corners of the corner being walked toward.
    /// </summary>
    private int _PathIndex;
    /// <summary>
    /// World end point for the path: the cover position, pushed out by SwatOffset for swat moves.
    /// </summary>
    private Vector3 _TargetPath;
    private bool _Swat;
    /// <summary>
    /// Eased movement speed; GoTowardCover moves by its Current value each frame, and its Target is
    /// set to Speed or to 0.
    /// </summary>
    private LerpSmoothing _Speed = new LerpSmoothing();
    private Renderer _GrenadeRenderer;
    private Weapon _Weapon;
    private Weapon _GrenadeLauncher;
    private TimeWatch _RefillWeaponTW = new TimeWatch();
    /// <summary>
    /// Clip ammo when the reload began; the refill interpolates from this count up to ClipSize.
    /// </summary>
    private int _StartReloadAmmoCount;
    private Inventory _Inventory;
    private TimeWatch _HappyTW = new TimeWatch();
    /// <summary>
    /// Separate AudioSource added in GetReferences for reload and shoot-step sounds, so they don't
    /// use the actor's own Audio source.
    /// </summary>
    private AudioSource _WeaponAudio;
    /// <summary>
    /// Child colliders that ActivateGuards switches on and off; colliders on the root transform are
    /// left out.
    /// </summary>
    private Collider[] _Colliders;
    /// <summary>
    /// Parent of the weapon when the grenade throw starts, so EndGrenade can put the weapon back on
    /// the same hand.
    /// </summary>
    private Transform _PreWeaponTransform;
    /// <summary>
    /// Set by GoTowardCover once a path exists; ReachedCover acts only while both this and
    /// IsSwitchingCover are true.
    /// </summary>
    private bool _ReachedCover;
    /// <summary>
    /// Delay before auto-fire after a lean; Update fires only once it is enabled and over, and
    /// LeanDown, SwitchTo and ReachedCover end it.
    /// </summary>
    private TimeWatch _LeanState = new TimeWatch();
    private int _NoReloadHashId = Animator.StringToHash("NoReload");
    /// <summary>
    /// Lets ActionStart skip its first call.
    /// </summary>
    private bool _IgnoreFirstActionStart = true;
    #endregion

    #region Public Properties
    /// <summary>
    /// Update calls Covers.GetCover without a null check whenever a left or right input arrives on
    /// a cover, so this must be assigned before then.
    /// </summary>
    public CoverManager Covers { get; set; }
    public PlayerAnimatorManager AnimatorManager { get; private set; }
    public bool IsSwitchingCover { get; private set; }
    public bool IsReloading { get; private set; }
    public bool Lean { get; private set; }
    public bool IsThrowingGrenade { get; private set; }

    public float MoveSpeed
    {
        get { return _Speed.Current; }
    }

    public bool FastMover
    {
        get { return true; }
    }

    /// <summary>
    /// Beacuse player change pose on cover we need to specify the body center
    /// </summary>
    public Vector3 FireTarget { get; private set; }

    /// <summary>
    /// Gets actor audio
    /// </summary>
    public AudioSource Audio { get; private set; }

    /// <summary>
    /// Gets persons audio profile id
    /// </summary>
    public int PersonId { get; private set; }
    #endregion

    /// <summary>
    /// Time.time at the moment of death.
    /// </summary>
    public float DeadTime { get; private set; }

    /// <summary>
    /// Gets or sets the speed of character
    /// </summary>
    public float CharacterSpeed
    {
        get { return _CharacterSpeed; }
        set
        {
            // Only a change in value touches the animator. Its speed is set to at least 1: 0.5
            // gives 1, and 2 gives 2. Update resets the animator speed to 1 on every unpaused,
            // living frame.
            if (_CharacterSpeed != value)
            {
                _CharacterSpeed = value;
                AnimatorManager.Animator.speed = Mathf.Max(1, _CharacterSpeed);
            }
        }
    }

    /// <summary>
    /// Returns the cover being switched to or, once none is pending, the current cover.
    /// </summary>
    public Cover TargetCover
    {
        get
        {
            if (_TargetCover == null)
            {
                return _CurrentCover;
            }
            return _TargetCover;
        }
    }

    public Cover CurrentCover
    {
        get { return _CurrentCover; }
        private set
        {
            // Keeps the cover's Actor link in both directions. The old cover releases this player
            // and the new cover points to it, and assigning the same cover again changes nothing.
            if (_CurrentCover != value)
            {
                if (_CurrentCover != null)
                {
                    _CurrentCover.Actor = null;
                }

                _CurrentCover = value;
                if (_CurrentCover != null)
                {
                    _CurrentCover.Actor = this;
                }
            }
        }
    }

    public Weapon Weapon
    {
        get { return _Weapon; }
    }

    public Weapon GrenadeLauncher
    {
        get { return _GrenadeLauncher; }
    }

    /// <summary>
    /// Gets true if each pose body colliders are activated
    /// </summary>
    public bool GuardsEnable { get; private set; }

    /// <summary>
    /// One-shot override for input direction; the next unpaused, living Update uses it instead of
    /// GameInput and then resets it to None.
    /// </summary>
    public GameInput.InputDirection ForceDirection { get; set; }

    #region MonoBehaviour
    protected override void Awake()
    {
        base.Awake();
        //
        // Initialize
        //
        Speed *= RunFactor;
        // Speed and both offsets are scaled only here, so later changes to RunFactor have no
        // effect on them.
        SwatOffset *= RunFactor;
        NoSwatOffset *= RunFactor;

        _Path = new NavMeshPath();
        // AnimatorManager comes from GetReferences, so it must already be set when Awake reaches
        // this point.
        AnimatorManager.Run.Value = true;
        AnimatorManager.RunFactor.Value = RunFactor;
        _Speed.Target = 0;
    }

    protected override void Start()
    {
        base.Start();
        //
        // Initialize
        //
        if (_Weapon == null)
        {
            // LoadWeapons runs here only when it has not already created a weapon, so an earlier
            // external call prevents a second set of instances.
            LoadWeapons();
        }

        _ReloadWeight.Reset(0);
        // The weapon starts with a full clip.
        Weapon.SelectedProjectile.ClipAmmo = Weapon.SelectedProjectile.ClipSize;
    }

    public void LoadWeapons()
    {
        //
        // Weapon
        //
        if (WeaponPrefab != null)
        {
            // The prefab instance is registered with the Inventory through Pickup, and its Weapon
            // component is cached as the main gun.
            GameObject weaponObj = GameObject.Instantiate(WeaponPrefab);
            InventoryItem item = weaponObj.GetComponent<InventoryItem>();
            _Inventory.Pickup(item);
            _Weapon = weaponObj.GetComponent<Weapon>();
        }
        //
        // Grenade Launcher
        //
        if (GrenadePrefab != null)
        {
            GameObject grenaObj = GameObject.Instantiate(GrenadePrefab);
            InventoryItem item = grenaObj.GetComponent<InventoryItem>();
            _Inventory.Pickup(item);
            _GrenadeLauncher = grenaObj.GetComponent<Weapon>();
            // The launcher throws curved projectiles at its target. Its renderer stays hidden
            // until StartGrenade shows it, and ReleaseGrenade hides it again.
            _GrenadeLauncher.ThrowCurveProjectilesOnTarget = true;
            _GrenadeRenderer = _GrenadeLauncher.GetComponent<Renderer>();
            _GrenadeRenderer.enabled = false;
        }
    }

    private void Shoot()
    {
        // Only for weapons with Automatic above zero: it starts the shot, lowers the animator Fire
        // flag, and blocks Update's next Fire request for FireInterval plus 0.05 seconds.
        if (Weapon.Automatic > 0)
        {
            Weapon.StartFire();
            AnimatorManager.Fire.Value = false;
            _FireIntervalTW.Begin(_Weapon.SelectedProjectile.FireInterval + 0.05f);
        }
    }
    // called by shot animation at shotgun
    private void ShootStep()
    {
        if (_WeaponAudio != null && ShootStepSound != null)
        {
            // Plays through Global in the FX sound category, and only when both the audio source
            // and the clip exist.
            Global.Instance.PlayOneShot(_WeaponAudio, ShootStepSound, SoundCategory.FX);
        }
    }

    protected override void GetReferences()
    {
        base.GetReferences();
        AnimatorManager = GetComponent<PlayerAnimatorManager>();

        if (Spine1 == null)
        {
            // Searched by name among direct children, and only when the field was not assigned.
            Spine1 = transform.FindChild("Spine1");
        }

        if (Head == null)
        {
            Head = transform.FindChild("Head");
        }

        _Inventory = GetComponent<Inventory>();
        Audio = GetComponent<AudioSource>();
        _Dialog = GetComponent<PlayerDialog>();
        // A new AudioSource is added on each call; spatialBlend 0.98 makes it almost fully 3D.
        _WeaponAudio = gameObject.AddComponent<AudioSource>();
        _WeaponAudio.spatialBlend = 0.98f;
        //
        // Get colliders exclude the ones for guards
        //
        var cols = GetComponentsInChildren<Collider>();
        var list = new List<Collider>();
        for (int i = 0; i < cols.Length; i++)
        {
            // Skips any collider on the root object itself, so ActivateGuards only toggles the
            // body part colliders below it.
            if (cols[i].transform == transform)
            {
                continue;
            }
            list.Add(cols[i]);
        }
        _Colliders = list.ToArray();
    }

    protected override void Events_Die(object sender, System.EventArgs e)
    {
        DeadTime = Time.time;
        base.Events_Die(sender, e);
        AnimatorManager.Animator.SetLayerWeight(1, 0);
        // Random.Range with integer bounds excludes the maximum, so the death animation variant is
        // 1 or 2.
        AnimatorManager.DeadMode.Value = UnityEngine.Random.Range(1, 3);
        AnimatorManager.Dead.Set();
        ZoomOut();
        // Drops all inventory items and snaps the look weight to zero, so IK stops at once instead
        // of easing out.
        _Inventory.DropAll();
        _LookWeight.Reset(0);
        _Dialog.Play(PlayerDialogType.Dead);

        if (GameMusicPlayer.Instance != null)
        {
            GameMusicPlayer.Instance.End();
        }

        if (LevelScoreboard.Instance != null)
        {
            LevelScoreboard.Instance.Show();
        }
    }

    protected override void HookEvents()
    {
        base.HookEvents();
        //
        // Subscribe to player events
        //
        Events.Damage += Events_Damage;
        // The enemy-killed subscription exists only when a slow-motion controller is present.
        if (SlowMotionController.Instance != null)
        {
            GameEvents.EnemyKilled += GameEvents_EnemyKilled;
        }
    }

    private void GameEvents_EnemyKilled(GameEvents.EnemyKilledEventArgs args)
    {
        // 1.3 seconds sync with last time enemy killed in cover shooting default slowmotion
        _HappyTW.Begin(1.3f, false);
    }

    protected override void UnhookEvents()
    {
        base.UnhookEvents();
        //
        // Unsubscribe from player events
        //
        Events.Damage -= Events_Damage;
        // Removing a handler that was never added is a no-op in C#, so this is fine even when no
        // slow-motion controller existed at hook time.
        GameEvents.EnemyKilled -= GameEvents_EnemyKilled;
    }

    protected override void Update()
    {
        if (!Global.IsGamePaused && !Health.IsDead)
        {
            //
            // Reset animator speed
            //
            AnimatorManager.Animator.speed = 1;
            //
            _Speed.Update(SpeedSmoothing * _SmoothingFactor * CharacterSpeed, true);
            // Speed eases at SpeedSmoothing times the GoTowardCover factor times CharacterSpeed,
            // while the look and reload weights share LookSmoothing times CharacterSpeed.
            _LookWeight.Update(LookSmoothing * CharacterSpeed, true);
            _ReloadWeight.Update(LookSmoothing * CharacterSpeed, true);

            // Input is read on every living, unpaused frame, but it is only acted on further down
            // when standing at a cover and not switching or throwing.
            GameInput.InputDirection direction = GameInput.GetDirection(true);
            if (ForceDirection != GameInput.InputDirection.None)
            {
                direction = ForceDirection;
                ForceDirection = GameInput.InputDirection.None;
            }
            // 
            // Go to next cover at Right or Left
            //
            if (!IsSwitchingCover && !IsThrowingGrenade && CurrentCover != null)
            {
                //
                // Swat operation
                //
                if (direction == GameInput.InputDirection.Right)
                {
                    // Right and Left ask CoverManager for a neighbour, and the direction is
                    // consumed only when such a cover exists.
                    var cover = Covers.GetCover(CurrentCover, CoverDirection.Right);
                    if (cover != null)
                    {
                        SwitchTo(cover);
                        GameInput.UseDirection();
                    }
                }
                else if (direction == GameInput.InputDirection.Left)
                {
                    var cover = Covers.GetCover(CurrentCover, CoverDirection.Left);
                    if (cover != null)
                    {
                        SwitchTo(cover);
                        GameInput.UseDirection();
                    }
                }
                else if (direction == GameInput.InputDirection.Up)
                {
                    // Up always leans and consumes the input; LeanUp ignores it when already
                    // leaning.
                    LeanUp();
                    GameInput.UseDirection();
                }
                else if (direction == GameInput.InputDirection.Down)
                {
                    // Down first un-leans when leaning and otherwise starts a reload.
                    // PlayerLeanDown is raised only on this input path, not when LeanDown is
                    // called from elsewhere.
                    if (Lean)
                    {
                        LeanDown();
                        GameInput.UseDirection();
                        GameEvents.RaisePlayerLeanDown();
                    }
                    else
                    {
                        Reload();
                        GameInput.UseDirection();
                    }
                }
                else if (GameInput.Grenade)
                {
                    // Grenade and reload inputs are checked only when no direction was given. An
                    // empty clip starts Reload every frame, which does nothing while a reload is
                    // already running.
                    ThrowGrenade();
                }
                else if (GameInput.Reload || _Weapon.SelectedProjectile.ClipAmmo == 0)
                {
                    Reload();
                }

                // Start Custom Slow motion
                if (Input.GetKeyDown(KeyCode.T) && SlowMotionController.Instance != null && !SlowMotionController.Instance.IsSlowingMotion)
                {
                    // The T key starts an 8-second slow motion at 0.2 time scale and pitch, only
                    // when a controller exists and isn't already slowing time.
                    Global.RaiseSlowMotion(this, new SlowMotionInfo()
                    {
                        Duration = 8,
                        Freez = 0,
                        Pitch = 0.2f,
                        TimeScale = 0.2f,
                    });
                }
            }

            //
            // Refill ammo if is reloading
            //
            if (_RefillWeaponTW.IsEnabled)
            {
                // Ammo rises linearly with the timer, floored. For example, clip 30 with 10 left
                // at 50% gives Lerp(10, 30, 0.5) = 20. When the timer ends the clip is set full
                // and the timer stops.
                if (_RefillWeaponTW.IsOver)
                {
                    Weapon.SelectedProjectile.ClipAmmo = Weapon.SelectedProjectile.ClipSize;
                    _RefillWeaponTW.End();
                }
                else
                {
                    // refil ammo each percent of reload
                    Weapon.SelectedProjectile.ClipAmmo = Mathf.FloorToInt(
                        Mathf.Lerp((float)_StartReloadAmmoCount, (float)Weapon.SelectedProjectile.ClipSize, _RefillWeaponTW.Percent));
                }
            }

            //
            // Aim and fire on enemies while is on cover
            //
            if (EnemyPicker.Instance.SelectedEnemy != null)
            {
                // The weapon's aim follows the selected enemy's FireTarget every frame, even while
                // reloading or not leaning.
                _Weapon.Target = EnemyPicker.Instance.SelectedEnemy.FireTarget;
                // slight delay for fire
                if (_LeanState.IsEnabledAndOver && !IsReloading && !IsThrowingGrenade)
                {
                    // Automatic at or below zero keeps the weapon firing continuously with Fire
                    // held true. Otherwise each Fire pulse waits for _FireIntervalTW, and Shoot
                    // clears it.
                    if (Weapon.Automatic <= 0)
                    {
                        if (!_Weapon.IsFiring)
                        {
                            _Weapon.StartFire();
                        }

                        AnimatorManager.Fire.Value = true;
                    }
                    else if (_FireIntervalTW.IsOver)
                    {
                        _FireIntervalTW.Begin(_Weapon.SelectedProjectile.FireInterval);
                        AnimatorManager.Fire.Value = true;
                    }
                }
                else if (_Weapon.IsFiring)
                {
                    _Weapon.StopFire();
                }
            }
            else
            {
                if (_Weapon.IsFiring)
                {
                    _Weapon.StopFire();
                }
                // No enemy is selected, so firing stops and the Fire animation flag drops.
                AnimatorManager.Fire.Value = false;
            }

            //
            if (_HappyTW.IsEnabledAndOver)
            {
                _HappyTW.End();
                _Dialog.Play(PlayerDialogType.Happy);
            }
        }
        else if (Global.IsGamePaused)
        {
            // Pausing freezes the animator; a dead player falls to the else branch, where the
            // animator runs at normal speed for the death animation.
            AnimatorManager.Animator.speed = 0;
        }
        else
        {
            AnimatorManager.Animator.speed = 1;
        }

        //
        // Update animator values
        //
        AnimatorManager.Animator.SetLayerWeight(1, _ReloadWeight.Current);
        // The reload layer weight is applied on every frame, whatever the state, before the base
        // update.
        base.Update();
    }

    protected virtual void LateUpdate()
    {
        //
        // Update fire target
        //
        if (!IsSwitchingCover && !IsReloading && !IsThrowingGrenade)
        {
            // In normal cover the aim point is Spine1 when guards are active and Head otherwise.
            // Switching uses Spine1, and reloading or throwing uses Head. LateUpdate reads bone
            // positions after animation has moved them.
            if (GuardsEnable)
            {
                FireTarget = Spine1.position;
            }
            else
            {
                FireTarget = Head.position;
            }
        }
        else if (IsSwitchingCover)
        {
            FireTarget = Spine1.position;
        }
        else
        {
            FireTarget = Head.position;
        }

        //
        // Back to Cover
        //
        if (_BackToCoverTW.IsEnabled && CurrentCover != null)
        {
            if (_BackToCoverTW.IsOver)
            {
                _BackToCoverTW.End();
                transform.position = CurrentCover.transform.position;
                transform.rotation = CurrentCover.ActorRotation;
            }
            else
            {
                // Glides at 0.3 times Speed in unscaled time; with Speed 3 that is 0.9 units per
                // second, unaffected by slow motion.
                transform.position = Vector3.MoveTowards(transform.position, CurrentCover.transform.position, Time.unscaledDeltaTime * Speed * 0.3f);
                transform.rotation = Quaternion.RotateTowards(transform.rotation, CurrentCover.ActorRotation, Time.unscaledDeltaTime * RotationSpeed);
            }
        }
    }

    void OnAnimatorIK()
    {
        // Head and body look toward the target only while leaning at a cover with a selected enemy
        // and not busy; otherwise the look weight target drops to 0.
        if (_Weapon.Target != null && EnemyPicker.Instance.SelectedEnemy != null && !IsThrowingGrenade && !IsReloading && !IsSwitchingCover && Lean)
        {
            Vector3 sensor = _Weapon.Target.Value - transform.position;
            //
            // Look up/down
            //
            float y = sensor.y;
            sensor.y = 0;
            float heading = MathHelper.HorizontalAngle(sensor);
            // Heading of the flattened target direction plus AimAngleOffset on the cover side; the
            // look point is placed 100 units along it.
            float angle = heading + AimAngleOffset * AnimatorManager.CoverDirection.Value;
            Vector3 dir = Quaternion.Euler(0, angle, 0) * Vector3.forward;
            Vector3 lookPosition = transform.position + dir.normalized * 100;
            // calculate down look based on cover type
            float downOffset = AimDownOffset;
            if (CurrentCover.LeanPosture == Posture.Crouched)
            {
                downOffset *= 2.2f;
            }
            // Approach 
            lookPosition.y += MathHelper.HorizontalDistance(_Weapon.Target.Value, transform.position) * downOffset + y * 3;
            AnimatorManager.Animator.SetLookAtPosition(lookPosition);
            _LookWeight.Target = 1;
        }
        else
        {
            _LookWeight.Target = 0;
        }
        // The look weights come from the eased _LookWeight, and BodyAimWeight scales only the body
        // part.
        AnimatorManager.Animator.SetLookAtWeight(_LookWeight.Current, _LookWeight.Current * BodyAimWeight, _LookWeight.Current, 1);
    }
    #endregion

    public void ZoomIn()
    {
        // Zooms only while leaning and when the current cover has a LeanMotion; both zoom methods
        // read CurrentCover directly.
        if (CurrentCover.LeanMotion != null && Lean)
        {
            CurrentCover.LeanCamera(LeanCameraZoomOffset);
        }
    }
    public void ZoomOut()
    {
        if (CurrentCover.UnleanMotion != null)
        {
            CurrentCover.UnLeanCamera();
        }
    }

    /// <summary>
    /// force reapplies the lean even when Lean is already true, as ReachedCover needs on a new
    /// cover. Lean becomes true only when a cover exists, and the animator Lean value gets that
    /// cover's lean posture.
    /// </summary>
    private void LeanUp(bool force = false)
    {
        // can't lean! cause we are moving to another cover
        if (!IsSwitchingCover && !IsThrowingGrenade)
        {
            if (!Lean || force)
            {
                if (CurrentCover != null)
                {
                    Lean = true;
                }
                AnimatorManager.Lean.Value = (int)(Lean ? CurrentCover.LeanPosture : Posture.Unknown);
                CancleReload();
                UpdateCollider(CurrentCover.LeanPosture);
            }
        }
        // don't cancel switching animation, not allowed to lean while switching
        CancelInjure();
        _Speed.Target = Speed;
    }
    public void LeanDown(bool force = false)
    {
        // can't lean! cause we are moving to another cover
        if (!IsSwitchingCover && !IsThrowingGrenade)
        {
            if (Lean || force)
            {
                if (CurrentCover != null)
                {
                    Lean = false;
                }
                AnimatorManager.Lean.Value = (int)(Lean ? CurrentCover.LeanPosture : Posture.Unknown);
                CancleReload();
                CancelInjure();
                UpdateCollider(CurrentCover.Posture);
            }
        }
        // Firing and the lean delay are always stopped and the camera zooms out, even when
        // switching or throwing blocks the posture change.
        AnimatorManager.Fire.Value = false;
        _LeanState.End();
        //
        ZoomOut();
    }
    /// <summary>
    /// Call on reload button
    /// </summary>
    protected virtual void Reload()
    {
        // A full clip needs no reload. When ClipSize and ClipAmmo are both zero, this return also
        // keeps the division below from running.
        if (_Weapon.SelectedProjectile.ClipAmmo == _Weapon.SelectedProjectile.ClipSize)
        {
            return;
        }
        // don't allow reload during switch to another cover and while is reloading
        if (!IsReloading && !IsSwitchingCover && !IsThrowingGrenade)
        {
            //
            // Start reload
            //
            CancelInjure();
            AnimatorManager.Fire.Value = false;
            _ReloadWeight.Target = 1;
            AnimatorManager.Reload.Set();
            AnimatorManager.ReloadCancel.Value = false;
            IsReloading = true;
            _Weapon.StopFire();
            _StartReloadAmmoCount = _Weapon.SelectedProjectile.ClipAmmo;
            // Fraction of the clip missing: clip 30 with 12 left gives 0.6, so the refill takes
            // 2.4 × 0.6 = 1.44 seconds at the default ReloadTime.
            float t = ((float)_Weapon.SelectedProjectile.ClipSize - (float)_StartReloadAmmoCount) / (float)_Weapon.SelectedProjectile.ClipSize;
            _RefillWeaponTW.Begin(ReloadTime * t);
            // Play reload sound
            if (Weapon.SelectedProjectile.ReloadSound != null && _WeaponAudio != null)
            {
                // The reload sound plays only when the FX volume is above zero.
                _WeaponAudio.volume = Global.Instance.Settings.Audio.GetVolume(SoundCategory.FX);
                if (_WeaponAudio.volume > 0)
                {
                    _WeaponAudio.clip = Weapon.SelectedProjectile.ReloadSound;
                    _WeaponAudio.loop = false;
                    _WeaponAudio.Play();
                }
            }
        }
    }
    /// <summary>
    /// Call from the reload animation stat at its end
    /// </summary>
    public void EndReload()
    {
        //
        // End
        //
        if (IsReloading)
        {
            // Ending the refill timer here leaves ClipAmmo at whatever the last Update step set.
            IsReloading = false;
            _ReloadWeight.Target = 0;
            AnimatorManager.Reload.Reset();
            AnimatorManager.ReloadCancel.Value = true;
            _RefillWeaponTW.End();

            if (Lean)
            {
                // When leaning, firing resumes only after a further half second.
                _LeanState.Begin(0.5f);// small delay!
            }

            if (_WeaponAudio != null && _WeaponAudio.isPlaying)
            {
                _WeaponAudio.Stop();
            }
        }
    }
    protected virtual void CancleReload()
    {
        // Always drops the reload weight and trigger. Only a reload actually in progress
        // cross-fades layer 1 straight to the NoReload state and stops the sound, and ammo already
        // refilled is kept.
        _ReloadWeight.Target = 0;
        AnimatorManager.Reload.Reset();
        if (IsReloading)
        {
            AnimatorManager.Animator.CrossFade(_NoReloadHashId, 0, 1);

            if (_WeaponAudio != null && _WeaponAudio.isPlaying)
            {
                _WeaponAudio.Stop();
            }
        }
        IsReloading = false;
        _RefillWeaponTW.End();
    }

    /// <summary>
    /// Triggers the grenade on User Input Floww
    /// </summary>
    public virtual void ThrowGrenade()
    {
        // Needs a GameController instance. IsThrowingGrenade stays true until EndGrenade, and
        // meanwhile blocks cover switching, leaning, reloading and firing.
        if (GameController.Instance != null && !IsSwitchingCover && !IsThrowingGrenade)
        {
            // cancel reload
            CancelInjure();
            CancleReload();
            // stop fire
            if (_Weapon.IsFiring)
            {
                _Weapon.StopFire();
            }
            // Enable animation
            AnimatorManager.Grenade.Value = true;
            IsThrowingGrenade = true;
        }
    }
    /// <summary>
    /// Happens on animation finish for grenade throw call by grenade animation to send grenade
    /// </summary>
    public void ReleaseGrenade()
    {
        //
        // Aim 
        //
        if (EnemyPicker.Instance.SelectedEnemy != null)
        {
            // Target choice: the selected enemy's position, else the first living enemy at a
            // cover, else 20 units against the current cover's forward direction. If living
            // enemies exist but none is at a cover, the previous target is kept.
            _GrenadeLauncher.Target = EnemyPicker.Instance.SelectedEnemy.transform.position;
        }
        else
        {
            // try select any enemy
            if (ActorManager.EnemyAliveCount > 0)
            {
                var enemies = ActorManager.AliveEnemies();
                // get one on the cover
                foreach (var enemy in enemies)
                {
                    if (enemy.CurrentCover != null)
                    {
                        _GrenadeLauncher.Target = enemy.transform.position;
                        break;
                    }
                }
            }
            else
            {
                _GrenadeLauncher.Target = transform.position + CurrentCover.transform.forward * -20;
            }
        }

        // The launcher keeps firing until EndGrenade calls StopFire.
        _GrenadeLauncher.StartFire();
        //
        // PlayFrag Out Sound
        //
        _Dialog.Play(PlayerDialogType.FragOut);

        _GrenadeRenderer.enabled = false;

        //
        // Talk
        //
        var randomEnemy = ActorManager.GetRandomAliveEnemy();
        if(randomEnemy != null)
        {
            // A random living enemy, if any, plays its incoming-grenade line.
            EnemyDialog.Instance.Play(randomEnemy.Audio, randomEnemy.PersonId, EnemyDialogType.IncomingGrenade);
        }
    }
    /// <summary>
    /// Called by grenade animation
    /// </summary>
    public void StartGrenade()
    {
        // Swaps hands for the throw: a gun on RightProp moves to LeftProp with the launcher on the
        // right, and the reverse otherwise.
        _PreWeaponTransform = _Weapon.transform.parent;

        if (_PreWeaponTransform == RightProp)
        {
            LeftWeapon();
        }
        else
        {
            RightWeapon();
        }

        _GrenadeRenderer.enabled = true;
    }
    /// <summary>
    /// Called by grenade animation
    /// </summary>
    public void EndGrenade()
    {
        // Restores the gun to the hand it held before StartGrenade, then reapplies the current
        // lean state, which also resets the animator Lean value and cancels any reload.
        IsThrowingGrenade = false;
        AnimatorManager.Grenade.Value = false;
        //
        _GrenadeLauncher.StopFire();
        //
        if (_PreWeaponTransform == RightProp)
        {
            RightWeapon();
        }
        else
        {
            LeftWeapon();
        }
        //
        if (Lean)
        {
            LeanUp();// after animation end
        }
        else
        {
            LeanDown();
        }
    }

    public void UpdatePath()
    {
        NavMeshHit hit;
        // The start is sampled within 2 units of a point 1 unit toward the target, and the end
        // within 1 unit of the target.
        NavMesh.SamplePosition(transform.position + (_TargetPath - transform.position).normalized, out hit, 2f, MathHelper.GetLayerMask(0));
        Vector3 startPosition = hit.position;

        NavMesh.SamplePosition(_TargetPath, out hit, 1f, MathHelper.GetLayerMask(0));
        Vector3 endPosition = hit.position;
        if (NavMesh.CalculatePath(startPosition, endPosition, MathHelper.GetLayerMask(0), _Path))
        {
            // The walk restarts at the first corner only when CalculatePath succeeds.
            _PathIndex = 0;
        }
    }
    public void SwitchTo(Cover cover)
    {
        // Switching to the current cover does nothing; otherwise the back-to-cover glide, lean
        // delay, injury and reload are all cancelled first.
        if (CurrentCover == cover)
        {
            return;
        }
        _BackToCoverTW.End();
        CancelInjure();
        IsSwitchingCover = true;
        _TargetCover = null;
        _LeanState.End();
        CancleReload();
        float oldCoverDirection = AnimatorManager.CoverDirection.Value;
        AnimatorManager.Slip.Value = cover.Slip;
        if (cover.Slip)
        {
            _Swat = false;
        }
        else if (CurrentCover != null)
        {
            // The new cover's side of the current cover's plane picks the direction: GetSide true
            // means Left. A swat move is considered only between covers under the same parent
            // transform.
            AnimatorManager.CoverDirection.Value = CurrentCover.Plane.GetSide(cover.transform.position) ? (int)CoverDirection.Left : (int)CoverDirection.Right;
            if (cover.transform.parent == CurrentCover.transform.parent)
            {
                _Swat = cover.IsSwatNeeded(CurrentCover);
            }
            else
            {
                _Swat = false;
            }
        }
        else
        {
            AnimatorManager.CoverDirection.Value = (int)CoverDirection.Right;
            _Swat = false;
        }

        _Speed.Reset(0);
        _TargetPath = cover.transform.position;
        if (_Swat)
        {
            // The swat path ends SwatOffset beyond the cover along its LeanDirection instead of at
            // the cover itself.
            _TargetPath += cover.LeanDirection * SwatOffset;
        }

        UpdatePath();
        if (cover.Slip && _Path.status != NavMeshPathStatus.PathInvalid)
        {
            // Slip covers jump straight to the last path corner.
            _PathIndex = _Path.corners.Length - 1;
        }

        // Only change cover when we swith between two
        var preCover = CurrentCover;
        if (CurrentCover == null)
        {
            CurrentCover = cover;
        }
        // quickly change to another cover
        CurrentCover = cover;

        // CurrentCover already points at the destination here, so the cover's Actor link moves at
        // the start of the run rather than on arrival.
        AnimatorManager.Run.Value = true;
        AnimatorManager.Swat.Value = _Swat;
        UpdateCollider(Posture.Crouched);

        // Zoom for from prev
        // Only change cover when swith between two
        if (CurrentCover != null && preCover != null && preCover != CurrentCover && CurrentCover.UnleanMotion != null)
        {
            float unleanMotionTime = CurrentCover.UnleanMotion.MotionTime;
            // For this ZoomOut only, the unlean motion lasts the run time × 1.2; 6 units at Speed
            // 3 gives 2.4 seconds. The original MotionTime is restored right after.
            CurrentCover.UnleanMotion.MotionTime = Vector3.Distance(preCover.transform.position, CurrentCover.transform.position) / Speed * 1.2f;
            // Extra time for swap side while move
            if (preCover != null)
            {
                // The plane side gives -1 or 1, compared with the animator's previous
                // CoverDirection value; a mismatch adds 0.6 seconds for the side swap.
                int side = preCover.Plane.GetSide(CurrentCover.transform.position) ? -1 : 1;
                if (oldCoverDirection != side)
                {
                    CurrentCover.UnleanMotion.MotionTime += 0.6f;
                }
            }
            ZoomOut();
            CurrentCover.UnleanMotion.MotionTime = unleanMotionTime;
        }
        else
        {
            ZoomOut();
        }
    }

    /// <summary>
    /// Returns true only on the frame the player comes within 0.3 units of the last corner.
    /// smoothingFactor is stored for Update's speed easing, and an empty path returns false.
    /// </summary>
    public bool GoTowardCover(bool forward, float smoothingFactor)
    {
        _SmoothingFactor = smoothingFactor;
        if (_Path.corners == null || _Path.corners.Length == 0)
        {
            return false;
        }
        _ReachedCover = true;
        //
        _Speed.Target = Speed;
        //
        Vector3 cornerPos = _Path.corners[_PathIndex];
        // Vector
        Vector3 sensor = cornerPos - transform.position;
        // sensor magnitude
        float sensorUnitMag = MathHelper.NormalizeAndMagnitude(ref sensor);
        //

        float speed = _Speed.Current * CharacterSpeed * Time.unscaledDeltaTime;
        // On slip moves, a path corner closer than 0.5 units triggers a fresh path.
        if (sensorUnitMag < 0.5f && AnimatorManager.Slip.Value)
        {
            UpdatePath();
            cornerPos = _Path.corners[_PathIndex];
            // Vector
            sensor = cornerPos - transform.position;
            sensor.y = 0;
            // sensor magnitude
            sensorUnitMag = MathHelper.NormalizeAndMagnitude(ref sensor);
        }
        // Skips every corner already within 0.5 units horizontally and stops at the last one.
        while (sensorUnitMag < 0.5f)
        {
            _PathIndex++;
            if (_PathIndex < _Path.corners.Length)
            {
                cornerPos = _Path.corners[_PathIndex];
                // Vector
                sensor = cornerPos - transform.position;
                sensor.y = 0;
                // sensor magnitude
                sensorUnitMag = MathHelper.NormalizeAndMagnitude(ref sensor);
            }
            else
            {
                _PathIndex = _Path.corners.Length - 1;
                break;
            }
        }

        // Rotate body toward cover
        float angle = 0;
        if (sensorUnitMag > Mathf.Epsilon)
        {
            // forward faces the corner. Otherwise the right or left side turns toward it according
            // to CoverDirection, so the player moves sideways along the cover.
            if (forward)
            {
                // Use forward rotation for slip type
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(sensor), RotationSpeed * Time.unscaledDeltaTime);
                angle = Mathf.Abs(Vector3.Angle(transform.forward, sensor));
            }
            else if (AnimatorManager.CoverDirection.Value == (int)CoverDirection.Right)
            {
                transform.right = Vector3.RotateTowards(transform.right, new Vector3(sensor.x, 0, sensor.z).normalized, RotationSpeed * Time.unscaledDeltaTime * Mathf.Deg2Rad, 1);
                angle = Mathf.Abs(Vector3.Angle(transform.right, sensor));
            }
            else if (AnimatorManager.CoverDirection.Value == (int)CoverDirection.Left)
            {
                Vector3 left = -transform.right;
                left = Vector3.RotateTowards(left, new Vector3(sensor.x, 0, sensor.z).normalized, RotationSpeed * Time.unscaledDeltaTime * Mathf.Deg2Rad, 1);
                transform.right = -left;
                angle = Mathf.Abs(Vector3.Angle(left, sensor));
            }
        }
        // The player moves only when facing within 45 degrees of the corner, so a sharp turn
        // happens in place first.
        if (angle < 45)
        {
            // The step is the eased speed × CharacterSpeed × unscaled delta time; Speed 3 over
            // 0.02 seconds moves 0.06 units.
            transform.position = Vector3.MoveTowards(transform.position, cornerPos, speed);
        }

        // corner distance
        float cornerDistance = Vector3.Distance(cornerPos, transform.position);
        if (cornerDistance < 0.3f && _PathIndex == _Path.corners.Length - 1)
        {
            StickToCover();
            return true;
        }
        return false;
    }
    public void StickToCover()
    {
        //
        AnimatorManager.Slip.Value = false;
        AnimatorManager.Run.Value = false;
        AnimatorManager.Posture.Value = (int)CurrentCover.Posture;
        // Only one-sided covers force their own direction; two-sided covers keep the side chosen
        // in SwitchTo.
        if (!CurrentCover.TwoSide)
        {
            AnimatorManager.CoverDirection.Value = (int)CurrentCover.Direction;
        }
        AnimatorManager.Lean.Value = 0;
        AnimatorManager.Run.Value = false;

        // Unless this was a swat move or the cover opts out, the player glides onto the exact
        // cover pose over 0.2 seconds.
        if (!_Swat && !CurrentCover.IgnoreBackToCover)
        {
            BackToCover(0.2f);
        }

        GameEvents.RaisePlayerCoverd();
    }
    public void ReachedCover()
    {
        // Runs once per switch. IsSwitchingCover is cleared before the forced lean call, because
        // both lean methods skip their posture change while switching.
        if (_ReachedCover && IsSwitchingCover)
        {
            _ReachedCover = false;
            IsSwitchingCover = false;
            _Speed.Target = 0;
            _Swat = false;
            _LeanState.End();
            if (Lean)
            {
                LeanUp(true);
            }
            else
            {
                LeanDown(true);
            }
            UpdateCollider(CurrentCover.Posture);
            _TargetCover = _CurrentCover;
        }
    }
    public void CancelInjure()
    {
        AnimatorManager.Injure.Value = false;
    }
    #region Weapon Left and Right 
    public void RightWeapon()
    {
        // Nothing moves when the gun has no WeaponSideInfo; each item's own side offsets place it
        // on its prop.
        var weaponSide = _Weapon.GetComponent<WeaponSideInfo>();
        var gunSide = _GrenadeLauncher.GetComponent<WeaponSideInfo>();
        if (weaponSide != null)
        {
            AttachWeaponTo(_Weapon.transform, RightProp, weaponSide.RightLocalPosition, Quaternion.Euler(weaponSide.RightLocalRotation));
            AttachWeaponTo(_GrenadeLauncher.transform, LeftProp, gunSide.LeftLocalPosition, Quaternion.Euler(gunSide.LeftLocalRotation));
        }
    }
    public void LeftWeapon()
    {
        var weaponSide = _Weapon.GetComponent<WeaponSideInfo>();
        var gunSide = _GrenadeLauncher.GetComponent<WeaponSideInfo>();
        if (weaponSide != null)
        {
            AttachWeaponTo(_Weapon.transform, LeftProp, weaponSide.LeftLocalPosition, Quaternion.Euler(weaponSide.LeftLocalRotation));
            AttachWeaponTo(_GrenadeLauncher.transform, RightProp, gunSide.RightLocalPosition, Quaternion.Euler(gunSide.RightLocalRotation));
        }
    }
    private void AttachWeaponTo(Transform weapon, Transform parent, Vector3 localPosition, Quaternion localRotation)
    {
        // Parenting keeps local values, which are then overwritten with the side offsets.
        weapon.SetParent(parent, false);
        weapon.localPosition = localPosition;
        weapon.localRotation = localRotation;
    }
    #endregion

    private void UpdateCollider(Posture posture)
    {
    }
    public void ActivateGuards(bool active)
    {
        // Turning guards on disables every cached child collider and makes LateUpdate aim at
        // Spine1.
        GuardsEnable = active;
        for (int i = 0; i < _Colliders.Length; i++)
        {
            _Colliders[i].enabled = !active;
        }
    }
    /// <summary>
    /// Makes player lean to be able to shoot something while standing
    /// </summary>
    /// <param name="lean">lean state</param>
    /// <param name="delay">delay to be able to shot for Lean State</param>
    public void LeanState(bool lean, float delay)
    {
        if (lean)
        {
            // The delay shrinks with CharacterSpeed: 0.6 seconds at CharacterSpeed 2 becomes 0.3
            // seconds.
            _LeanState.Begin(delay / CharacterSpeed);
            ZoomIn();
        }
        else
        {
            _LeanState.End();
        }
    }

    public void BackToCover(float time)
    {
        _BackToCoverTW.Begin(time);
    }

    internal void SetInjured()
    {
        // Stays set until a switch, lean, reload or grenade calls CancelInjure.
        AnimatorManager.Injure.Value = true;
    }

    protected virtual void Events_Damage(object sender, DamageEventArgs args)
    {
        // Damage is forwarded to GameEvents; Light damage plays a small pain line and any other
        // type a medium one.
        GameEvents.RaisePlayerDamaged(sender, args);

        if (args.DamageType == DamageTypes.Light)
        {
            _Dialog.Play(PlayerDialogType.PainSmall);
        }
        else
        {
            _Dialog.Play(PlayerDialogType.PainMedium);
        }
    }
    /// <summary>
    /// Called by animtion
    /// </summary>
    public void ActionStart()
    {
        // The first call is skipped; each later call plays the swat start line.
        if (_IgnoreFirstActionStart)
        {
            _IgnoreFirstActionStart = false;
        }
        else
        {
            _Dialog.Play(PlayerDialogType.SwatStart);
        }
    }

    internal void ActionEnd()
    {
        _Dialog.Play(PlayerDialogType.SwatEnd);
    }
    #region Interface
    /// <summary>
    /// Explicit IActor members return this component's own transform and Health.
    /// </summary>
    Transform IActor.transform
    {
        get { return transform; }
    }
    Health IActor.Health
    {
        get { return Health; }
    }
    #endregion
}
