using UnityEngine;

/// <summary>
/// Picked up through Figure collisions; PlayerFigure applies the buff and then destroys its object.
/// </summary>
public abstract class Buff : MonoBehaviour
{
    public abstract void ActivateBuff(PlayerFigure player);
}
