/*
 * Runs a reward chest with a cooldown: clicking it when openable spills gold that is picked up
 * automatically, records the open time in milliseconds and saves it onto the matching built chest
 * trap in the player's kingdom. AI then counts down from that time, showing minutes and seconds
 * until the cooldown passes, when SetTime switches to the closed sprite and allows another click.
 * Dying spills the gold once more without autopick and removes the object after 5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChestController : TrapController
{
    public Text hour;
    public Sprite destroy;
    public Sprite closed;
    public long time_to_open;
    private bool canOpen = false;
    
    private bool isGold = true;

    public override IEnumerator Defend()
    {
        yield return null;
    }

    public override void Idle()
    {
        
    }

    public override void OnClick()
    {
        if(canOpen)
        {
            StartCoroutine(CreateGold(true));
            // Ticks are 100 nanoseconds, so dividing by 10000 gives milliseconds, the unit AI
            // compares against.
            time_to_open = System.DateTime.Now.Ticks/10000;
            foreach (TrapBuilding item in Game.game.player.kingdom.traps)
            {
                if (item.isBuild && item.type == Trap.TrapType.CHEST)
                {
                    // The saved trap is matched by its stored x and y against this chest's rounded
                    // position, and only the first match is updated.
                    if (item.x == Mathf.RoundToInt(this.transform.position.x))
                    {
                        if (item.y == Mathf.RoundToInt(this.transform.position.y))
                        {
                            item.date = time_to_open;
                            break;
                        }
                    }
                }
            }
            Game.SaveGame();
        }
    }

    public override Vector2 Move()
    {
        Rigidbody2D rigidbody2D = GetComponent<Rigidbody2D>();
        return rigidbody2D.velocity;
    }

    protected override void AI()
    {
        if(time_to_open > 0)
        {
            hour.transform.parent.gameObject.SetActive(true);
            long now = System.DateTime.Now.Ticks / 10000;
            long diff = now - time_to_open;
            // Remaining time is the chest's duration minus elapsed milliseconds, truncated to
            // whole seconds; e.g. -500 ms becomes 0, so opening is allowed only once it is at
            // least a full second overdue.
            long time = ((Chest)entity).GetTime() - diff;
            SetTime(time/1000);
        }
    }

    private void SetTime(long time)
    {
        // E.g. 125 seconds gives m 2 and s 5, shown as 2:05; the zero pad applies below 10
        // seconds.
        int s = Mathf.RoundToInt(time % 60);
        int m = Mathf.FloorToInt(time/60);
        if(time < 0)
        {
            hour.transform.parent.gameObject.SetActive(false);
            GetComponentInChildren<SpriteRenderer>().sprite = closed;
            canOpen = true;
        }
        else
        {
            if (s >= 10)
            {
                GetComponentInChildren<SpriteRenderer>().sprite = destroy;
                hour.text = m.ToString() + ":" + s.ToString();
                canOpen = false;
            }
            else
            {
                GetComponentInChildren<SpriteRenderer>().sprite = destroy;
                hour.text = m.ToString() + ":0" + s.ToString();
                canOpen = false;
            }
        }
    }

    public override IEnumerator Skill()
    {
        yield return null;
    }

    protected override void Init()
    {
        isGuarding = true;
        if (entity == null)
        {
            entity = new Chest();
        }
    }

    protected override bool IsAttackAnimation()
    {
        return false;
    }
    private void CreateGold(Vector3 position, int amount)
    {
        GameObject pref = Instantiate(Items.GOLD as GameObject);
        pref.GetComponentInChildren<GoldController>().gold = amount;
        pref.transform.position = position;
        pref.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 300));
    }

    private IEnumerator CreateGold(bool autopick)
    {
        // One coin per unit of gold, 0.1 seconds apart, each pushed up with a random sideways
        // force of up to 120 in either direction.
        for (int i = 0; i < ((Chest)entity).GetGold(); i++)
        {
            GameObject gold = Instantiate(Items.GOLD as GameObject);
            gold.GetComponentInChildren<GoldController>().gold = 1;
            gold.GetComponentInChildren<GoldController>().autopick = autopick;
            gold.transform.position = new Vector3(this.transform.position.x + 1.5f, this.transform.position.y + 1, this.transform.position.z - 1);
            int xRand = Rand.GetInstance().getInt(0, 120);
            if (Rand.GetInstance().getBool())
            {
                xRand *= -1;
            }
            gold.GetComponent<Rigidbody2D>().AddForce(new Vector2(xRand, 300));
            yield return new WaitForSeconds(0.1f);
        }
    }

    protected override IEnumerator Die(Entity byEntity)
    {
        Animator animator = gameObject.GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetBool("IsDied", true);
        }
        SetLayerRecursively(gameObject, Layers.DIED);
        this.isDead = true;
        GetComponentInChildren<SpriteRenderer>().sprite = destroy;
        // isGold limits the death spill to a single run even if Die is started again.
        if (isGold)
        {
            isGold = false;
            StartCoroutine(CreateGold(false));
        }
        yield return new WaitForSeconds(5);

        Destroy(gameObject);
    }
}
