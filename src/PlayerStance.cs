/*
 * Cycles the player through a fixed ring of nine stances, keeping the Animator's "weapon" integer
 * and the equipment bar in step. ChangeLeft and ChangeRight move an index with wraparound, set the
 * public stance field, update the animation and have UiEquipment show the previous, current and
 * next stances. A separate interrupt flag, read by CanInterrupt, is switched off by
 * RestrictInterupt, which also stops the walking and running animations, and back on by
 * AllowInterupt.
 */
using UnityEngine;

public class PlayerStance : MonoBehaviour
{
    [System.Serializable]
    public enum Stance { Neutral, Hammer, Build, Sword, Bow, Pickaxe, Axe, Fishing, Planting }

    private Animator _anim;
    private Stance[] _availablePlayerStances;
    /// <summary>
    /// Index into _availablePlayerStances; it starts at 0, which matches the initial Neutral
    /// stance.
    /// </summary>
    private int _currentState;
    public Stance stance;
    private bool _interrupt;
    private UiEquipment _equipment;

    private void Start()
    {
        _interrupt = true;
        _anim = GetComponent<Animator>();
        stance = Stance.Neutral;
        // Cycling follows this array's order, not the enum's: right from Neutral goes to Build,
        // then Hammer.
        _availablePlayerStances = new Stance[] { Stance.Neutral, Stance.Build, Stance.Hammer, Stance.Axe,Stance.Fishing ,Stance.Pickaxe,Stance.Planting, Stance.Sword, Stance.Bow};
        _equipment = GameObject.FindGameObjectWithTag("GameController").GetComponent<UIElements>().Equipments.GetComponent<UiEquipment>();
        SetUiChange();
    }

    private void SetAnimWeapon(Stance stance)
    {
        if (_anim == null)
        {
            return;
        }

        // Neutral, Build and Planting all fall to the default weapon value 0; Sword also fires the
        // attachSword trigger.
        switch (stance)
        {
            case Stance.Sword:
                _anim.SetInteger("weapon", 1);
                _anim.SetTrigger("attachSword");
                break;
            case Stance.Bow:
                _anim.SetInteger("weapon", 2);
                break;
            case Stance.Fishing:
                _anim.SetInteger("weapon", 3);
                break;
            case Stance.Axe:
                _anim.SetInteger("weapon", 4);
                break;
            case Stance.Hammer:
                _anim.SetInteger("weapon", 5);
                break;
            case Stance.Pickaxe:
                _anim.SetInteger("weapon", 6);
                break;
            default:
                _anim.SetInteger("weapon", 0);
                break;
        }
    }

    public void ChangeLeft()
    {
        _currentState--;
        // Going below zero wraps to the last index, so left from Neutral (0) gives Bow (8).
        if (_currentState < 0)
        {
            _currentState = _availablePlayerStances.Length - 1;
        }

        stance = _availablePlayerStances[_currentState];

        SetAnimWeapon(_availablePlayerStances[_currentState]);
        SetUiChange();   
    }

    public void ChangeRight()
    {
        _currentState++;
        if (_currentState >= _availablePlayerStances.Length)
        {
            _currentState = 0;
        }

        stance = _availablePlayerStances[_currentState];

        SetAnimWeapon(_availablePlayerStances[_currentState]);
        SetUiChange();
    }

    public void SetUiChange()
    {
        // Neighbours wrap at both ends: at index 0 the left slot shows Bow and the right slot
        // shows Build.
        var left = (_currentState - 1) < 0 ? _availablePlayerStances[_availablePlayerStances.Length - 1] : _availablePlayerStances[_currentState - 1];
        var right = (_currentState + 1) >= _availablePlayerStances.Length ? _availablePlayerStances[0] : _availablePlayerStances[_currentState + 1];
        var current = _availablePlayerStances[_currentState];

        _equipment.UpdateUi(left, current, right);
    }

    public bool CanInterrupt()
    {
        return _interrupt;
    }

    public void RestrictInterupt()
    {
        _interrupt = false;
        _anim.SetBool("walking", false);
        _anim.SetBool("running", false);
    }
    
    public void AllowInterupt()
    {
        _interrupt = true;
    }
}
