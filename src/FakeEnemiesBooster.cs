/*
 * Booster that turns on ActorManager's fake-enemies mode and leaves a frozen, re-skinned copy of
 * the player at the player's position. The copy is built once on first use and then only shown and
 * hidden. CreateGhost strips the clone down to a visual by disabling behaviours and colliders and
 * by making rigidbodies kinematic. StartBooster then copies the player's current upper and lower
 * animator states onto the clone and freezes it.
 */
using Skill.Framework;
using UnityEngine;

public class FakeEnemiesBooster : BoosterItem
{
    public Material GhostMaterial;
    private GameObject _Ghost;
    private Animator _GhostAnimator;

    public override BoosterType BoosterType
    {
        get { return global::BoosterType.FakeEnemies; }
    }

    protected override void StartBooster()
    {
        base.StartBooster();
        ActorManager.FakeEnemies(true);

        if (_Ghost == null)
        {
            CreateGhost();
        }
        // The animator was disabled along with every other Behaviour in CreateGhost, so it must be
        // re-enabled and given speed before the states are copied.
        _GhostAnimator.enabled = true;
        _GhostAnimator.speed = 1f;

        _Ghost.SetActive(true);
        _Ghost.transform.position = ActorManager.Player.transform.position;

        var srcAnim = ActorManager.Player.AnimatorManager.Animator;

        // Layer 1 and layer 0 are copied separately, each at the player's current normalized time.
        var upperState = srcAnim.GetCurrentAnimatorStateInfo(1);

        _GhostAnimator.CrossFade(upperState.fullPathHash, 0, 1, upperState.normalizedTime);

        var lowerState = srcAnim.GetCurrentAnimatorStateInfo(0);

        _GhostAnimator.CrossFade(lowerState.fullPathHash, 0, 0, lowerState.normalizedTime);

        // A speed of zero holds the clone in the copied pose for the rest of the booster.
        _GhostAnimator.speed = 0f;
    }

    /// <summary>
    /// Depth first: children are handled before the parent's own colliders.
    /// </summary>
    private void DisableCollidersRecursive(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            DisableCollidersRecursive(parent.GetChild(i));
        }

        var cols = parent.GetComponents<Collider>();
        foreach (var col in cols)
        {
            // A collider with no Renderer beside it has its whole GameObject deactivated;
            // otherwise only the collider is disabled, so that visible parts stay shown.
            if (col.GetComponent<Renderer>() == null)
            {
                col.gameObject.SetActive(false);
            }
            else
            {
                col.enabled = false;
            }
        }
    }

    private void CreateGhost()
    {
        _Ghost = Instantiate(ActorManager.Player.gameObject);
        var comps = _Ghost.GetComponentsInChildren<Component>();
        foreach (var c in comps)
        {
            if (c is Animator)
            {
                _GhostAnimator = (Animator)c;
            }

            // Animator derives from Behaviour, so it is disabled here too after being captured
            // above.
            if (c is Behaviour)
            {
                ((Behaviour)c).enabled = false;
            }
            else if (c is Collider)
            {
                ((Collider)c).enabled = false;
            }
            else if (c is Rigidbody)
            {
                ((Rigidbody)c).isKinematic = true;
            }
        }

        var renderers = _Ghost.GetComponentsInChildren<Renderer>();
        foreach (var ren in renderers)
        {
            // The materials array is edited and then assigned back, so every slot gets its own
            // ghost material instance that keeps the original main texture.
            var mats = ren.materials;
            if (mats != null && mats.Length > 0)
            {
                for (int i = 0; i < mats.Length; i++)
                {
                    var mat = new Material(GhostMaterial);
                    mat.mainTexture = mats[i].mainTexture;

                    mats[i] = mat;
                }
                ren.materials = mats;
            }
        }

        DisableCollidersRecursive(_Ghost.transform);
    }

    protected override void EndBooster()
    {
        base.EndBooster();
        ActorManager.FakeEnemies(false);
        // The ghost is hidden, not destroyed, and is reused on the next activation.
        _Ghost.SetActive(false);
    }
}
