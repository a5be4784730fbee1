/*
 * Shows the current stance in the equipment bar, flanked by its neighbours, by turning each
 * PlayerStance.Stance into one of the sprite fields. PlayerStance calls UpdateUi with the
 * previous, current and next stance whenever it changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiEquipment : MonoBehaviour
{
    public Image leftItem;
    public Image currentItem;
    public Image rightItem;
    public Sprite neutral;
    public Sprite bow;
    public Sprite woodSword;
    public Sprite ironSword;
    public Sprite axe;
    public Sprite pickaxe;
    public Sprite rod;
    public Sprite hammer;
    public Sprite build;
    public Sprite plant;
    

    private Sprite GetSprite(PlayerStance.Stance stance)
    {
        // Sword shows ironSword; Neutral and any unlisted value fall to the neutral sprite.
        switch (stance)
        {
            case PlayerStance.Stance.Hammer:
                return hammer;
            case PlayerStance.Stance.Build:
                return build;
            case PlayerStance.Stance.Sword:
                return ironSword;
            case PlayerStance.Stance.Bow:
                return bow;
            case PlayerStance.Stance.Pickaxe:
                return pickaxe;
            case PlayerStance.Stance.Axe:
                return axe;
            case PlayerStance.Stance.Fishing:
                return rod;
            case PlayerStance.Stance.Planting:
                return plant;
            default:
                return neutral;
        }
    }

    /// <summary>
    /// The arguments map in order to the left, centre and right images, and each is looked up
    /// separately.
    /// </summary>
    public void UpdateUi(PlayerStance.Stance left, PlayerStance.Stance current, PlayerStance.Stance right)
    {
        leftItem.sprite = GetSprite(left);
        currentItem.sprite = GetSprite(current);
        rightItem.sprite = GetSprite(right);
    }
}
