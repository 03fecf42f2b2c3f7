/*
 * Steers an enemy toward the player in bursts: after movementFrequency seconds it pushes every
 * frame for about one second, then resets the timer and rerolls its random factors.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    private PlayerFigure player;
    private EnemyFigure enemy;
    private float timer = 0;
    public float movementFrequency;
    private float speedR = 1;
    private float pointL = 1;
    private float pointR = 1;
    private Vector3 directionPointer;

    void Start()
    {
        player = FindObjectOfType<PlayerFigure>();
        enemy = GetComponent<EnemyFigure>();
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (timer > movementFrequency)
        {
            // With pointL and pointR both 1 this is the vector to the player; the 0.9–1.1 rolls
            // skew the target, and a farther player gives a harder push.
            directionPointer = player.transform.position * pointL - transform.position * pointR;
            if (enemy.rb.velocity.magnitude < enemy.moveSpeedLimit)
            {
                enemy.rb.velocity += directionPointer * enemy.moveAcceleration * speedR;
            }
            if (timer - movementFrequency > 1)
            {
                timer = 0;
                pointL = Random.Range(0.9f, 1.1f);
                pointR = Random.Range(0.9f, 1.1f);
                speedR = Random.Range(0.2f, 1f);
            }
        }
    }
}
