using System.Threading.Tasks;
using UnityEngine;

public class SpeedBuff : Buff
{
    public float duration = 10f;
    public override async void ActivateBuff(PlayerFigure player)
    {
        await Task.Run(async () =>
        {
            // Doubles and then halves the movement stats, so overlapping pickups still restore
            // them in the end.
            player.GetSpeedy(2f);
            await WaitUnpaused(duration);
            player.GetSpeedy(0.5f);
        });
    }
}
