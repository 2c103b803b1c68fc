/*
 * Base component for units and buildings. Start lets the subclass Init run, then assigns a side by
 * setting layers on the object, its Detector child and its weapon, and mirrors the sprite by
 * negating the x scale. Each frame a living non-building unit runs stuck detection, its skill, its
 * AI and walking, while a building only calls Move. Trigger contacts fill a ListMinionsFound with
 * opposing units and buildings, which Walk queries to stop, walk or jump over a block. Weapon
 * contacts go through OnHit, and Die drops bounty gold, moves the layers to DIED and destroys the
 * object after five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class EntityController : MonoBehaviour
{
    /// <summary>
    /// True while the x scale is negated by SetReverse or setReverse; the side setters check it to
    /// flip the sprite back.
    /// </summary>
    private bool isReverse;

    private Rigidbody2D rigidBody;

    private bool comingBackToPosition;

    /// <summary>
    /// Holds opposing objects found by triggers; it is created in Awake so it exists before Start
    /// and before any trigger callback.
    /// </summary>
    private ListMinionsFound listMinions;

    /// <summary>
    /// Jump cooldown: each jump sets it to TIME_FOR_JUMPING, Update counts it down and clamps it to
    /// 0, and Walk only jumps when it is exactly 0.
    /// </summary>
    private float timeToJump = 0;
    public float followDistance = 1f;
    private float TIME_FOR_JUMPING = 5f;

    public bool invencible = false;
    public float scaleX;
    public float scaleY;
    /// <summary>
    /// Cached in Start and used by IgnoreWalls to toggle collisions against opposing buildings.
    /// </summary>
    private Collider2D[] allColliders;
    public bool stop_attacking = false;
    public bool debug = false;

    protected Bounty bounty;


    public Bounty Bounty
    {
        get
        {
            return bounty;
        }

        set
        {
            bounty = value;
        }
    }

    public Transform origin;
    protected bool isDead;
    protected Entity entity;
    protected bool isRetreat;
    protected bool isDefending;
    protected float armor;
    protected bool isBuilding;

    protected bool isAttacking;

    protected bool isFindingEnemy;

    public GameObject followTarget;

    private float speedTarget;
    protected bool stopwalking = false;
    public bool isGuarding;

    public bool kill = false;
    public float speed = 0;
    public int position = 0;
    public bool stopMoving = false;
    public bool isEnemy = false;
    public float time_stopped = 0;
    protected bool stopped_while = false;
    /// <summary>
    /// Written at the end of each live Update, so CheckStopped compares the current position with
    /// the previous frame's.
    /// </summary>
    private Vector3 lastPosition;
    protected bool isTrap = false;
    /// <summary>
    /// Velocity magnitude stored at the end of Update, so CheckStopped reads the previous frame's
    /// value.
    /// </summary>
    public float rigi_velocity = 0;
    public bool isJumping = false;
    /// <summary>
    /// Max-value sentinel until the first jump stores a real block position.
    /// </summary>
    protected Vector3 lastPositionJump = new Vector3(float.MaxValue, float.MaxValue, 0);

    public Entity Entity
    {
        get
        {
            return entity;
        }

        set
        {
            entity = value;
        }
    }

    public bool IsDead
    {
        get
        {
            return isDead;
        }
    }

    void Awake()
    {
        listMinions = new ListMinionsFound();
    }

    public void Retreat()
    {
    }

    public virtual void OnClick()
    {
    }

    void Start()
    {


        allColliders = GetComponents<Collider2D>();
        // Init runs before the weapon receives entity and before isBuilding and isEnemy are read
        // below, so whatever the subclass sets there shapes the rest of Start.
        Init();

        // Any inspector speed is replaced by a value from Rand between 4 and 5.
        speedTarget = speed = Rand.GetInstance().GetFloat(4, 5);

        isRetreat = false;

        // The side is inferred from the layer only when it is not already marked as enemy and the
        // object is not a building.
        if (!isEnemy && !isBuilding)
            isEnemy = (gameObject.layer == Layers.ENEMY ||
            gameObject.layer == Layers.ENEMY_BUILDING) ? true : false;

        rigidBody = GetComponent<Rigidbody2D>();

        var weaponController = GetComponentInChildren<WeaponController>();

        if (weaponController != null)
        {
            // The weapon carries this entity so a struck target can read weapon.entity.weapon.dmg
            // in OnHit.
            weaponController.entity = entity;
            weaponController.isEnemy = isEnemy;
        }

        // Enemy walkers get enemy layers, player walkers are only mirrored, enemy guards get enemy
        // building layers, and player guards get player building layers and are then mirrored.
        if (!isBuilding)
        {
            if (!isGuarding)
            {
                if (isEnemy) SetEnemy(true);
                else SetReverse(true);
            }
            else
            {
                if (isEnemy) SetEnemyGuardian(true);
                else
                {
                    SetPlayerGuarding(true);
                    SetReverse(true);
                }
            }
        }


    }



    // Update is called once per frame
    void Update()
    {

        // Die sets isDead, so kill starts it once.
        if (kill && !isDead)
        {
            StartCoroutine(Die(null));
        }

        if (!isDead && !isBuilding)
        {
            // CheckStopped must run before Walk and before lastPosition is refreshed, or it would
            // compare the position with itself.
            CheckStopped();
            UseSkill();
            AI();
            Walk();
            lastPosition = transform.position;
            rigi_velocity = GetComponent<Rigidbody2D>().velocity.magnitude;
        }

        if (isBuilding) Move();

        // A click is handled only when the gamepad's selected object is this one.
        if (GamepadController.isButton0Down() && GamepadController.ClickSelect() == gameObject)
            OnClick();


        if (timeToJump > 0)
            timeToJump -= Time.deltaTime;
        else
            timeToJump = 0;
    }

    public float GetSpeed()
    {
        return speed;
    }

    /// <summary>
    /// A follower copies an EntityController target's speed so both move at the same pace; other
    /// targets leave speed unchanged.
    /// </summary>
    public void SetTarget(GameObject target)
    {
        followTarget = target;

        if (target.GetComponent<EntityController>() != null)
        {
            speed = target.GetComponent<EntityController>().GetSpeed();
        }
    }

    public bool IsBuilding()
    {
        return isBuilding;
    }

    /// <summary>
    /// Counts time spent with a reported velocity of at least 0.05 but a position unchanged within
    /// V3Equal. After one accumulated second stopped_while turns true, and any frame that moves or
    /// slows resets both values.
    /// </summary>
    void CheckStopped()
    {
        if (rigi_velocity >= 0.05 && V3Equal(lastPosition, transform.position))
        {
            if (time_stopped >= 1)
            {
                stopped_while = true;
            }
            else
            {
                time_stopped += Time.deltaTime;
            }
        }
        else
        {
            stopped_while = false;
            time_stopped = 0;
        }
    }

    /// <summary>
    /// For each opposing building in the found list, enables or disables collision between the
    /// building's Collider2D and every collider on this unit.
    /// </summary>
    void IgnoreWalls(bool ignoreWalls)
    {
        foreach (GameObject obj in listMinions.GetList())
        {
            if (obj != null && isBuildingGameObject(obj))
                foreach (var collider in allColliders)
                    Physics2D.IgnoreCollision(obj.GetComponent<Collider2D>(), collider, ignoreWalls);
        }
    }

    public virtual void Attack()
    {
    }

    protected virtual void UseSkill()
    {
    }



    /// <summary>
    /// Only value true does anything. The object and its children, except those named Detector, go
    /// to ENEMY; a direct Detector child goes to PLAYER_DETECTOR; the weapon goes to WEAPON; and a
    /// mirrored sprite is flipped back.
    /// </summary>
    public void SetEnemy(bool value)
    {
        if (value)
        {
            SetLayerRecursively(gameObject, Layers.ENEMY);
            if (gameObject.transform.Find("Detector") != null)
                gameObject.transform.Find("Detector").gameObject.layer = Layers.PLAYER_DETECTOR;

            var weaponController = GetComponentInChildren<WeaponController>();

            if (weaponController != null)
            {
                weaponController.gameObject.layer = Layers.WEAPON;
                weaponController.isEnemy = true;
            }

            if (isReverse)
                SetReverse(false);

            isEnemy = true;
        }
    }

    /// <summary>
    /// Same pattern as SetEnemy with player building layers; the Detector is looked for directly or
    /// under Body.
    /// </summary>
    public void SetPlayerGuarding(bool value)
    {
        if (value)
        {
            SetLayerRecursively(gameObject, Layers.PLAYER_BUILDING);

            if (gameObject.transform.Find("Detector") != null)
                gameObject.transform.Find("Detector").gameObject.layer = Layers.ENEMY_DETECTOR;
            else if (gameObject.transform.Find("Body") != null && gameObject.transform.Find("Body").Find("Detector") != null)
                gameObject.transform.Find("Body").Find("Detector").gameObject.layer = Layers.ENEMY_DETECTOR;

            var weaponController = GetComponentInChildren<WeaponController>();

            if (weaponController != null)
            {
                weaponController.gameObject.layer = Layers.WEAPON;
                weaponController.isEnemy = false;
            }

            if (isReverse)
                SetReverse(false);

            isEnemy = false;
        }
    }

    /// <summary>
    /// Enemy counterpart of SetPlayerGuarding, with the detector set to PLAYER_DETECTOR.
    /// </summary>
    public void SetEnemyGuardian(bool value)
    {
        if (value)
        {
            SetLayerRecursively(gameObject, Layers.ENEMY_BUILDING);

            if (gameObject.transform.Find("Detector") != null)
                gameObject.transform.Find("Detector").gameObject.layer = Layers.PLAYER_DETECTOR;
            else if (gameObject.transform.Find("Body") != null && gameObject.transform.Find("Body").Find("Detector") != null)
                gameObject.transform.Find("Body").Find("Detector").gameObject.layer = Layers.PLAYER_DETECTOR;

            var weaponController = GetComponentInChildren<WeaponController>();

            if (weaponController != null)
            {
                weaponController.gameObject.layer = Layers.WEAPON;
                weaponController.isEnemy = true;
            }

            if (isReverse)
                SetReverse(false);

            isEnemy = true;
        }
    }

    /// <summary>
    /// Checks the direct children first, then recurses depth-first into each child in order, and
    /// returns the first match or null.
    /// </summary>
    public Transform FindDeepChildCustom(Transform aParent, string aName)
    {
        Transform result = aParent.Find(aName);
        if (result != null)
            return result;

        foreach (Transform child in aParent)
        {
            result = FindDeepChildCustom(child, aName);
            if (result != null)
                return result;
        }
        return null;
    }

    /// <summary>
    /// Faces the sprite along the velocity with a 0.1 dead zone: moving right faster than 0.1 while
    /// unmirrored mirrors it, and moving left faster than 0.1 while mirrored restores it.
    /// </summary>
    public void setReverse()
    {
        if (rigidBody.velocity.x > 0.1f && !isReverse)
        {
            Vector3 localScale = transform.localScale;
            localScale.x *= -1;
            transform.localScale = localScale;
            isReverse = true;

        }
        else if (rigidBody.velocity.x < -0.1f && isReverse)
        {
            Vector3 localScale = transform.localScale;
            localScale.x *= -1;
            transform.localScale = localScale;
            isReverse = false;
        }
    }

    /// <summary>
    /// Both branches negate the x scale and value only sets the flag, so callers check isReverse
    /// first to avoid flipping twice. For PlayerKingdomController the Body/BarLife scale is also
    /// negated to cancel the parent's flip.
    /// </summary>
    public void SetReverse(bool value)
    {
        if (value)
        {
            Vector3 localScale = transform.localScale;
            localScale.x *= -1;
            transform.localScale = localScale;
            isReverse = true;

            if (this is PlayerKingdomController)
            {
                Transform barLife = transform.Find("Body").Find("BarLife");
                if (barLife != null)
                {
                    Vector3 scale = barLife.localScale;
                    scale.x *= -1;
                    barLife.localScale = scale;
                }
            }
        }
        else
        {
            Vector3 localScale = transform.localScale;
            localScale.x *= -1;
            transform.localScale = localScale;
            isReverse = false;
        }
    }

    protected abstract void Init();

    protected virtual void AI()
    {
    }

    public abstract void Idle();

    public abstract IEnumerator Defend();

    public abstract IEnumerator Skill();

    protected abstract bool IsAttackAnimation();

    /// <summary>
    /// Player units wait 1.5 seconds; for enemies the coroutine ends at once.
    /// </summary>
    public virtual IEnumerator GoBackwards()
    {
        if (!isEnemy)
            yield return new WaitForSeconds(1.5f);
    }

    /// <summary>
    /// Takes the desired velocity from Move and zeroes x when stopMoving is set. It jumps when the
    /// nearest block is within 2.5 in x and 3.1 in y and the cooldown is 0; otherwise it stops
    /// horizontally if the nearest found object is within half of scaleX (e.g. scaleX 2 stops it
    /// within 1 unit) and walks if not. Idle is called whenever horizontal speed is at most 0.01,
    /// including mid-jump.
    /// </summary>
    private void Walk()
    {
        Vector2 movement = Move();
        if (stopMoving) movement.x = 0;

        ListMinionsFound.Telemetry closerBlock = listMinions.GetDistanceCloserMinionBlock(gameObject, true);

        if (!isJumping && !stopMoving)
        {
            if (closerBlock != null && closerBlock.IsBlock() && closerBlock.distanceX < 2.5 && closerBlock.distanceY < 3.1 && timeToJump == 0)
            {
                timeToJump = TIME_FOR_JUMPING;
                StartCoroutine(JumpToPosition(closerBlock.position));
            }
            else
            {
                if (closerBlock != null && closerBlock.distanceX < scaleX / 2)
                {
                    GetComponent<Rigidbody2D>().velocity = new Vector2(0, movement.y);
                }
                else
                {
                    GetComponent<Rigidbody2D>().velocity = new Vector2(movement.x, movement.y);
                }
            }
        }

        if (Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x) <= 0.01f)
            Idle();
    }



    /// <summary>
    /// Squared distance below 0.001, so positions within about 0.0316 units count as equal.
    /// </summary>
    public bool V3Equal(Vector3 a, Vector3 b)
    {
        return Vector3.SqrMagnitude(a - b) < 0.001;
    }

    /// <summary>
    /// Aims half a unit right of and above the block position. A NaN launch velocity skips the jump
    /// and clears isJumping at once. Otherwise each axis is clamped to ±10, and isJumping stays set
    /// for 2 seconds so Walk does not overwrite the jump velocity.
    /// </summary>
    private IEnumerator JumpToPosition(Vector3 position)
    {
        lastPositionJump = position;
        
        isJumping = true;
        Vector3 vel = JumpTowardPoint(new Vector3(position.x + 0.5f, position.y + 0.5f, position.z));
        if(!float.IsNaN(vel.x) && !float.IsNaN(vel.y))
        {

            if (isEnemy)
                vel.x = -vel.x;
            GetComponent<Rigidbody2D>().velocity = new Vector2(Mathf.Clamp(vel.x, -10, 10), Mathf.Clamp(vel.y, -10, 10));
            yield return new WaitForSeconds(2);
        }
        isJumping = false;
    }

    /// <summary>
    /// Ballistic launch at a fixed 60°, using the 3D Physics gravity magnitude: v = (1/cos
    /// θ)·√(½·g·d² / (d·tan θ + yOffset)). For example, d = 2 with the target 1 unit higher
    /// (yOffset −1) and g = 9.81 gives √(19.62/2.464) ≈ 2.82, then v ≈ 5.64, vy ≈ 4.89 and vz ≈
    /// 2.82. If d·tan θ + yOffset is negative the result is NaN.
    /// </summary>
    private Vector3 JumpTowardPoint(Vector3 position)
    {
        Vector3 d = position;

        //Our lame vars
        float gravity = Physics.gravity.magnitude;
        float angle = 60 * Mathf.Deg2Rad;

        //Move point to our plane
        Vector3 planarTarget = new Vector3(d.x, 0, d.z);
        Vector3 planarPostion = new Vector3(transform.position.x, 0, transform.position.z);

        //Cache some distance values
        float distance = Vector3.Distance(planarTarget, planarPostion);
        // Positive when the target is lower than this unit, which lowers the required speed.
        float yOffset = transform.position.y - d.y;

        float initialVelocity = (1 / Mathf.Cos(angle)) * Mathf.Sqrt((0.5f * gravity * Mathf.Pow(distance, 2f)) / (distance * Mathf.Tan(angle) + yOffset));

        Vector3 velocity = new Vector3(0, initialVelocity * Mathf.Sin(angle), initialVelocity * Mathf.Cos(angle));

        //Rotate our velocity to match the direction between the two objects
        float angleBetweenObjects = Vector3.Angle(Vector3.forward, planarTarget - planarPostion);
        // Since the plane points differ only in x and z, a target on either side lies 90° from
        // forward, which turns the z component into +x.
        Vector3 finalVelocity = Quaternion.AngleAxis(angleBetweenObjects, Vector3.up) * velocity;


        //Fire!
        return finalVelocity;

    }

    /// <summary>
    /// Triggers on detector layers and objects named Ground are not registered. Live opposing units
    /// and opposing buildings go to OnEnemyFound, and live allies go to OnAllyFound. The weapon
    /// check runs for every contact.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer != Layers.ENEMY_DETECTOR && other.gameObject.layer != Layers.PLAYER_DETECTOR && !other.gameObject.name.Equals("Ground"))
        {
            if ((IsTargetEnemy(other.gameObject) && !other.gameObject.layer.Equals(Layers.DIED)) || isBuildingGameObject(other.gameObject))
                OnEnemyFound(other.gameObject);

            if (IsTargetAlly(other.gameObject))
            {
                if (!other.gameObject.layer.Equals(Layers.DIED))
                    OnAllyFound(other.gameObject);
            }
        }

        var otherWeapon = other.gameObject.GetComponent<WeaponController>();

        // Only weapons of the opposite side count; a weapon that has already hit is skipped unless
        // it is multihit.
        if (otherWeapon != null && otherWeapon.isEnemy == !isEnemy)
        {
            if (!otherWeapon.hit || otherWeapon.multihit)
            {
                if (!(otherWeapon is FireballController && isBuilding))
                {

                    // Cannon projectiles and fireballs never deal damage through this path; other
                    // weapons are marked as hit, and arrows are destroyed on contact.
                    if (!(otherWeapon is ProjectileCannon) && !(otherWeapon is FireballController))
                    {
                        otherWeapon.hit = true;
                        OnHit(otherWeapon);

                        if (otherWeapon is ProjectileArrow)
                            Destroy(other.gameObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Raw damage with no armor or invencible check; anything at or below zero becomes 0.1.
    /// </summary>
    public virtual void OnHit(float dmg)
    {
        if (dmg <= 0) dmg = 0.1f;
        entity.life -= dmg;

        SetBarLife();

        if (entity.life <= 0)
        {
            StartCoroutine(Die(null));
        }
    }

    public virtual void OnHit(WeaponController weapon)
    {
        // Weapon damage minus the entity's armor and the temporary armor from IncreaseArmor. For
        // example, 10 − (3 + 2) = 5; with armor 12 the result is negative and becomes 0.1.
        float dmg = weapon.entity.weapon.dmg - (entity.armor + armor);

        if (dmg <= 0) dmg = 0.1f;

        // Invencible units skip the life loss, but the bar still appears and the death check still
        // runs.
        if (!invencible)
            entity.life -= dmg;

        SetBarLife();

        if (entity.life <= 0)
        {
            StartCoroutine(Die(weapon.entity));
        }
    }

    /// <summary>
    /// Shows the direct child Bar on the first hit and sets its fill to life / maxLife, e.g. 30 /
    /// 100 gives 0.3.
    /// </summary>
    private void SetBarLife()
    {
        Transform childBarLife = transform.Find("Bar");

        if (childBarLife != null)
        {
            childBarLife.gameObject.SetActive(true);
            UIProgressBar barLife = childBarLife.GetComponentInChildren<UIProgressBar>();

            barLife.fillAmount = entity.life / entity.maxLife;
        }
    }

    private bool IsTargetEnemy(GameObject target)
    {
        if (isEnemy)
            return (target.layer.Equals(Layers.PLAYER) ||
            target.layer.Equals(Layers.PLAYER_BUILDING));
        else
            return (target.layer.Equals(Layers.ENEMY) ||
            target.layer.Equals(Layers.ENEMY_BUILDING));
    }

    private bool IsTargetAlly(GameObject target)
    {
        if (isEnemy)
            return (target.layer.Equals(Layers.ENEMY) ||
            target.layer.Equals(Layers.ENEMY_BUILDING));
        else
            return (target.layer.Equals(Layers.PLAYER) ||
            target.layer.Equals(Layers.PLAYER_BUILDING));
    }

    /// <summary>
    /// Counts only buildings of the other side, so the unit's own side's buildings are never
    /// treated as enemies.
    /// </summary>
    protected bool isBuildingGameObject(GameObject target)
    {
        return target.GetComponent<BuildingController>() != null && target.GetComponent<BuildingController>().isEnemy != isEnemy;
    }

    /// <summary>
    /// isDead stops Update's per-frame logic, and the DIED layer makes other units' triggers ignore
    /// this one. A bounty spawns gold at this position, wires it to the GameController's components
    /// and pushes it up with force 300. The object is destroyed after 5 seconds.
    /// </summary>
    protected virtual IEnumerator Die(Entity byEntity)
    {

        Animator animator = gameObject.GetComponent<Animator>();

        if (animator != null) animator.SetBool("IsDied", true);

        SetLayerRecursively(gameObject, Layers.DIED);

        isDead = true;

        if (bounty != null)
        {
            GameObject goldObject = Instantiate(Items.GOLD as GameObject);
            goldObject.GetComponentInChildren<GoldController>().gold = bounty.gold;
            goldObject.GetComponentInChildren<GoldController>().controller = GameObject.Find("GameController").GetComponent<Game2Controller>();
            goldObject.GetComponentInChildren<GoldController>().playerStatusController = GameObject.Find("GameController").GetComponent<PlayerStatusController>();
            goldObject.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            goldObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 300));
        }

        yield return new WaitForSeconds(5f);

        Destroy(gameObject);
    }

    /// <summary>
    /// Only delays destruction; it does not set isDead or change layers.
    /// </summary>
    protected IEnumerator Die(Entity byEntity, float time)
    {

        
        yield return new WaitForSeconds(time);
        Destroy(gameObject);
    }

    protected void DieInstantly()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Children named Detector, and everything under them, keep their layer so the detector layers
    /// set by the side setters are preserved.
    /// </summary>
    protected void SetLayerRecursively(GameObject obj, int newLayer)
    {
        if (null == obj)
        {
            return;
        }

        obj.layer = newLayer;

        foreach (Transform child in obj.transform)
        {
            if (null == child)
            {
                continue;
            }

            if (child.name.Equals("Detector")) continue;

            SetLayerRecursively(child.gameObject, newLayer);
        }
    }

    /// <summary>
    /// Enemies move left at speed and player units move right; y is always 0.
    /// </summary>
    public virtual Vector2 Move()
    {
        Vector2 direction = new Vector2(0, 0);

        direction.x = isEnemy ? -speed : speed;

        return direction;
    }

    /// <summary>
    /// Sets the extra armor for 3 seconds, then resets it to 0 rather than to any earlier value.
    /// </summary>
    protected IEnumerator IncreaseArmor(float n)
    {
        armor = n;
        yield return new WaitForSeconds(3);
        armor = 0;
    }

    public void BackToPosition()
    {
        comingBackToPosition = true;
    }

    protected virtual void OnAllyFound(GameObject obj)
    {
    }

    protected virtual void OnEnemyFound(GameObject obj)
    {
        listMinions.Add(obj);
    }

    protected virtual void OnEnemyLost(GameObject obj)
    {
        listMinions.Remove(obj);
    }

    /// <summary>
    /// True only for objects with an EntityController whose Entity type is TRAP.
    /// </summary>
    protected bool IsObjTrap(GameObject obj)
    {
        if (obj.GetComponent<EntityController>() != null)
        {
            return obj.GetComponent<EntityController>().Entity.type == global::Entity.Type.TRAP;
        }
        return false;
    }

    /// <summary>
    /// Returns the negation of the list's IsEnemyFound; false only when the list is missing.
    /// </summary>
    protected bool IsEnemyFound()
    {
        if (listMinions != null)
        {

            return !listMinions.IsEnemyFound();
        }
        return false;
    }

    /// <summary>
    /// Falls back to positive infinity in both axes when the list is missing.
    /// </summary>
    protected Vector2 GetCloserFoundXY()
    {

        if (listMinions != null)
        {

            return listMinions.GetDistanceCloser(gameObject);
        }
        return Vector2.positiveInfinity;
    }

    protected ListMinionsFound.Telemetry GetCloserMinionBlock()
    {
        if (listMinions != null)
        {
            return listMinions.GetDistanceCloserMinionBlock(gameObject, false);
        }
        return null;
    }

    protected ListMinionsFound.Telemetry GetCloserMinion()
    {
        if (listMinions != null)
        {
            return listMinions.GetDistanceCloserMinion(gameObject);
        }
        return null;
    }

    /// <summary>
    /// Horizontal part of GetDistanceCloser, or positive infinity without a list.
    /// </summary>
    protected float GetCloserFound()
    {

        if (listMinions != null)
        {
            return listMinions.GetDistanceCloser(gameObject).x;
        }

        return float.PositiveInfinity;
    }

    protected ListMinionsFound.Telemetry GetCloserBlock()
    {
        if (listMinions != null)
        {
            return listMinions.GetCloseBlock(gameObject);
        }

        return null;
    }

    /// <summary>
    /// Close means the x distance from GetDistanceCloser is below 1.
    /// </summary>
    protected bool IsEnemyClose()
    {
        if (listMinions != null)
        {
            return listMinions.GetDistanceCloser(gameObject).x < 1;
        }
        return false;
    }


}
