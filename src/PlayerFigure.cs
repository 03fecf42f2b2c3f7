/*
 * Player figure: turns axis input into velocity, keeps health drawn as heart images, and holds the
 * shield and speed state that buff tasks change through locked methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerFigure : Figure
{
    private int health = 5;
    public int score { get; private set; }
    private bool invincibility;
    private int shields;
    private float horizontalInput;
    private float verticalInput;
    public GameObject effect;
    public GameObject deathScreen;
    [SerializeField]
    private Image[] hearts;

    protected override void Start()
    {
        base.Start();
        // Paints the hearts for the starting health.
        UpdateHealth(health);
    }

    public override bool IsEnemy(Figure figure)
    {
        return figure is EnemyFigure;
    }

    public override void PushEnemy(Figure figure)
    {
        // Only a visual effect; the damage comes from the enemy's own collision handler.
        Instantiate(effect, transform.position, Quaternion.identity);
    }

    public override void ActivateBuff(Buff buff)
    {
        buff.ActivateBuff(this);
        Destroy(buff.gameObject);
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        horizontalInput = Input.GetAxis("Horizontal");
        verticalInput = Input.GetAxis("Vertical");

        // Velocity is only topped up below the limit, so speed can pass it by one step's increase.
        if (rb.velocity.magnitude < moveSpeedLimit)
        {
            rb.velocity += new Vector3(horizontalInput * moveAcceleration, 0, verticalInput * moveAcceleration);
        }
    }

    public void GetDamage(int damage)
    {
        UpdateHealth(health - damage);
    }

    public void GetHealing(int heal)
    {
        UpdateHealth(health + heal);
    }

    private void UpdateHealth(int newHealth)
    {
        // Any change is dropped while shielded, healing too, and so is anything above six, e.g.
        // healing at 6 keeps 6.
        if (invincibility || newHealth > 6)
        {
            return;
        }

        health = newHealth;
        for (int i = 0; i < hearts.Length; i++)
        {
            // Heart i is red when health exceeds i: health 3 colours hearts 0–2 red.
            hearts[i].color = health > i ? Color.red : Color.black;
        }
        if (health <= 0)
        {
            deathScreen.SetActive(true);
            Time.timeScale = 0;
        }
    }

    public void AddScore(int pointsAmount)
    {
        score += pointsAmount;
    }

    public void FeelInvincible(bool invincible)
    {
        lock (this)
        {
            // A counter, so two overlapping shields give 2, and the first expiry still leaves
            // invincibility on.
            shields += invincible ? 1 : -1;
            invincibility = shields > 0;
        }
    }
    public void GetSpeedy(float factor)
    {
        lock (this)
        {
            moveAcceleration *= factor;
            moveSpeedLimit *= factor;
            rotationSpeed *= factor;
        }
    }
}
