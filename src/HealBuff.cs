/*
 * Restores one health point; PlayerFigure drops a heal that would go above six.
 */
using UnityEngine;

public class HealBuff : Buff
{
    public override void ActivateBuff(PlayerFigure player)
    {
        player.GetHealing(1);
    }
}
