/*
 * An enemy treats only the player as a foe and, on touching it, takes its damage value off the
 * player's health.
 */
using UnityEngine;

public class EnemyFigure : Figure
{
    public int damage = 1;
    public int score = 1;

    public override bool IsEnemy(Figure figure)
    {
        return figure is PlayerFigure;
    }

    public override void PushEnemy(Figure figure)
    {
        (figure as PlayerFigure).GetDamage(damage);
    }
}
