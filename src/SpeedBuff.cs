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
            // them in the end. The delay runs in real time, not game time, and is not stopped by a
            // pause.
            player.GetSpeedy(2f);
            await Task.Delay((int)(duration * 1000));
            player.GetSpeedy(0.5f);
        });
    }
}
