/*
 * Turns the player's button presses into actions according to the stance held by PlayerStance.
 * Update handles Pause first. Then, only when not paused and the stance allows interruption, it
 * cycles stances and sends the Interact button to one Do method per stance. Several of these check
 * a box in front of the player with GetHits, act on a suitably tagged object there and turn the
 * player toward it. Many call RestrictInterupt, which blocks input until CanInterrupt is true
 * again. Pause is shared state: PlayerMovement reads it through IsPaused, and the forge and build
 * menus set it.
 */
using TMPro;
using UnityEngine;

public class Interact : MonoBehaviour
{
    public float standardInteractionRange = 1f;
    public float plantingInteractionRange = 2f;
    public bool debugShowRay = false;
    private PlayerStance _playerStance;
    private CreateBuilding _createBuilding;
    private Stats _myStats;
    private bool _pause = false;
    private Animator _anim;

    private GameObject _inventoryPanel;
    private GameObject _forgeScreen;

    public bool Pause
    {
        get { return _pause; }
        set
        {
            _pause = value;
        }
    }

    void Start()
    {
        _playerStance = GetComponent<PlayerStance>();
        _createBuilding = GetComponent<CreateBuilding>();
        _myStats = GetComponent<Stats>();
        _anim = GetComponent<Animator>();

        _inventoryPanel = GameObject.FindGameObjectWithTag("GameController").GetComponent<UIElements>().GlobalInventoryPanel;
        _forgeScreen = GameObject.FindGameObjectWithTag("GameController").GetComponent<UIElements>().ForgeScreen;
    }

    void Update()
    {
        // Checked before the interrupt guard so the menu toggles even mid-action. Each toggle
        // hides the forge screen and closes the build selection, so Pause also closes menus opened
        // by DoNeutral or DoBuild.
        if (Input.GetButtonDown("Pause"))
        {
            Pause = !Pause;
            _inventoryPanel.SetActive(Pause);
            _forgeScreen.SetActive(false);
            _createBuilding.CloseBuildSelection();
        }

        // While paused or during a locked action, no stance change or interaction is processed
        // this frame.
        if (Pause || !_playerStance.CanInterrupt())
        {
            return;
        }


        if (Input.GetButtonDown("ChangeLeft"))
        {
            _playerStance.ChangeLeft();
            // Switching stance also calls Cancel on CreateBuilding, the same call Interact2 makes
            // in Build stance.
            _createBuilding.Cancel();
        }

        if (Input.GetButtonDown("ChangeRight"))
        {
            _playerStance.ChangeRight();
            _createBuilding.Cancel();
        }

        if (_playerStance.stance == PlayerStance.Stance.Neutral)
        {
            if (Input.GetButtonDown("Interact"))
            {
                DoNeutral();
            }
        }
        else if (_playerStance.stance == PlayerStance.Stance.Sword)
        {
            if (Input.GetButtonDown("Interact"))
            {
                DoSwordAttack1();
            }
        }
        else if (_playerStance.stance == PlayerStance.Stance.Bow)
        {
            if (Input.GetButtonDown("Interact"))
            {
                DoBowAttack();
            }
        }
        else if (_playerStance.stance == PlayerStance.Stance.Fishing)
        {
            if (Input.GetButtonDown("Interact"))
            {
                DoFishing();
            }
        }
        else if (_playerStance.stance == PlayerStance.Stance.Axe)
        {
            if (Input.GetButtonDown("Interact"))
            {
                DoChopping();
            }
        }
        else if (_playerStance.stance == PlayerStance.Stance.Hammer)
        {
            if (Input.GetButtonDown("Interact"))
            {
                DoRepair();
            }
        }
        else if (_playerStance.stance == PlayerStance.Stance.Pickaxe)
        {
            if (Input.GetButtonDown("Interact"))
            {
                DoMining();
            }
        }
        else if (_playerStance.stance == PlayerStance.Stance.Planting)
        {
            if (Input.GetButtonDown("Interact"))
            {
                DoPlanting();
            }
        }
        else if (_playerStance.stance == PlayerStance.Stance.Build)
        {
            if (Input.GetButtonDown("Interact"))
            {
                DoBuild();
            }

            // Build is the only stance that also reads Interact2.
            if (Input.GetButtonDown("Interact2"))
            {
                CancelBuild();
            }
        }
    }

    /// <summary>
    /// Draws the box that GetHits tests at the standard range: centred one range ahead, with
    /// half-extents equal to the range, hence the scale times two.
    /// </summary>
    private void OnDrawGizmos()
    {
        if (debugShowRay)
        {
            Vector3 position = transform.position + transform.forward * standardInteractionRange;
            Vector3 scale = Vector3.one * standardInteractionRange;
            Gizmos.DrawCube(position, scale * 2);
        }
    }

    /// <summary>
    /// With distance 0 there is no sweep, only the box at its start. For range 1 that is a 2 by 2
    /// by 2 box centred 1 unit ahead of the player.
    /// </summary>
    private RaycastHit[] GetHits(float interactionRange = 0.0f)
    {
        // Zero stands for the default, so a range of exactly 0 cannot be requested.
        if (interactionRange == 0f)
        {
            interactionRange = standardInteractionRange;
        }

        var origin = transform.position + transform.forward * interactionRange;
        var size = Vector3.one * interactionRange;
        return Physics.BoxCastAll(origin, size, transform.forward, Quaternion.identity, 0f);
    }

    private void RotateToTarget(Transform other)
    {
        // The direction keeps any height difference, so the player can tilt toward targets above
        // or below.
        Vector3 targetDirection = other.transform.position - transform.position;
        transform.rotation = Quaternion.LookRotation(targetDirection, Vector3.up);
    }

    public bool IsPaused()
    {
        return Pause;
    }

    public void DoNeutral()
    {
        var hits = GetHits();
        foreach (var hit in hits)
        {
            
            // Every Forge-tagged hit opens the forge screen and pauses; Pause later closes it.
            if (hit.transform.CompareTag("Forge")) {
                _forgeScreen.SetActive(true);
                Pause = true;
            }
        }
    }

    public void DoSwordAttack1()
    {
        var hits = GetHits();
        _anim.SetTrigger("useSword");
        _playerStance.RestrictInterupt();

        foreach (var hit in hits)
        {
            // The box can include the player's own collider, so it is skipped.
            if (transform == hit.transform)
                continue;

            Stats otherStats = null;

            if (hit.transform.CompareTag("Damageable") || hit.transform.CompareTag("Player"))
            {
                otherStats = hit.transform.gameObject.GetComponent<Stats>();
            }
            // Building parts keep their Stats on the parent object, so the parent's Stats is used.
            if (hit.transform.CompareTag("BuildingTemplate") || hit.transform.CompareTag("BuildingModel"))
            {
                otherStats = hit.transform.parent.gameObject.GetComponent<Stats>();
            }

            if (otherStats != null)
            {
                otherStats.GetDamage(_myStats.attack);
                RotateToTarget(hit.transform);
                // Only the first object with Stats takes damage per swing. The animation and the
                // input lock apply even when nothing is hit.
                return;
            }
        }
    }
    public void DoBowAttack()
    {
        _playerStance.RestrictInterupt();
        // No hit test or damage happens here, only the animation and the input lock.
        _anim.SetTrigger("useBow");
    }

    public void DoBuild()
    {
        if (_createBuilding.IsBuildingSelected())
        {
            _createBuilding.Interact();
        }
        else
        {
            // The first press opens the selection and pauses. Once a building is selected, later
            // presses go to CreateBuilding.Interact.
            _createBuilding.OpenBuildSelection();
            Pause = true;
        }
    }

    public void CancelBuild()
    {
        _createBuilding.Cancel();
    }

    public void DoChopping()
    {
        var hits = GetHits();
        _playerStance.RestrictInterupt();
        _anim.SetTrigger("useAxt");

        foreach (var hit in hits)
        {
            if (transform == hit.transform)
                continue;

            if (hit.transform.CompareTag("Tree"))
            {
                // Mines a fixed 10 from the first Tree-tagged hit only.
                hit.transform.gameObject.GetComponent<Resource>().Mine(10);
                RotateToTarget(hit.transform);
                return;
            }

        }
    }

    public void DoMining()
    {
        var hits = GetHits();
        // No RestrictInterupt call here, so input is not locked during the pickaxe animation.
        _anim.SetTrigger("usePickaxe");

        foreach (var hit in hits)
        {
            if (transform == hit.transform)
                continue;

            if (hit.transform.CompareTag("Rocks"))
            {
                hit.transform.gameObject.GetComponent<Resource>().Mine(10);
                RotateToTarget(hit.transform);
                return;
            }
        }
    }

    public void DoRepair()
    {
        var hits = GetHits();
        _playerStance.RestrictInterupt();
        _anim.SetTrigger("useHammer");

        foreach (var hit in hits)
        {
            if (transform == hit.transform)
                continue;

            // Acts on every building part in the box, not just the first. Unfinished buildings get
            // Build(100) and finished ones Repair(10). A building whose template and model are
            // both hit is handled twice.
            if (hit.transform.CompareTag("BuildingTemplate") || hit.transform.CompareTag("BuildingModel"))
            {
                var building = hit.transform.parent.gameObject.GetComponent<BuildingScript>();
                if (building != null)
                {
                    if (building.buildFinished)
                    {
                        building.Repair(10);
                    }
                    else
                    {
                        building.Build(100);
                    }
                    RotateToTarget(hit.transform);
                }
                
            }
        }
    }

    public void DoPlanting()
    {
        // Uses the larger planting range, and refuses if any blocking tag is anywhere in the box.
        var hits = GetHits(plantingInteractionRange);

        foreach (var hit in hits)
        {
            if (hit.transform.CompareTag("Tree") ||
                hit.transform.CompareTag("Building") ||
                hit.transform.CompareTag("BuildingTemplate") ||
                hit.transform.CompareTag("BuildingModel") ||
                hit.transform.CompareTag("Obstacle"))
            {
                _anim.SetTrigger("shakeHead");
                return;
            }
        }
        // Only the animation and the input lock happen here; no tree is created in this method.
        _anim.SetTrigger("plant");
        _playerStance.RestrictInterupt();
    }

    public void DoFishing()
    {
        // Passing standardInteractionRange gives the same box as the default.
        var hits = GetHits(standardInteractionRange);

        foreach (var hit in hits)
        {
            if (hit.transform.CompareTag("FishingArea"))
            {
                _playerStance.RestrictInterupt();
                _anim.SetTrigger("fishingStart");
                RotateToTarget(hit.transform);
                return;
            }
        }

        // Reached only when no FishingArea is in reach.
        _anim.SetTrigger("shakeHead");
    }
}
