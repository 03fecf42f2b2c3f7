/*
 * Base for the player and enemies: caches the Rigidbody, spins it each physics step, and routes
 * collisions to the subclass's foe or buff handling.
 */
using UnityEngine;

public abstract class Figure : MonoBehaviour
{
    public float moveAcceleration;
    public float moveSpeedLimit;
    public float rotationSpeed;

    public Rigidbody rb { get; private set; }

    public abstract bool IsEnemy(Figure figure);
    public abstract void PushEnemy(Figure figure);

    protected virtual void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    protected virtual void FixedUpdate()
    {
        rb.transform.Rotate(0, rotationSpeed, 0);
    }

    public virtual void ActivateBuff(Buff buff)
    {
    }

    public void OnCollisionEnter(Collision collision)
    {
        // Only the one MonoBehaviour that TryGetComponent returns is checked, so a Figure or Buff
        // must be that component.
        collision.gameObject.TryGetComponent(out MonoBehaviour script);
        if (script == null)
        {
            return;
        }
        if (script is Figure figure && IsEnemy(figure))
        {
            PushEnemy(figure);
        }
        if (script is Buff buff)
        {
            ActivateBuff(buff);
        }
    }
}
